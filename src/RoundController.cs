/*
 * Runs the Quick, Swift and Passive round kinds on a BattleView. ApplyRoster freezes the screen
 * and fills card choice groups; for Passive it also swaps the city's backpack for an empty one,
 * which ResetRound restores. TryShowRules shows a rules prompt whose close callback may credit the
 * pending task and then begins the wait step. RunAutoPlay keeps the board stocked, OnPieceLanded
 * scores kills by the player and checks for a cleared board, and CheckForfeit offers to end the
 * stage. score starts at and resets to GameUtils.SignedOffsets[0], and GetScore subtracts that
 * offset, so displayed scores count from zero.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class RoundController
{
	public RoundController(BattleView view)
	{
		this.view = view;
		this.screen = view.Profile;
	}

	public void ApplyRoster(Card card)
	{
		this.screen.IsFrozen = true;
		Card.CardKind kind = card.Kind;
		switch (kind)
		{
		case Card.CardKind.Quick:
		{
			// Quick adds every unit from every map, sorted by cost, as one new group.
			card.AddGroup(this.BuildPieceNames());
			return;
		}
		case Card.CardKind.Swift:
		{
			// Swift fills the first group with the player's own sect units and gives each other
			// map name its own shuffled group.
			card.ChoiceGroups[0].AddRange(UnitCatalog.GetInstance().GetUnitsShuffled(this.screen.GetCurrentCity().menPai));
			foreach (string text in this.screen.GetSession().MapNames)
			{
				if (text != this.screen.GetCurrentCity().menPai)
				{
					card.AddGroup(UnitCatalog.GetInstance().GetUnitsShuffled(text));
				}
			}
			return;
		}
		case Card.CardKind.Passive:
			break;
		default:
			return;
		}
		// Each Passive ApplyRoster must be followed by ResetRound before the next one. A second
		// call would store the empty replacement backpack here and lose the reference to the
		// original.
		this.savedBackpack = this.screen.GetCurrentCity().records;
		this.screen.GetCurrentCity().records = new Backpack();
		card.ChoiceGroups[0].AddRange(this.BuildPieceNames());
	}

	/// <summary>
	/// Collects unit names from every map, builds a Combatant for each, sorts those by cost and
	/// returns their names in sorted order. The returned strings come from Combatant.name, not from
	/// the catalog's original entries.
	/// </summary>
	public List<string> BuildPieceNames()
	{
		List<string> list = new List<string>();
		foreach (string path in this.screen.GetSession().MapNames)
		{
			list.AddRange(UnitCatalog.GetInstance().GetUnits(path));
		}
		List<Combatant> list2 = new List<Combatant>();
		foreach (string path2 in list)
		{
			list2.Add(CardFactory.GetInstance().CreateCard(path2, 0, -1, false, 1f));
		}
		UnitCatalog.GetInstance().SortByCost(list2);
		list.Clear();
		using (List<Combatant>.Enumerator enumerator3 = list2.GetEnumerator())
		{
			while (enumerator3.MoveNext())
			{
				Combatant unit = enumerator3.Current;
				list.Add(unit.name);
			}
		}
		return list;
	}

	public bool TryShowRules(Card card)
	{
		foreach (TileGroup group in this.view.Menus)
		{
			// The card kind is the same for every menu, so either all menus are added to
			// SelectedPieces or none are.
			if (card.Kind == Card.CardKind.Swift)
			{
				this.SelectedPieces.Add(group);
			}
		}
		// The pending task is captured now, so each callback credits the task that was pending
		// when the prompt opened.
		SaveData pending = TaskManager.Instance().GetPendingTask();
		switch (card.Kind)
		{
		case Card.CardKind.Swift:
			this.screen.PromptPanel.ShowDialog(null, StringDecoder.DecodeRules(""), new string[]
			{
				StringDecoder.DecodeRules("kqGu5a6a")
			}, new DialogCallback(delegate(int choice)
			{
				if (pending != null && pending.Id == StringDecoder.DecodeFirstBonus(""))
				{
					// The bonus is the task title with the decoded pattern's matches removed, then
					// parsed as an integer; int.Parse throws if any non-digit text remains. Swift
					// credits counter B, Quick counter A and Passive counter C.
					int amount = int.Parse(Regex.Replace(pending.Title, StringDecoder.DecodeFirstBonus(""), ""));
					pending.AddRemainingB(amount);
				}
				this.view.BeginWaitStep();
			}));
			break;
		case Card.CardKind.Quick:
			this.screen.PromptPanel.ShowDialog(null, StringDecoder.DecodeRules(""), new string[]
			{
				StringDecoder.DecodeRules("kqGu5a6a")
			}, new DialogCallback(delegate(int choice)
			{
				if (pending != null && pending.Id == StringDecoder.DecodeSecondBonus(""))
				{
					int amount = int.Parse(Regex.Replace(pending.Title, StringDecoder.DecodeSecondBonus(""), ""));
					pending.AddRemainingA(amount);
				}
				this.view.BeginWaitStep();
			}));
			break;
		case Card.CardKind.Passive:
			this.screen.PromptPanel.ShowDialog(null, StringDecoder.DecodeRules("kJu05o2V5aSn6LWb5piv5Zy65LiK6aaW5YWI5rS+5Ye6NOS4quS6uu+8jOmaj+acuuS4ieS4quS6uuWIhumFjeWIsOS4gOS4quWKv+WKm+WOu+aJk+WPpuWkluS4gOS4quS6uu+8jOavjzbova7lj5jmm7TkuIDmrKHlir/lipvjgILmnKzouqvkuI3og73mkLrluKbku7vkvZXnianlk4HvvIzov5vlhaXmiJjlnLrlkI7kvJrpmo/mnLrliIbphY3kuIDmiormrablmajvvIzkuYvlkI7nmoTmrablmajjgIHnianlk4HpgqPkupvlj6/ku6XlnKjlnLrkuIrmjaHliLDjgII="), new string[]
			{
				StringDecoder.DecodeRules("kqGu5a6a")
			}, new DialogCallback(delegate(int choice)
			{
				if (pending != null && pending.Id == StringDecoder.DecodeThirdBonus(""))
				{
					int amount = int.Parse(Regex.Replace(pending.Title, StringDecoder.DecodeThirdBonus(""), ""));
					pending.AddRemainingC(amount);
				}
				this.view.BeginWaitStep();
			}));
			break;
		default:
			// Other kinds show nothing and report false.
			return false;
		}
		return true;
	}

	public void RefreshBoard()
	{
		Card.CardKind kind = this.view.CurrentStage.Kind;
		if (kind != Card.CardKind.Passive)
		{
			return;
		}
		// The Passive cadence reshuffles menu 1 on round 1 and on every round divisible by 6, and
		// refills cards on every round divisible by 16. Round 12 only reshuffles, while round 48
		// does both.
		if (this.view.RoundCount == 1 || this.view.RoundCount % 6 == 0)
		{
			this.view.Menus[1].ShuffleGroupIds();
		}
		if (this.view.RoundCount % 16 == 0)
		{
			this.view.CurrentStage.FillRandomCards();
			int num = 0;
			foreach (ItemSlot slot in this.view.Slots)
			{
				// The total is checked before each slot is visited, so stage cards are cleared at
				// the first slot reached after more than 20 matches have been collected.
				if (num > 20)
				{
					this.view.CurrentStage.Cards.Clear();
					break;
				}
				slot.CollectByName();
				num += slot.matchedCards.Count;
			}
		}
	}

	public void TagNewPiece(BoardUnit piece)
	{
		Card.CardKind kind = this.view.CurrentStage.Kind;
		if (kind != Card.CardKind.Passive)
		{
			return;
		}
		// If any unit already carries the first side value, the new piece takes the second;
		// otherwise it takes the first, which splits pieces between two sides.
		foreach (BoardUnit enemy in this.view.Units)
		{
			if (enemy.Side == StringDecoder.DecodeSide("1WJfMQ=="))
			{
				piece.Side = StringDecoder.DecodeSide("");
				break;
			}
		}
		if (piece.Side != StringDecoder.DecodeSide(""))
		{
			piece.Side = StringDecoder.DecodeSide("1WJfMQ==");
		}
		piece.RefreshColor();
		if (this.view.CurrentStage.Pool != null)
		{
            // The integer Random.Range excludes its upper bound, so indexes 0 to 23 are drawn and
            // Pool needs at least 24 entries.
            piece.GetStats(false).records.AddItem(this.view.CurrentStage.Pool[UnityEngine.Random.Range(0, 24)], 1);
		}
	}

	public void RunAutoPlay(bool force = false)
	{
		Card.CardKind kind = this.view.CurrentStage.Kind;
		switch (kind)
		{
		case Card.CardKind.Quick:
			if (this.view.Menus.Count > 2)
			{
				// The random index runs from 2 to Count-1, and a spawn happens only while fewer
				// than two units are on the board.
				int index = UnityEngine.Random.Range(2, this.view.Menus.Count);
				TileGroup group = this.view.Menus[index];
				if (this.view.Units.Count < 2)
				{
					group.TrySpawnItem(true, true, null, 0, -1, null);
				}
			}
			break;
		case Card.CardKind.Swift:
		{
			// This walks SelectedPieces backwards down to index 1 and stops once the unit count
			// reaches Count-1.
			for (int i = this.SelectedPieces.Count - 1; i >= 1; i--)
			{
				if (this.view.Units.Count >= this.SelectedPieces.Count - 1)
				{
					break;
				}
				this.SelectedPieces[i].TrySpawnItem(true, true, null, 0, -1, null);
			}
			// The board is topped up to GameTuning.HandLimit units. A random menu between index 1
			// and Count-2 is tried first, then the first menu other than ActionMenu with spare
			// capacity, and the loop ends when neither spawns. Each successful menu is appended to
			// SelectedPieces.
			while (this.view.Units.Count < GameTuning.HandLimit)
			{
				TileGroup candidate = this.view.Menus[UnityEngine.Random.Range(1, this.view.Menus.Count - 1)];
				bool flag = candidate.TrySpawnItem(true, true, null, 0, -1, null);
				if (!flag)
				{
					foreach (TileGroup other in this.view.Menus)
					{
						if (other.HasSpawnCapacity() && other != this.view.ActionMenu)
						{
							this.SelectedPieces.Add(other);
							other.TrySpawnItem(true, true, null, 0, -1, null);
							flag = true;
							break;
						}
					}
				}
				else
				{
					this.SelectedPieces.Add(candidate);
				}
				if (!flag)
				{
					break;
				}
			}
			break;
		}
		case Card.CardKind.Passive:
			// This spawns from menu 1 until four units exist or a spawn fails.
			while (this.view.Units.Count < 4 && this.view.Menus[1].TrySpawnItem(true, false, null, 0, -1, null))
			{
			}
			// refreshPending starts true, so only the first Passive auto-play also runs
			// RefreshBoard.
			if (this.refreshPending)
			{
				this.refreshPending = false;
				this.RefreshBoard();
			}
			break;
		}
	}

	public int GetScore()
	{
		return this.score - GameUtils.SignedOffsets[0];
	}

	public void OnPieceLanded(BoardUnit piece)
	{
		if (this.view.CurrentStage.Kind == Card.CardKind.Swift && !piece.GetTile().IsEmpty(false))
		{
			// The landed tile's first entry is removed and one entry is re-added. The tile itself
			// is re-added when it no longer appears or the random group is empty; otherwise the
			// random group is added.
			this.SelectedPieces.Remove(piece.GetTile());
			TileGroup group = this.view.Menus[UnityEngine.Random.Range(1, this.view.Menus.Count - 1)];
			if (!this.SelectedPieces.Contains(piece.GetTile()) || group.IsEmpty(false))
			{
				this.SelectedPieces.Add(piece.GetTile());
			}
			else
			{
				this.SelectedPieces.Add(group);
			}
		}
		Card.CardKind kind = this.view.CurrentStage.Kind;
		switch (kind)
		{
		case Card.CardKind.Quick:
		{
			// Only kills made by the player unit score. Targets are updated on every kill at or
			// above 20 and 50, not just when a threshold is first crossed.
			if (piece.LastAttacker != null && piece.LastAttacker == this.view.GetPlayerUnit())
			{
				this.score++;
				if (this.GetScore() >= 20)
				{
					this.view.Profile.GetSession().UpdateTargetRecord(StringDecoder.DecodeScore("OXQx"), this.GetAchievementDate());
				}
				if (this.GetScore() >= 50)
				{
					this.view.Profile.GetSession().UpdateTargetRecord(StringDecoder.DecodeScore("OXQy"), this.GetAchievementDate());
				}
				this.view.FooterText.text = StringDecoder.DecodeScore("sLey5Ye76LSl") + this.GetScore() + StringDecoder.DecodeScore("sbq6");
				this.screen.GetSession().SaveQuickRecord(this.GetScore());
				TaskManager.Instance().TriggerTasks(null, piece.GetStats(false), 1);
			}
			bool flag = true;
			foreach (TileGroup group2 in this.view.Menus)
			{
				// The board counts as cleared when every menu except ActionMenu and the player's
				// own tile is empty.
				if (!group2.IsEmpty(false) && group2 != this.view.ActionMenu && group2 != this.view.GetPlayerUnit().GetTile())
				{
					flag = false;
					break;
				}
			}
			if (flag)
			{
				this.screen.Dialog.ShowDialog(StringDecoder.DecodeScore(""), true);
				this.view.Profile.GetSession().UpdateTargetRecord(StringDecoder.DecodeScore("OXQz"), this.GetAchievementDate());
			}
			break;
		}
		case Card.CardKind.Swift:
		{
			if (piece.LastAttacker != null && piece.LastAttacker == this.view.GetPlayerUnit())
			{
				this.score++;
				this.view.FooterText.text = StringDecoder.DecodeScore("sLey5Ye76LSl") + this.GetScore() + StringDecoder.DecodeScore("sbq6");
				// Swift uses lower thresholds, 15 and 45, and refreshes the footer before checking
				// them.
				if (this.GetScore() >= 15)
				{
					this.view.Profile.GetSession().UpdateTargetRecord(StringDecoder.DecodeScore("N3cx"), this.GetAchievementDate());
				}
				if (this.GetScore() >= 45)
				{
					this.view.Profile.GetSession().UpdateTargetRecord(StringDecoder.DecodeScore("N3cy"), this.GetAchievementDate());
				}
				this.screen.GetSession().SaveSwiftRecord(this.GetScore());
				TaskManager.Instance().TriggerTasks(null, piece.GetStats(false), 1);
			}
			bool flag2 = true;
			foreach (TileGroup group3 in this.view.Menus)
			{
				if (!group3.IsEmpty(false) && group3 != this.view.ActionMenu && group3 != this.view.GetPlayerUnit().GetTile())
				{
					flag2 = false;
					break;
				}
			}
			if (flag2)
			{
				this.view.Profile.GetSession().UpdateTargetRecord(StringDecoder.DecodeScore("N3cz"), this.GetAchievementDate());
				this.screen.Dialog.ShowDialog(StringDecoder.DecodeScore(""), true);
			}
			break;
		}
		case Card.CardKind.Passive:
		{
			if (piece.LastAttacker != null && piece.LastAttacker == this.view.GetPlayerUnit())
			{
				this.score++;
				if (this.GetScore() >= 20)
				{
					this.view.Profile.GetSession().UpdateTargetRecord(StringDecoder.DecodeScore("ImIx"), this.GetAchievementDate());
				}
				if (this.GetScore() >= 50)
				{
					this.view.Profile.GetSession().UpdateTargetRecord(StringDecoder.DecodeScore("ImIy"), this.GetAchievementDate());
				}
				this.view.FooterText.text = StringDecoder.DecodeScore("sLey5Ye76LSl") + this.GetScore() + StringDecoder.DecodeScore("sbq6");
				this.screen.GetSession().SavePassiveRecord(this.GetScore());
				TaskManager.Instance().TriggerTasks(null, piece.GetStats(false), 1);
			}
			// Passive is won when only one unit remains, menu 1 has no names left and the player
			// unit is not defeated; the early return skips nothing after it.
			if (this.view.Units.Count == 1 && this.view.Menus[1].GetNames().Count == 0 && !this.view.GetPlayerUnit().IsDefeated())
			{
				this.screen.Dialog.ShowDialog(StringDecoder.DecodeScore(""), true);
				this.view.FooterText.text = StringDecoder.DecodeScore("sLey5Ye76LSl") + this.GetScore() + StringDecoder.DecodeScore("sbq6");
				this.view.Profile.GetSession().UpdateTargetRecord(StringDecoder.DecodeScore("ImIz"), this.GetAchievementDate());
				return;
			}
			break;
		}
		}
	}

	private string GetAchievementDate()
	{
		// The achievement value is the digit 1, a decoded separator, and the local date converted
		// from pendingSeconds.
		return 1 + StringDecoder.DecodeDateSeparator("Lw==") + GameUtils.UnixToLocalDate(this.screen.pendingSeconds);
	}

	public void ResetRound()
	{
		this.SelectedPieces.Clear();
		if (this.savedBackpack != null)
		{
			this.screen.GetCurrentCity().records = this.savedBackpack;
			// All five dirty flags of the restored backpack are set again.
			this.screen.GetCurrentCity().records.gearDirty = true;
			this.screen.GetCurrentCity().records.templatesDirty = true;
			this.screen.GetCurrentCity().records.storageDirty = true;
			this.screen.GetCurrentCity().records.materialsDirty = true;
			this.screen.GetCurrentCity().records.usablesDirty = true;
			this.savedBackpack = null;
		}
		SaveData task = TaskManager.Instance().GetPendingTask();
		if (task != null)
		{
			task.ResetRemaining();
		}
		this.view.FooterText.text = "";
		switch (this.view.CurrentStage.Kind)
		{
		case Card.CardKind.Quick:
			// The dialog reads the score before the offset reset at the end of this method.
			this.screen.Dialog.ShowDialog(StringDecoder.DecodeRoundEnd("") + this.GetScore(), true);
			break;
		case Card.CardKind.Swift:
			this.screen.Dialog.ShowDialog(StringDecoder.DecodeRoundEnd("") + this.GetScore(), true);
			break;
		case Card.CardKind.Passive:
			this.screen.Dialog.ShowDialog(StringDecoder.DecodeRoundEnd("") + this.GetScore(), true);
			break;
		}
		this.screen.IsFrozen = false;
		this.score = GameUtils.SignedOffsets[0];
	}

	public bool CheckForfeit()
	{
		Card.CardKind kind = this.view.CurrentStage.Kind;
		switch (kind)
		{
		case Card.CardKind.Quick:
		{
			bool flag = true;
			foreach (TileGroup group in this.view.Menus)
			{
				// The Quick forfeit prompt appears only while some non-action menu still holds
				// units and the player unit is the current target; true means the prompt is shown.
				if (!group.IsEmpty(false) && group != this.view.ActionMenu)
				{
					flag = false;
					break;
				}
			}
			if (!flag && this.view.GetPlayerUnit() == this.view.TargetUnit)
			{
				this.view.Profile.PromptPanel.ShowDialog(null, StringDecoder.DecodeForfeit(""), new string[]
				{
					StringDecoder.DecodeForfeit("e5Cm"),
					StringDecoder.DecodeForfeit("eJiv")
				}, new DialogCallback(this.OnQuickForfeitChoice));
				return true;
			}
			break;
		}
		case Card.CardKind.Swift:
		{
			bool flag2 = true;
			foreach (TileGroup group2 in this.view.Menus)
			{
				// Swift applies the same test but ignores menus whose primaryName equals the
				// player's own menPai.
				if (group2.primaryName != this.view.GetPlayerUnit().GetStats(false).menPai && !group2.IsEmpty(false) && group2 != this.view.ActionMenu)
				{
					flag2 = false;
					break;
				}
			}
			if (!flag2 && this.view.GetPlayerUnit() == this.view.TargetUnit)
			{
				this.view.Profile.PromptPanel.ShowDialog(null, StringDecoder.DecodeForfeit(""), new string[]
				{
					StringDecoder.DecodeForfeit("e5Cm"),
					StringDecoder.DecodeForfeit("eJiv")
				}, new DialogCallback(this.OnSwiftForfeitChoice));
				return true;
			}
			break;
		}
		}
		return false;
	}

	private void OnQuickForfeitChoice(int choice)
	{
		// Only choice 1 ends the stage; choice 0 and every other value just close the prompt.
		if (choice != 0 && choice == 1)
		{
			this.view.EndStage();
		}
	}

	private void OnSwiftForfeitChoice(int choice)
	{
		if (choice != 0 && choice == 1)
		{
			this.view.EndStage();
		}
	}

	private BattleView view;

	private GameScreen screen;

	private Backpack savedBackpack;

	private int score = GameUtils.SignedOffsets[0];

	public List<TileGroup> SelectedPieces = new List<TileGroup>();

	private bool refreshPending = true;
}
