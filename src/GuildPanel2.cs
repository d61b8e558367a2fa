// The main screen's guild panel (MainScreen.GuildPanel): the guild button closes it and sends Code24, which opens it.
public class GuildPanel2 : PanelBase
{
	public override void OnPanelEvent(EventBus.EventKind eventKind, object payload)
	{
		if (eventKind == EventBus.EventKind.Code24)
		{
			base.gameObject.SetActive(true);
		}
	}
}
