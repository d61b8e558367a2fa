/*
 * Drives the team, sect, bag and NPC screens of a fresh game through simulated clicks and checks
 * the state they leave in the team, the hero, the backpack and the event stream. Each test first
 * builds a session through a setup helper: Team for the main screen with named members, Hero for a
 * hero whose first stage is closed, OnTheBoard for a hero visiting its sect's city. Click steps
 * one frame after the click and Tap does not, so tests that need a panel rebuilt use Click.
 * Start.Heard is called before the dispatch it watches, and the list it returns collects each
 * payload sent for that event kind. Message reads only the newest text of a dialog.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Core.Utils;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Xunit;

// The sect roster, NPC cards, gifts and training; the team, formation, healing, character
// detail, skills and the bag.
public class NpcTeamTests
{
	/// <summary>
	/// Used where the clicked handler's effect, or a panel it opens, only shows after a frame.
	/// </summary>
	private static void Click(Component component)
	{
		// The click goes through Program.Click on the component's GameObject, so any component on
		// the button or card can be passed.
		Program.Click(component.gameObject);
		Engine.RunFrames(1);
	}

	// The last message the dialog shows (it adds each message to the one it shows).
	private static string Message(MessageDialog dialog)
	{
		// Split with StringSplitOptions.None keeps empty pieces, so text without the separator
		// comes back whole as the single element, and text ending in the separator yields an empty
		// last piece.
		string[] parts = dialog.MessageText.text.Split(new string[] { StringDecoder.@out("oQo=") }, StringSplitOptions.None);
		// The last piece is the newest message, since the dialog appends each message to the text
		// it shows.
		return parts[parts.Length - 1];
	}

	// A new hero, and on the main screen a team of the members the story adds by name.
	private static MainScreen Team(params string[] members)
	{
		// Fresh comes before NewGame here and in every other setup of this class, so each test
		// begins its own session.
		Start.Fresh();
		Start.NewGame();
		// FindObjectOfType returns the first active MainScreen in the scene; NewGame is expected
		// to have made one.
		MainScreen main = Object.FindObjectOfType<MainScreen>();
		foreach (string member in members)
		{
			main.GetCurrentTeam().AddMemberByName(member);
		}
		return main;
	}

	[Fact]
	public void SectRosterOpensOneMember()
	{
		// No extra members: the roster lists sects from the name generator, not the team.
		MainScreen main = NpcTeamTests.Team();
		main.OnMPKeyClick();
		Engine.RunFrames(1);
		TopicMenu roster = main.MailPanel;
		Assert.True(roster.gameObject.activeSelf);
		// One topic row per descriptor, so the list's size follows the generator's data.
		Assert.Equal(NameGenerator2.GetInstance().Descriptors.Count, roster.topicContainer.childCount);
		// Index 2 needs at least three descriptors; the same index is then clicked as a row, which
		// ties row order to descriptor order.
		string sect = NameGenerator2.GetInstance().Descriptors[2];
		NpcTeamTests.Click(roster.topicContainer.GetChild(2));
		// The member list for the clicked sect must have one row per title in its set.
		List<string> members = NameGenerator2.GetInstance().FindTitleSet(sect);
		Assert.True(roster.subPanel.gameObject.activeSelf);
		Assert.Equal(members.Count, roster.subContainer.childCount);
		// Clicking row 1 opens that member's card, so the name shown must equal members[1].
		NpcTeamTests.Click(roster.subContainer.GetChild(1));
		CharacterInfoPanel info = main.ShopPanel;
		Assert.True(info.gameObject.activeSelf);
		Assert.Equal(members[1], info.NameText.text);
		// A tap closes the member list first, then the roster.
		roster.OnTap(null);
		Assert.False(roster.subPanel.gameObject.activeSelf);
		Assert.True(roster.gameObject.activeSelf);
		roster.OnTap(null);
		Assert.False(roster.gameObject.activeSelf);
	}

	[Fact]
	public void StatIsRaisedForMedals()
	{
		// The single named member becomes GetMembers()[0], whose stats the panel's buttons raise.
		MainScreen main = NpcTeamTests.Team("J52o6LaK");
		Team team = main.GetCurrentTeam();
		// 500 medals cover every price in this test.
		team.AddMedals(500);
		Combatant member = team.GetMembers()[0];
		main.OnEquipClick();
		Engine.RunFrames(1);
		CharacterPanel panel = main.TeamPanel;
		Assert.Equal("J52o6LaK", panel.NameText.text);
		// Read just before the click, since the price is derived from the current value.
		int hp = member.GetMaxHp();
		NpcTeamTests.Click(panel.UpgradeStatOneButton);
		// Each raise of max HP adds 4.
		Assert.Equal(hp + 4, member.GetMaxHp());
		// The price is hp / 35 + 1 in integer division, so 100 HP costs 3 and leaves 497.
		Assert.Equal(500 - (hp / 35 + 1), team.GetMedals());
		// The gold line ends with the medal count, so it is refreshed within the click's frame.
		Assert.EndsWith("" + team.GetMedals(), panel.GoldText.text);
		// Gear's HP bonus stays apart from the raised base.
		member.GetGear().AddMaxHp(30);
		hp = member.GetMaxHp();
		NpcTeamTests.Click(panel.UpgradeStatOneButton);
		Assert.Equal(hp + 4, member.GetMaxHp());
	}

	[Fact]
	public void BulkRaiseTakesTheCountPicked()
	{
		MainScreen main = NpcTeamTests.Team("J52o6LaK");
		Team team = main.GetCurrentTeam();
		team.AddMedals(500);
		Combatant member = team.GetMembers()[0];
		int atk = member.GetAtk();
		main.OnEquipClick();
		Engine.RunFrames(1);
		// The bulk button opens the count picker instead of raising at once.
		NpcTeamTests.Click(main.TeamPanel.BulkUpgradeStatTwoButton);
		QuantityDialog picker = main.RankingPanel;
		Assert.True(picker.gameObject.activeSelf);
		// Two plus clicks from a start of 1 pick 3 raises, which is why attack rises by 3.
		NpcTeamTests.Click(picker.PlusButton);
		NpcTeamTests.Click(picker.PlusButton);
		NpcTeamTests.Click(picker.ConfirmButton);
		Assert.Equal(atk + 3, member.GetAtk());
		// The attack price is attack / fold + 1 (fold 3 up to 50, 2 above): 17, 26 and 27 from 50.
		Assert.Equal(500 - 70, team.GetMedals());
	}

	[Fact]
	public void RaiseIsRefusedWithoutMedalsOrAtTheCap()
	{
		MainScreen main = NpcTeamTests.Team("J52o6LaK");
		Team team = main.GetCurrentTeam();
		Combatant member = team.GetMembers()[0];
		// Adding the negative of a stat zeroes it, so the first raise costs 0 / fold + 1 = 1.
		member.AddDef(-member.GetDef());
		member.AddSpd(-member.GetSpd());
		main.OnEquipClick();
		Engine.RunFrames(1);
		// No medals yet: defence stays 0 and the refusal is the newest message.
		NpcTeamTests.Click(main.TeamPanel.UpgradeStatThreeButton);
		Assert.Equal(0, member.GetDef());
		Assert.Equal(StringDecoder.ovb("9ueCuemCveS/oeS6gOmHkemZhOaKpA=="), NpcTeamTests.Message(main.DialogPanel));
		// Defence and speed rise for good; their cap is 50 + 40 for each cleared stage (none yet).
		team.AddMedals(10000);
		NpcTeamTests.Click(main.TeamPanel.UpgradeStatThreeButton);
		Assert.Equal(1, member.GetDef());
		// 10000 less the price of 1 for defence at 0.
		Assert.Equal(9999, team.GetMedals());
		// Speed goes from 0 to 89, one below 90.
		member.AddSpd(89);
		NpcTeamTests.Click(main.TeamPanel.UpgradeStatFourButton);
		Assert.Equal(90, member.GetSpd());
		// Speed 89 is above 50, so the fold is 2: 89 / 2 + 1 = 45, leaving 9954.
		Assert.Equal(9999 - (89 / 2 + 1), team.GetMedals());
		int medals = team.GetMedals();
		// At 90 a further raise neither changes speed nor takes medals.
		NpcTeamTests.Click(main.TeamPanel.UpgradeStatFourButton);
		Assert.Equal(90, member.GetSpd());
		Assert.Equal(medals, team.GetMedals());
		// The refusal text ends with the cap it hit, 90 here.
		Assert.Equal(StringDecoder.ovb("9ueCuembtO+8jOacrOWFs+WNoeeahOmtlOaKpOS4jeWPr+aPkOWNhw==") + 90, NpcTeamTests.Message(main.DialogPanel));
	}

	[Fact]
	public void FormationTakesUpToThreeFighters()
	{
		// Four members, one more than the formation holds.
		MainScreen main = NpcTeamTests.Team("J52o6LaK", "rLKJ6aao5YS/", "iqO05pa55oCd", "n4eV5769");
		main.OnTeamClick();
		Engine.RunFrames(1);
		FormationPanel formation = main.BattlePanel;
		Assert.True(formation.gameObject.activeSelf);
		// Every member starts on the bench, one card each.
		Assert.Equal(4, formation.benchRoot.childCount);
		// Tap takes no frame, and each tap moves the current first bench card out, so two taps in
		// a row move members 0 and 1.
		NpcTeamTests.Tap(formation.benchRoot.GetChild(0).Find("RestButtonTapImage"));
		NpcTeamTests.Tap(formation.benchRoot.GetChild(0).Find("RestButtonTapImage"));
		List<Combatant> members = main.GetCurrentTeam().GetMembers();
		Assert.Equal(2, formation.reserveSlots.childCount);
		// isLocked marks the members placed in the formation; the third is still on the bench.
		Assert.True(members[0].isLocked && members[1].isLocked);
		Assert.False(members[2].isLocked);
		// Two more taps reach a fourth member, but the formation stops at three slots.
		NpcTeamTests.Tap(formation.benchRoot.GetChild(0).Find("RestButtonTapImage"));
		NpcTeamTests.Tap(formation.benchRoot.GetChild(0).Find("RestButtonTapImage"));
		Assert.Equal(3, formation.reserveSlots.childCount);
		// The refused fourth member stays unlocked.
		Assert.False(members[3].isLocked);
		// Back to the bench.
		NpcTeamTests.Tap(formation.reserveSlots.GetChild(0).Find("RestButtonTapImage"));
		Assert.Equal(2, formation.reserveSlots.childCount);
		Assert.False(members[0].isLocked);
	}

	[Fact]
	public void FormationStartsTheBattleItWasOpenedFor()
	{
		MainScreen main = NpcTeamTests.Team("J52o6LaK", "rLKJ6aao5YS/");
		// Code4 is the event the formation sends to start the fight; recording starts before any
		// click.
		List<object> started = Start.Heard(EventBus.EventKind.Code4);
		// An enemy team of one, built by name from the generator.
		Team enemies = NameGenerator2.GetInstance().CreateTeam(1, "iqO05pa55oCd");
		// Code1 with the enemy team opens the formation panel for that battle.
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code1, enemies);
		FormationPanel formation = main.BattlePanel;
		Assert.True(formation.gameObject.activeSelf);
		// Nobody in the formation: refused.
		NpcTeamTests.Click(formation.actionButton);
		// Nothing was sent for the refused start.
		Assert.Empty(started);
		Assert.Equal(StringDecoder.oox("doez5bCRMeS6uuWHuuaImA=="), NpcTeamTests.Message(main.DialogPanel));
		// Click, not Tap, so the bench card's move has run before the action button is pressed.
		NpcTeamTests.Click(formation.benchRoot.GetChild(0).Find("RestButtonTapImage"));
		NpcTeamTests.Click(formation.actionButton);
		// Exactly one start, carrying the same enemy team object that opened the panel.
		Assert.Equal(new object[] { enemies }, started);
		Assert.False(formation.gameObject.activeSelf);
	}

	[Fact]
	public void FormationHealsOneOrAllWithBiscuits()
	{
		MainScreen main = NpcTeamTests.Team("J52o6LaK", "rLKJ6aao5YS/");
		Team team = main.GetCurrentTeam();
		List<Combatant> members = team.GetMembers();
		// Healing by a negative amount takes HP away: the first member is 23 below max, the second
		// 10.
		members[0].Heal(-23);
		members[1].Heal(-10);
		main.OnTeamClick();
		Engine.RunFrames(1);
		FormationPanel formation = main.BattlePanel;
		// Healing opens once a chapter of the story has ended.
		NpcTeamTests.Click(formation.healButton);
		// The heal-all button is refused before the healing gate is open.
		Assert.Equal("功能暂未开放!", NpcTeamTests.Message(main.DialogPanel));
		main.DialogPanel.HideDialog(true);
		// The test opens the gate through this flag, and the finally block sets it back so later
		// tests see it off.
		AppConfig.IsMusicEnabled = true;
		try
		{
			// A click on a bench card's head heals that one member.
			NpcTeamTests.Click(formation.benchRoot.GetChild(0).Find("CardHead"));
			// No biscuits yet, so this member's heal is refused first.
			Assert.Equal("饼干不足", NpcTeamTests.Message(main.DialogPanel));
			main.DialogPanel.HideDialog(true);
			// Ten biscuits are given through the team's gem count.
			team.AddGems(10);
			// 5 HP a biscuit, rounded up: 5 for 23, 2 for 10.
			NpcTeamTests.Click(formation.benchRoot.GetChild(0).Find("CardHead"));
			Assert.Equal(members[0].GetMaxHp(), members[0].GetHp());
			// 23 HP at 5 a biscuit rounds up to 5, leaving 5 of 10.
			Assert.Equal(5, team.GetGems());
			NpcTeamTests.Click(formation.healButton);
			// Heal-all now only has the second member, 10 HP short, to fill.
			Assert.Equal(members[1].GetMaxHp(), members[1].GetHp());
			// 10 HP costs 2 biscuits, leaving 3.
			Assert.Equal(3, team.GetGems());
			Assert.Equal("已使用2个提拉米苏为全队恢复血量", NpcTeamTests.Message(main.DialogPanel));
		}
		finally
		{
			AppConfig.IsMusicEnabled = false;
		}
	}

	[Fact]
	public void HealPanelHealsWithMedicine()
	{
		MainScreen main = NpcTeamTests.Team("J52o6LaK", "rLKJ6aao5YS/");
		Team team = main.GetCurrentTeam();
		List<Combatant> members = team.GetMembers();
		// 25 and 40 below max; medicine heals 10 HP a unit.
		members[0].Heal(-25);
		members[1].Heal(-40);
		main.OnHealClick();
		Engine.RunFrames(1);
		HealPanel heal = main.SettingsPanel;
		Assert.True(heal.gameObject.activeSelf);
		// One row for each wounded member.
		Assert.Equal(2, heal.listContainer.childCount);
		NpcTeamTests.Click(heal.healButton);
		// Healing all is refused while the team holds no medicine.
		Assert.Equal("沒有藥品了", NpcTeamTests.Message(main.DialogPanel));
		main.DialogPanel.HideDialog(true);
		// Five units, not enough for the 3 plus 4 both members need.
		team.AddGems(5);
		// 10 HP a unit of medicine, rounded up; healing all stops when the medicine is out.
		NpcTeamTests.Click(heal.listContainer.GetChild(0).Find("btnUpgrade"));
		Assert.Equal(members[0].GetMaxHp(), members[0].GetHp());
		Assert.Equal(2, team.GetGems());
		int hp = members[1].GetHp();
		NpcTeamTests.Click(heal.healButton);
		// Healing all spends the last 2 units on the second member, 20 HP, leaving it still 20
		// short.
		Assert.Equal(hp + 20, members[1].GetHp());
		Assert.Equal(0, team.GetGems());
	}

	[Fact]
	public void DeployPanelMovesAnItemToStorageAndBack()
	{
		MainScreen main = NpcTeamTests.Team();
		Backpack bag = main.GetCurrentTeam().GetBackpack();
		// AddItem returns the stack it put in the bag, the object later compared with
		// Assert.Equal.
		ItemBase sword = bag.AddItem("cbWB5pyo5byT", 1);
		main.OnPackClick();
		Engine.RunFrames(1);
		DeployPanel deploy = main.TaskPanel;
		Assert.True(deploy.gameObject.activeSelf);
		// The team list shows bag items, one row each.
		Assert.Equal(1, deploy.TeamContainer.childCount);
		// A row's button moves the item to storage; the extra frame lets both lists rebuild.
		NpcTeamTests.Click(deploy.TeamContainer.GetChild(0).Find("btnUpgrade"));
		Engine.RunFrames(1);
		Assert.Equal(new[] { sword }, bag.GetStorageItems());
		Assert.Empty(bag.GetBagItems());
		Assert.Equal(0, deploy.TeamContainer.childCount);
		Assert.Equal(1, deploy.ReserveContainer.childCount);
		// The storage row's button shows a label of its own.
		Assert.Equal(StringDecoder.osi("ipay"), deploy.ReserveContainer.GetChild(0).Find("btnUpgrade").GetComponentInChildren<Text>().text);
		// The storage row's button brings the same item back to the bag.
		NpcTeamTests.Click(deploy.ReserveContainer.GetChild(0).Find("btnUpgrade"));
		Engine.RunFrames(1);
		Assert.Equal(new[] { sword }, bag.GetBagItems());
		Assert.Empty(bag.GetStorageItems());
		Assert.Equal(1, deploy.TeamContainer.childCount);
		// The count line ends in bag count, a separator, and the bag's capacity from
		// GameTuning.BoardSize.
		Assert.EndsWith("1" + StringDecoder.osi("Rw==") + GameTuning.BoardSize, deploy.GoldText.text);
	}

	[Fact]
	public void DeployPanelRefusesAFullBag()
	{
		MainScreen main = NpcTeamTests.Team();
		Backpack bag = main.GetCurrentTeam().GetBackpack();
		// This item sits in storage while the bag is filled.
		ItemBase kept = bag.AddItem("fqOO5rSb5YmR", 1);
		bag.MoveToStorage(kept);
		// The loop runs until the bag count reaches capacity, resolving a new item on each pass.
		for (int i = 0; bag.GetBagCount() < GameTuning.BoardSize; i++)
		{
			bag.MoveToBag(ResourceResolver.GetInstance().ResolveByTypes("cbWB5pyo5byT"));
		}
		main.OnPackClick();
		Engine.RunFrames(1);
		DeployPanel deploy = main.TaskPanel;
		// Moving the stored item back finds no room, so storage still holds it and the refusal is
		// shown.
		NpcTeamTests.Click(deploy.ReserveContainer.GetChild(0).Find("btnUpgrade"));
		Assert.Equal(new[] { kept }, bag.GetStorageItems());
		Assert.Equal("隊伍已滿", NpcTeamTests.Message(main.DialogPanel));
	}

	[Fact]
	public void DeployPanelSellsThroughTheCountPicker()
	{
		MainScreen main = NpcTeamTests.Team();
		Backpack bag = main.GetCurrentTeam().GetBackpack();
		// Four of one item, so the single bag row is this stack.
		bag.AddItem("cbWB5pyo5byT", 4);
		ItemBase sword = bag.GetBagItems()[0];
		// Read before selling, since the stack's starting count is what is compared.
		int owned = sword.GetQuantity();
		main.OnPackClick();
		Engine.RunFrames(1);
		// A shop of the story puts the panel in its selling mode.
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code22, null);
		Engine.RunFrames(1);
		DeployPanel deploy = main.TaskPanel;
		// In selling mode the row's button opens the count picker rather than moving the item.
		NpcTeamTests.Click(deploy.TeamContainer.GetChild(0).Find("btnUpgrade"));
		QuantityDialog picker = main.RankingPanel;
		Assert.True(picker.gameObject.activeSelf);
		// From a start of 1, one plus click picks 2 to sell.
		NpcTeamTests.Click(picker.PlusButton);
		NpcTeamTests.Click(picker.ConfirmButton);
		Assert.Equal(owned - 2, sword.GetQuantity());
		// The row reads display name, a separator, then the count, so the text after those two is
		// the count alone.
		Assert.Equal("" + sword.GetQuantity(), deploy.TeamContainer.GetChild(0).Find("txtName").GetComponent<Text>().text.Substring(sword.GetDisplayName().Length + StringDecoder.osg("vSA=").Length));
	}

	[Fact]
	public void TemplateIsTaughtToAMember()
	{
		MainScreen main = NpcTeamTests.Team("J52o6LaK", "rLKJ6aao5YS/");
		Backpack bag = main.GetCurrentTeam().GetBackpack();
		// Two copies of a manual, which the bag lists among its templates.
		bag.AddItem("75OB5ouz5aWX", 2);
		ItemBase manual = bag.GetTemplateItems()[0];
		Combatant first = main.GetCurrentTeam().GetMembers()[0];
		main.OnPackClick();
		Engine.RunFrames(1);
		DeployPanel deploy = main.TaskPanel;
		// Templates show in the panel's third list, one row per stack.
		Assert.Equal(1, deploy.StorageContainer.childCount);
		// Nothing picked yet: the update of the picked manual has nothing to do.
		deploy.UpdateSelectedInfo();
		// The row's button opens the learning panel with one row per team member.
		NpcTeamTests.Click(deploy.StorageContainer.GetChild(0).Find("btnUpgrade"));
		ItemLearnPanel learn = main.NewsPanel;
		Assert.True(learn.gameObject.activeSelf);
		Assert.Equal(2, learn.itemContainer.childCount);
		Assert.Equal(first.name, learn.itemContainer.GetChild(0).Find(StringDecoder.oqx("gWV4dE5hbWU=")).GetComponent<Text>().text);
		// Teaching the first member takes one copy off the stack and closes the panel.
		NpcTeamTests.Click(learn.itemContainer.GetChild(0));
		Assert.Equal(1, manual.GetQuantity());
		Assert.False(learn.gameObject.activeSelf);
		// Back on the deploy panel, the manual's row now ends in the count left, 1.
		Assert.EndsWith("1", deploy.StorageContainer.GetChild(0).Find("txtName").GetComponent<Text>().text);
	}

	// A new hero on the game screen.
	// A new hero that has left its sect's hall (the stage after the tutorial) by the exit: the board is closed.
	private static GameScreen Hero()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		// EndStage right after NewGame closes the first stage's board.
		screen.Board.EndStage();
		return screen;
	}

	[Fact]
	public void HeroIsTrainedWithPoints()
	{
		GameScreen screen = NpcTeamTests.Hero();
		PlayerSave save = screen.GetSession();
		// 100 points make 5 training units at 20 points each.
		save.AddTrainingPoints(100);
		// The production panel's return button opens the sect's slots.
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code43, null);
		ItemListPanel slots = screen.ExtraHandler;
		Assert.True(slots.gameObject.activeSelf);
		// One row per sect slot in the session.
		Assert.Equal(save.SectSlots.Count, slots.ItemContainer.childCount);
		HeroProgress hero = save.SectSlots[0];
		Assert.Equal(hero.name, slots.ItemContainer.GetChild(0).Find(StringDecoder.oyt("袕JGE05a095a2X5ZCN")).GetComponent<Text>().text);
		// The row's button opens the training panel for the slot's hero.
		NpcTeamTests.Click(slots.ItemContainer.GetChild(0).Find(StringDecoder.oyt("/HV0dG9u")));
		UiPanel training = screen.NotificationPanel;
		Assert.True(training.gameObject.activeSelf);
		// 20 points make a unit; the points are the only thing the sword slot can use here.
		Transform points = training.ItemContainer.GetChild(0);
		Assert.Equal("5", points.GetComponent<Text>().text);
		// The row's button opens the count picker shared with the gift and sparring tests.
		NpcTeamTests.Click(points.Find(StringDecoder.Decode8("HXV0dG9u")));
		NpcTeamTests.Click(screen.MailPanel.PlusButton);
		// From 1, one plus click picks 2 units: 40 experience for the hero and 40 points spent,
		// leaving 60, which is 3 units.
		NpcTeamTests.Click(screen.MailPanel.ConfirmButton);
		Assert.Equal(40, hero.exp);
		Assert.Equal(60, save.GetTrainingPoints());
		Assert.Equal("3", points.GetComponent<Text>().text);
	}

	[Fact]
	public void TrainingStopsAtTheMaximumLevel()
	{
		GameScreen screen = NpcTeamTests.Hero();
		PlayerSave save = screen.GetSession();
		HeroProgress hero = save.SectSlots[1];
		// Experience lands 10 short of the top level, computed as levels below the cap times
		// experience per level.
		hero.AddExperience((save.GetMaxEnergy() - 1) * HeroProgress.ExpPerLevel - 10);
		// Thirty units' worth of points.
		save.AddTrainingPoints(20 * 30);
		// Code43 here is the refresh the training panel sends once training ends.
		List<object> refreshed = Start.Heard(EventBus.EventKind.Code43);
		// Code40 with slot index 1 opens the training panel for the hero picked above.
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code40, 1);
		UiPanel training = screen.NotificationPanel;
		NpcTeamTests.Click(training.ItemContainer.GetChild(0).Find(StringDecoder.Decode8("HXV0dG9u")));
		// Max picks all 30 units the points allow.
		NpcTeamTests.Click(screen.MailPanel.MaxButton);
		NpcTeamTests.Click(screen.MailPanel.ConfirmButton);
		// Ten units a round: the first round reaches the top level, the rest is given back.
		Assert.Equal(save.GetMaxEnergy(), hero.GetLevel());
		// Only one round of 10 units is spent, so 20 units' points come back: 400 points.
		Assert.Equal(20 * 20, save.GetTrainingPoints());
		Assert.False(training.gameObject.activeSelf);
		// One refresh, with true as its payload.
		Assert.Equal(new object[] { true }, refreshed);
	}

	// The skill list (SkillListPanel) as its Code36 table names what it shows: the hero, the kind of slot and the
	// slot. No sender in the code fills it under these keys (their keys are blank or hidden otherwise), so the test
	// hands it in as a scene would.
	private static void OpenSkills(GameScreen screen, Combatant hero, BuildingCategory kind, int slot)
	{
		// The hero goes in under two keys; the panel reads the kind of slot and the slot index
		// from the others.
		System.Collections.Hashtable table = new System.Collections.Hashtable();
		table[StringDecoder.oto("aLKzuN6bxrO0jqi4g7agvok=")] = hero;
		table[StringDecoder.oto("AImhvOmHtK3Ih9Ct3ZSVwq6p5JTp")] = kind;
		table[StringDecoder.oto("M4y1pem62EK4waT6foiiR5i2+GHz")] = hero;
		table[StringDecoder.oto("o5ag7Y+Pw5a/0rbM04iMMc+52l8=")] = slot;
		// Calling the panel's handler directly reaches only this panel; the frame after lets it
		// build its rows.
		screen.BuildingPanel.OnPanelEvent(EventBus.EventKind.Code36, table);
		Engine.RunFrames(1);
	}

	// The hero with three named secondary skills (the first two take the two secondary slots).
	private static Combatant Skilled(GameScreen screen)
	{
		Combatant hero = screen.GetCurrentCity();
		// Three secondary skills at level 1, one more than the hero has secondary slots.
		foreach (SkillKind kind in new[] { SkillKind.DistanceGuard, SkillKind.LowHealthEvasion, SkillKind.ExecuteLifesteal })
		{
			hero.AddSkill(ItemFactory.BuildSettingsByKind(kind, 1, 0));
		}
		return hero;
	}

	[Fact]
	public void SkillIsEquippedInASlot()
	{
		GameScreen screen = NpcTeamTests.Hero();
		Combatant hero = NpcTeamTests.Skilled(screen);
		// The third skill is the one outside the slots.
		Building spare = hero.GetSecondarySkills()[2];
		List<object> changed = Start.Heard(EventBus.EventKind.Code58);
		// Opening the list for secondary slot 0 leaves out the skill already in it.
		NpcTeamTests.OpenSkills(screen, hero, BuildingCategory.Secondary, 0);
		SkillListPanel skills = screen.BuildingPanel;
		// The skill in the slot isn't offered; the one in the other slot is, without its equip text.
		Assert.Equal(2, skills.itemContainer.childCount);
		// The row whose text child is active is the spare; the other row is the skill in slot 1.
		Transform row = skills.itemContainer.GetChild(0).Find(StringDecoder.otp("0XRleHQ=")).gameObject.activeSelf ? skills.itemContainer.GetChild(0) : skills.itemContainer.GetChild(1);
		Assert.False((row == skills.itemContainer.GetChild(0) ? skills.itemContainer.GetChild(1) : skills.itemContainer.GetChild(0)).Find(StringDecoder.otp("0XRleHQ=")).gameObject.activeSelf);
		// The button inside the row's panel puts that skill into slot 0.
		NpcTeamTests.Click(row.Find(StringDecoder.otp("yGFuZWwy")).Find(StringDecoder.otp("0Idl7Iqw2Izj+ILa576/")));
		Assert.Same(spare, hero.GetSecondaryLinks()[0]);
		// Code58 carries the hero once, after the change.
		Assert.Equal(new object[] { hero }, changed);
		Assert.False(skills.gameObject.activeSelf);
		// Swapping with the other slot's skill puts the replaced one there.
		Building other = hero.GetSecondaryLinks()[1];
		NpcTeamTests.OpenSkills(screen, hero, BuildingCategory.Secondary, 0);
		// The row without active text is slot 1's skill; picking it for slot 0 swaps the two
		// skills.
		for (int i = 0; i < skills.itemContainer.childCount; i++)
		{
			if (!skills.itemContainer.GetChild(i).Find(StringDecoder.otp("0XRleHQ=")).gameObject.activeSelf)
			{
				NpcTeamTests.Click(skills.itemContainer.GetChild(i).Find(StringDecoder.otp("yGFuZWwy")).Find(StringDecoder.otp("0Idl7Iqw2Izj+ILa576/")));
			}
		}
		Assert.Same(other, hero.GetSecondaryLinks()[0]);
		Assert.Same(spare, hero.GetSecondaryLinks()[1]);
	}

	[Fact]
	public void SkillIsForgotten()
	{
		GameScreen screen = NpcTeamTests.Hero();
		Combatant hero = NpcTeamTests.Skilled(screen);
		// The first general skill is the one shown in row 0 of the list for general slot 0.
		Building general = hero.GetGeneralSkills()[0];
		NpcTeamTests.OpenSkills(screen, hero, BuildingCategory.General, 0);
		SkillListPanel skills = screen.BuildingPanel;
		// The text child of a row starts forgetting, which asks before acting.
		NpcTeamTests.Click(skills.itemContainer.GetChild(0).Find(StringDecoder.otp("0XRleHQ=")));
		// Asked first; confirmed, the skill is gone.
		Assert.Contains(general, hero.GetGeneralSkills());
		NpcTeamTests.Click(screen.Dialog.ConfirmButton);
		// Only the confirm removes the skill, and it also closes the list.
		Assert.DoesNotContain(general, hero.GetGeneralSkills());
		Assert.False(skills.gameObject.activeSelf);
		// A secondary skill is forgotten the same way.
		Building spare = hero.GetSecondarySkills()[2];
		NpcTeamTests.OpenSkills(screen, hero, BuildingCategory.Secondary, 0);
		// In the secondary list, row 1 is the spare skill, not the one in slot 0.
		NpcTeamTests.Click(skills.itemContainer.GetChild(1).Find(StringDecoder.otp("0XRleHQ=")));
		NpcTeamTests.Click(screen.Dialog.ConfirmButton);
		Assert.DoesNotContain(spare, hero.GetSecondarySkills());
	}

	[Fact]
	public void LevelIsBoughtWithGold()
	{
		GameScreen screen = NpcTeamTests.Hero();
		Combatant hero = screen.GetCurrentCity();
		Building general = hero.GetGeneralSkills()[0];
		int level = general.GetLevel();
		NpcTeamTests.OpenSkills(screen, hero, BuildingCategory.General, 0);
		// The summary line ends with the session's gold, a refresh of the amount.
		Assert.EndsWith(" X " + screen.GetSession().GetGold() + "  ", screen.BuildingPanel.summaryText.text);
		Transform buy = screen.BuildingPanel.itemContainer.GetChild(0).Find(StringDecoder.otp("yGFuZWwy")).Find(StringDecoder.otp("0Idl7Iqw2Izj+ILa576/"));
		// The buy button asks first; the confirm without enough gold leaves the level as it was.
		NpcTeamTests.Click(buy);
		NpcTeamTests.Click(screen.Dialog.ConfirmButton);
		Assert.Equal(level, general.GetLevel());
		Assert.Equal(StringDecoder.otn("y7by/8vB6vKH/IHy8H2x6oXUyW6uop2HzYiPpo23hLOHoIq66L6h509SZMeEbVnEY9lriVk="), NpcTeamTests.Message(screen.Dialog));
		screen.Dialog.HideDialog(true);
		// The level's price comes from the skill's ComputeIncome.
		int price = general.ComputeIncome();
		// Gold of the price plus 7, so a buy leaves exactly 7.
		screen.GetSession().AddGold(price + 7, true);
		NpcTeamTests.Click(buy);
		NpcTeamTests.Click(screen.Dialog.ConfirmButton);
		Assert.Equal(level + 1, general.GetLevel());
		Assert.Equal(7, screen.GetSession().GetGold());
	}

	[Fact]
	public void CharacterDetailShowsTheHeroAndItsSlots()
	{
		GameScreen screen = NpcTeamTests.Hero();
		Combatant hero = NpcTeamTests.Skilled(screen);
		// The detail screen opens from this button and needs a frame to fill.
		screen.OnDWXXClick();
		Engine.RunFrames(1);
		UnitDetailPanel detail = screen.ShopPanel;
		Assert.True(detail.gameObject.activeSelf);
		// The title is a fixed prefix and the hero's skill power.
		Assert.Equal(StringDecoder.owf("5IiY5YqbIA==") + hero.GetSkillPower(), detail.TitleText.text);
		Assert.Equal("" + hero.GetAtk(), detail.AttackText.text);
		// Slot 0 starts with the name of the skill linked in the first secondary slot.
		Assert.StartsWith(hero.GetSecondaryLinks()[0].name, detail.SkillSlots[0].GetComponent<Text>().text);
		Assert.Equal(StringDecoder.owf("5Jeg"), detail.SkillSlots[2].GetComponent<Text>().text);
		// A change of the hero's skills (Code58) shows again.
		hero.AddAtk(5);
		// Code58 for the hero refreshes the screen without a frame.
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code58, hero);
		Assert.Equal("" + hero.GetAtk(), detail.AttackText.text);
	}

	[Fact]
	public void GearSetIsGivenToAFollower()
	{
		GameScreen screen = NpcTeamTests.Hero();
		// A follower is added by name to the session's list, making a second holder.
		screen.GetSession().suicongs.Add("6aem6Z+z");
		screen.OnDWXXClick();
		Engine.RunFrames(1);
		// The detail screen's button opens the slot picker with one row per gear set.
		NpcTeamTests.Click(screen.ShopPanel.ProButton);
		SlotPickerPanel picker = screen.ShopPanel.shopController;
		Assert.True(picker.gameObject.activeSelf);
		CharacterStats set = screen.GetSession().GetCompanions()[0];
		Assert.Equal(1, picker.ListRoot.childCount);
		// The row's image opens the list of holders for that set.
		NpcTeamTests.Click(picker.ListRoot.GetChild(0).Find(StringDecoder.owx("aW1hZGU=")));
		// The holders: the hero, then the followers.
		Assert.True(picker.OptionsPanel.activeSelf);
		// The hero comes first, so the follower is child 1.
		Assert.Equal(2, picker.SlotRoot.childCount);
		Transform follower = picker.SlotRoot.GetChild(1);
		Assert.Equal("6aem6Z+z", follower.Find(StringDecoder.owy("3WV4dA==")).GetComponent<Text>().text);
		// Picking the follower's image gives the set to it: SavedText keeps the holder's name and
		// the list closes.
		NpcTeamTests.Click(follower.Find(StringDecoder.owy("aW1hZGU=")));
		Assert.Equal("6aem6Z+z", set.SavedText);
		Assert.False(picker.OptionsPanel.activeSelf);
		// The row text is formatted with the set number, 1, and its holder's name.
		Assert.Equal(string.Format(StringDecoder.owx("1LuZ5L2TezB9Cu+8iHsxfeW3suijheWkh++8iQ=="), 1, "6aem6Z+z"), picker.ListRoot.GetChild(0).Find(StringDecoder.owx("ZGV4dA==")).GetComponent<Text>().text);
		// The holder's card: the character sheet.
		NpcTeamTests.Click(picker.ListRoot.GetChild(0).Find(StringDecoder.owx("aW1hZGU=")));
		// A click on the holder's row itself, not its image, opens the character sheet.
		NpcTeamTests.Click(picker.SlotRoot.GetChild(1));
		ItemDetailPanel sheet = screen.HelpPanel;
		Assert.True(sheet.gameObject.activeSelf);
		Assert.Equal("6aem6Z+z", sheet.NameText.text);
		// A tap closes the holders first, then the picker.
		picker.OnTap(null);
		Assert.True(picker.gameObject.activeSelf);
		picker.OnTap(null);
		Assert.False(picker.gameObject.activeSelf);
	}

	[Fact]
	public void BagShowsEachTabOnItsPage()
	{
		GameScreen screen = NpcTeamTests.Hero();
		Backpack bag = screen.GetResources();
		// Three of one usable item.
		bag.AddItem("erq/57Si", 3);
		Object.FindObjectOfType<MainScreen>().OnPackClick();
		Engine.RunFrames(1);
		ItemPanel panel = screen.EventHandler;
		Assert.True(panel.gameObject.activeSelf);
		Transform[] lists = new Transform[] { panel.OwnedListRoot, panel.FirstCategoryRoot, panel.SecondCategoryRoot, panel.ThirdCategoryRoot };
		// Tabs are clicked from last to first, so each click switches away from a different page.
		for (int tab = 3; tab >= 0; tab--)
		{
			NpcTeamTests.Click(panel.CategoryButtons[tab]);
			for (int page = 0; page < lists.Length; page++)
			{
				// After each click only that tab's page is active.
				Assert.Equal(page == tab, lists[page].gameObject.activeInHierarchy);
			}
		}
		// The equipped list stays shown on every tab.
		Assert.True(panel.EquippedListRoot.gameObject.activeInHierarchy);
		Assert.True(screen.gameObject.activeSelf);
		Assert.Equal(1, panel.ThirdCategoryRoot.childCount);
		// The usable item's count, 3, is shown on the third category's page.
		Assert.Equal("3", panel.ThirdCategoryRoot.GetChild(0).GetComponent<Text>().text);
	}

	[Fact]
	public void SellModeRelabelsTheListShown()
	{
		GameScreen screen = NpcTeamTests.Hero();
		Backpack bag = screen.GetResources();
		bag.AddItem("75OB5ouz5aWX", 2);
		Object.FindObjectOfType<MainScreen>().OnPackClick();
		Engine.RunFrames(1);
		ItemPanel panel = screen.EventHandler;
		// Tab 2 shows the templates list.
		NpcTeamTests.Click(panel.CategoryButtons[2]);
		// Showing the list clears its dirty flag.
		Assert.False(bag.templatesDirty);
		// Code22 is the sell-mode event the deploy test also sends.
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code22, null);
		// The list built before the event shows the sell button at once.
		Button sell = panel.SecondCategoryRoot.GetChild(0).Find(StringDecoder.orw("fXV0dG9u")).GetComponent<Button>();
		Assert.True(sell.gameObject.activeSelf);
		Assert.Equal(StringDecoder.orw(""), sell.GetComponentInChildren<Text>().text);
		// The list is built again with its own labels when it is shown next.
		Assert.True(bag.templatesDirty);
		// Tab 1 shows the materials list, whose flag turns the same way.
		NpcTeamTests.Click(panel.CategoryButtons[1]);
		Assert.False(bag.materialsDirty);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code22, null);
		Assert.True(bag.materialsDirty);
	}

	[Fact]
	public void BackpackStacksAndOverflowsToStorage()
	{
		MainScreen main = NpcTeamTests.Team();
		Backpack bag = main.GetCurrentTeam().GetBackpack();
		string[] gear = { "cbWB5pyo5byT", "cryv5byT", "fpy457ud5byT", "criD5omL5YiA", "fqOO5rSb5YmR", "cbWB6ZKi5omL5YiA", "cJu05pqu5YmR", "fpiU5YmR", "fpOB5YiA" };
		// A second piece of the same gear joins the first.
		bag.AddItem(gear[0], 1);
		// The starting quantity is read rather than assumed, since a stack may not begin at 1.
		int one = bag.GetBagItems()[0].GetQuantity();
		bag.AddItem(gear[0], 1);
		// Adding the same gear again grows the first stack instead of adding one.
		Assert.Single(bag.GetBagItems());
		Assert.Equal(one + 1, bag.GetBagItems()[0].GetQuantity());
		// The bag holds eight kinds; the ninth goes to storage, and more of it stacks there.
		for (int i = 1; i < gear.Length; i++)
		{
			bag.AddItem(gear[i], 1);
		}
		Assert.Equal(GameTuning.BoardSize, bag.GetBagCount());
		Assert.Equal(gear[8], Assert.Single(bag.GetStorageItems()).name);
		// The stored kind moves into the bag and gear[1] moves out to storage.
		bag.MoveToBag(bag.GetStorageItems()[0]);
		bag.MoveToStorage(bag.GetBagItems()[1]);
		int stored = bag.GetStorageItems()[0].GetQuantity();
		// Another gear[1] joins its stack in storage, not the bag.
		bag.AddItem(gear[1], 1);
		Assert.Equal(stored + 1, Assert.Single(bag.GetStorageItems()).GetQuantity());
		// Usables stack by name apart from the gear.
		bag.AddItem("erq/57Si", 2);
		bag.AddItem("erq/57Si", 3);
		// 2 + 3 of the same usable make one stack of 5.
		Assert.Equal(5, Assert.Single(bag.GetUsableItems()).GetQuantity());
		// Fragments that make up two whole stacks turn into two of the whole template.
		TemplateItem fragment = new TemplateItem("X%D");
		bag.Store(fragment, 1);
		// 1 + (2 x Level - 1) = 2 x Level fragments in all; with a Level of 5 that is 10, making 2
		// whole templates.
		bag.Store(fragment, 2 * fragment.Level - 1);
		Assert.Equal(2, Assert.Single(bag.GetTemplateItems()).GetQuantity());
		// The whole template is stored under its own name, not the fragment's.
		Assert.Equal("X", bag.GetTemplateItems()[0].name);
	}

	[Fact]
	public void BagTakesOneScaledItem()
	{
		MainScreen main = NpcTeamTests.Team();
		Backpack bag = main.GetCurrentTeam().GetBackpack();
		bag.AddItem("criD6KGj", 1);
		// A second scaled item does not join the bag; it goes to storage.
		bag.AddItem("f7276KGM6KGj", 1);
		Assert.IsType<ScaledItem>(Assert.Single(bag.GetBagItems()));
		Assert.Equal("f7276KGM6KGj", Assert.Single(bag.GetStorageItems()).name);
		// FindScaledItem returns the bag's scaled item, not the stored one.
		Assert.Same(bag.GetBagItems()[0], bag.FindScaledItem());
	}

	[Fact]
	public void GiftRaisesFriendlinessByGrade()
	{
		GameScreen screen = NpcTeamTests.Hero();
		// An NPC card of the other sect's key, made without a board.
		Combatant npc = CardFactory.GetInstance().CreateCard("MZme5q2m", 0, -1, false, 1f);
		Backpack bag = screen.GetResources();
		// Twelve of a usable item, the one marked as a gift below.
		bag.AddItem("erq/57Si", 12);
		// A second usable, left unmarked, so it stays out of the gift list.
		bag.AddItem("epm+6Iqx6bG8", 1);
		// An item the NPC cares for, of the lowest grade. (No item of the catalogs names a class that the NPCs' hidden
		// key holds, nor a grade in the form this panel writes it, so the test marks one.)
		ItemBase gift = bag.GetUsableItems()[0];
		gift.ClassName = npc.displayKey;
		gift.EmptyLabel = StringDecoder.Decode3("ybi46KeB");
		// Code39 with the NPC opens the gift list for it.
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code39, npc);
		UiPanel gifts = screen.NotificationPanel;
		Assert.True(gifts.gameObject.activeSelf);
		Assert.Equal(1, gifts.ItemContainer.childCount);
		// The row's count shows all 12 owned.
		Assert.Equal("12", gifts.ItemContainer.GetChild(0).Find("Number").GetComponent<Text>().text);
		NpcTeamTests.Click(gifts.ItemContainer.GetChild(0).Find("Button"));
		// Max picks all 12.
		NpcTeamTests.Click(screen.MailPanel.MaxButton);
		NpcTeamTests.Click(screen.MailPanel.ConfirmButton);
		// 20 x (1 - friendliness share) + 1 a piece, counted ten at a time, halved.
		Assert.Equal(21 * 12 / 2, npc.GetVigor());
		Assert.Equal(0, gift.GetQuantity());
		// A stack given to 0 leaves the bag's usables.
		Assert.DoesNotContain(gift, bag.GetUsableItems());
		Engine.RunFrames(1);
		// The list drops the row only on the next frame.
		Assert.Equal(0, gifts.ItemContainer.childCount);
	}

	// The hero visits a sect's city (the Passive route of the map): the hero stands on the board.
	private static GameScreen OnTheBoard()
	{
		GameScreen screen = NpcTeamTests.Hero();
		// Consuming the hero's sect as a Passive card starts the visit.
		Card.Consume(screen, screen.GetCurrentCity().menPai, Card.CardKind.Passive);
		Engine.RunFrames(1);
		return screen;
	}

	// An NPC's card of a chosen key on the board, made as the board makes a stage's cards (BattleView.PlaceSummons), so
	// that a test picks its sect and rank.
	private static UnitCard Npc(GameScreen screen, string key)
	{
		// The card's context is set before Initialize and the card added to Summons, the list
		// later checked for removal.
		UnitCard card = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.onj("N3Bj")).GetComponent<UnitCard>();
		card.gameContext = screen.Board;
		card.Initialize(key);
		screen.Board.Summons.Add(card);
		card.SetVisible(true);
		return card;
	}

	private static List<string> Choices(GameScreen screen)
	{
		List<string> texts = new List<string>();
		// Only active children count, so hidden options don't shift the list.
		Transform root = screen.StatsPanel.ChoiceRoot;
		for (int i = 0; i < root.childCount; i++)
		{
			if (root.GetChild(i).gameObject.activeSelf)
			{
				// The text of the option's Text component, read from its children.
				texts.Add(root.GetChild(i).GetComponentInChildren<Text>().text);
			}
		}
		return texts;
	}

	// A click on the NPC's portrait: the board's dialogue goes on to the card's menu. The clicks of the card's scenes
	// take no frame: the stage's turns start once its opening line is closed, and a visit's first round takes the
	// hero's unit off (Board.GetPlayerUnit), so a test talks to the NPCs before that.
	private static List<string> OpenMenu(GameScreen screen, UnitCard card)
	{
		// The click takes no frame, so the board's turns don't begin.
		Program.Click(card.transform.Find("image").gameObject);
		// Up to five lines are stepped through until choices appear; with none after five the list
		// comes back empty.
		for (int i = 0; i < 5 && NpcTeamTests.Choices(screen).Count == 0; i++)
		{
			Program.Click(screen.StatsPanel.NextButton.gameObject);
		}
		return NpcTeamTests.Choices(screen);
	}

	private static void Choose(GameScreen screen, int option)
	{
		// An option is picked by its child name, Option plus the index, without a frame.
		Program.Click(screen.StatsPanel.ChoiceRoot.Find("Option" + option).gameObject);
	}

	private static void Tap(Component component)
	{
		// Like Click, but without the frame, for the board's dialogue and menus.
		Program.Click(component.gameObject);
	}

	// NPCs of the hero's sect (the blank-named one) and of another, as the session's rosters hold them.
	private const string OwnSect = "MYuP5aaN";

	private const string OtherSect = "MZme5q2m";

	[Fact]
	public void BoardPlacesTheStageCardsAndTheLeader()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		BattleView board = screen.Board;
		// The sect's hall, which follows the tutorial: its leader's card holds the facility, the stage.
		Card stage = board.CurrentStage;
		Assert.Equal(stage.Label, board.LeaderUnit.unitKey);
		Assert.Same(stage, board.LeaderUnit.linkedFacility);
		// Then a card for each of the stage's extras, but for one that came in as a fighter (the hero's blank name).
		List<string> keys = new List<string>();
		foreach (UnitCard card in board.Summons)
		{
			keys.Add(card.unitKey);
			// Every placed card hangs under the board's left spawn point.
			Assert.Same(board.LeftSpawn, card.transform.parent);
		}
		List<string> expected = new List<string> { stage.Label };
		// The leader comes first, then each extra whose key matches no fighter's name, in the
		// stage's order.
		expected.AddRange(stage.Extras.FindAll(key => board.Units.TrueForAll(unit => unit.GetStats(true).name != key)));
		Assert.Equal(expected, keys);
		List<UnitCard> placed = new List<UnitCard>(board.Summons);
		// Ending the stage clears Summons; after a frame, Unity's == null is true for each card
		// destroyed.
		board.EndStage();
		Engine.RunFrames(1);
		Assert.Empty(board.Summons);
		Assert.True(placed.TrueForAll(card => card == null));
	}

	[Fact]
	public void LeaderOpensTheFacilityAndRefusesATrialWithoutItsTask()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		// The hall stage is a CardDeck, whose Catalog gives the count of sect skills.
		CardDeck deck = (CardDeck)screen.Board.CurrentStage;
		List<object> trials = Start.Heard(EventBus.EventKind.Code10);
		NpcTeamTests.OpenMenu(screen, screen.Board.LeaderUnit);
		// Option 0 opens the list with one row per catalog entry.
		NpcTeamTests.Choose(screen, 0);
		// Code28: the sect's skills.
		Assert.True(screen.MessageHandler.gameObject.activeSelf);
		Assert.Equal(deck.Catalog.Count, screen.MessageHandler.ContentRoot.childCount);
		// The promotion: no sect trial without the sect's trial task; a line, then the facility's menu again.
		NpcTeamTests.OpenMenu(screen, screen.Board.LeaderUnit);
		NpcTeamTests.Choose(screen, 1);
		// The line after option 1 is closed and the facility's four choices come back.
		Program.Click(screen.StatsPanel.NextButton.gameObject);
		Assert.Equal(4, NpcTeamTests.Choices(screen).Count);
		// No Code10 trial start was sent.
		Assert.Empty(trials);
	}

	[Fact]
	public void NpcCardMenusFollowSectAndRank()
	{
		GameScreen screen = NpcTeamTests.OnTheBoard();
		// Expected menus in visit order: the own sect at ranks 0, 3 and DeckSize, then the other
		// sect at the same ranks.
		string[][] menus = new string[][]
		{
			new string[] { StringDecoder.onl("iLu75Yqh"), StringDecoder.onl("iYiH56OL"), StringDecoder.onl(""), StringDecoder.onl("i6a75byA") },
			new string[] { StringDecoder.onl("iLu75Yqh"), StringDecoder.onl(""), StringDecoder.onl("iYiH56OL"), StringDecoder.onl("hYCB56S8"), StringDecoder.onl("hLCD5p+l"), StringDecoder.onl("hL6e6YCA"), StringDecoder.onl(""), StringDecoder.onl("i6a75byA") },
			new string[] { StringDecoder.ong(""), StringDecoder.ong(""), StringDecoder.ong(""), StringDecoder.ong("RKa75byA") },
			new string[] { StringDecoder.onl("iYiH56OL"), StringDecoder.onl(""), StringDecoder.onl("i6a75byA") },
			new string[] { StringDecoder.onl(""), StringDecoder.onl("iYiH56OL"), StringDecoder.onl("hLCD5p+l"), StringDecoder.onl("hYCB56S8"), StringDecoder.onl("ioub5o+9"), StringDecoder.onl(""), StringDecoder.onl("i6a75byA") },
			new string[] { StringDecoder.ong(""), StringDecoder.ong("RoiH56OL"), StringDecoder.ong("SoCB56S8"), StringDecoder.ong(""), StringDecoder.ong("RKa75byA") }
		};
		int menu = 0;
		foreach (string key in new[] { NpcTeamTests.OwnSect, NpcTeamTests.OtherSect })
		{
			// A newcomer, a ranked member, a sect's elder (rank 7 and up) with the facilities.
			foreach (int rank in new[] { 0, 3, GameTuning.DeckSize })
			{
				UnitCard card = NpcTeamTests.Npc(screen, key);
				card.Champion.SetProLevel(rank);
				// Each card is new, so menus don't carry state from the one before.
				Assert.Equal(menus[menu++], NpcTeamTests.OpenMenu(screen, card));
				// The last choice leaves the menu, which closes it before the next card opens.
				NpcTeamTests.Choose(screen, NpcTeamTests.Choices(screen).Count - 1);
			}
		}
	}

	[Fact]
	public void NpcGivesASectTask()
	{
		GameScreen screen = NpcTeamTests.OnTheBoard();
		UnitCard card = NpcTeamTests.Npc(screen, NpcTeamTests.OwnSect);
		NpcTeamTests.OpenMenu(screen, card);
		// Option 0 of the own sect's newcomer sets a pending action on the card.
		NpcTeamTests.Choose(screen, 0);
		Assert.NotNull(card.pendingAction);
		// Up to six steps, taking the first option or the next line, until the pending action
		// becomes an active task.
		for (int i = 0; i < 6 && !TaskManager.Instance().ActiveTasks().Contains(card.pendingAction); i++)
		{
			if (NpcTeamTests.Choices(screen).Count > 0)
			{
				NpcTeamTests.Choose(screen, 0);
			}
			else
			{
				NpcTeamTests.Tap(screen.StatsPanel.NextButton);
			}
		}
		Assert.Contains(card.pendingAction, TaskManager.Instance().ActiveTasks());
	}

	[Fact]
	public void SparringTrainsASkillBothKnow()
	{
		GameScreen screen = NpcTeamTests.OnTheBoard();
		Combatant hero = screen.GetCurrentCity();
		UnitCard card = NpcTeamTests.Npc(screen, NpcTeamTests.OtherSect);
		card.Champion.SetProLevel(3);
		NpcTeamTests.OpenMenu(screen, card);
		// Option 0 of a rank 3 NPC of the other sect is sparring; with no skill both know, it
		// refuses.
		NpcTeamTests.Choose(screen, 0);
		Assert.EndsWith("，  你门派未有可贡献的弟子哦~", NpcTeamTests.Message(screen.Dialog));
		screen.Dialog.HideDialog(true);
		// The hero learns a skill the NPC knows: sparring offers it.
		Building skill = ItemFactory.BuildSettingsByKind(SkillKind.DistanceGuard, 1, 0);
		hero.AddSkill(skill);
		// A new card is needed, since skills added after the first card was built would not be on
		// it.
		card = NpcTeamTests.Npc(screen, NpcTeamTests.OtherSect);
		card.Champion.SetProLevel(3);
		// The NPC learns the same skill the hero has.
		card.Champion.AddSkill(ItemFactory.BuildSettingsByKind(SkillKind.DistanceGuard, 1, 0));
		int exp = skill.exp;
		NpcTeamTests.OpenMenu(screen, card);
		NpcTeamTests.Choose(screen, 0);
		// Confirming opens the count picker; one plus picks 2 bouts.
		NpcTeamTests.Tap(screen.Dialog.ConfirmButton);
		Assert.True(screen.MailPanel.gameObject.activeSelf);
		NpcTeamTests.Tap(screen.MailPanel.PlusButton);
		NpcTeamTests.Tap(screen.MailPanel.ConfirmButton);
		// The NPC's skill level x 500 x (0.2 + its level / 8) a bout.
		Assert.Equal(exp + 2 * (int)(1 * 500 * (0.2f + card.Champion.GetLevel() / 8f)), skill.exp);
		Assert.StartsWith(skill.name, NpcTeamTests.Message(screen.Dialog));
	}

	[Fact]
	public void RecruitingIsRefusedByAgeAndRank()
	{
		GameScreen screen = NpcTeamTests.OnTheBoard();
		UnitCard card = NpcTeamTests.Npc(screen, NpcTeamTests.OtherSect);
		card.Champion.SetProLevel(3);
		NpcTeamTests.OpenMenu(screen, card);
		// Option 2 is recruiting, refused here for age.
		NpcTeamTests.Choose(screen, 2);
		Assert.Equal("不到能拜师的年纪哦~", NpcTeamTests.Message(screen.Dialog));
		screen.Dialog.HideDialog(true);
		// A saved record of the NPC at the second stage of age.
		screen.GetSession().TaskRecords.Add(NpcTeamTests.OtherSect + "|2|1");
		NpcTeamTests.OpenMenu(screen, card);
		NpcTeamTests.Choose(screen, 2);
		// Past the age check, the refusal is now for rank and the VIP rule.
		Assert.Equal("VIP才可收徒70岁以上的角色。", NpcTeamTests.Message(screen.Dialog));
	}

	[Fact]
	public void ChallengeStartsAFightWithTheNpc()
	{
		GameScreen screen = NpcTeamTests.OnTheBoard();
		List<object> fights = Start.Heard(EventBus.EventKind.Code11);
		UnitCard card = NpcTeamTests.Npc(screen, NpcTeamTests.OtherSect);
		NpcTeamTests.OpenMenu(screen, card);
		// At rank 0 the other sect's first option starts a fight.
		NpcTeamTests.Choose(screen, 0);
		// Code11 carries the NPC's key once; the card leaves the board and the dialogue closes.
		Assert.Equal(new object[] { NpcTeamTests.OtherSect }, fights);
		Assert.DoesNotContain(card, screen.Board.Summons);
		Assert.False(screen.StatsPanel.gameObject.activeSelf);
	}

	[Fact]
	public void GiftOpensTheGiftList()
	{
		GameScreen screen = NpcTeamTests.OnTheBoard();
		UnitCard card = NpcTeamTests.Npc(screen, NpcTeamTests.OtherSect);
		card.Champion.SetProLevel(3);
		NpcTeamTests.OpenMenu(screen, card);
		// Option 3 opens the gift list for this NPC.
		NpcTeamTests.Choose(screen, 3);
		Assert.True(screen.NotificationPanel.gameObject.activeSelf);
		// The character sheet is the menu's last choice before leaving.
		NpcTeamTests.OpenMenu(screen, card);
		// Option 5 opens the character sheet, named by the NPC's key.
		NpcTeamTests.Choose(screen, 5);
		Assert.True(screen.HelpPanel.gameObject.activeSelf);
		Assert.Equal(NpcTeamTests.OtherSect, screen.HelpPanel.NameText.text);
	}

	[Fact]
	public void PoachingTakesAFriendlyNpcIntoTheHerosSect()
	{
		GameScreen screen = NpcTeamTests.OnTheBoard();
		string sect = screen.GetCurrentCity().menPai;
		UnitCard card = NpcTeamTests.Npc(screen, NpcTeamTests.OtherSect);
		// The NPC's sect before poaching, whose catalog list loses it afterwards.
		string from = card.Champion.menPai;
		card.Champion.SetProLevel(3);
		NpcTeamTests.OpenMenu(screen, card);
		// Option 4 is poaching; without friendliness it only shows a message.
		NpcTeamTests.Choose(screen, 4);
		// Not friendly enough yet.
		Assert.Equal(StringDecoder.onm(""), NpcTeamTests.Message(screen.Dialog));
		Assert.Contains(NpcTeamTests.OtherSect, UnitCatalog.GetInstance().GetUnits(from));
		screen.Dialog.HideDialog(true);
		// Friendliness is raised to its cap for the NPC's sex before trying again.
		card.Champion.GainVigor(card.Champion.sex, card.Champion.GetVigorCap());
		NpcTeamTests.OpenMenu(screen, card);
		NpcTeamTests.Choose(screen, 4);
		// After confirming, the NPC joins the hero's sect in the catalog and the card leaves the
		// board.
		NpcTeamTests.Tap(screen.Dialog.ConfirmButton);
		Assert.Equal(sect, card.Champion.menPai);
		Assert.DoesNotContain(NpcTeamTests.OtherSect, UnitCatalog.GetInstance().GetUnits(from));
		Assert.Contains(NpcTeamTests.OtherSect, UnitCatalog.GetInstance().GetUnits(sect));
		Assert.DoesNotContain(card, screen.Board.Summons);
		// A new card of the same key is made in the hero's sect.
		Assert.Equal(sect, CardFactory.GetInstance().CreateCard(NpcTeamTests.OtherSect, 0, -1, false, 1f).menPai);
	}

	[Fact]
	public void ExpellingSendsAMemberToAnotherSect()
	{
		GameScreen screen = NpcTeamTests.OnTheBoard();
		Combatant hero = screen.GetCurrentCity();
		string sect = hero.menPai;
		UnitCard card = NpcTeamTests.Npc(screen, NpcTeamTests.OwnSect);
		// A rank 1 member, whom the hero, not yet ranked above it, can't expel.
		card.Champion.SetProLevel(1);
		NpcTeamTests.OpenMenu(screen, card);
		// Option 5 is expelling for a ranked own-sect member.
		NpcTeamTests.Choose(screen, 5);
		// Only a member of lower rank than the hero.
		Assert.Equal(StringDecoder.ono(""), NpcTeamTests.Message(screen.Dialog));
		screen.Dialog.HideDialog(true);
		// With the hero at rank 2 the member now ranks lower.
		hero.SetProLevel(2);
		card.Champion.GainVigor(card.Champion.sex, 1000);
		NpcTeamTests.OpenMenu(screen, card);
		NpcTeamTests.Choose(screen, 5);
		NpcTeamTests.Tap(screen.Dialog.ConfirmButton);
		// The member leaves for another sect, and the catalog moves its key too.
		Assert.NotEqual(sect, card.Champion.menPai);
		Assert.DoesNotContain(NpcTeamTests.OwnSect, UnitCatalog.GetInstance().GetUnits(sect));
		Assert.Contains(NpcTeamTests.OwnSect, UnitCatalog.GetInstance().GetUnits(card.Champion.menPai));
		// After the 1000 granted, the expelled member's vigor reads 700.
		Assert.Equal(700, card.Champion.GetVigor());
	}

	[Fact]
	public void ElderOpensTheFacilityAndGuardsTheLeadersSeat()
	{
		GameScreen screen = NpcTeamTests.OnTheBoard();
		List<object> facility = Start.Heard(EventBus.EventKind.Code28);
		List<object> fights = Start.Heard(EventBus.EventKind.Code10);
		// Built like Npc, but with a linked facility set before Initialize, which makes the card
		// an elder's.
		UnitCard card = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.onj("N3Bj")).GetComponent<UnitCard>();
		card.gameContext = screen.Board;
		// A Plain card of the hero's sect serves as the elder's facility.
		card.linkedFacility = Card.Create(screen, screen.GetCurrentCity().menPai, Card.CardKind.Plain);
		card.Initialize(NpcTeamTests.OwnSect);
		screen.Board.Summons.Add(card);
		card.SetVisible(true);
		NpcTeamTests.OpenMenu(screen, card);
		// Option 0 sends Code28 with the linked facility.
		NpcTeamTests.Choose(screen, 0);
		Assert.Equal(new object[] { card.linkedFacility }, facility);
		// The leader's seat: without the sect's task the elder only talks, and the menu comes back.
		NpcTeamTests.OpenMenu(screen, card);
		NpcTeamTests.Choose(screen, 1);
		// Up to three lines are stepped through until the facility's menu returns.
		for (int i = 0; i < 3 && NpcTeamTests.Choices(screen).Count == 0; i++)
		{
			NpcTeamTests.Tap(screen.StatsPanel.NextButton);
		}
		Assert.Equal(4, NpcTeamTests.Choices(screen).Count);
		// No Code10 trial or seat fight was sent.
		Assert.Empty(fights);
	}
}
