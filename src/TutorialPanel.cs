// The main screen's tutorial panel (MainScreen.TutorialPanel): the tutorial button shows it, a tap hides it.
public class TutorialPanel : PanelBase
{
}
