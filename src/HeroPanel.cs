// The main screen's hero panel (MainScreen.HeroPanel): a panel of the scene that no code calls.
public class HeroPanel : PanelBase
{
}
