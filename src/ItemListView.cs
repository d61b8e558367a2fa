// The main screen's arena panel (MainScreen.ArenaPanel): the back button sends Code48, which opens it.
public class ItemListView : PanelBase
{
	public override void OnPanelEvent(EventBus.EventKind eventKind, object payload)
	{
		if (eventKind == EventBus.EventKind.Code48)
		{
			base.gameObject.SetActive(true);
		}
	}
}
