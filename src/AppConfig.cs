// The game's global settings and state flags.
public static class AppConfig
{
	// The battle mode of the last battle start (Code1 … Code3) sent on the EventBus.
	public static EventBus.EventKind CurrentSession;
}
