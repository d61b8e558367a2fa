// The game screen's mission panel (GameScreen.MissionPanel): a panel of the scene that no code calls.
public class ProgressPanel : PanelBase
{
}
