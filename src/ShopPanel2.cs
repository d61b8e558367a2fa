// The main screen's board panel (MainScreen.BoardPanel): it is handed every event that no panel takes by name
// and answers none; nothing else of it is called.
public class ShopPanel2 : PanelBase
{
}
