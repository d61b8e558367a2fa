// The game's global settings and state flags.
public static class AppConfig
{
	// The battle mode of the last battle start (Code1 … Code3) sent on the EventBus.
	public static EventBus.EventKind CurrentSession;

	// A chapter scene of the story is open (DialogFlow sets it when it opens one; Code20 and StageNavigator's Code17 clear it): the story button and map travel wait.
	public static bool IsDebugMode;

	// A guide popup is running (RewardPanel2 clears it at its end): the main screen's team and deploy buttons refuse meanwhile.
	public static bool IsTutorialSkipped;

	// The team paid a stage's fee to go on (BattleStageBase sets it, entering a stage clears it): a click on another city then asks for no travel ticket.
	public static bool IsSoundMuted;

	// The extra mode of the events: unit cards refresh at random and prices and prompts show the extra line (no code sets it).
	public static bool IsVibrationEnabled;

	// The channel read from the device allows storing the login (LoginScreen.Start sets it from NativeAudio.getImageUrl()).
	public static bool IsNotificationsEnabled;

	// The team may be healed and switched (story scenes turn it on when their chapter ends).
	public static bool IsMusicEnabled;

	// The first battle of the story: the team can't be switched and a fallen locked fighter can't fight (no code sets it).
	public static bool IsFirstLaunch;

	// The client's build tag "major_minor", compared with the save's version and the server's version at login: the
	// version that RedeemCodePanel shows the player ("1-1780-1").
	public static string BuildTag = "1_1780";

	// The kind of the battle that a stage or the doubling tower starts next.
	public static BattleKind CurrentProfile;

	// How the player travels between the cities of the map (ShopItemButton prices the trip by it).
	public static GameStage CurrentStage;

	// A unit or image key as shown to the player: without the two-character "X_" prefix that marks a variant.
	public static string NormalizeKey(string key)
	{
		if (key != null && key.Length > 2 && key[1] == '_')
		{
			return key.Substring(2);
		}
		return key;
	}
}
