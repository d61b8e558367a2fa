using System;
using System.Collections.Generic;
using System.Reflection;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Battles on the board, the tutorial battle, the arena and bandit modes, the online challenge ranking.
// The cards that CardFactory makes all start from one row of figures; tests that need an outcome give the fighters theirs.
public class BattleTests
{
	// The new hero's creation up to its last line: the first stage starts in the frame after.
	private static GameScreen Create()
	{
		UnityEngine.Random.InitState(7);
		Start.Fresh();
		return Start.CreateHero(0, 2);
	}

	// A hero past the first stage: the tutorial fought to its end, the sect's hall left.
	private static GameScreen Hero()
	{
		GameScreen screen = BattleTests.Create();
		Start.Click("GameScreen/StatsPanel/NextButton");
		Start.Fight(screen.Board, 60f, () => screen.Board.CurrentStage.Kind != Card.CardKind.Skipped);
		Engine.RunSeconds(2f);
		// The tutorial's opening line is still on the dialogue bar: read it.
		for (int i = 0; i < 5 && screen.StatsPanel.gameObject.activeSelf; i++)
		{
			Start.Click("GameScreen/StatsPanel/NextButton");
		}
		// Out of the sect's hall (the stage after the tutorial) by its exit.
		screen.Board.EndStage();
		return screen;
	}

	// The item catalog's first gear (a bow; its name is a hidden blank): a fighter without gear can't strike.
	private static void Arm(Combatant fighter)
	{
		fighter.records.AddItem(StringDecoder.ngj(""), 1);
	}

	private static void Figures(BoardUnit unit, int hp, int atk, int def, int spd)
	{
		unit.GetStats(true).SetStats(hp, atk, def, spd, 10);
		unit.RefreshDisplay();
	}

	// A city stage sent to the board: the hero's group (with the allies named) and one hostile group.
	private static Card Stage(GameScreen screen, Card.CardKind kind, string[] allies, params string[] foes)
	{
		Card card = Card.Create(screen, "OXQx", kind);
		card.AddPlainGroup();
		card.ChoiceGroups[0].AddRange(allies);
		if (foes.Length > 0)
		{
			card.AddGroup(new List<string>(foes));
		}
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code4, card);
		return card;
	}

	[Fact]
	public void TheFirstStageIsTheTutorialFoughtToItsEnd()
	{
		GameScreen screen = BattleTests.Create();
		List<object> stages = Start.Heard(EventBus.EventKind.Code62);
		Start.Click("GameScreen/StatsPanel/NextButton");
		BattleView board = screen.Board;
		Assert.True(board.gameObject.activeSelf);
		Assert.Equal(Card.CardKind.Skipped, board.CurrentStage.Kind);
		Assert.IsType<GuideStep>(board.ArenaMode);
		// The hero enters on the exit; the guide's fighter is the stage's hostile group.
		BoardUnit hero = board.GetPlayerUnit();
		Assert.True(hero.zone.AlwaysAllowed);
		Assert.Equal(3, board.Menus.Count);
		BoardUnit guide = board.Menus[2].GetFront();
		Assert.NotEqual(hero.Side, guide.Side);
		Start.Fight(board, 30f, () => board.CurrentStage == null || board.CurrentStage.Kind != Card.CardKind.Skipped);
		// The guide's fighter fell to the hero; the sealed hero took nothing; the next stage follows.
		Assert.True(guide.IsDefeated());
		Assert.Same(hero, guide.LastAttacker);
		Assert.Equal(hero.GetStats(true).GetMaxHp(), hero.GetStats(true).GetHp());
		Assert.False(screen.GetCurrentCity().isSealed);
		Engine.RunFrames(2);
		Assert.Equal(2, stages.Count);
		Assert.NotSame(stages[0], stages[1]);
	}

	[Fact]
	public void ACityBattleGoesToItsResultWithBothSidesActing()
	{
		GameScreen screen = BattleTests.Hero();
		List<object> mapOpened = Start.Heard(EventBus.EventKind.Code61);
		BattleView board = screen.Board;
		BattleTests.Stage(screen, Card.CardKind.Plain, new string[] { "iqO05pa55oCd" }, "J52o6LaK", "rLKJ6aao5YS/");
		// The wild group of the stage's lines first, then the hero's group with its ally, then the foes.
		Assert.Same(board.Menus[0], board.ActionMenu);
		BoardUnit hero = board.GetPlayerUnit();
		Assert.Same(board.Menus[1], hero.GetTile());
		BoardUnit ally = board.Menus[1].GetBack();
		List<BoardUnit> foes = new List<BoardUnit>(board.Menus[2].items);
		Assert.Equal(2, foes.Count);
		BattleTests.Figures(hero, 600, 90, 20, 40);
		BattleTests.Figures(ally, 500, 70, 20, 35);
		BattleTests.Figures(foes[0], 300, 50, 10, 30);
		BattleTests.Figures(foes[1], 300, 50, 10, 25);
		Start.Fight(board, 60f, () => board.CurrentStage == null);
		// Both foes fell; the ally struck one of them; the foes struck back.
		Assert.Null(board.CurrentStage);
		Assert.All(foes, foe => Assert.True(foe.IsDefeated()));
		Assert.Contains(foes, foe => foe.LastAttacker == ally);
		Assert.True(hero.LastAttacker != null || ally.LastAttacker != null);
		Assert.Single(mapOpened);
		Assert.False(board.gameObject.activeSelf);
	}

	[Fact]
	public void AFormationBattleSendsItsOutcomeToTheStage()
	{
		GameScreen screen = BattleTests.Hero();
		MainScreen main = Object.FindObjectOfType<MainScreen>();
		main.GetCurrentTeam().AddMemberByName("J52o6LaK");
		main.GetCurrentTeam().AddMemberByName("rLKJ6aao5YS/");
		List<Combatant> members = main.GetCurrentTeam().GetMembers();
		members[0].SetStats(500, 80, 20, 40, 10);
		members[1].SetStats(400, 60, 20, 30, 10);
		BattleTests.Arm(members[0]);
		BattleTests.Arm(members[1]);
		Team enemies = NameGenerator2.GetInstance().CreateTeam(2, "iqO05pa55oCd", "n4eV5769");
		enemies.GetActiveMembers()[0].SetStats(200, 40, 10, 20, 10);
		enemies.GetActiveMembers()[1].SetStats(200, 40, 10, 25, 10);
		List<object> outcome = Start.Heard(EventBus.EventKind.Code78);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code1, enemies);
		FormationPanel formation = main.BattlePanel;
		Program.Click(formation.benchRoot.GetChild(0).Find("RestButtonTapImage").gameObject);
		Program.Click(formation.benchRoot.GetChild(0).Find("RestButtonTapImage").gameObject);
		Program.Click(formation.actionButton.gameObject);
		// The board fights with the team's own cards: the first placed fighter is the one the player leads.
		BattleView board = screen.Board;
		Assert.True(board.gameObject.activeSelf);
		Assert.Same(members[0], board.GetPlayerUnit().GetStats(true));
		Assert.Equal(4, board.Units.Count);
		Start.Fight(board, 60f, () => outcome.Count > 0);
		Assert.IsType<TileGroup>(Assert.Single(outcome));
		Assert.All(enemies.GetActiveMembers(), foe => Assert.True(foe.GetHp() <= 0));
		// What the fighters lost stays lost (the formation heals it for biscuits).
		Assert.True(members[0].GetHp() < 500 || members[1].GetHp() < 400);
		Assert.Null(board.CurrentStage);
	}

	// A doubling tower's round (AppConfig.CurrentProfile DoublingTower) lost: its outcome goes to the tower as Code79, as nothing.
	[Fact]
	public void ATowerRoundLostIsSentToTheTowerAsNothing()
	{
		GameScreen screen = BattleTests.Hero();
		MainScreen main = Object.FindObjectOfType<MainScreen>();
		main.GetCurrentTeam().AddMemberByName("J52o6LaK");
		Combatant member = main.GetCurrentTeam().GetMembers()[0];
		member.SetStats(100, 10, 0, 10, 10);
		Team enemies = NameGenerator2.GetInstance().CreateTeam(1, "iqO05pa55oCd");
		enemies.GetActiveMembers()[0].SetStats(900, 200, 50, 60, 10);
		List<object> stage = Start.Heard(EventBus.EventKind.Code78);
		List<object> outcome = Start.Heard(EventBus.EventKind.Code79);
		AppConfig.CurrentProfile = BattleKind.DoublingTower;
		try
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code1, enemies);
			Program.Click(main.BattlePanel.benchRoot.GetChild(0).Find("RestButtonTapImage").gameObject);
			Program.Click(main.BattlePanel.actionButton.gameObject);
			Start.Fight(screen.Board, 60f, () => outcome.Count > 0);
		}
		finally
		{
			AppConfig.CurrentProfile = BattleKind.StageTeam;
		}
		Assert.Null(Assert.Single(outcome));
		Assert.Empty(stage);
		Assert.True(member.GetHp() <= 0);
	}

	[Fact]
	public void AnNpcChallengeBringsItsFighterOntoTheVisit()
	{
		GameScreen screen = BattleTests.Hero();
		BattleView board = screen.Board;
		BattleTests.Stage(screen, Card.CardKind.Plain, new string[0]);
		BoardUnit hero = board.GetPlayerUnit();
		BattleTests.Figures(hero, 400, 80, 20, 40);
		Engine.RunSeconds(1f);
		// The NPC card's challenge (UnitCard sends its key with Code11 when the hero is alone on the board).
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code11, "n4eV5769");
		Assert.Equal(2, board.Units.Count);
		BoardUnit npc = board.Units[1];
		Assert.Same(board.Menus[1], npc.GetTile());
		Assert.NotEqual(hero.Side, npc.Side);
		BattleTests.Figures(npc, 150, 30, 10, 20);
		Start.Fight(board, 30f, () => npc.IsDefeated());
		Engine.RunSeconds(1f);
		// The challenger fell; the visit goes on with the hero alone.
		Assert.True(npc.IsDefeated());
		Assert.NotNull(board.CurrentStage);
		Assert.Equal(new BoardUnit[] { hero }, board.Units);
	}

	[Fact]
	public void AHeroBeatenByAChallengerIsPushedBack()
	{
		GameScreen screen = BattleTests.Hero();
		BattleView board = screen.Board;
		BattleTests.Stage(screen, Card.CardKind.Plain, new string[0]);
		BoardUnit hero = board.GetPlayerUnit();
		BattleTests.Figures(hero, 60, 5, 0, 10);
		screen.GetSession().AddQuaternaryStat(100, true);
		int distance = screen.GetSession().GetQuaternaryStat();
		Engine.RunSeconds(1f);
		// The challenger's bag is drawn at random as it comes (NameGenerator.PopulateBag); a fixed draw gives it the weapon
		// that it strikes with (some draws leave it without one).
		UnityEngine.Random.InitState(7);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code11, "n4eV5769");
		BattleTests.Figures(board.Units[1], 900, 200, 50, 60);
		Start.Fight(board, 30f, () => hero.IsDefeated() && screen.Dialog.MessageText.text.Contains("pushed back"));
		Assert.Contains(string.Format("pushed back by {0} meters", distance / 2), screen.Dialog.MessageText.text);
		Assert.NotNull(board.CurrentStage);
		// A tap closes the message and runs its callback.
		screen.Dialog.OnTap(null);
		Assert.Equal(distance - distance / 2, screen.GetSession().GetQuaternaryStat());
		Assert.Null(board.CurrentStage);
	}

	// The hero and one foe on the board, the turns not yet run: the rules are called as the actions call them.
	private static BoardUnit[] Duel(out BattleView board)
	{
		GameScreen screen = BattleTests.Hero();
		board = screen.Board;
		BattleTests.Stage(screen, Card.CardKind.Plain, new string[0], "J52o6LaK");
		BoardUnit hero = board.GetPlayerUnit();
		BoardUnit foe = board.Menus[2].GetFront();
		BattleTests.Figures(hero, 1000, 100, 0, 40);
		hero.GetStats(true).AddCritBuff(-hero.GetStats(true).GetCritWithBuff());
		hero.GetStats(true).AddEvadeBuff(-hero.GetStats(true).GetEvadeWithBuff());
		return new BoardUnit[] { hero, foe };
	}

	private static ItemSlot Tile(BattleView board, string start)
	{
		return board.Slots.Find(slot => slot.name.StartsWith(start) && !slot.HasUnit() && !slot.AlwaysAllowed);
	}

	[Fact]
	public void ArmourTileAndPiercingShapeTheDamageTaken()
	{
		BattleView board;
		BoardUnit[] duel = BattleTests.Duel(out board);
		BoardUnit hero = duel[0];
		BoardUnit foe = duel[1];
		BattleTests.Figures(foe, 100000, 10, 800, 10);
		// A tile whose name starts as ItemSlot.ConfigureByName's first kind: speed -20 %, so 20 % less damage taken.
		foe.AssignZone(BattleTests.Tile(board, StringDecoder.onz("sGhp")));
		Assert.Equal(400, foe.ReduceDamage(1000, false, AttackType.Ranged, hero, null));
		Assert.Equal(800, foe.ReduceDamage(1000, true, AttackType.Ranged, hero, null));
		// Any other tile falls to the second kind (its prefix is a blank literal): defence and speed +20 %.
		foe.AssignZone(BattleTests.Tile(board, StringDecoder.onz("sGh1")));
		Assert.Equal(480, foe.ReduceDamage(1000, false, AttackType.Ranged, hero, null));
		// The attacker's crit pierces that share of the armour: 400 of 800 left.
		hero.GetStats(true).AddCritBuff(50);
		Assert.Equal((int)(960 * (1f - 400f / 1200f)), foe.ReduceDamage(1000, false, AttackType.Ranged, hero, null));
		// A shield takes its share first; on a hard level it counts for nothing.
		foe.weapon = new ScaledItem();
		foe.weapon.Kind = SkillSchool.Shield;
		foe.weapon.OffsetX = 0.5f;
		Assert.Equal((int)(480 * (1f - 400f / 1200f)), foe.ReduceDamage(1000, false, AttackType.Ranged, hero, null));
		board.PendingAttack = new LevelSettings(hero.Side);
		board.PendingAttack.IsHardMode = true;
		Assert.Equal((int)(960 * (1f - 400f / 1200f)), foe.ReduceDamage(1000, false, AttackType.Ranged, hero, null));
	}

	[Fact]
	public void HeavyHitsWeakenAndEnrageTheFoe()
	{
		BattleView board;
		BoardUnit[] duel = BattleTests.Duel(out board);
		BoardUnit hero = duel[0];
		BoardUnit foe = duel[1];
		BattleTests.Figures(foe, 1000, 10, 0, 10);
		foe.AssignZone(BattleTests.Tile(board, StringDecoder.onz("sGhp")));
		// Under half the HP: no weakening; each tenth of the HP dealt is a rage stack.
		Assert.Equal(320, foe.ReduceDamage(400, false, AttackType.Melee, hero, null));
		Assert.Equal(0, foe.WeakenStacks);
		Assert.Equal(3, foe.RageStacks);
		// Over half: the defence counts (plus a quarter a weaken stack) and a weaken stack is added.
		foe.GetStats(true).SetDef(300);
		float factor = 1f - 300f / (300f + 500f + 12 * foe.GetStats(true).GetExperienceLevel());
		int weakened = (int)(800 * factor);
		Assert.Equal((int)((int)(weakened * 0.8f) * (1f - 300f / 1100f)), foe.ReduceDamage(800, false, AttackType.Melee, hero, null));
		Assert.Equal(1, foe.WeakenStacks);
		Assert.Equal(3 + weakened / 101, foe.RageStacks);
		// Reflected damage adds no rage.
		foe.ReduceDamage(800, false, AttackType.Reflected, hero, null);
		Assert.Equal(3 + weakened / 101, foe.RageStacks);
	}

	[Fact]
	public void EvadeStrongHitReflectAndChargeBranches()
	{
		BattleView board;
		BoardUnit[] duel = BattleTests.Duel(out board);
		BoardUnit hero = duel[0];
		BoardUnit foe = duel[1];
		BattleTests.Figures(foe, 100000, 10, 0, 10);
		// A dodge far beyond the hit misses, shown over the attacker; a hit far beyond the dodge lands; splash is
		// never dodged.
		UnityEngine.Random.InitState(1);
		Assert.Equal(0, foe.RollEvade(hero, 500, 100000, HitType.Normal, AttackType.Melee, null));
		Assert.Equal(StringDecoder.Decode8("b5yq5Ye75Lit"), hero.jumper.floatingText.text);
		Assert.Equal(500, foe.RollEvade(hero, 500, 100000, HitType.Normal, AttackType.Splash, null));
		hero.GetStats(true).AddTmBuff(100000);
		Assert.Equal(500, foe.RollEvade(hero, 500, 0, HitType.Normal, AttackType.Melee, null));
		// A strong hit (the attacker's luck beats the roll) adds half its attack and shows in emphasis.
		hero.GetStats(true).AddMoveBuff(1000);
		int hp = foe.GetStats(true).GetHp();
		int dealt = foe.ApplyDamage(hero, 100, HitType.Normal, AttackType.Melee, null, false);
		Assert.True(dealt >= (int)((100 + hero.GetTotalAttack() * 0.5f) * 0.8f * 0.5f));
		Assert.Equal(hp - dealt, foe.GetStats(true).GetHp());
		Assert.StartsWith(StringDecoder.Decode5("r5q0"), foe.jumper.floatingText.text);
		// A reflecting weapon sends its share of a melee hit back to the attacker.
		hero.GetStats(true).AddMoveBuff(-1000);
		foe.weapon = new ScaledItem();
		foe.weapon.Kind = SkillSchool.Reflect;
		foe.weapon.OffsetX = 0.5f;
		foe.weapon.SetWeight(100);
		int heroHp = hero.GetStats(true).GetHp();
		foe.ReduceDamage(400, true, AttackType.Melee, hero, null);
		Assert.True(hero.GetStats(true).GetHp() < heroHp);
		heroHp = hero.GetStats(true).GetHp();
		foe.ReduceDamage(400, true, AttackType.Ranged, hero, null);
		Assert.Equal(heroHp, hero.GetStats(true).GetHp());
		// A charging unit takes triple damage.
		foe.weapon = null;
		foe.IsCharging = true;
		hp = foe.GetStats(true).GetHp();
		dealt = foe.ApplyDamage(null, 100, HitType.Normal, AttackType.Splash, null, false);
		Assert.Equal(foe.ReduceDamage(300, false, AttackType.Splash, null, null), dealt);
	}

	[Fact]
	public void StatusEffectsStackLayerAndExpire()
	{
		BattleView board;
		BoardUnit[] duel = BattleTests.Duel(out board);
		BoardUnit hero = duel[0];
		BoardUnit foe = duel[1];
		BattleTests.Figures(foe, 100000, 10, 0, 10);
		StatusEffect wound = foe.aura.GetModule(ModuleManager.ModuleKind.Rogue);
		// At most 15 stacks; an addition of 15 or more at once is refused.
		wound.AddStacks(15);
		Assert.True(wound.IsEmpty());
		wound.AddStacks(10);
		wound.AddStacks(10);
		Assert.Equal(15, wound.GetStacks());
		Assert.Equal(15 * 0.08f, wound.PowerRate, 3);
		Assert.Equal(StringDecoder.nqv("CGFu"), foe.aura.GetLabel());
		// The wound raises the damage taken by its rate (after the attacker's tile bonus).
		hero.GetStats(true).AddTmBuff(100000);
		int raised = (int)((int)(100 * (1f + hero.zone.GetAttackRatio())) * (1f + 15 * 0.08f));
		Assert.Equal(foe.ReduceDamage(raised, false, AttackType.Ranged, hero, null), foe.ApplyDamage(hero, 100, HitType.Normal, AttackType.Ranged, null, false));
		// Stacks added in a turn leave two turns later (each unit's turn end ticks its effects).
		foe.aura.UpdateAll();
		Assert.Equal(15, wound.GetStacks());
		foe.aura.UpdateAll();
		Assert.True(wound.IsEmpty());
		Assert.Null(foe.aura.GetLabel());
		// A burn hurts its bearer when its turn comes.
		foe.aura.GetModule(ModuleManager.ModuleKind.Archer).AddStacks(4);
		int hp = foe.GetStats(true).GetHp();
		foe.Activate();
		Assert.True(foe.GetStats(true).GetHp() < hp);
	}

	[Fact]
	public void ASkillCardOnTheFoeCutsTheDamageItTakes()
	{
		BattleView board;
		BoardUnit[] duel = BattleTests.Duel(out board);
		BoardUnit hero = duel[0];
		BoardUnit foe = duel[1];
		BattleTests.Figures(foe, 1000, 10, 0, 10);
		Building card = ItemFactory.BuildSettingsByKind(SkillKind.DistanceGuard, 1, 0);
		foe.GetStats(true).AddSkill(card);
		foe.BindSkills();
		Assert.Same(card, foe.frontCard);
		hero.GetStats(true).AddTmBuff(100000);
		float distance = Vector2.Distance(hero.GetHomePosition(), foe.GetHomePosition());
		float cut = Mathf.Min(0.5f, distance / 101f * card.GetOutputARatio(null));
		Assert.Equal((int)(100 * (1f - cut)), foe.ApplyIncomingModifiers(hero, 100, HitType.Normal, AttackType.Ranged, null));
		// A hit above a quarter of the foe's HP costs the attacker attack as well.
		int atk = hero.GetStats(true).GetAtkWithBuff();
		foe.ApplyIncomingModifiers(hero, 900, HitType.Normal, AttackType.Ranged, null);
		Assert.True(hero.GetStats(true).GetAtkWithBuff() < atk);
	}

	[Fact]
	public void FullHealAndResourceChangesGoTheRightWay()
	{
		GameScreen screen = BattleTests.Hero();
		Combatant hero = screen.GetCurrentCity();
		hero.SetStats(500, 10, 10, 10, 10);
		hero.Heal(-400);
		hero.FullHeal();
		Assert.Equal(500, hero.GetHp());
		hero.Heal(-400);
		ActionCostChecker.Instance().ApplyResourceChange(screen, "", 150);
		Assert.Equal(250, hero.GetHp());
		ActionCostChecker.Instance().ApplyResourceChange(screen, "", -50);
		Assert.Equal(200, hero.GetHp());
	}

	private static void ChoosePrompt(GameScreen screen, int index)
	{
		Program.Click(screen.PromptPanel.optionContainer.GetChild(index).GetComponentInChildren<Button>().gameObject);
		Engine.RunFrames(1);
	}

	[Fact]
	public void AQuickArenaRoundCountsTheHerosKills()
	{
		GameScreen screen = BattleTests.Hero();
		BattleView board = screen.Board;
		BattleTests.Stage(screen, Card.CardKind.Quick, new string[0], "J52o6LaK", "rLKJ6aao5YS/");
		// The rules are shown first; the round waits for them.
		Assert.True(screen.PromptPanel.gameObject.activeSelf);
		Assert.True(screen.IsFrozen);
		BoardUnit hero = board.GetPlayerUnit();
		BattleTests.Figures(hero, 2000, 150, 20, 60);
		foreach (BoardUnit foe in board.Menus[2].items)
		{
			BattleTests.Figures(foe, 200, 20, 0, 20);
		}
		Engine.RunSeconds(1f);
		Assert.Equal(0, board.RoundCount);
		BattleTests.ChoosePrompt(screen, 0);
		string footer = null;
		Start.Fight(board, 60f, () =>
		{
			footer = board.FooterText.text != "" ? board.FooterText.text : footer;
			return board.CurrentStage == null;
		});
		// Each foe the hero felled scored a point, shown under the board and kept as the best round.
		Assert.Equal(StringDecoder.DecodeScore("sLey5Ye76LSl") + 1 + StringDecoder.DecodeScore("sbq6"), footer);
		Assert.Equal(2, typeof(PlayerSave).GetField("quickRecord", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen.GetSession()));
		Assert.False(screen.IsFrozen);
	}

	[Fact]
	public void APassiveArenaLendsTheHeroAnEmptyBagAndSplitsThePieces()
	{
		GameScreen screen = BattleTests.Hero();
		BattleView board = screen.Board;
		Backpack own = screen.GetCurrentCity().records;
		BattleTests.Stage(screen, Card.CardKind.Passive, new string[] { "J52o6LaK", "rLKJ6aao5YS/", "iqO05pa55oCd" });
		Assert.NotSame(own, screen.GetCurrentCity().records);
		// The first piece on the board (the hero) takes one side, the pieces after it the other
		// (RoundController.TagNewPiece); the round waits for its rules to be read.
		Assert.Equal(3, board.Units.Count);
		Assert.Equal(StringDecoder.DecodeSide("1WJfMQ=="), board.GetPlayerUnit().Side);
		Assert.Equal(StringDecoder.DecodeSide(""), board.Units[1].Side);
		Assert.Equal(StringDecoder.DecodeSide(""), board.Units[2].Side);
		Assert.True(screen.PromptPanel.gameObject.activeSelf);
		board.EndStage();
		Assert.Same(own, screen.GetCurrentCity().records);
	}

	private static void Await(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.RunFrames(1);
			System.Threading.Thread.Sleep(2);
		}
	}

	[Fact]
	public void TheOnlineChallengeSubmitsFetchesAndFightsTheBandit()
	{
		GameScreen screen = BattleTests.Hero();
		ChallengePanel challenge = screen.EventPanel;
		// A score submitted to the server stand-in: it keeps the payload, and the panel grants what the score reaches.
		screen.GetCurrentCity().SetStats(3000, 200, 30, 60, 10);
		PlayerPrefs.SetString(StringDecoder.pby("H2lja05hbWU="), "张三");
		challenge.gameObject.SetActive(true);
		challenge.resultPanel.gameObject.SetActive(false);
		Engine.RunFrames(1);
		challenge.StartSubmit(GameSave.BuildSavePayload(screen, 6000), 6000);
		BattleTests.Await(() => challenge.resultPanel.gameObject.activeSelf);
		// 6000 reaches the first of the seven rewards (5000), not the second (11500): it can be claimed once.
		Assert.True(screen.GetSession().LzMap.Contains("0"));
		Assert.False(screen.GetSession().LzMap.Contains("1"));
		Button first = challenge.slotContainer.GetChild(0).Find(StringDecoder.pbr("hHV0dG9u")).GetComponent<Button>();
		Assert.True(first.interactable);
		Assert.False(challenge.slotContainer.GetChild(1).Find(StringDecoder.pbr("hHV0dG9u")).GetComponent<Button>().interactable);
		int idle = screen.GetSession().GetIdleCount();
		Program.Click(first.gameObject);
		Assert.Equal(idle + 1, screen.GetSession().GetIdleCount());
		Assert.False(first.interactable);
		// The ranking is fetched back from the server: the challenger's save.
		challenge.gameObject.SetActive(false);
		challenge.resultPanel.gameObject.SetActive(false);
		challenge.TryEnter();
		BattleTests.Await(() => challenge.resultPanel.gameObject.activeSelf);
		GameSave challenger = (GameSave)typeof(ChallengePanel).GetField("currentSave", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(challenge);
		Assert.Equal("张三", challenger.nickName);
		Assert.Equal(3000, challenger.Profile.GetMaxHp());
		// The bandit stage at the hardest of its levels: the challenger's hero leads the wild group (after the stage's
		// own lines), the hero's side is Menus[1].
		Program.Click(challenge.nameButton.gameObject);
		BattleTests.ChoosePrompt(screen, 1);
		Engine.RunFrames(2);
		BattleView board = screen.Board;
		Assert.Equal(Card.CardKind.Legendary, board.CurrentStage.Kind);
		Assert.Contains(StringDecoder.nbg("8pOC5Li7"), board.ActionMenu.GetNames());
		Start.Fight(board, 3f, () => board.Units.Count > 1);
		BoardUnit hero = board.GetPlayerUnit();
		Assert.Same(board.Menus[1], hero.GetTile());
		BattleTests.Figures(hero, 30000, 3000, 30, 60);
		foreach (BoardUnit unit in board.ActionMenu.items)
		{
			BattleTests.Figures(unit, 100, 10, 0, 10);
		}
		challenge.resultPanel.gameObject.SetActive(false);
		Start.Fight(board, 60f, () => board.CurrentStage == null);
		// Won with points above the challenger's (6000 x 0.8): the score goes to the ranking through
		// GameSave.BuildSavePayload, and the server now gives it back.
		BattleTests.Await(() => challenge.resultPanel.gameObject.activeSelf);
		int bonus = (int)(1 * 2000f * hero.GetStats(true).GetHpRatio() * 4f);
		Assert.True(bonus >= 4800);
		challenge.gameObject.SetActive(false);
		challenge.TryEnter();
		BattleTests.Await(() => challenge.resultPanel.gameObject.activeSelf);
		challenger = (GameSave)typeof(ChallengePanel).GetField("currentSave", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(challenge);
		Assert.Equal(bonus, challenger.GetLevelIndex());
		Assert.Null(board.CurrentStage);
		// A fetch that fails on the network twice shows the error in place of the loading message.
		screen.Dialog.HideDialog(true);
		string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1/");
		try
		{
			challenge.Refresh();
			BattleTests.Await(() => screen.Dialog.MessageText.text.Length > 0);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server);
		}
		Assert.False(string.IsNullOrEmpty(screen.Dialog.MessageText.text));
	}

	[Fact]
	public void AnEncounterIsLedByThePhaseController()
	{
		GameScreen screen = BattleTests.Hero();
		BattleView board = screen.Board;
		// The card EncounterPanel rolls for its first pool: wild lines, the hero's group, a locked stage.
		Card card = new Card(screen);
		card.Key = "OXQx";
		card.Profile = new ProgressRecord(card.Key);
		card.Weight = 0;
		card.Lines.AddRange(new string[] { "sF/ni7w=", "sF/mr5Lom4c=" });
		card.AddRandomSuiconGroup(screen.GetSession(), 1, null);
		card.SetKind(Card.CardKind.Locked);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code4, card);
		PhaseController phase = Assert.IsType<PhaseController>(board.ArenaMode);
		BoardUnit hero = board.GetPlayerUnit();
		BattleTests.Figures(hero, 500, 50, 10, 30);
		// Its lines are read first; the last one hands out twenty talent points and starts the turns.
		for (int i = 0; i < 10 && board.RoundCount == 0; i++)
		{
			Start.Click("GameScreen/StatsPanel/NextButton");
			Engine.RunSeconds(0.2f);
		}
		Assert.Equal(20, phase.GetRemainingLives());
		Assert.Equal(StringDecoder.nbj("17+Y5beu") + 20 + StringDecoder.nbj("27iq55yf5YWD"), board.FooterText.text);
		// Each round brings three of the wild group.
		Assert.Same(board.ActionMenu, board.Units[board.Units.Count - 1].GetTile());
		// The exit is refused while points are left; a card picked up spends one.
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code12, null);
		Assert.EndsWith(string.Format("还有{0}个天赋点未分配!", 20), screen.Dialog.MessageText.text);
		Assert.NotNull(board.CurrentStage);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code80, null);
		Assert.Equal(19, phase.GetRemainingLives());
		// A unit fighting for the player on its own (isAutoFight) shows the controller's result when tapped.
		hero.GetStats(true).isAutoFight = true;
		Program.Click(hero.actionButton.gameObject);
		Assert.Contains("最后送给你一份礼物", screen.Dialog.MessageText.text);
	}

	[Fact]
	public void LootShowsOnItsTileAndGoesIntoTheBagOfWhoStepsThere()
	{
		GameScreen screen = BattleTests.Hero();
		BattleView board = screen.Board;
		BattleTests.Stage(screen, Card.CardKind.Passive, new string[0]);
		BoardUnit hero = board.GetPlayerUnit();
		BattleTests.Figures(hero, 500, 50, 10, 30);
		// A tile holding loot not yet shown (ItemSlot.TryCollectCards files it on the bench).
		ItemSlot tile = BattleTests.Tile(board, StringDecoder.onz("sGh1"));
		tile.matchedCards.Add(ResourceResolver.GetInstance().CreateLiteral("erq/57Si"));
		board.BenchUnits.Add(tile);
		BattleTests.ChoosePrompt(screen, 0);
		Start.Fight(board, 2f, () => tile.IsPopupActive());
		Assert.True(tile.IsPopupActive());
		Assert.Equal(new ItemSlot[] { tile }, board.ReserveUnits);
		// The hero comes onto the tile: the item goes into its bag (in this arena the bag lent for the round).
		tile.Attach(hero, true);
		Engine.RunFrames(2);
		Assert.NotNull(hero.GetStats(true).records.FindAny("erq/57Si", 1));
		Assert.False(tile.IsPopupActive());
		Assert.Empty(board.ReserveUnits);
		Assert.Empty(board.BenchUnits);
	}

	[Fact]
	public void EachWeaponSchoolsActionRunsToItsEnd()
	{
		BattleView board;
		BoardUnit[] duel = BattleTests.Duel(out board);
		BoardUnit hero = duel[0];
		BoardUnit foe = duel[1];
		BattleTests.Figures(foe, 100000, 10, 0, 10);
		hero.GetStats(true).AddTmBuff(100000);
		foreach (SkillSchool school in new SkillSchool[] { SkillSchool.Staff, SkillSchool.Sword, SkillSchool.Blade, SkillSchool.Spear, SkillSchool.Hidden, SkillSchool.Firearm, SkillSchool.Ranged, SkillSchool.Summon })
		{
			GearItem gear = new GearItem();
			gear.Kind = school;
			gear.name = "VXQx";
			gear.DisplayText = "VXQx";
			hero.ResetState(true);
			hero.AddOffset(100);
			hero.StartCardEffect(foe, gear);
			Assert.NotNull(hero.activeEffect);
			Assert.IsType(hero.GetOrCreateHandler(school).GetType(), hero.activeEffect);
			for (int i = 0; i < 500 && hero.activeEffect != null; i++)
			{
				Engine.RunFrames(1);
			}
			Assert.True(hero.activeEffect == null, school + " did not end");
		}
		Assert.True(foe.GetStats(true).GetHp() < 100000);
	}

	[Fact]
	public void TheWildGroupJoinsByChanceAsTheUnitsWalk()
	{
		GameScreen screen = BattleTests.Hero();
		BattleView board = screen.Board;
		Card card = Card.Create(screen, "OXQx", Card.CardKind.Basic);
		card.Lines.AddRange(new string[] { "sF/ni7w=", "sF/ni7w=", "sF/ni7w=" });
		card.AddPlainGroup();
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code4, card);
		BoardUnit hero = board.GetPlayerUnit();
		BattleTests.Figures(hero, 500, 1, 10, 30);
		// No walking yet: the wild group stays away.
		Start.Fight(board, 1f, () => board.RoundCount >= 1);
		Assert.Equal(0, board.ActionMenu.GetItemCount());
		// Every step onto a tile raises the chance by two in a hundred (ItemSlot.Attach); at a hundred one comes each round.
		board.ComboCount = 100;
		int round = board.RoundCount;
		Start.Fight(board, 5f, () => board.RoundCount > round);
		Assert.Equal(1, board.ActionMenu.GetItemCount());
		Assert.NotEqual(hero.Side, board.ActionMenu.GetFront().Side);
		Assert.Equal(2, board.ActionMenu.GetNameCount());
	}

	[Fact]
	public void ASelectedGroupSendsItsFightersOneAtATime()
	{
		GameScreen screen = BattleTests.Hero();
		BattleView board = screen.Board;
		BattleTests.Stage(screen, Card.CardKind.Plain, new string[0]);
		BoardUnit hero = board.GetPlayerUnit();
		BattleTests.Figures(hero, 5000, 1, 10, 30);
		Engine.RunSeconds(1f);
		// An NPC's task deck sends its fighters (UnitCard, Code10): they come in one by one, each on its own side.
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code10, new List<string> { "J52o6LaK", "rLKJ6aao5YS/" });
		Assert.True(screen.IsFrozen);
		Start.Fight(board, 2f, () => board.Units.Count > 1);
		Assert.Equal(2, board.Units.Count);
		TileGroup selected = board.Units[1].GetTile();
		Assert.True(selected.isSequenced);
		Assert.Equal(1, selected.GetNameCount());
		Assert.NotEqual(hero.Side, board.Units[1].Side);
		Assert.StartsWith(selected.groupId, board.Units[1].Side);
	}
}
