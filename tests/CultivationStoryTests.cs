using System.Collections.Generic;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The cultivation run, the idle cultivation timer, the daily rewards, the capacity upgrades; the story chapters, the
// navigation between cities, the stages, the doubling tower and the pick-n rewards.
public class CultivationStoryTests
{
	// The sect city of the scene (named as the sect) and the place that LevelTracker gives PlainsStage.
	private const string SectCity = "\u5C11\u6797\u6D3E";

	private const string PlainsCity = "iLaU5Li3";

	private static MainScreen Main()
	{
		return Object.FindObjectOfType<MainScreen>();
	}

	private static void Call(string path, string method, params string[] args)
	{
		Program.Call(Engine.FindPath(path), method, args);
		Engine.RunFrames(1);
	}

	// A new hero standing in the sect city, with the money given.
	private static GameScreen HeroInSectCity(int gold)
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		// No sect holds the city (the game's records outlive a test): a visit is no battle.
		GameManager.GetInstance().GetOrAddRecord(SectCity).Owner = null;
		CultivationStoryTests.Call("GameScreen/Hud2/CityContainer/" + SectCity, "OnClick");
		screen.GetSession().AddGold(gold - screen.GetSession().GetGold(), true);
		return screen;
	}

	[Fact]
	public void ACultivationRunSpendsTheSectsPriceEachSecondOnTheHero()
	{
		GameScreen screen = CultivationStoryTests.HeroInSectCity(20000);
		Assert.Equal(SectCity, screen.Hud2.GetCurrentCityItem().GetCityId());
		int morale = screen.GetCurrentCity().GetMorale();
		// Away from the hero's own sect a second costs 800 less half the coins the sect has earned.
		int price = 800 - screen.GetSession().GetSect(SectCity).GetCoinsEarned() / 2;
		CultivationStoryTests.Call("GameScreen/ActivityPanel", "BeginWave");
		Start.Click("GameScreen/Dialog/CancelButton");
		Assert.True(screen.ActivityPanel.gameObject.activeSelf);
		Engine.RunSeconds(12f);
		int spent = 20000 - screen.GetSession().GetGold();
		Assert.True(spent >= 10 * price);
		Assert.Equal(0, spent % price);
		Assert.Contains(price + "IQ==", screen.ActivityPanel.LogText.text);
		// About one second in three a courage event raises the hero's morale.
		Assert.True(screen.GetCurrentCity().GetMorale() > morale);
	}

	// The run's silver comes from the game's clock: the capacity level each minute, up to the capacity.
	[Fact]
	public void TheSilverGrowsEachMinuteUpToItsCapacity()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		PlayerSave save = screen.GetSession();
		save.AddGold(save.GetGoldCapacity() - save.GetCapacityLevel() - save.GetGold(), true);
		Engine.RunSeconds(130f);
		Assert.Equal(save.GetGoldCapacity(), save.GetGold());
	}

	[Fact]
	public void ACultivationRunStopsWhenThePoolRunsDry()
	{
		GameScreen screen = CultivationStoryTests.HeroInSectCity(100);
		CultivationStoryTests.Call("GameScreen/ActivityPanel", "BeginWave");
		Start.Click("GameScreen/Dialog/CancelButton");
		Engine.RunSeconds(1.5f);
		Assert.False(screen.ActivityPanel.gameObject.activeSelf);
		Assert.Equal(100, screen.GetSession().GetGold());
		Assert.Contains("57uP6aqM6KGo5L2g6Laz6L+QQO+8jOaXoOazleiOt+W+lyEg", screen.Dialog.MessageText.text);
	}

	// The main screen with the server's time, the idle panel opened by its button, the length given chosen and started.
	private static MainScreen StartIdleSession(int level, bool diamond)
	{
		Start.Fresh();
		SaveManager2.GetInstance().init();
		SaveManager2.GetInstance().AddGems((diamond ? 1 : 0) - SaveManager2.GetInstance().GetGemCount());
		Engine.RunSeconds(1f);
		MainScreen main = CultivationStoryTests.Main();
		Assert.True(main.ActiveTicks > 0L);
		main.onXiuxing();
		Engine.RunFrames(1);
		Start.Click("MainScreen/XiuxingPanel/LevelList/Level" + level);
		if (diamond)
		{
			Start.Click("MainScreen/XiuxingPanel/UseButton");
		}
		Start.Click("MainScreen/XiuxingPanel/StartButton");
		return main;
	}

	[Fact]
	public void AnIdleSessionEndsByTheClockAndPaysTheTeam()
	{
		MainScreen main = CultivationStoryTests.StartIdleSession(1, false);
		Assert.False(main.XiuxingPanel.gameObject.activeSelf);
		Assert.InRange(SaveManager2.GetInstance().GetLastRewardTime() - main.ActiveTicks, 3598L, 3600L);
		Team team = main.GetCurrentTeam();
		int gold = team.GetGold();
		Engine.RunSeconds(2f);
		Assert.False(main.XiuxingPanel.LockedOverlay.activeSelf);
		// The hour passes on the server's clock (as the time asked again after the game slept).
		main.ActiveTicks += 3600L;
		Engine.RunSeconds(1.1f);
		Assert.True(main.XiuxingPanel.LockedOverlay.activeSelf);
		main.onXiuxing();
		Engine.RunFrames(1);
		Assert.Equal(gold + 1008, team.GetGold());
		Assert.Equal(0L, SaveManager2.GetInstance().GetLastRewardTime());
		Assert.Contains("1008", main.DialogPanel.MessageText.text);
	}

	[Fact]
	public void ADiamondDoublesTheIdleReward()
	{
		MainScreen main = CultivationStoryTests.StartIdleSession(0, true);
		Assert.Equal(0, SaveManager2.GetInstance().GetGemCount());
		int gold = main.GetCurrentTeam().GetGold();
		main.ActiveTicks += 1800L;
		main.onXiuxing();
		Engine.RunFrames(1);
		Assert.Equal(gold + 1080, main.GetCurrentTeam().GetGold());
		// The last diamond spent, the button is plain again: the next session spends none and isn't doubled.
		Start.Click("MainScreen/XiuxingPanel/StartButton");
		Assert.Equal(0, SaveManager2.GetInstance().GetGemCount());
		Assert.False(SaveManager2.GetInstance().isUseZY);
	}

	[Fact]
	public void WithoutTheServersTimeNoIdleSessionStarts()
	{
		Start.Fresh();
		Engine.RunSeconds(1f);
		MainScreen main = CultivationStoryTests.Main();
		main.ActiveTicks = 0L;
		main.onXiuxing();
		Engine.RunFrames(1);
		Start.Click("MainScreen/XiuxingPanel/StartButton");
		Assert.True(main.XiuxingPanel.gameObject.activeSelf);
		Assert.Contains("今日无修仙时长!", main.DialogPanel.MessageText.text);
	}

	[Fact]
	public void TheDailyRewardsOpenWithTheirNineRows()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		Start.Click("GameScreen/BuildButton");
		Assert.True(screen.BuildPanel.gameObject.activeSelf);
		Assert.Equal(9, screen.BuildPanel.ItemContainer.childCount);
		foreach (Transform row in screen.BuildPanel.ItemContainer)
		{
			// Nothing reached today: no reward can be claimed.
			Assert.False(row.Find("GHV0dG9u").GetComponent<Button>().interactable);
		}
	}

	// A row's claim state is the one its target record holds for today; a record of another day counts for nothing.
	[Fact]
	public void ADailyRowReadsItsClaimStateOfToday()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		PlayerSave save = screen.GetSession();
		string today = GameUtils.UnixToLocalDate(screen.pendingSeconds);
		save.UpdateTargetRecord("MGIx", "aw==|" + today);
		save.UpdateTargetRecord("MGIy", "aA==|" + today);
		save.UpdateTargetRecord("MGIz", "aw==|" + today + "0");
		Start.Click("GameScreen/BuildButton");
		Button claimable = screen.BuildPanel.ItemContainer.GetChild(0).Find("GHV0dG9u").GetComponent<Button>();
		Button claimed = screen.BuildPanel.ItemContainer.GetChild(1).Find("GHV0dG9u").GetComponent<Button>();
		Button expired = screen.BuildPanel.ItemContainer.GetChild(2).Find("GHV0dG9u").GetComponent<Button>();
		Assert.True(claimable.interactable);
		Assert.False(claimed.interactable);
		Assert.Equal("v7ey6aKG", claimed.GetComponentInChildren<Text>().text);
		Assert.False(expired.interactable);
		Assert.Equal("s6KG5Y+W", expired.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void ACapacityLevelIsRaisedForChampionsAndRefusedWithoutThem()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		PlayerSave save = screen.GetSession();
		// The panel's scene button sent Code41.
		CultivationStoryTests.Call("GameScreen/ProductionPanel", "OnPanelEvent", "Code41", "");
		Assert.True(screen.ProductionPanel.gameObject.activeSelf);
		int champions = save.GetTertiaryStat();
		Start.Click("GameScreen/ProductionPanel/ActionButtons[0]");
		Assert.Contains("Cost: 500", screen.Dialog.ContentRoot.GetComponentInChildren<Text>().text);
		Start.Click("GameScreen/Dialog/ConfirmButton");
		Assert.Equal(1, save.GetSwCheckValue());
		Assert.Equal(champions - 500, save.GetTertiaryStat());
		Assert.StartsWith(save.GetSecondaryStat() + "9g==6000", screen.ProductionPanel.StatTexts[0].text);
		save.AddTertiaryStat(1099 - save.GetTertiaryStat(), true);
		Start.Click("GameScreen/ProductionPanel/ActionButtons[0]");
		Start.Click("GameScreen/Dialog/ConfirmButton");
		Assert.Equal(1, save.GetSwCheckValue());
		Assert.Equal(1099, save.GetTertiaryStat());
		Assert.Contains("You do not have enough Champions.", screen.Dialog.MessageText.text);
	}

	// The main screen of a saved game standing in the city given at the chapter given, on the navigation bar of the
	// main screen (the save slot not yet chosen, so the bar is the navigator's).
	private static MainScreen SavedAt(string city, int chapter)
	{
		Start.Fresh();
		AppConfig.IsDebugMode = false;
		SaveManager2 save = SaveManager2.GetInstance();
		save.SetProgressLevel(chapter);
		save.SetFlagB(false);
		Team team = save.GetTeam(null);
		team.currPosFileName = city;
		team.SetEventCount(0);
		team.SetIsEnter(0);
		team.SetPosLevel(0);
		Engine.RunSeconds(1f);
		Random.InitState(1);
		Assert.Equal(chapter, CultivationStoryTests.Main().ProgressTracker.GetLineIndex());
		return CultivationStoryTests.Main();
	}

	private static string[] Options()
	{
		List<string> options = new List<string>();
		foreach (Transform option in CultivationStoryTests.Main().NavigationBar.ChoiceRoot)
		{
			options.Add(option.GetComponentInChildren<Text>().text);
		}
		return options.ToArray();
	}

	// Taps the bar on until it offers a choice.
	private static string[] TapToChoice()
	{
		for (int i = 0; i < 12 && CultivationStoryTests.Main().NavigationBar.ChoiceRoot.childCount == 0; i++)
		{
			Start.Click("GameScreen/StatsPanel/NextButton");
		}
		return CultivationStoryTests.Options();
	}

	private static void Choose(int option)
	{
		Start.Click("GameScreen/StatsPanel/ChoiceRoot/Option" + option);
	}

	// Plays a city's random events (three options each) until the navigator offers the neighbours after RoundLimit
	// events: the two cities, or the two and staying on while the stage has rounds left.
	private static string[] PlayToNavigation()
	{
		string[] options = CultivationStoryTests.TapToChoice();
		for (int i = 0; i < 3 * GameTuning.RoundLimit && options.Length == 3 && options[1] != "Srun57ut"; i++)
		{
			// A blank option opens the map (no session to show it on); beyond the first event the choice counts for nothing
			// while the APK signature doesn't match.
			CultivationStoryTests.Choose(System.Math.Max(0, System.Array.FindLastIndex(options, option => option != "")));
			options = CultivationStoryTests.TapToChoice();
		}
		return options;
	}

	private static string City(MainScreen main, int slot)
	{
		return main.GetItemSlots()[(slot + main.GetItemSlots().Count) % main.GetItemSlots().Count].GetCityId();
	}

	[Fact]
	public void TheNavigationBarMovesToANeighbouringCityByItsChoice()
	{
		MainScreen main = CultivationStoryTests.SavedAt("6I+c5aC1", 0);
		int slot = main.GetCurrentTeam().posIndex;
		Assert.Equal("6I+c5aC1", main.NavigationBar.ContentText.text);
		Assert.Equal(new string[] { CultivationStoryTests.City(main, slot - 1), CultivationStoryTests.City(main, slot + 1) }, CultivationStoryTests.TapToChoice());
		CultivationStoryTests.Choose(1);
		Assert.Equal(slot + 1, main.GetCurrentTeam().posIndex);
		Assert.Equal(CultivationStoryTests.City(main, slot + 1), main.GetCurrentTeam().currPosFileName);
		Assert.Equal(CultivationStoryTests.City(main, slot + 1), main.NavigationBar.ContentText.text);
		Assert.True(SaveManager2.GetInstance().IsFlagB());
	}

	// At a city of random events, every RoundLimit events the navigator offers the neighbours, or to stay.
	[Fact]
	public void EveryRoundLimitEventsTheNavigatorOffersTheNeighbours()
	{
		MainScreen main = CultivationStoryTests.SavedAt("PrimaryStateFactory", 9);
		int slot = main.GetCurrentTeam().posIndex;
		CultivationStoryTests.TapToChoice();
		CultivationStoryTests.Choose(0);
		CultivationStoryTests.Choose(1);
		Assert.Equal(0, main.GetCurrentTeam().eventCount);
		string[] options = CultivationStoryTests.PlayToNavigation();
		Assert.Equal(GameTuning.RoundLimit, main.GetCurrentTeam().eventCount);
		CultivationStoryTests.Choose(0);
		Assert.Equal(slot, main.GetCurrentTeam().posIndex);
		Assert.Equal(0, main.GetCurrentTeam().eventCount);
	}

	// Chapters 8 and 9 both play in the blank-named city: arriving there by the navigator opens the chapter, whose
	// message, once closed, moves the story on (the index kept by SaveManager2) and ends the chapter (Code20).
	[Fact]
	public void TwoStoryChaptersPlayWhereTheirLinesSay()
	{
		MainScreen main = CultivationStoryTests.SavedAt("PrimaryStateFactory", 7);
		Assert.Equal("", main.ProgressTracker.CurrentLine());
		CultivationStoryTests.TapToChoice();
		CultivationStoryTests.Choose(0);
		Assert.Equal(new string[] { "GridViewFactory", "" }, CultivationStoryTests.Options());
		CultivationStoryTests.Choose(1);
		Assert.True(AppConfig.IsDebugMode);
		Start.Click("GameScreen/StatsPanel/NextButton");
		Assert.Equal(8, main.ProgressTracker.GetLineIndex());
		Assert.Equal(8, SaveManager2.GetInstance().GetProgressLevelValue());
		Assert.False(AppConfig.IsDebugMode);
		Assert.False(SaveManager2.GetInstance().IsFlagB());
		// Out by the navigator after RoundLimit events, and back.
		CultivationStoryTests.PlayToNavigation();
		CultivationStoryTests.Choose(0);
		CultivationStoryTests.TapToChoice();
		CultivationStoryTests.Choose(0);
		CultivationStoryTests.Choose(1);
		Assert.True(AppConfig.IsDebugMode);
		Start.Click("GameScreen/StatsPanel/NextButton");
		Assert.Equal(9, main.ProgressTracker.GetLineIndex());
		Assert.Equal("bpiG5bGx", main.ProgressTracker.CurrentLine());
		Assert.False(AppConfig.IsDebugMode);
	}

	// PlainsStage needs the sixth chapter: below it the stage sends the player on to the neighbours.
	[Fact]
	public void AChallengeStageTurnsAwayAPlayerBeforeItsChapter()
	{
		MainScreen main = CultivationStoryTests.SavedAt(PlainsCity, 5);
		int slot = main.GetCurrentTeam().posIndex;
		Assert.Equal(new string[] { CultivationStoryTests.City(main, slot - 1), CultivationStoryTests.City(main, slot + 1) }, CultivationStoryTests.TapToChoice());
	}

	// From its chapter on the stage offers to leave, pay, challenge or shop; with the APK signature check in force (the
	// headless build carries no signature that matches) every deal is refused and the navigator offers the way on.
	[Fact]
	public void AChallengeStagesDealsAreRefusedWhileTheSignatureDoesNotMatch()
	{
		MainScreen main = CultivationStoryTests.SavedAt(PlainsCity, 7);
		int slot = main.GetCurrentTeam().posIndex;
		Assert.NotEqual("", NativeAudio.GetInstance().region);
		string[] options = CultivationStoryTests.TapToChoice();
		Assert.Equal(new string[] { "Pqa75byA", "", "P4yR5oiY", "" }, options);
		int gold = main.GetCurrentTeam().GetGold();
		CultivationStoryTests.Choose(2);
		Assert.Equal(new string[] { CultivationStoryTests.City(main, slot - 1), CultivationStoryTests.City(main, slot + 1) }, CultivationStoryTests.Options());
		Assert.Equal(gold, main.GetCurrentTeam().GetGold());
		Assert.False(main.BattlePanel.gameObject.activeSelf);
	}

	// The tower takes the day's stake (a hidden number, 0), sets the floor, and puts the first round's team of three
	// in the formation; the round's end (Code79) comes from that battle.
	[Fact]
	public void ADoublingTowerRoundPutsItsTeamInTheFormation()
	{
		MainScreen main = CultivationStoryTests.SavedAt("GridViewFactory", 0);
		SaveManager2.GetInstance().SetProgressCode("0");
		string[] options = CultivationStoryTests.TapToChoice();
		Assert.Equal("R7uO56ysMeWxguW8gOWniwo=0", options[0]);
		CultivationStoryTests.Choose(0);
		Assert.Equal("WQ==", SaveManager2.GetInstance().ProgressCode);
		Assert.Equal(new string[] { "BqysWQ==BLGC", "Bqa75byA" }, CultivationStoryTests.TapToChoice());
		CultivationStoryTests.Choose(0);
		Assert.False(DoublingGamble.isReady);
		Start.Click("GameScreen/StatsPanel/NextButton");
		Assert.True(main.BattlePanel.gameObject.activeSelf);
		Assert.Equal(BattleKind.DoublingTower, AppConfig.CurrentProfile);
		Assert.Equal(3, SaveManager2.GetInstance().GetStoredText().Split("Ow==").Length);
		AppConfig.CurrentProfile = BattleKind.StageTeam;
	}

	// No code that runs shows the pick-n dialog (its callers wait for a battle's result); shown, it closes on the nth pick
	// and hands the picks on.
	[Fact]
	public void AnOptionDialogClosesOnTheNthPick()
	{
		Start.Fresh();
		Engine.RunSeconds(1f);
		OptionDialog dialog = CultivationStoryTests.Main().LoadingOverlay;
		List<int> picked = null;
		dialog.Show("t", 2, new string[] { "", "", "", "" }, selected => picked = new List<int>(selected));
		Engine.RunFrames(1);
		Assert.True(dialog.gameObject.activeSelf);
		Assert.Equal(4, dialog.container.childCount);
		// The stand-in's new toggles start on, the prefab's were off.
		foreach (Transform option in dialog.container)
		{
			option.GetComponentInChildren<Toggle>().isOn = false;
		}
		dialog.container.GetChild(3).GetComponentInChildren<Toggle>().isOn = true;
		Assert.True(dialog.gameObject.activeSelf);
		dialog.container.GetChild(1).GetComponentInChildren<Toggle>().isOn = true;
		Assert.False(dialog.gameObject.activeSelf);
		Assert.Equal(new List<int> { 3, 1 }, picked);
	}

	// Every place that LevelTracker knows builds its stage, each preset with its option sets; any other place welcomes.
	[Fact]
	public void EachPlaceOfLevelTrackerBuildsItsStage()
	{
		MainScreen main = CultivationStoryTests.SavedAt("6I+c5aC1", 60);
		StageNavigator navigator = new StageNavigator(main, null);
		ShopItemButton button = main.GetItemSlots()[0];
		Dictionary<string, System.Type> stages = new Dictionary<string, System.Type>
		{
			{ "EbmQ55yf5rS+", typeof(TownStage) }, { "M5Ce5bGx", typeof(ForestStage) }, { "MJSuRWbvu5g=", typeof(ForestStage2) },
			{ "MZSu5raM", typeof(ProductTierTwo) }, { "iLaU5Li3", typeof(PlainsStage) }, { "HZyA6YGT5YmR6Zeo", typeof(ProductTierThree) },
			{ "PJSu5Yak", typeof(ReturnStage) }, { "EoeV5a2Q6Zeo", typeof(ProductTierFour) }, { "y7iO6Y2k", typeof(BasicTrainingStage) },
			{ "PJSu5Yas", typeof(CaveStage) }, { "PJSu5b2n", typeof(AdvancedStage) }, { "PJSu6LWi", typeof(ArenaStage) },
			{ "ELen5qKw6Zeo", typeof(ProductTierOne) }, { "ipqr5raI6Zeo", typeof(StageNavigator) }, { "6I+c5aC1", typeof(WelcomeStage) }
		};
		foreach (KeyValuePair<string, System.Type> stage in stages)
		{
			DialogFlow flow = LevelTracker.GetInstance().CreateHandler(main, button, stage.Key, navigator);
			Assert.IsType(stage.Value, flow);
			if (flow is BattleStageBase && !(flow is ReturnStage) && !(flow is WelcomeStage))
			{
				Assert.Equal(3, flow.optionSets.Count);
			}
		}
	}
}
