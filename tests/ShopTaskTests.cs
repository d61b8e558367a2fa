using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// City shops, the daily mall, the market and the gem-goods shop; tasks, the dialogue that offers them,
// the mission panel and the pursuit message. Names and texts are hidden literals: only a blank name
// finds an item (each catalog's first), so the goods bought are those.
public class ShopTaskTests
{
	private static void Click(GameObject go)
	{
		Program.Click(go);
		Engine.RunFrames(1);
	}

	private static Transform Row(Transform list, int index)
	{
		return list.GetChild(index);
	}

	// A city whose shop lists hold blank names among hidden ones (Card.Init's "t4eJ5bee").
	private static Card City(GameScreen screen)
	{
		return Card.Create(screen, "t4eJ5bee", Card.CardKind.Plain);
	}

	// A task as UnitCard.CreateActionEntry makes one, with a condition and a reward the test can read.
	private static SaveData Task(string id, string stat, int count, int reward)
	{
		SaveData task = new SaveData();
		task.Id = id;
		task.Active = false;
		task.SetDialogue(id);
		task.AddStats(stat + "|" + count);
		task.SetFlags(StringDecoder.oag("h5O25Lik") + "+" + reward);
		return task;
	}

	// StageController's dialogue offers the task; the close of its last line takes it (Board.Dialogue.ShowDialog), after
	// whatever line the board still shows.
	private static void Take(GameScreen screen, SaveData task)
	{
		screen.Board.Dialogue.ShowDialog(task);
		screen.Board.Dialogue.RefreshBoard();
		for (int i = 0; i < 5 && !TaskManager.Instance().ActiveTasks().Contains(task); i++)
		{
			Start.Click("GameScreen/StatsPanel/NextButton");
		}
	}

	[Fact]
	public void LearningASectSkillPaysItsPriceAndClosesTheList()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		int gold = screen.GetSession().GetGold();
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code28, Card.Create(screen, screen.GetCurrentCity().menPai, Card.CardKind.Plain));
		Assert.True(screen.MessageHandler.gameObject.activeSelf);
		Assert.Equal(18, screen.MessageHandler.ContentRoot.childCount);
		Click(Row(screen.MessageHandler.ContentRoot, 0).Find("").gameObject);
		Assert.False(screen.MessageHandler.gameObject.activeSelf);
		Assert.Equal(gold, screen.GetSession().GetGold());
		Assert.True(screen.Dialog.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingInACityShopPutsTheGoodInTheBag()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		int bag = screen.GetResources().GetBagQuantity("");
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code29, City(screen));
		Assert.Equal(1, screen.MessageHandler.ContentRoot.childCount);
		Click(Row(screen.MessageHandler.ContentRoot, 0).Find("UnV0dG9u").gameObject);
		Assert.True(screen.MailPanel.gameObject.activeSelf);
		Start.Click("GameScreen/MailPanel/ConfirmButton");
		Assert.False(screen.MailPanel.gameObject.activeSelf);
		Assert.Equal(bag + 1, screen.GetResources().GetBagQuantity(""));
	}

	// Code30's shop asks three times the catalog price that Code29's asks; goods no catalog knows aren't listed.
	[Fact]
	public void TheMaterialShopAsksThreeTimesThePrice()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		Card city = City(screen);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code29, city);
		string price = Row(screen.MessageHandler.ContentRoot, 0).Find("UnV0dG9u/RGV4dA==").GetComponent<Text>().text;
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code30, city);
		Engine.RunFrames(1);
		Assert.Equal(city.Nouns.FindAll(name => name == "").Count, screen.MessageHandler.ContentRoot.childCount);
		string tripled = Row(screen.MessageHandler.ContentRoot, 0).Find("UnV0dG9u/RGV4dA==").GetComponent<Text>().text;
		Assert.Equal(StringDecoder.opm("+ZO25LikIA==") + 1200, price);
		Assert.Equal(StringDecoder.opm("+ZO25LikIA==") + 3600, tripled);
	}

	// Forging (Code31), making (Code33) and upgrading (Code34) list only items with a recipe; the blank names
	// find each catalog's first item, which has none, so the lists open empty.
	[Fact]
	public void RecipeShopsListNothingWithoutARecipe()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		Card deck = Card.Create(screen, screen.GetCurrentCity().menPai, Card.CardKind.Plain);
		foreach (EventBus.EventKind kind in new[] { EventBus.EventKind.Code31, EventBus.EventKind.Code33, EventBus.EventKind.Code34 })
		{
			EventBus.GetInstance().Dispatch(kind, deck);
			Engine.RunFrames(1);
			Assert.True(screen.MessageHandler.gameObject.activeSelf);
			Assert.Equal(0, screen.MessageHandler.ContentRoot.childCount);
		}
	}

	// The daily mall opens from GameScreen's CloseButton; a good whose daily count is spent (the hidden limits read
	// as 0) is refused and costs nothing.
	[Fact]
	public void TheDailyMallRefusesAGoodWhoseCountIsSpent()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		Start.Click("GameScreen/CloseButton");
		Assert.True(screen.ResetPanel.gameObject.activeSelf);
		Assert.Equal(12, screen.ResetPanel.ContentRoot.childCount);
		int points = screen.GetSession().GetTrainingPoints();
		Click(Row(screen.ResetPanel.ContentRoot, 0).Find("1YbOoav9").gameObject);
		Assert.Equal(points, screen.GetSession().GetTrainingPoints());
		Assert.Equal(0, screen.GetSession().StatMap["OQ=="]);
	}

	// The counts go back to their daily limits when the server's date differs from the last visit's.
	[Fact]
	public void TheMallsCountsResetOnANewServerDate()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		Hashtable counts = screen.GetSession().StatMap;
		Start.Click("GameScreen/CloseButton");
		counts["OQ=="] = 5;
		screen.ResetPanel.BuildItemList();
		Assert.Equal(5, counts["OQ=="]);
		screen.GetSession().TimeStampA = screen.pendingSeconds - 90000;
		screen.ResetPanel.BuildItemList();
		Assert.Equal(0, counts["OQ=="]);
		Assert.Equal(screen.pendingSeconds, screen.GetSession().TimeStampA);
	}

	// The market (Code26, sent by the city visit's option) and the gem-goods shop (Code45, MainScreen's search
	// button) open on MainScreen; their goods' names are all hidden, so none is offered.
	[Fact]
	public void TheMarketAndTheGemShopOpenFromMainScreen()
	{
		Start.Fresh();
		Start.NewGame();
		MainScreen main = Object.FindObjectOfType<MainScreen>();
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code26, null);
		Assert.True(main.InventoryPanel.gameObject.activeSelf);
		Assert.Equal(0, main.InventoryPanel.ItemsRoot.childCount);
		main.OnSearchClick();
		Assert.True(main.SearchPanel.gameObject.activeSelf);
		Assert.Equal(0, main.SearchPanel.ListRoot.childCount);
	}

	[Fact]
	public void ATaskTakenFromTheDialogueCompletesByItsConditionAndPaysItsReward()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		SaveData task = Task("t1", "x", 2, 100);
		Take(screen, task);
		Assert.Contains(task, TaskManager.Instance().ActiveTasks());
		int before = screen.GetSession().GetPrimaryStat();
		Assert.Equal(0, TaskManager.Instance().TriggerTasksByName(null, "x", 1));
		Assert.Contains(task, TaskManager.Instance().ActiveTasks());
		Assert.Equal(1, TaskManager.Instance().TriggerTasksByName(null, "x", 2));
		Assert.DoesNotContain(task, TaskManager.Instance().ActiveTasks());
		Assert.Equal(before + 100, screen.GetSession().GetPrimaryStat());
	}

	// A trigger counts only for tasks of its place (or of none) and for the stats they ask.
	[Fact]
	public void TriggersCountOnlyForTheirPlaceAndStat()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		SaveData task = Task("t2", "x", 1, 0);
		task.LocationName = "here";
		TaskManager.Instance().AddTask(task);
		Assert.Equal(1, TaskManager.Instance().TriggerTasksByName("there", "x", 1));
		Assert.Equal(1, TaskManager.Instance().TriggerTasksByName("here", "y", 1));
		Assert.Contains(task, TaskManager.Instance().ActiveTasks());
		Assert.Equal(0, TaskManager.Instance().TriggerTasksByName("here", "x", 1));
		Assert.DoesNotContain(task, TaskManager.Instance().ActiveTasks());
	}

	// The sect's report task (made again when a sect task ends) has no reward flags; finishing it just ends it.
	[Fact]
	public void TheSectReportTaskFinishesWithoutReward()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		SaveData report = SaveData.CreateDefault(screen);
		Assert.Contains(report, TaskManager.Instance().ActiveTasks());
		report.Finish(screen);
		Assert.DoesNotContain(report, TaskManager.Instance().ActiveTasks());
		// A task read back from a save without its flags entry finishes the same way.
		SaveData back = SaveData.FromHashtable(new Hashtable { { StringDecoder.oad("JWxl"), "t9" } });
		TaskManager.Instance().AddTask(back);
		back.Finish(screen);
		Assert.DoesNotContain(back, TaskManager.Instance().ActiveTasks());
	}

	// The mission panel (Code49) lists the tasks; its button abandons one, and an auto-task is cancelled on its tab.
	[Fact]
	public void TheMissionPanelAbandonsTasksAndCancelsAutoTasks()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		SaveData task = Task("t3", "x", 1, 0);
		Take(screen, task);
		SaveData auto = new SaveData();
		auto.Id = "a1";
		auto.SetFlags();
		TaskManager.Instance().AddTask(auto);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code49, null);
		Assert.True(screen.TimerPanel.gameObject.activeSelf);
		Assert.Equal(1, screen.TimerPanel.QuestListTransform.childCount);
		Click(Row(screen.TimerPanel.QuestListTransform, 0).Find("wHV0dG9u").gameObject);
		Assert.DoesNotContain(task, TaskManager.Instance().ActiveTasks());
		Click(screen.TimerPanel.ItemsTabButton.gameObject);
		Assert.Equal(1, screen.TimerPanel.ItemListTransform.childCount);
		Click(Row(screen.TimerPanel.ItemListTransform, 0).Find("Q2FuY2VsQnV0dG9u").gameObject);
		Assert.False(TaskManager.Instance().AutoTasks().ContainsKey("a1"));
	}

	// Tracking a target costs 500 + 2500 gold for the strongest (rank 0); without the gold it is refused.
	[Fact]
	public void TrackingATargetIsPaidInGold()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		PlayerSave session = screen.GetSession();
		session.TaskRecords.Add("target|0|0");
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code49, null);
		Click(screen.TimerPanel.OptionsTabButton.gameObject);
		GameObject track = Row(screen.TimerPanel.OptionListTransform, 0).Find("QnVmZmVySW5mbw==/63RuTA==").gameObject;
		Click(track);
		Start.Click("GameScreen/Dialog/ConfirmButton");
		Assert.Null(session.zjStr);
		Assert.EndsWith(StringDecoder.DecodeBuyText("6IGa6IKh5bCP5oiQ77yM6KaB6YeN5paw54Gw5Y2356WP0qP7LjjnMorojrfjgIDvvIzlvZPliY3mi6XmnInlgLw6"), screen.Dialog.MessageText.text);
		session.AddGold(3000 - session.GetGold(), true);
		Click(track);
		Start.Click("GameScreen/Dialog/ConfirmButton");
		Assert.Equal(0, session.GetGold());
		Assert.StartsWith("target", session.zjStr);
	}

	// An auto-task's flags raise the growth that GameScreen's one-second tick pays every ten ticks.
	[Fact]
	public void AutoTasksRaiseTheGainsOfTheTick()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		SaveData auto = new SaveData();
		auto.Id = "a2";
		auto.SetFlags(StringDecoder.nnd("bJO25Lik") + "+5");
		TaskManager.Instance().AddTask(auto);
		int growth = TaskManager.Instance().GetGrowthB();
		Assert.Equal(5 + screen.GetCurrentCity().GetProLevel() + 1, growth);
		int before = screen.GetSession().GetPrimaryStat();
		Engine.RunSeconds(12f);
		Assert.Equal(before + growth, screen.GetSession().GetPrimaryStat());
	}

	// Time away (the server clock past the stamp left at the pause) pays the gains of every ten seconds at the next sync
	// (the game's clock runs ahead of the server's here, by the few seconds of the start).
	[Fact]
	public void OfflineTimePaysTheGainsAtTheNextSync()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		int before = screen.GetSession().GetPrimaryStat();
		screen.OnApplicationPause(true);
		screen.GetSession().TimeStampC -= 1000;
		screen.OnApplicationPause(false);
		Engine.RunSeconds(1f);
		Assert.InRange(screen.GetSession().GetPrimaryStat() - before, TaskManager.Instance().GetGrowthB() * 95, TaskManager.Instance().GetGrowthB() * 101);
	}

	// A pursuit message (as restored from the save) counts down with each game tick on the map (the board closed, as
	// travel has it) and, at its end, is sent as Code16 to GameScreen.
	[Fact]
	public void APursuitMessageExpiresIntoCode16()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		List<object> sent = new List<object>();
		EventListener listener = (kind, payload) =>
		{
			if (kind == EventBus.EventKind.Code16)
			{
				sent.Add(payload);
			}
		};
		EventBus.GetInstance().AddListener(listener);
		screen.Board.EndStage();
		screen.GetSession().zhuishaMp = "\u5C11\u6797\u6D3E";
		screen.GetSession().zhuishaTime = 2;
		TimedMessageController.Instance().RestoreSavedMessage();
		TimedMessage message = TimedMessageController.Instance().PrimaryMessage;
		TimedMessageController.Instance().UpdateMessage();
		Assert.Empty(sent);
		TimedMessageController.Instance().UpdateMessage();
		EventBus.GetInstance().RemoveListener(listener);
		TimedMessageController.Instance().ClearAll();
		Assert.Equal(new object[] { message }, sent);
	}
}
