using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The battle board of the game scene (GameScreen.Board): a stage (a Card sent with Code4) is laid
// out as groups of fighters (TileGroup) on the board's slots (ItemSlot); the units take turns one
// after another, and the stage's mode controllers (BattleController, RoundController,
// ArenaRoundController, PurchaseController and a guide for tutorial stages) each act on the stages of
// their kinds at the same steps: entering, starting, each round, a unit coming in or falling,
// leaving and ending.
public class BattleView : MonoBehaviour
{
	public GameScreen Profile;

	public StageController Dialogue;

	public ActionMenu HudController;

	public Card CurrentStage;

	public ProgressRecord CurrentRecord;

	// The groups of the stage: first the wild group of the stage's Lines (ActionMenu), then one for each of the
	// stage's ChoiceGroups, the hero's own first (Menus[1]), as the modes index them.
	public List<TileGroup> Menus = new List<TileGroup>();

	// The wild group: it comes in by chance as the units walk (ComboCount) or as the modes send it.
	public TileGroup ActionMenu;

	// Every unit on the board.
	public List<BoardUnit> Units = new List<BoardUnit>();

	// Units still moving onto the board.
	public List<BoardUnit> DeadUnits = new List<BoardUnit>();

	public List<ItemSlot> Slots = new List<ItemSlot>();

	// Slots showing loot to pick up, and slots holding loot not yet shown.
	public List<ItemSlot> ReserveUnits = new List<ItemSlot>();

	public List<ItemSlot> BenchUnits = new List<ItemSlot>();

	public List<UnitCard> Summons = new List<UnitCard>();

	// Runtime state, not scene objects.
	[System.NonSerialized]
	public UnitCard LeaderUnit;

	// The unit whose turn it is.
	[System.NonSerialized]
	public BoardUnit TargetUnit;

	public Transform LeftSpawn;

	public Transform TeamRoot;

	public Transform ActiveSlot;

	public Text FooterText;

	public float ScrollStep;

	// Chance in percent that the player's side gets a reinforcement in a round.
	public int ComboCount;

	// Turns and rounds played in the stage.
	public int Round;

	public int RoundCount;

	// Loot left to pick up on the board.
	public int WaveSize;

	// The current round ends now: the next turn starts a new round.
	public bool IsRoundEnding;

	public PurchaseController BossMode;

	public GuideStepBase ArenaMode;

	// The rules of a level fought for one side (a guide's boss fight).
	public LevelSettings PendingAttack;

	public List<string> unlockedNames = new List<string>();

	private BattleController battleMode;

	private RoundController roundMode;

	private ArenaRoundController arenaRound;

	private List<BoardUnit> turnOrder = new List<BoardUnit>();

	private bool running;

	private bool turnEnded;

	private bool actsAgain;

	private int labelCounter;

	// A battle from the formation: the fighters of each side as they are, the player's first.
	private List<List<Combatant>> teamSides = new List<List<Combatant>>();

	private void Awake()
	{
		if (this.Slots.Count == 0)
		{
			this.Slots.AddRange(this.GetComponentsInChildren<ItemSlot>(true));
		}
		foreach (ItemSlot slot in this.Slots)
		{
			slot.Board = this;
		}
	}

	public void HandleEvent(EventBus.EventKind kind, object payload)
	{
		if (kind == EventBus.EventKind.Code4)
		{
			// The map reaches the board through both screens (MainScreen.MapView is GameScreen.Hud2): a stage
			// already on the board isn't started again.
			if (payload is Card && payload != this.CurrentStage)
			{
				this.StartStage((Card)payload);
			}
			else if (payload is Core.Utils.Team)
			{
				List<List<Combatant>> sides = new List<List<Combatant>>();
				this.StartStage(this.BuildTeamStage((Core.Utils.Team)payload, sides), sides);
			}
			return;
		}
		if (!this.gameObject.activeSelf || this.CurrentStage == null)
		{
			return;
		}
		switch (kind)
		{
		case EventBus.EventKind.Code10:
		case EventBus.EventKind.Code11:
			this.battleMode.HandleSelection(kind, payload);
			break;
		case EventBus.EventKind.Code12:
			this.TryLeave();
			break;
		case EventBus.EventKind.Code73:
			this.turnEnded = true;
			break;
		case EventBus.EventKind.Code80:
		case EventBus.EventKind.Code81:
			if (this.ArenaMode != null)
			{
				this.ArenaMode.OnMessage(kind);
			}
			else if (kind == EventBus.EventKind.Code81 && this.ReserveUnits.Count == 0 && this.BenchUnits.Count > 0)
			{
				// Without a guide that deals the loot out (PhaseController shows four at once), one slot's loot shows
				// when none is left to pick up.
				this.BenchUnits[Random.Range(0, this.BenchUnits.Count)].ShowPopup();
			}
			break;
		}
	}

	private void StartStage(Card card, List<List<Combatant>> sides = null)
	{
		if (this.CurrentStage != null && this.gameObject.activeSelf)
		{
			this.CloseStage();
		}
		if (sides != null)
		{
			this.teamSides.AddRange(sides);
		}
		this.gameObject.SetActive(true);
		this.CurrentStage = card;
		this.CurrentRecord = card.Profile;
		this.Round = 0;
		this.RoundCount = 0;
		this.ComboCount = 0;
		this.IsRoundEnding = false;
		this.TargetUnit = null;
		this.running = false;
		this.turnEnded = false;
		this.actsAgain = false;
		this.labelCounter = 0;
		this.turnOrder.Clear();
		this.Units.Clear();
		this.DeadUnits.Clear();
		this.ReserveUnits.Clear();
		this.BenchUnits.Clear();
		this.unlockedNames.Clear();
		this.battleMode = new BattleController(this);
		this.roundMode = new RoundController(this);
		this.arenaRound = new ArenaRoundController(this);
		this.BossMode = new PurchaseController(this);
		this.ArenaMode = null;
		this.PendingAttack = null;
		if (card.Kind == Card.CardKind.Locked)
		{
			this.ArenaMode = new PhaseController(this);
		}
		else if (card.Kind == Card.CardKind.Skipped)
		{
			this.ArenaMode = new GuideStep(this);
		}
		this.battleMode.HandleIdle(card);
		this.roundMode.ApplyRoster(card);
		this.arenaRound.StartRound(card);
		this.BossMode.ReadModeData(card);
		if (this.ArenaMode != null)
		{
			this.ArenaMode.OnEnterStep(card);
		}
		foreach (ItemSlot slot in this.Slots)
		{
			slot.Board = this;
			slot.ClearUnit();
			slot.Prepare(card.Cards.Count);
		}
		this.WaveSize = 0;
		foreach (ItemSlot slot in this.Slots)
		{
			this.WaveSize += slot.matchedCards.Count;
		}
		this.PlaceSummons(card);
		this.Menus.Clear();
		this.Menus.Add(new TileGroup(this, card.Lines, this.DrawLabelId()));
		for (int i = 0; i < card.ChoiceGroups.Count; i++)
		{
			TileGroup group = new TileGroup(this, card.ChoiceGroups[i], this.DrawLabelId());
			if (card.Tallies[i] != null)
			{
				group.primaryName = card.Tallies[i].ToString();
			}
			this.Menus.Add(group);
		}
		this.ActionMenu = this.Menus.Count > 0 ? this.Menus[0] : null;
		for (int i = 1; i < this.Menus.Count && i <= this.teamSides.Count; i++)
		{
			foreach (Combatant fighter in this.teamSides[i - 1])
			{
				this.Menus[i].TrySpawnItem(true, false, null, 0, -1, fighter);
			}
		}
		foreach (TileGroup group in this.Menus.ToArray())
		{
			while (group != this.ActionMenu && group.TrySpawnItem(true, true, null, 0, -1, null))
			{
			}
		}
		bool waits = this.battleMode.TryEndTurn(card);
		waits |= this.roundMode.TryShowRules(card);
		waits |= this.arenaRound.HandleFinishCheck(card);
		waits |= this.BossMode.ShowPurchaseDialog(card);
		if (this.ArenaMode != null)
		{
			waits |= this.ArenaMode.TryStart(card);
		}
		if (!waits)
		{
			this.BeginWaitStep();
		}
	}

	// The stage's NPC cards, before its fighters come in (a fighter's card leaves, RemoveSummonOf): its leader's first, who
	// holds the sect's facility, the stage (a sect's stage names its leader as its Label, the hero's key once the hero leads,
	// CardDeck.SetTitle, which UnitCard's facility menus look for); then one for each of the stage's extras.
	private void PlaceSummons(Card card)
	{
		this.LeaderUnit = card.Label != null ? this.SpawnSummon(card.Label, card) : null;
		if (this.LeaderUnit != null)
		{
			// No sect's roster holds its leader; it leads the sect whose stage this is.
			this.LeaderUnit.Champion.menPai = card.GetKey();
		}
		foreach (string key in card.Extras)
		{
			this.SpawnSummon(key, null);
		}
	}

	private UnitCard SpawnSummon(string key, Card facility)
	{
		UnitCard summon = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.onj("N3Bj")).GetComponent<UnitCard>();
		summon.transform.SetParent(this.LeftSpawn, false);
		summon.gameContext = this;
		summon.linkedFacility = facility;
		summon.Initialize(key);
		summon.SetVisible(true);
		this.Summons.Add(summon);
		return summon;
	}

	// A team battle's outcome: BattleStageBase waits for it as Code78, the doubling tower's round (AppConfig.CurrentProfile
	// DoublingTower) as Code79.
	private EventBus.EventKind GetOutcomeKind()
	{
		return AppConfig.CurrentProfile == BattleKind.DoublingTower ? EventBus.EventKind.Code79 : EventBus.EventKind.Code78;
	}

	// FormationPanel sends the opposing team with Code4: the fighters placed in the formation (the locked members of
	// MainScreen's team) meet its members. The outcome is the winning group, or nothing when the player's side fell.
	private Card BuildTeamStage(Core.Utils.Team opponents, List<List<Combatant>> sides)
	{
		Card card = new Card(this.Profile);
		List<Combatant> own = new List<Combatant>();
		foreach (Combatant member in this.Profile.Hud.GetCurrentTeam().GetActiveMembers())
		{
			if (member.isLocked)
			{
				own.Add(member);
			}
		}
		sides.Add(own);
		sides.Add(new List<Combatant>(opponents.GetActiveMembers()));
		foreach (List<Combatant> side in sides)
		{
			List<string> names = new List<string>();
			foreach (Combatant fighter in side)
			{
				names.Add(fighter.name);
			}
			card.AddGroup(names);
		}
		return card;
	}

	// The stage's introduction is over: the turns begin (or go on).
	public void BeginWaitStep()
	{
		if (this.CurrentStage == null || this.running)
		{
			return;
		}
		this.running = true;
		this.turnEnded = true;
	}

	private void Update()
	{
		if (!this.running || this.DeadUnits.Count > 0)
		{
			return;
		}
		if (this.TargetUnit != null && this.TargetUnit.activeEffect != null)
		{
			return;
		}
		if (this.actsAgain)
		{
			this.actsAgain = false;
			this.LetAct(this.TargetUnit);
			return;
		}
		if (this.turnEnded)
		{
			this.turnEnded = false;
			this.NextTurn();
		}
	}

	private void NextTurn()
	{
		foreach (TileGroup group in this.Menus.ToArray())
		{
			group.ReleaseItems();
		}
		if (!this.running)
		{
			return;
		}
		BoardUnit hero = this.GetPlayerUnit();
		if (this.RoundCount > 0 && (hero == null || hero.IsDefeated()))
		{
			this.OnPlayerDefeated();
			return;
		}
		if (this.RoundCount > 0 && this.IsCleared())
		{
			this.FinishStage();
			return;
		}
		this.turnOrder.RemoveAll(unit => unit == null || unit.IsDefeated() || !this.Units.Contains(unit));
		if (this.IsRoundEnding || this.turnOrder.Count == 0)
		{
			this.StartRound();
			if (!this.running)
			{
				return;
			}
		}
		if (this.turnOrder.Count == 0)
		{
			this.turnEnded = true;
			return;
		}
		this.TargetUnit = this.turnOrder[0];
		this.turnOrder.RemoveAt(0);
		this.Round++;
		this.TargetUnit.Activate();
		if (!this.TargetUnit.IsDefeated() && this.TargetUnit.GetClampedOffset() >= 100)
		{
			this.LetAct(this.TargetUnit);
		}
	}

	// A new round: the modes bring in their fighters, then every unit gets a turn, fastest first.
	private void StartRound()
	{
		this.IsRoundEnding = false;
		this.RoundCount++;
		// Loot on the board shows anew each round once the shown loot is taken (PhaseController handles Code81,
		// which nothing else sends).
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code81, null);
		this.battleMode.RunEnemyTurn(false);
		this.roundMode.RunAutoPlay(false);
		this.roundMode.RefreshBoard();
		this.arenaRound.PlayRevealAnimation(false);
		this.arenaRound.Tick();
		if (this.BossMode != null)
		{
			this.BossMode.ShowStartHint(false);
		}
		if (this.ArenaMode != null)
		{
			this.ArenaMode.OnTurnEnd(false);
			this.ArenaMode.AdvanceTutorial();
		}
		// A group with fighters left sends one more while it has fewer than GameTuning.MinPlayers on the board (a
		// selected group comes one fighter at a time, as BattleController sends it).
		foreach (TileGroup group in this.Menus.ToArray())
		{
			if (group != this.ActionMenu && !group.isSequenced && group.CanSpawnMore())
			{
				group.TrySpawnItem(true, true, null, 0, -1, null);
			}
		}
		this.turnOrder.Clear();
		foreach (BoardUnit unit in this.Units)
		{
			if (unit != null && !unit.IsDefeated())
			{
				this.turnOrder.Add(unit);
			}
		}
		this.turnOrder.Sort((a, b) => b.GetStats(true).GetSpdWithBuff().CompareTo(a.GetStats(true).GetSpdWithBuff()));
	}

	// The unit acts: the hero waits for the player, the others think for themselves.
	private void LetAct(BoardUnit unit)
	{
		if (unit == null || unit.IsDefeated())
		{
			this.turnEnded = true;
			return;
		}
		if (unit == this.GetPlayerUnit() && !unit.GetStats(true).isAutoFight)
		{
			this.HudController.FocusSelected();
			return;
		}
		unit.mark.Think();
	}

	// The acting unit still has a full gauge after its action: it acts again.
	public void HandleSkipTurn()
	{
		this.actsAgain = true;
	}

	// Every hostile group is beaten and no wild unit is left (a stage without hostile groups is a visit and ends
	// by an exit).
	private bool IsCleared()
	{
		BoardUnit hero = this.GetPlayerUnit();
		int hostile = 0;
		if (this.ActionMenu != null && this.ActionMenu.GetItemCount() > 0)
		{
			return false;
		}
		foreach (TileGroup group in this.Menus)
		{
			if (group != this.ActionMenu && (hero == null || group != hero.GetTile()))
			{
				hostile++;
				if (!group.IsEmpty(false))
				{
					return false;
				}
			}
		}
		return hostile > 0;
	}

	private void OnPlayerDefeated()
	{
		this.running = false;
		if (this.battleMode.CancelWithRefund(this.Profile.GetSession().GetQuaternaryStat()))
		{
			return;
		}
		if (this.ArenaMode != null)
		{
			this.ArenaMode.TryFinish();
		}
		bool team = this.teamSides.Count > 0;
		this.EndStage();
		if (team)
		{
			EventBus.GetInstance().Dispatch(this.GetOutcomeKind(), null);
		}
	}

	private void FinishStage()
	{
		if (!this.battleMode.HasNoPendingAction())
		{
			return;
		}
		this.running = false;
		if (this.ArenaMode != null)
		{
			this.ArenaMode.TryFinish();
		}
		bool team = this.teamSides.Count > 0;
		TileGroup winner = this.GetPlayerUnit() != null ? this.GetPlayerUnit().GetTile() : null;
		if (this.CurrentStage != null)
		{
			this.EndStage();
		}
		if (team)
		{
			EventBus.GetInstance().Dispatch(this.GetOutcomeKind(), winner);
		}
	}

	// The hero stepped on an exit: the stage ends unless a mode holds the player back.
	private void TryLeave()
	{
		if (this.battleMode.ShowBlockedMessage() || (this.BossMode != null && this.BossMode.TryBlockAction()) || this.arenaRound.CanExit() || this.roundMode.CheckForfeit())
		{
			return;
		}
		if (this.ArenaMode != null && this.ArenaMode.CanSkip())
		{
			return;
		}
		this.EndStage();
	}

	// Ends the stage and goes back to the map (MapPanel opens on Code61, which nothing else sends).
	public void EndStage()
	{
		if (this.CurrentStage == null)
		{
			return;
		}
		bool team = this.teamSides.Count > 0;
		this.CloseStage();
		if (!team)
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code61, null);
		}
	}

	// The modes settle the stage, the units, cards and loot leave and the board closes.
	private void CloseStage()
	{
		this.running = false;
		this.turnEnded = false;
		this.actsAgain = false;
		this.HudController.CloseDetail();
		this.roundMode.ResetRound();
		this.arenaRound.ClearRound();
		if (this.BossMode != null)
		{
			this.BossMode.ClearSelection();
		}
		this.TargetUnit = null;
		foreach (TileGroup group in this.Menus.ToArray())
		{
			group.ClearAll();
		}
		foreach (BoardUnit unit in this.Units.ToArray())
		{
			if (unit != null)
			{
				Object.Destroy(unit.gameObject);
			}
		}
		foreach (UnitCard summon in this.Summons.ToArray())
		{
			summon.Dismiss();
		}
		foreach (ItemSlot slot in this.Slots)
		{
			slot.ClearSlot();
		}
		this.Menus.Clear();
		this.Units.Clear();
		this.DeadUnits.Clear();
		this.ReserveUnits.Clear();
		this.BenchUnits.Clear();
		this.turnOrder.Clear();
		this.ActionMenu = null;
		this.ArenaMode = null;
		this.CurrentStage = null;
		this.teamSides.Clear();
		if (this.FooterText != null)
		{
			this.FooterText.text = "";
		}
		this.Profile.IsFrozen = false;
		this.gameObject.SetActive(false);
	}

	// The NPC cards get a fresh state (a new task was taken, a rank was gained).
	public void Reset()
	{
		foreach (UnitCard summon in this.Summons)
		{
			summon.状态重置();
		}
		if (this.LeaderUnit != null)
		{
			this.LeaderUnit.状态重置();
		}
	}

	// The hero's unit; in a battle from the formation, the first of the player's fighters still standing.
	public BoardUnit GetPlayerUnit()
	{
		if (this.Profile == null)
		{
			return null;
		}
		Combatant hero = this.Profile.GetCurrentCity();
		foreach (BoardUnit unit in this.Units)
		{
			if (unit != null && (this.teamSides.Count > 0 ? this.teamSides[0].Contains(unit.GetStats(true)) && !unit.IsDefeated() : hero != null && unit.GetStats(true) == hero))
			{
				return unit;
			}
		}
		return null;
	}

	// A new group's name on the board; units of a group take it as their side.
	public string DrawLabelId()
	{
		this.labelCounter++;
		return this.labelCounter.ToString();
	}

	public ItemSlot PickRandomUnit(bool freeOnly)
	{
		List<ItemSlot> free = new List<ItemSlot>();
		foreach (ItemSlot slot in this.Slots)
		{
			if (!slot.IsLocked && (!freeOnly || !slot.HasUnit()))
			{
				free.Add(slot);
			}
		}
		if (free.Count == 0)
		{
			return null;
		}
		return free[Random.Range(0, free.Count)];
	}

	// The free exit slot, where the hero enters the board.
	public ItemSlot FindMarkedUnit()
	{
		foreach (ItemSlot slot in this.Slots)
		{
			if (slot.AlwaysAllowed && !slot.HasUnit())
			{
				return slot;
			}
		}
		return null;
	}

	// A free slot without tags.
	public ItemSlot FindEmptyUnit()
	{
		foreach (ItemSlot slot in this.Slots)
		{
			if (!slot.HasUnit() && !slot.IsLocked && (slot.Tags == null || slot.Tags.Length == 0))
			{
				return slot;
			}
		}
		return null;
	}

	// A free tagged slot.
	public ItemSlot FindTaggedUnit()
	{
		foreach (ItemSlot slot in this.Slots)
		{
			if (!slot.HasUnit() && !slot.IsLocked && slot.Tags != null && slot.Tags.Length > 0)
			{
				return slot;
			}
		}
		return null;
	}

	// A free slot whose tags name the stage.
	public ItemSlot FindUnitWithLabel()
	{
		foreach (ItemSlot slot in this.Slots)
		{
			if (!slot.HasUnit() && slot.Tags != null && System.Array.IndexOf(slot.Tags, this.CurrentStage.GetKey()) >= 0)
			{
				return slot;
			}
		}
		return null;
	}

	// A fighter came onto the board: its NPC card leaves, the modes take note.
	public void RemoveSummonOf(BoardUnit unit)
	{
		Combatant stats = unit.GetStats(true);
		foreach (UnitCard summon in this.Summons.ToArray())
		{
			if (summon.Champion != null && stats != null && summon.Champion.name == stats.name)
			{
				summon.Dismiss();
			}
		}
	}

	public void ForwardUnitEvent(BoardUnit unit)
	{
		this.roundMode.TagNewPiece(unit);
		this.arenaRound.OnSelectionChanged(unit);
		if (this.ArenaMode != null)
		{
			this.ArenaMode.OnCardPlayed(unit);
		}
	}

	// A unit fell.
	public void HandleUnitHit(BoardUnit unit)
	{
		this.turnOrder.Remove(unit);
		this.battleMode.HandleTargetClicked(unit);
		if (this.CurrentStage == null)
		{
			return;
		}
		this.roundMode.OnPieceLanded(unit);
		if (this.CurrentStage == null)
		{
			return;
		}
		this.arenaRound.ProcessPlacement(unit);
		if (this.CurrentStage == null)
		{
			return;
		}
		if (this.ArenaMode != null)
		{
			this.ArenaMode.OnCardChanged(unit);
		}
		if (this.CurrentStage == null)
		{
			return;
		}
		// PurchaseController drops itself (BossMode = null) once its sect war is settled.
		if (this.BossMode != null)
		{
			this.BossMode.OnPieceRemoved(unit);
		}
	}

	// A unit ended its charge: the player may act again.
	public void OnChargeComplete()
	{
		this.HudController.RefreshSkills();
	}
}
