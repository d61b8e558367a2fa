/*
 * Runs a round for Legendary-kind cards on a BattleView. StartRound records the card, freezes the
 * screen and sets a counter from the first choice group. PlayRevealAnimation spawns items, and
 * ProcessPlacement counts down player-side placements. Once only the player's tile is left
 * occupied, ProcessPlacement computes a bonus and either submits it through the event panel or
 * offers it in a dialog. ClearRound undoes the freeze. Both counters are stored with
 * GameUtils.SignedOffsets[0] added, so they are read through GetRemainingCount rather than
 * directly.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ArenaRoundController
{
    public ArenaRoundController(BattleView view)
    {
        this.view = view;
        this.screen = view.Profile;
    }

    /// <summary>
    /// Must run before PlayRevealAnimation and ProcessPlacement, which dereference Turn. For
    /// Legendary cards it appends a decoded line and the stats labels to card.Lines, so calling it
    /// twice on the same card appends them twice.
    /// </summary>
    public void StartRound(Card card)
    {
        this.Turn = card;
        this.screen.IsFrozen = true;
        Card.CardKind kind = card.Kind;
        if (kind == Card.CardKind.Legendary)
        {
            card.Lines.Add(StringDecoder.nbg("8pOC5Li7"));
            card.Lines.AddRange(card.Stats.Labels);
        }
        // ChoiceGroups needs at least one entry. The offset added here is removed by
        // GetRemainingCount, so a first group of 5 units reads back as 5.
        this.initialCount = card.ChoiceGroups[0].Count + (int)GameUtils.SignedOffsets[0];
        this.remainingCount = this.initialCount;
    }

    /// <summary>
    /// Returns true only for Legendary cards, after starting the view's wait step. Other kinds
    /// return false and leave the view untouched.
    /// </summary>
    public bool HandleFinishCheck(Card card)
    {
        Card.CardKind kind = card.Kind;
        if (kind == Card.CardKind.Legendary)
        {
            this.view.BeginWaitStep();
            return true;
        }
        return false;
    }

    public void Tick()
    {
    }

    public void OnSelectionChanged(BoardUnit unit)
    {
    }

    /// <summary>
    /// Acts only when the view's current stage is Legendary. Each of the eight passes spawns one
    /// item in the action menu at the stats column and row, and one in Menus[1]. Only the first
    /// spawn over this controller's lifetime passes the stats profile, because firstSpawn is never
    /// set back to true.
    /// </summary>
    public void PlayRevealAnimation(bool instant = false)
    {
        Card.CardKind kind = this.view.CurrentStage.Kind;
        if (kind == Card.CardKind.Legendary)
        {
            for (int i = 0; i < 8; i++)
            {
                if (this.firstSpawn)
                {
                    this.firstSpawn = false;
                    this.view.ActionMenu.TrySpawnItem(true, true, null, this.Turn.Stats.GetColumnX(), this.Turn.Stats.GetRowY(), this.Turn.Stats.Profile);
                }
                else
                {
                    this.view.ActionMenu.TrySpawnItem(true, true, null, this.Turn.Stats.GetColumnX(), this.Turn.Stats.GetRowY(), null);
                }
                this.view.Menus[1].TrySpawnItem(true, true, null, 0, -1, null);
            }
        }
    }

    /// <summary>
    /// Subtracts the offset that StartRound and the field initialisers add, giving the plain
    /// remaining count.
    /// </summary>
    public int GetRemainingCount()
    {
        return this.remainingCount - (int)GameUtils.SignedOffsets[0];
    }

    /// <summary>
    /// Only player-side units lower the counter, but every placement triggers the board check.
    /// </summary>
    public void ProcessPlacement(BoardUnit unit)
    {
        Card.CardKind kind = this.view.CurrentStage.Kind;
        if (kind == Card.CardKind.Legendary)
        {
            if (unit.Side == this.view.GetPlayerUnit().Side)
            {
                this.remainingCount--;
                this.view.FooterText.text = "" + this.GetRemainingCount();
            }
            // The board counts as clear when each menu is either empty or is the player unit's own
            // tile.
            bool flag = true;
            using (List<TileGroup>.Enumerator enumerator = this.view.Menus.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TileGroup group = enumerator.Current;
                    if (!group.IsEmpty(false) && group != this.view.GetPlayerUnit().GetTile())
                    {
                        flag = false;
                        break;
                    }
                }
            }
            if (flag)
            {
                ArenaRoundController.RewardContext reward = new ArenaRoundController.RewardContext();
                reward.Owner = this;
                string text = StringDecoder.nbh("Sp6B5piT");
                float num = 0.5f;
                // Rows 1 to 3 choose the multiplier. Any other row keeps the default 0.5 with its
                // decoded label.
                switch (this.Turn.Stats.GetRowY())
                {
                    case 1:
                        text = "";
                        num = 1f;
                        break;
                    case 2:
                        text = "";
                        num = 2.5f;
                        break;
                    case 3:
                        text = StringDecoder.nbh("RL6D6Zq+");
                        num = 4f;
                        break;
                }
                // Bonus is remaining × 2000 × the player's HP ratio × multiplier, truncated to
                // int. For example, 3 remaining, an HP ratio of 0.5 and row 2 give 3 × 2000 × 0.5
                // × 2.5 = 7500.
                reward.Bonus = (int)(this.GetRemainingCount() * 2000f * this.view.GetPlayerUnit().GetStats(false).GetHpRatio() * num);
                // From row 3 up, a bonus of at least 80% of the level index is submitted at once
                // with a save payload and the stage ends. The early return skips the confirmation
                // dialog.
                if (this.Turn.Stats.GetRowY() >= 3 && reward.Bonus >= (int)((float)this.Turn.Stats.GetLevelIndex() * 0.8f))
                {
                    this.view.HudController.CloseDetail();
                    this.screen.EventPanel.gameObject.SetActive(true);
                    this.screen.EventPanel.StartSubmit(GameSave.BuildSavePayload(this.screen, reward.Bonus), reward.Bonus);
                    this.view.EndStage();
                    return;
                }
                // Otherwise the bonus is offered in a dialog. RewardContext captures this
                // controller and the bonus so the callback can grant it later.
                this.view.HudController.CloseDetail();
                this.screen.Dialog.ShowWithCallback(null, string.Format("是否确认输入山贼嘴中? 可获得{0}积分 {1}的对决!", text, reward.Bonus), new DialogAnswer(reward.OnRewardClosed));
            }
        }
    }

    /// <summary>
    /// Lifts the freeze set in StartRound and refreshes city states. The counters and firstSpawn
    /// keep their values.
    /// </summary>
    public void ClearRound()
    {
        this.view.FooterText.text = "";
        this.screen.IsFrozen = false;
        this.screen.Hud2.UpdateCityStates();
    }

    public bool CanExit()
    {
        return false;
    }

    private BattleView view;

    private GameScreen screen;

    public Card Turn;

    /// <summary>
    /// Both counters start at the bare offset, so GetRemainingCount returns 0 before StartRound
    /// runs.
    /// </summary>
    private int remainingCount = (int)GameUtils.SignedOffsets[0];

    private int initialCount = (int)GameUtils.SignedOffsets[0];

    private bool firstSpawn = true;

    /// <summary>
    /// Closure for the reward dialog. OnRewardClosed shows the event panel, grants the captured
    /// bonus, refreshes slots, ends the stage and returns false.
    /// </summary>
    private sealed class RewardContext
    {
        internal bool OnRewardClosed()
        {
            this.Owner.screen.EventPanel.gameObject.SetActive(true);
            this.Owner.screen.EventPanel.GrantRewards(this.Bonus);
            this.Owner.screen.EventPanel.RefreshSlots();
            this.Owner.view.EndStage();
            return false;
        }

        public int Bonus;

        public ArenaRoundController Owner;
    }
}
