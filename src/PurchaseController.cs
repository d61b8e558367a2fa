/*
 * Drives the purchase or entry flow for Rare and Epic stages; other stage kinds make every method
 * return early or false. ReadModeData splits CurrentRecord.Owner into one or two target names.
 * ShowPurchaseDialog queues dialogs whose accept callbacks add those names to selectedIds and
 * begin the wait step. OnPieceRemoved drops a name once its tile empties, and when none remain it
 * resolves the stage owner, finishes a task and clears BossMode. Paying or watching a reward video
 * clears isAvailable, which stops the Rare completion path in OnPieceRemoved.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class PurchaseController
{
	public PurchaseController(BattleView view)
	{
		this.view = view;
		this.screen = view.Profile;
	}

	public void ReadModeData(Card card)
	{
		Card.CardKind kind = card.Kind;
		if (kind != Card.CardKind.Rare)
		{
			if (kind != Card.CardKind.Epic)
			{
				return;
			}
			// For Epic, Owner must hold two names separated by '|'; the first goes to firstTarget
			// and the second to secondTarget.
			string[] array = this.view.CurrentRecord.Owner.Split(new char[]
			{
				'|'
			});
			this.firstTarget = array[0];
			this.secondTarget = array[1];
		}
		else
		{
			this.firstTarget = this.view.CurrentRecord.Owner;
			SaveData task = TaskManager.Instance().FindTaskByName(StringDecoder.DecodeModeData("iIqk5Y2r"));
			if (task != null)
			{
				// The task's image key is placed second in the first choice group, after whatever
				// entry is already first.
				card.ChoiceGroups[0].Insert(1, task.ImageKey);
			}
		}
	}

	public bool ShowPurchaseDialog(Card card)
	{
		Card.CardKind kind = card.Kind;
		if (kind != Card.CardKind.Rare)
		{
			if (kind != Card.CardKind.Epic)
			{
				return false;
			}
			// If the first target is the player's own menPai, only the second target is offered
			// and AcceptSingleTarget adds just that one; otherwise AcceptBothTargets adds both.
			if (this.firstTarget == this.screen.GetCurrentCity().menPai)
			{
				this.view.Dialogue.AddDialogEvent(StringDecoder.DecodePurchaseDialog(""), this.secondTarget + StringDecoder.DecodePurchaseDialog(""), new DialogueCallback(this.AcceptSingleTarget));
			}
			else
			{
				this.view.Dialogue.AddDialogEvent(StringDecoder.DecodePurchaseDialog(""), this.firstTarget + StringDecoder.DecodePurchaseDialog("1ZKM") + this.secondTarget + StringDecoder.DecodePurchaseDialog(""), new DialogueCallback(this.AcceptBothTargets));
			}
		}
		else
		{
			string text = UnitCatalog.GetInstance().MapKeyToLabel(this.firstTarget);
			this.view.Dialogue.AddDialogEvent(text, StringDecoder.DecodePurchaseDialog(""), null);
			this.view.Dialogue.AddDialogEvent(this.screen.GetCurrentCity().imgName, StringDecoder.DecodePurchaseDialog("1oiR5piv") + this.screen.GetCurrentCity().menPai + StringDecoder.DecodePurchaseDialog(""), null);
			int num = this.screen.GetSession().GetSect(this.firstTarget).GetCoinsEarned();
			// The price falls as the sect's earned coins rise, with a floor of 1000, and amount is
			// the price in units of 200, capped at 15. For example, 500 coins earned gives cost
			// 1500 and amount 7, while 1500 earned gives cost 500, raised to 1000, so amount is 5.
			// Because of the floor, amount is never below 5.
			int cost = 2000 - num;
			if (cost < 1000)
			{
				cost = 1000;
			}
			int amount = cost / 200;
			if (amount > 15)
			{
				amount = 15;
			}
			// When AppConfig.IsVibrationEnabled is false, both this line's third argument and the
			// third choice label are empty.
			this.view.Dialogue.AddDialogEvent(text, string.Format(StringDecoder.DecodePurchaseDialog(""), num, amount, AppConfig.IsVibrationEnabled ? StringDecoder.DecodePurchaseDialog("") : ""), null);
			this.view.Dialogue.AddChoiceEvent(new string[]
			{
				StringDecoder.DecodePurchaseDialog(""),
				StringDecoder.DecodePurchaseDialog(""),
				AppConfig.IsVibrationEnabled ? StringDecoder.DecodePurchaseDialog("") : "",
				StringDecoder.DecodePurchaseDialog("16a75byA")
			}).OptionSelected += new OptionSelectedHandler(delegate(int choice, List<Button> buttons)
			{
				// The choice indices follow the label array above: 0 opens the free-entry dialogs,
				// 1 pays amount from the city's records, 2 offers the reward video, and 3 ends the
				// stage.
				switch (choice)
				{
				case 0:
					this.ShowFreeEntryDialog();
					return;
				case 1:
					// The payment succeeds only if the records can supply amount. It then removes
					// the items, disables further availability, clears queued events, drops menu
					// index 2 if present and begins the wait step; otherwise a dialog is shown and
					// nothing is taken.
					if (this.view.Profile.GetCurrentCity().records.FindAny(StringDecoder.DecodePurchase(""), amount) != null)
					{
						this.view.Profile.GetCurrentCity().records.RemoveAny(StringDecoder.DecodePurchase(""), amount);
						this.isAvailable = false;
						this.view.Dialogue.ClearEvents();
						if (this.view.Menus.Count > 2)
						{
							this.view.Menus.RemoveAt(2);
						}
						this.view.BeginWaitStep();
						return;
					}
					this.view.Profile.Dialog.ShowDialog(StringDecoder.DecodePurchase(""), true);
					return;
				case 2:
					this.view.Profile.Dialog.ShowChoiceWithHandlers(StringDecoder.DecodePurchase(""), new DialogAnswer(this.WatchRewardVideo), () => false, false);
					return;
				case 3:
					this.view.EndStage();
					return;
				}
			});
		}
		// Both the Rare and Epic branches reach this refresh, and only they return true.
		this.view.Dialogue.RefreshBoard();
		return true;
	}

	private void ShowFreeEntryDialog()
	{
		this.view.Dialogue.AddDialogEvent(UnitCatalog.GetInstance().MapKeyToLabel(this.firstTarget), StringDecoder.DecodeFreeEntry(""), null);
		this.view.Dialogue.AddDialogEvent(StringDecoder.DecodeFreeEntry(""), StringDecoder.DecodeFreeEntry(""), null);
		this.view.Dialogue.AddDialogEvent(StringDecoder.DecodeFreeEntry(""), StringDecoder.DecodeFreeEntry(""), new DialogueCallback(this.AcceptFreeEntry));
	}

	public void ShowStartHint(bool force = false)
	{
		Card.CardKind kind = this.view.CurrentStage.Kind;
		if (kind == Card.CardKind.Rare)
		{
			// This spawns from menu 1 first, so that items[1] exists before the task takes it as
			// owner.
			this.view.Menus[1].TrySpawnItem(true, true, null, 0, -1, null);
			SaveData task = TaskManager.Instance().FindTaskByName(StringDecoder.DecodeStartHint(""));
			if (task != null)
			{
				task.SetOwner(this.view.Menus[1].items[1]);
			}
		}
	}

	public void OnPieceRemoved(BoardUnit piece)
	{
		// An emptied tile's name is removed from selectedIds; List.Remove deletes only the first
		// match and does nothing if the name is absent.
		if (piece.GetTile().IsEmpty(false))
		{
			this.selectedIds.Remove(piece.GetTile().primaryName);
		}
		Card.CardKind kind = this.view.CurrentStage.Kind;
		if (kind != Card.CardKind.Rare)
		{
			if (kind != Card.CardKind.Epic)
			{
				return;
			}
			if (this.selectedIds.Count == 0)
			{
				this.screen.Dialog.ShowDialog(StringDecoder.DecodePieceRemoved(""), true);
				// Epic resolution: if the owner string begins with the player's menPai, it is
				// reduced to exactly that menPai. Otherwise the named task is finished and the
				// owner is cleared unless it already equals menPai. BossMode is cleared either
				// way.
				if (this.view.CurrentRecord.Owner.StartsWith(this.screen.GetCurrentCity().menPai))
				{
					this.view.CurrentRecord.Owner = this.screen.GetCurrentCity().menPai;
				}
				else
				{
					SaveData task = TaskManager.Instance().FindTaskByName(StringDecoder.DecodePieceRemoved(""));
					if (task != null)
					{
						task.Finish(this.screen, null);
					}
					if (this.view.CurrentRecord.Owner != this.screen.GetCurrentCity().menPai)
					{
						this.view.CurrentRecord.Owner = null;
					}
				}
				this.view.BossMode = null;
			}
		}
		else if (this.selectedIds.Count == 0 && this.isAvailable)
		{
			this.screen.Dialog.ShowDialog(StringDecoder.DecodePieceRemoved(""), true);
			if (this.view.CurrentRecord.Owner != this.screen.GetCurrentCity().menPai)
			{
				this.view.CurrentRecord.Owner = null;
				SaveData task2 = TaskManager.Instance().FindTaskByName(StringDecoder.DecodePieceRemoved(""));
				if (task2 != null)
				{
					task2.Finish(this.screen, null);
				}
			}
			this.view.BossMode = null;
		}
	}

	public bool ClearSelection()
	{
		// This always returns false after emptying the list.
		this.selectedIds.Clear();
		return false;
	}

	public bool TryBlockAction()
	{
		Card.CardKind kind = this.view.CurrentStage.Kind;
		if (kind != Card.CardKind.Rare)
		{
			return false;
		}
		// Only Rare stages with selections still outstanding block the action.
		if (this.selectedIds.Count > 0)
		{
			this.view.Profile.Dialog.ShowDialog(StringDecoder.DecodeBlockedAction(""), true);
			return true;
		}
		return false;
	}

	private void AcceptSingleTarget()
	{
		this.selectedIds.Add(this.secondTarget);
		this.view.BeginWaitStep();
	}

	private void AcceptBothTargets()
	{
		this.selectedIds.Add(this.firstTarget);
		this.selectedIds.Add(this.secondTarget);
		this.view.BeginWaitStep();
	}

	private bool WatchRewardVideo()
	{
		// The reward is not applied here; it waits for the video's completion callback.
		RewardedAdManager.GetInstance().ShowRewardVideo(new ActionCallback(this.OnRewardVideoFinished));
		return false;
	}

	private void OnRewardVideoFinished()
	{
		// This mirrors the paid branch of choice 1 and adds a confirmation dialog before the wait
		// step.
		this.isAvailable = false;
		this.view.Dialogue.ClearEvents();
		if (this.view.Menus.Count > 2)
		{
			this.view.Menus.RemoveAt(2);
		}
		this.view.Profile.Dialog.ShowDialog(StringDecoder.DecodeRewardVideo(""), true);
		this.view.BeginWaitStep();
	}

	private void AcceptFreeEntry()
	{
		this.selectedIds.Add(this.firstTarget);
		this.view.BeginWaitStep();
	}

	private BattleView view;

	private GameScreen screen;

	private string firstTarget;

	private string secondTarget;

	public List<string> selectedIds = new List<string>();

	public bool isAvailable = true;
}
