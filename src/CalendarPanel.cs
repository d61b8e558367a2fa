// The main screen's calendar panel (MainScreen.CalendarPanel): a city's option sends Code23, which opens it.
public class CalendarPanel : PanelBase
{
	public override void OnPanelEvent(EventBus.EventKind eventKind, object payload)
	{
		if (eventKind == EventBus.EventKind.Code23)
		{
			base.gameObject.SetActive(true);
		}
	}
}
