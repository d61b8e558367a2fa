/*
 * Checks world-map travel and the city events. Each test starts a new hero, then dispatches
 * EventBus codes or clicks map buttons and watches what reaches the board. NewHero resets three
 * AppConfig settings, starts a new game and hooks one static listener that copies each Card sent
 * with Code4 into Staged; removing the listener before adding it keeps it from being registered
 * twice. Tests read costs and paths from MainScreen, the map (Hud2), the prompt panel and the
 * dialogue bar, and several put back the static settings they change.
 */
using System.Collections.Generic;
using System.Reflection;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The world map, travel by the city buttons, the special cities, the task locks, sect wars, city visits and the
// random encounter.
public class WorldMapTests
{
	private const string Plain = "XA==";

	private const string Start1 = "cKCR5p6X";

	// The code's own names of the three gated cities (MapPanel) and of the CityVisit city.
	private const string ConfirmCity = "ﹱ萾𭈗";

	private const string GatedCity = "𐤨鞋";

	private const string VisitCity = "ermQ5Z+O";

	/// <summary>
	/// Shared by all the tests because the listener that fills it is static; NewHero clears it.
	/// </summary>
	private static readonly List<Card> Staged = new List<Card>();

	// A new hero on the map, with what the board is handed (Code4) noted.
	private static GameScreen NewHero()
	{
		Start.Fresh();
		// Stage, debug and sound are static settings that tests change, so they are set to these
		// values before every new hero.
		AppConfig.CurrentStage = GameStage.Normal;
		AppConfig.IsDebugMode = false;
		AppConfig.IsSoundMuted = false;
		GameScreen screen = Start.NewGame();
		Staged.Clear();
		EventBus.GetInstance().RemoveListener(WorldMapTests.noteStaged);
		EventBus.GetInstance().AddListener(WorldMapTests.noteStaged);
		return screen;
	}

	/// <summary>
	/// Only Card payloads sent with Code4 are kept; other kinds, and other payloads with Code4, are
	/// ignored.
	/// </summary>
	private static readonly EventListener noteStaged = (kind, payload) =>
	{
		if (kind == EventBus.EventKind.Code4 && payload is Card)
		{
			Staged.Add((Card)payload);
		}
	};

	private static MainScreen Main()
	{
		return Object.FindObjectOfType<MainScreen>();
	}

	private static Team SetGold(int gold)
	{
		// AddGold takes a difference, so the team ends with exactly the gold given; e.g. going
		// from 250 to 100 adds -150.
		Team team = Main().GetCurrentTeam();
		team.AddGold(gold - team.GetGold());
		return team;
	}

	private static string CityPath(string city)
	{
		return "GameScreen/Hud2/CityContainer/" + city;
	}

	// The option of the prompt panel with that index (its buttons carry blank names).
	private static void ChoosePrompt(GameScreen screen, int index)
	{
		// GetChild(index) follows the container's child order; one frame runs so the click takes
		// effect.
		Program.Click(screen.PromptPanel.optionContainer.GetChild(index).GetComponentInChildren<Button>().gameObject);
		Engine.RunFrames(1);
	}

	[Fact]
	public void TheMapOpensFromTheMainScreenOnTheCurrentCity()
	{
		GameScreen screen = NewHero();
		Main().OnMapClick();
		Engine.RunFrames(2);
		Assert.True(screen.Hud2.gameObject.activeSelf);
		Assert.Equal(screen.GetSession().currCityId, screen.Hud2.GetCurrentCityItem().GetCityId());
		// The current city must be both the selected item and the pointer's parent, matched by the
		// parent object's name.
		Assert.Equal(screen.GetSession().currCityId, screen.Hud2.pointer.parent.name);
		Assert.True(screen.Hud2.pointer.gameObject.activeSelf);
	}

	[Fact]
	public void WithoutACurrentCityTheMapOpensWithoutItsPointer()
	{
		GameScreen screen = NewHero();
		screen.GetSession().currCityId = null;
		// Clearing both the session's city and the map's selection leaves the map nothing to point
		// at.
		screen.Hud2.ClearSelection();
		Main().OnMapClick();
		Engine.RunFrames(2);
		Assert.True(screen.Hud2.gameObject.activeSelf);
		Assert.False(screen.Hud2.pointer.gameObject.activeSelf);
	}

	[Fact]
	public void ATripPaysThirtyAStepAndMovesThePlayerToTheCity()
	{
		GameScreen screen = NewHero();
		Team team = SetGold(100);
		// Steps are MainScreen's distance to the slot's index; at 30 a step, e.g. 2 steps cost 60
		// and leave 40 of the 100.
		int steps = Main().CalculateStepDistance(Main().FindSlotByName(Plain).ItemIndex);
		// As RetryStage opens it, at the normal rate.
		screen.Hud2.Open(true);
		Engine.RunFrames(2);
		Start.Click(CityPath(Plain));
		// Here the dialog's cancel button takes the trip; the gold and the city are checked after
		// it.
		Start.Click("GameScreen/Dialog/CancelButton");
		Assert.Equal(100 - 30 * steps, team.GetGold());
		Assert.Equal(Plain, screen.GetSession().currCityId);
		Assert.False(screen.Hud2.gameObject.activeSelf);
		Assert.Equal(Plain, Staged[0].GetKey());
		// The trip stages one Plain card keyed by the destination.
		Assert.Equal(Card.CardKind.Plain, Staged[0].Kind);
	}

	[Fact]
	public void TheHardRateIsHalfAgainAndATripBeyondTheMoneyIsRefused()
	{
		GameScreen screen = NewHero();
		string home = screen.GetSession().currCityId;
		int steps = Main().CalculateStepDistance(Main().FindSlotByName(Plain).ItemIndex);
		// Gold is set one below the hard price, which is 30 a step times 1.5, truncated; e.g. 3
		// steps give 135, so the team holds 134.
		Team team = SetGold((int)(30 * steps * 1.5f) - 1);
		// The blank option of RandomEventPanel's visit.
		Main().FindSlotByName("RowViewFactory").GetAction().OnTextChosen("");
		Engine.RunFrames(2);
		Assert.Equal(GameStage.Hard, AppConfig.CurrentStage);
		Start.Click(CityPath(Plain));
		// The cancel button's label is the hard price followed by a fixed suffix.
		Assert.Equal((int)(30 * steps * 1.5f) + "9rik", screen.Dialog.CancelButton.GetComponentInChildren<Text>().text);
		Start.Click("GameScreen/Dialog/CancelButton");
		Assert.Equal((int)(30 * steps * 1.5f) - 1, team.GetGold());
		Assert.True(screen.Dialog.PromptRoot.gameObject.activeSelf);
		Assert.Equal(home, screen.GetSession().currCityId);
		// The trip is refused: the gold is unchanged, the prompt stays up, the city stays home and
		// nothing is staged.
		Assert.Empty(Staged);
		// The static stage is put back for the tests that follow.
		AppConfig.CurrentStage = GameStage.Normal;
	}

	[Fact]
	public void TheFirstTripAfterTheFirstPackIsFree()
	{
		GameScreen screen = NewHero();
		Team team = SetGold(0);
		SaveManager2.GetInstance().SetRebirthCount(1);
		screen.Hud2.Open(true);
		Engine.RunFrames(2);
		Start.Click(CityPath(Plain));
		Start.Click("GameScreen/Dialog/CancelButton");
		SaveManager2.GetInstance().SetRebirthCount(0);
		// With a rebirth count of 1 the trip costs nothing even at zero gold; the count was put
		// back before these asserts.
		Assert.Equal(0, team.GetGold());
		Assert.Equal(Plain, screen.GetSession().currCityId);
	}

	[Fact]
	public void AnOpenMapTravelsOnlyWithATicket()
	{
		GameScreen screen = NewHero();
		Team team = SetGold(100);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, Plain);
		// Code62 with a city puts the player there; Staged is cleared so that only what follows
		// counts.
		Staged.Clear();
		Main().OnMapClick();
		Engine.RunFrames(2);
		Start.Click(CityPath(Start1));
		Assert.Equal("94+W5raI", screen.Dialog.ConfirmButton.GetComponentInChildren<Text>().text);
		Start.Click("GameScreen/Dialog/CancelButton");
		Assert.True(screen.Dialog.PromptRoot.gameObject.activeSelf);
		Assert.Equal(100, team.GetGold());
		Assert.Equal(Plain, screen.GetSession().currCityId);
		// Without a ticket the trip is refused: gold, city and staged cards all stay as they were.
		Assert.Empty(Staged);
	}

	[Fact]
	public void AGatedCityAsksForRankThenConfirmsThenCoolsDown()
	{
		GameScreen screen = NewHero();
		screen.GetCurrentCity().SetProLevel(0);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, ConfirmCity);
		Assert.Single(screen.PromptPanel.optionContainer.GetComponentsInChildren<Button>());
		ChoosePrompt(screen, 0);
		// At pro level 0 the prompt has a single option, and choosing it stages nothing.
		Assert.Empty(Staged);
		screen.GetCurrentCity().SetProLevel(1);
		screen.GetSession().TickTime();
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, ConfirmCity);
		Assert.Equal(ConfirmCity + "孱", screen.PromptPanel.messageLabel.text);
		ChoosePrompt(screen, 1);
		Assert.Equal(Card.CardKind.Passive, Staged[0].Kind);
		// At level 1 the message is the city's name plus a fixed character, and the second option
		// stages a Passive card keyed by that city.
		Assert.Equal(ConfirmCity, Staged[0].GetKey());
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, ConfirmCity);
		Assert.Equal(string.Format("푶殭ᬫ偲㐣䅢䌰", screen.FormatAge(168)), screen.PromptPanel.messageLabel.text);
		// A third dispatch right away shows the cooldown message built from FormatAge(168) and
		// stages no second card.
		Assert.Single(Staged);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, GatedCity);
		Assert.Equal("", screen.PromptPanel.messageLabel.text);
		// The other gated city gives an empty message and no card.
		Assert.Single(Staged);
	}

	[Fact]
	public void ATaskLocksItsCityOnTheMap()
	{
		GameScreen screen = NewHero();
		Main().OnMapClick();
		Engine.RunFrames(2);
		TaskManager.Instance().AddTask(new SaveData { Id = "task", LocationName = Plain, Active = false });
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code64, null);
		Assert.True(Engine.FindPath(CityPath(Plain) + "/Value").activeSelf);
		// After Code64 the task's city shows its Value child, while the start city's stays hidden.
		Assert.False(Engine.FindPath(CityPath(Start1) + "/Value").activeSelf);
	}

	[Fact]
	public void RivalSectsSeizeContestAndTakeCitiesWithNews()
	{
		GameScreen screen = NewHero();
		ProgressRecord record = GameManager.GetInstance().GetOrAddRecord("");
		// The record under the empty key is the one whose owner is checked; InitState(1) makes the
		// random draws the same on every run.
		Random.InitState(1);
		for (int i = 0; i < 60; i++)
		{
			GameManager.GetInstance().UpdateMapEvents(true);
		}
		string[] rivals = record.Owner.Split("PQ==");
		Assert.Equal(2, rivals.Length);
		Assert.Contains(rivals[0] + rivals[1] + rivals[0] + "ppqE", screen.Dialog.MessageText.text);
		// After 60 updates the owner holds two rival names joined by a separator, the news names
		// them, and mapTime counts between 96 and 156.
		Assert.InRange(screen.GetSession().mapTime, 96, 156);
		// As many further updates as mapTime shows end the contest, e.g. 100 more for a countdown
		// of 100; the second rival then owns the city.
		for (int i = screen.GetSession().mapTime; i > 0; i--)
		{
			GameManager.GetInstance().UpdateMapEvents(true);
		}
		Assert.StartsWith(rivals[1], record.Owner);
		Assert.Contains(rivals[0] + "ppqE" + rivals[1], screen.Dialog.MessageText.text);
	}

	[Fact]
	public void ACitySeizedByARivalIsABattle()
	{
		GameScreen screen = NewHero();
		GameManager.GetInstance().GetOrAddRecord(Plain).Owner = "\u5C11\u6797\u6D3E";
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, Plain);
		Assert.Equal(Card.CardKind.Rare, Staged[0].Kind);
		Staged.Clear();
		GameManager.GetInstance().GetOrAddRecord(Plain).Owner = screen.GetCurrentCity().menPai;
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, Plain);
		// A city owned by another sect stages a Rare battle; owned by the hero's own sect it
		// stages a Plain card.
		Assert.Equal(Card.CardKind.Plain, Staged[0].Kind);
	}

	// The dialogue bar's answer: the option with that text, or the first when none has it.
	private static void Answer(string text)
	{
		Transform options = Main().NavigationBar.ChoiceRoot;
		for (int i = 0; i < options.childCount; i++)
		{
			if (options.GetChild(i).GetComponentInChildren<Text>().text == text)
			{
				// The index is found among NavigationBar.ChoiceRoot's children, and the option
				// with that index is clicked by its StatsPanel path.
				Start.Click("GameScreen/StatsPanel/ChoiceRoot/Option" + i);
				return;
			}
		}
		Start.Click("GameScreen/StatsPanel/ChoiceRoot/Option0");
	}

	// Before a save is chosen the dialogue bar walks the cities (StageNavigator): the CityVisit city's visit and the
	// options that it offers in turn.
	[Fact]
	public void AVisitToAShopCityOffersItsOptionsInTurn()
	{
		Start.Fresh();
		// No save is chosen: four seconds cover the device login, after which the dialogue bar
		// walks the cities.
		Engine.RunSeconds(4f);
		Start.Click("GameScreen/StatsPanel/NextButton");
		Answer(VisitCity);
		Assert.Equal("eJ2l5Yiw" + VisitCity + "e4Sh6K275Y6F", Main().NavigationBar.ContentText.text);
		Start.Click("GameScreen/StatsPanel/NextButton");
		for (int taken = 0; taken < 2; taken++)
		{
			Start.Click("GameScreen/StatsPanel/NextButton");
			Assert.Equal(3, Main().NavigationBar.ChoiceRoot.childCount);
			Answer("d5uG5biC");
			Assert.Equal(0, Main().NavigationBar.ChoiceRoot.childCount);
			Assert.True(Main().NavigationBar.NextButton.gameObject.activeSelf);
		}
		// The two answers leave the team's eventCount at 2.
		Assert.Equal(2, Main().GetCurrentTeam().eventCount);
	}

	// The visit's inn pays a wage by the charisma (WorkForWage), its market sends the shop its code (Code26).
	[Fact]
	public void AShopCityPaysAWageAndOpensItsMarket()
	{
		NewHero();
		Team team = SetGold(0);
		List<object> markets = new List<object>();
		EventListener noteMarket = (kind, payload) =>
		{
			if (kind == EventBus.EventKind.Code26)
			{
				markets.Add(kind);
			}
		};
		EventBus.GetInstance().AddListener(noteMarket);
		DialogFlow visit = Main().FindSlotByName(VisitCity).GetAction();
		Main().NavigationBar.ShowFlow(visit);
		visit.OnTextChosen("Fq6i5qCI", 1);
		Main().NavigationBar.Refresh();
		// Next is clicked up to three times until options appear, so the number of lines before
		// them may vary.
		for (int i = 0; i < 3 && Main().NavigationBar.ChoiceRoot.childCount == 0; i++)
		{
			Start.Click("GameScreen/StatsPanel/NextButton");
		}
		Start.Click("GameScreen/StatsPanel/ChoiceRoot/Option2");
		// The wage is 150 times Charisma over 100 in integer division; e.g. Charisma 7 pays 1050 /
		// 100 = 10.
		Assert.Equal(150 * team.Charisma / 100, team.GetGold());
		Start.Click("GameScreen/StatsPanel/NextButton");
		visit.OnTextChosen("GpuG5biC", 1);
		Main().NavigationBar.Refresh();
		Start.Click("GameScreen/StatsPanel/NextButton");
		EventBus.GetInstance().RemoveListener(noteMarket);
		// The market option sends Code26 exactly once; the listener was removed first so it does
		// not outlive the test.
		Assert.Single(markets);
	}

	// The blank option of RandomEventHandler's visit: a foe, whom the hero may fight (Code1 with the foe's team).
	[Fact]
	public void AnEventCityOffersAFight()
	{
		GameScreen screen = NewHero();
		List<object> teams = new List<object>();
		EventListener noteTeam = (kind, payload) =>
		{
			if (kind == EventBus.EventKind.Code1)
			{
				teams.Add(payload);
			}
		};
		EventBus.GetInstance().AddListener(noteTeam);
		DialogFlow visit = screen.Hud2.GetCityItem("").GetAction();
		Main().NavigationBar.ShowFlow(visit);
		visit.OnTextChosen("", 2);
		Main().NavigationBar.Refresh();
		for (int i = 0; i < 3 && Main().NavigationBar.ChoiceRoot.childCount == 0; i++)
		{
			Start.Click("GameScreen/StatsPanel/NextButton");
		}
		Assert.Equal("IL+O5Ye7", Engine.FindPath("GameScreen/StatsPanel/ChoiceRoot/Option1").GetComponentInChildren<Text>().text);
		Start.Click("GameScreen/StatsPanel/ChoiceRoot/Option1");
		EventBus.GetInstance().RemoveListener(noteTeam);
		// The second option carries a fixed label, and clicking it sends Code1 exactly once, with
		// a Team as its payload.
		Assert.IsType<Team>(Assert.Single(teams));
	}

	[Fact]
	public void AnEncounterRollsAPlaceAndSendsItsBattle()
	{
		GameScreen screen = NewHero();
		Start.Click("GameScreen/InfoButton");
		Start.Click("GameScreen/InfoPanel/rollButton");
		Assert.False(screen.InfoPanel.gameObject.activeSelf);
		Assert.Equal(Card.CardKind.Locked, Staged[0].Kind);
		Assert.Equal(1, Staged[0].Weight);
		// The roll closes the info panel and stages a Locked card of weight 1 keyed by the city
		// the player is now in.
		Assert.Equal(Staged[0].GetKey(), screen.GetSession().currCityId);
		// A second roll draws its own twelve steps in place of the first's.
		Start.Click("GameScreen/InfoButton");
		Start.Click("GameScreen/InfoPanel/rollButton");
		// The private steps list is read by reflection; after the second roll it must still hold
		// 12 entries, not 24.
		Assert.Equal(12, ((List<string>)typeof(EncounterPanel).GetField("steps", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen.InfoPanel)).Count);
	}
}
