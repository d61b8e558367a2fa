using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// The player's set-up and the scenes that aren't written: each builder adds the scene's root components,
// and the engine stand-in fills their serialized fields.
public static class Scenes
{
	public const string Launch = "Launch";

	// The game scene, under the name that LaunchSceneLoader asks for.
	public static readonly string Game = StringDecoder.ndr("");

	// The game-server stand-in, started in-process on the data folder unless GAME_SERVER_URL names one.
	private static GameServer server;

	public static void Start(string dataFolder, string deviceId)
	{
		Engine.Reset();
		Directory.CreateDirectory(dataFolder);
		if (Scenes.server != null || Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null)
		{
			Scenes.server?.Dispose();
			Scenes.server = new GameServer(dataFolder);
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", Scenes.server.Url);
		}
		Application.persistentDataPath = dataFolder;
		Application.dataPath = dataFolder;
		SystemInfo.deviceUniqueIdentifier = deviceId;
		Engine.RegisterScene(Scenes.Launch, () => Engine.AddSceneRoot<LaunchSceneLoader>());
		// The scene held the panels, dialogs, the battle board and the login's notice panel closed until the code
		// opens them.
		Engine.StartsInactive = field =>
		{
			Type type = field.FieldType;
			return typeof(PanelBase).IsAssignableFrom(type) || type == typeof(DialogPanel2) || type == typeof(ConfirmDialog) || type == typeof(BattleView) || type == typeof(CardListView) || field.Name == "NoticePanel" || field.Name == "ShopBackdrop";
		};
		Engine.RegisterScene(Scenes.Game, () =>
		{
			Engine.AddSceneRoot<Camera>();
			Engine.AddSceneRoot<GameScreen>();
			Engine.AddSceneRoot<MainScreen>();
			Engine.AddSceneRoot<LoginScreen>();
			Engine.AddSceneRoot<GuardMonitor>();
			// The save-slot panel that the login opens stands beside the login screen, closed.
			Engine.AddSceneRoot<SaveSlotPanel>().gameObject.SetActive(false);
			// The canvas roots that MainScreen and GuardMonitor find by name.
			Engine.AddSceneRoot(StringDecoder.ncz("nUk=")).AddComponent<CanvasScaler>();
			Engine.AddSceneRoot(StringDecoder.oxm("30k="));
			// The world map's cities are scene objects; the map holds those its code looks up by name (with the first
			// stage that GameScreen sends a new hero to), each leading to the stage that LevelTracker gives its place.
			Engine.SceneFilled = () =>
			{
				MapPanel map = UnityEngine.Object.FindObjectOfType<GameScreen>().Hud2;
				foreach (string city in new string[] { StringDecoder.ood("ଵ췃"), StringDecoder.ood("6I+c5aC1"), "XA==", StringDecoder.net("cKCR5p6X") })
				{
					Engine.MakeChild(map.CityContainer.gameObject, city).AddComponent<SlotViewFactory>();
				}
			};
		});
		Engine.LoadScene(Scenes.Launch);
	}
}
