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
		// The scene held the panels, dialogs, the battle board, the login's notice panel and the dialog's two
		// action panels closed until the code opens them.
		Engine.StartsInactive = field =>
		{
			Type type = field.FieldType;
			return typeof(PanelBase).IsAssignableFrom(type) || type == typeof(MessageDialog) || type == typeof(ConfirmDialog) || type == typeof(BattleView) || type == typeof(CardListView) || field.Name == "NoticePanel" || field.Name == "ShopBackdrop" || field.Name == "InfoPanel" || field.Name == "ResultPanel";
		};
		Engine.RegisterScene(Scenes.Game, () =>
		{
			Engine.AddSceneRoot<Camera>();
			Engine.AddSceneRoot<GameScreen>();
			Engine.AddSceneRoot<MainScreen>();
			Engine.AddSceneRoot<LoginScreen>();
			Engine.AddSceneRoot<GuardMonitor>();
			// EasyTouch's engine, which turns the finger into taps for the panels (host/Touch.cs).
			Engine.AddSceneRoot<TouchInput>();
			// The save-slot panel that the login opens stands beside the login screen, closed.
			Engine.AddSceneRoot<SaveSlotPanel>().gameObject.SetActive(false);
			// The old redeem panel that GameScreen's RedeemButton opened (it reads GameScreen as its context), closed.
			Engine.AddSceneRoot<LegacyRedeemPanel>().gameObject.SetActive(false);
			// The canvas roots that MainScreen and GuardMonitor find by name.
			Engine.AddSceneRoot(StringDecoder.ncz("nUk=")).AddComponent<CanvasScaler>();
			Engine.AddSceneRoot(StringDecoder.oxm("30k="));
			// The world map's cities are scene objects; the map holds those its code looks up by name (with the first
			// stage that GameScreen sends a new hero to), each leading to the stage that LevelTracker gives its place.
			Engine.SceneFilled = () =>
			{
				MapPanel map = UnityEngine.Object.FindObjectOfType<GameScreen>().Hud2;
				// MainScreen's count picker is its own, not GameScreen's: QuantityDialog tells the screens' pickers apart by
				// which one it is.
				MainScreen main = UnityEngine.Object.FindObjectOfType<MainScreen>();
				main.RankingPanel = Engine.MakeChild(main.gameObject, "RankingPanel").AddComponent<QuantityDialog>();
				main.RankingPanel.gameObject.SetActive(false);
				// The gem shop's eight buy buttons, one for each of its products, each with its label.
				for (int i = 0; i < 8; i++)
				{
					Engine.MakeChild(UnityEngine.Object.FindObjectOfType<MainScreen>().NetworkClient.ButtonContainer.gameObject, "Button" + i).AddComponent<Button>();
				}
				foreach (string city in new string[] { StringDecoder.ood("ଵ췃"), StringDecoder.ood("6I+c5aC1"), "XA==", StringDecoder.net("cKCR5p6X") })
				{
					Engine.MakeChild(map.CityContainer.gameObject, city).AddComponent<SlotViewFactory>();
				}
				// The battle board's tiles (ItemSlot) are scene objects. ItemSlot.ConfigureByName gives a tile its bonuses
				// and loot by its name's start: the board holds a tile of each kind it names, four rows of four 200 apart
				// (a unit's reach is 280: the tiles beside it, not across), and the exit, whose button label is the one
				// ItemSlot.Awake takes for the exit (where the hero enters, BattleView.FindMarkedUnit).
				BattleView board = UnityEngine.Object.FindObjectOfType<GameScreen>().Board;
				string[] kinds = new string[] { StringDecoder.onz("sGhp"), StringDecoder.onz("sGh1"), StringDecoder.onz("pXNodQ=="), StringDecoder.onz("pG5GYW5n"), StringDecoder.onz("oGFv"), StringDecoder.onz("s3VidQ==") };
				for (int i = 0; i < 16; i++)
				{
					GameObject tile = Engine.MakeChild(board.gameObject, kinds[i % kinds.Length] + i);
					tile.GetComponent<RectTransform>().anchoredPosition = new Vector2(i % 4 * 200f, i / 4 * -200f);
					if (i == 12)
					{
						Engine.MakeChild(tile, "Text").AddComponent<Text>().text = StringDecoder.onv("Soe65Y+j");
					}
					tile.AddComponent<ItemSlot>();
				}
				// The three cities that MapPanel gates (confirm, level, cooldown).
				foreach (string city in new string[] { StringDecoder.oog("㏗"), StringDecoder.oog("𐤨鞋"), StringDecoder.oog("ﹱ萾𭈗") })
				{
					Engine.MakeChild(map.CityContainer.gameObject, city).AddComponent<SlotViewFactory>();
				}
				// The idle cultivation's length buttons, one for each length that TimedRewardPanel offers.
				for (int i = 0; i < 6; i++)
				{
					Engine.MakeChild(UnityEngine.Object.FindObjectOfType<MainScreen>().XiuxingPanel.LevelList.gameObject, "Level" + i);
				}
				// A sect's city, named as the sect (WaveSpawner reads the sect of the city it stands in by the city's name); the
				// place that LevelTracker gives PlainsStage; the doubling tower and the retry prompt, city buttons
				// (GridViewFactory, PrimaryStateFactory) that no code names, under their components' names.
				Engine.MakeChild(map.CityContainer.gameObject, "\u5C11\u6797\u6D3E").AddComponent<SlotViewFactory>();
				Engine.MakeChild(map.CityContainer.gameObject, StringDecoder.oab("iLaU5Li3")).AddComponent<SlotViewFactory>();
				Engine.MakeChild(map.CityContainer.gameObject, "GridViewFactory").AddComponent<GridViewFactory>();
				Engine.MakeChild(map.CityContainer.gameObject, "PrimaryStateFactory").AddComponent<PrimaryStateFactory>();
				// The blank-named place that the encounter draws, the one city that RandomEventHandler's visit names; the city of
				// RandomEventPanel's visit, which names no other, under its component's name; a city that CityVisit names.
				Engine.MakeChild(map.CityContainer.gameObject, StringDecoder.oqy("")).AddComponent<CardViewFactory>();
				Engine.MakeChild(map.CityContainer.gameObject, "RowViewFactory").AddComponent<RowViewFactory>();
				Engine.MakeChild(map.CityContainer.gameObject, StringDecoder.DecodeIntro("ermQ5Z+O")).AddComponent<SecondaryStateFactory>();
				// The bag's lists each stand in a page of their own (a scroll view and its viewport), which ItemPanel shows
				// and hides as the list's parent's parent.
				ItemPanel bag = UnityEngine.Object.FindObjectOfType<GameScreen>().EventHandler;
				foreach (Transform list in new Transform[] { bag.OwnedListRoot, bag.EquippedListRoot, bag.FirstCategoryRoot, bag.SecondCategoryRoot, bag.ThirdCategoryRoot })
				{
					list.SetParent(Engine.MakeChild(Engine.MakeChild(bag.gameObject, list.name + "Page"), "Viewport").transform, false);
				}
			};
		});
		Engine.LoadScene(Scenes.Launch);
	}
}
