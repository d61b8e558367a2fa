/*
 * Drives one battle: it reacts to bus events, spawns enemy units each turn and resolves clicks on
 * targets. Two shared fields hold the open encounter. activeUnit is a TileGroup set by the Code10
 * event, and pendingTarget is a single unit set by the Code11 event. RunEnemyTurn fills the board,
 * and HandleTargetClicked grants rewards and resets those fields when an encounter is won.
 * CancelWithRefund tears an encounter down with a distance penalty, while HasNoPendingAction and
 * ShowBlockedMessage read the same two fields to report whether an encounter is still open.
 */
using System.Collections.Generic;
using App.Core;
using UnityEngine;


public class BattleController
{

    private BattleView view;
    private GameScreen screen;
    /// <summary>
    /// The group encounter in progress; it stays set until HandleTargetClicked finds it empty or
    /// CancelWithRefund removes it.
    /// </summary>
    public TileGroup activeUnit;
    /// <summary>
    /// The single unit spawned by Code11; cleared when it is clicked or cancelled.
    /// </summary>
    public BoardUnit pendingTarget;
    /// <summary>
    /// Image of the card read by the first-meeting branch of TryEndTurn; HandleTargetClicked reuses
    /// it for the first-defeat dialogue, and it is null until that branch has run.
    /// </summary>
    private string introImage;
    /// <summary>
    /// The unit RunEnemyTurn last spawned from activeUnit; CancelWithRefund destroys it when
    /// backing out.
    /// </summary>
    private BoardUnit lastEnemy;

    /// <summary>
    /// The screen is taken from the view's Profile once and serves as the source of session, city
    /// and dialog for every method.
    /// </summary>
    public BattleController(BattleView a)
    {
        this.view = a;
        this.screen = a.Profile;
    }


    public void HandleIdle(Card a)
    {

    }


    /// <summary>
    /// Code10 opens a group encounter from a List&lt;string&gt; payload, and Code11 opens a
    /// single-unit encounter from a string payload; other kinds do nothing.
    /// </summary>
    public void HandleSelection(EventBus.EventKind a, object b)
    {
        switch (a)
        {
            case EventBus.EventKind.Code10:
                {
                    // Freezing and hiding the summons last for the whole encounter; the reward
                    // branch of HandleTargetClicked shows them again, and it or CancelWithRefund
                    // unfreezes.
                    this.screen.IsFrozen = true;
                    foreach (UnitCard summon in this.view.Summons)
                    {
                        summon.gameObject.SetActive(false);
                    }
                    if (this.view.TargetUnit != null)
                    {
                        this.view.TargetUnit.ResetState(true);
                        this.view.TargetUnit = null;
                    }
                    this.view.IsRoundEnding = true;
                    List<string> list = (List<string>)b;
                    // A card is built from the first name only to read its menPai, which picks the
                    // group by matching each menu's primaryName.
                    string menPai = CardFactory.GetInstance().CreateCard(list[0], 0, -1, false, 1f).menPai;
                    bool flag = false;
                    // The loop does not stop at the first match: every matching group receives the
                    // names, and the last match becomes activeUnit.
                    foreach (TileGroup group in this.view.Menus)
                    {
                        if (group.primaryName == menPai)
                        {
                            this.activeUnit = group;
                            flag = true;
                            group.AddNames(list);
                        }
                    }
                    // With no match, a new TileGroup holding the names is added both to the stage
                    // and to Menus, and becomes activeUnit.
                    if (!flag)
                    {
                        this.view.CurrentStage.AddGroup(list);
                        this.view.Menus.Add(this.activeUnit = new TileGroup(this.view, (List<string>)b, this.view.DrawLabelId()));
                    }
                    if (this.activeUnit != null)
                    {
                        // Sequencing stays on until the group is won in HandleTargetClicked.
                        this.activeUnit.isSequenced = true;
                    }
                    break;
                }
            case EventBus.EventKind.Code11:
                {
                    // Menus[1] is the home for single targets: the name is added there, and the
                    // item spawned at LeftSpawn becomes pendingTarget.
                    this.view.Menus[1].AddName((string)b);
                    if (this.view.TargetUnit != null)
                    {
                        this.view.TargetUnit.ResetState(true);
                        this.view.TargetUnit = null;
                    }
                    this.pendingTarget = this.view.Menus[1].SpawnNamedItem((string)b, StringDecoder.nbu("329sbw=="), this.view.LeftSpawn);
                    this.view.IsRoundEnding = true;
                    break;
                }
        }
    }


    /// <summary>
    /// Only Standard cards are handled, returning true; any other kind returns false and queues
    /// nothing. A sect score of 0 means a first meeting, which queues five events (city, card,
    /// blank, card, city) with OnIntroFinished on the last. Otherwise a single city event is queued
    /// with OnRepeatIntroFinished.
    /// </summary>
    public bool TryEndTurn(Card a)
    {
        switch (a.Kind)
        {
            case Card.CardKind.Standard:
                if (this.screen.GetSession().GetSect(this.view.CurrentRecord.Owner).Score == 0)
                {
                    this.introImage = CardFactory.GetInstance().CreateCard(a.Label, 0, -1, false, 1f).imgName;
                    this.view.Dialogue.AddDialogEvent(this.screen.GetCurrentCity().imgName, "", null);
                    this.view.Dialogue.AddDialogEvent(this.introImage, "", null);
                    this.view.Dialogue.AddDialogEvent("", "", null);
                    this.view.Dialogue.AddDialogEvent(this.introImage, "", null);
                    this.view.Dialogue.AddDialogEvent(this.screen.GetCurrentCity().imgName, "", new DialogueCallback(this.OnIntroFinished));
                }
                else
                {
                    this.view.Dialogue.AddDialogEvent(this.screen.GetCurrentCity().imgName, "", new DialogueCallback(this.OnRepeatIntroFinished));
                }
                this.view.Dialogue.RefreshBoard();
                return true;
        }
        return false;
    }


    public void RunEnemyTurn(bool a = false)
    {
        // With an open group encounter and fewer than two units on the board, one unit is spawned
        // from the group and remembered as lastEnemy for CancelWithRefund.
        if (this.activeUnit != null && this.view.Units.Count < 2)
        {
            this.activeUnit.TrySpawnItem(true, true, null, 0, -1, null);
            this.lastEnemy = this.view.Units[this.view.Units.Count - 1];
        }
        Card stage = this.view.CurrentStage;
        switch (stage.Kind)
        {
            // ActionMenu spawns with a chance of ComboCount percent: Range(0,100) yields 0 to 99,
            // so ComboCount 30 passes on 30 of 100 values. The integer Range(1, Count) excludes
            // Count, so with exactly two menus only index 1 is drawn and no menu spawns.
            case Card.CardKind.Basic:
                {
                    if (this.view.ActionMenu != null && this.view.Units.Count < GameTuning.HandLimit && UnityEngine.Random.Range(0, 100) < this.view.ComboCount)
                    {
                        this.view.ActionMenu.TrySpawnItem(this.view.RoundCount > 1, true, null, 0, -1, null);
                    }
                    if (this.view.Menus.Count > 1)
                    {
                        int index = UnityEngine.Random.Range(1, this.view.Menus.Count);
                        TileGroup cell = this.view.Menus[index];
                        if (index != 1 && this.view.Units.Count < GameTuning.HandLimit)
                        {
                            // The first flag is true when this menu is the player's own tile or
                            // the round is past the first.
                            cell.TrySpawnItem(cell == this.view.GetPlayerUnit().GetTile() || this.view.RoundCount > 1, true, null, 0, -1, null);
                            break;
                        }
                    }
                    break;
                }
            case Card.CardKind.Standard:
                {
                    // Three passes, each trying ActionMenu and then one random menu. Units.Count
                    // is read again on every pass, so the HandLimit check counts spawns from
                    // earlier passes.
                    for (int i = 0; i < 3; i++)
                    {
                        if (this.view.ActionMenu != null && this.view.Units.Count < GameTuning.HandLimit)
                        {
                            this.view.ActionMenu.TrySpawnItem(this.view.RoundCount > 1, true, null, 0, -1, null);
                        }
                        if (this.view.Menus.Count > 1)
                        {
                            int index = UnityEngine.Random.Range(1, this.view.Menus.Count);
                            TileGroup cell = this.view.Menus[index];
                            // Index 1 may spawn here once more than one unit is on the board,
                            // unlike the Basic case.
                            if (index != 1 || this.view.Units.Count > 1)
                            {
                                if (this.view.Units.Count < GameTuning.HandLimit)
                                {
                                    cell.TrySpawnItem(cell == this.view.GetPlayerUnit().GetTile() || this.view.RoundCount > 1, true, null, 0, -1, null);
                                }
                            }
                        }
                    }
                    break;
                }
        }
    }


    public bool HasNoPendingAction()
    {
        // True only when neither kind of encounter is open.
        return this.activeUnit == null && this.pendingTarget == null;
    }


    public void HandleTargetClicked(BoardUnit a)
    {
        Card stage = this.view.CurrentStage;
        switch (stage.Kind)
        {
            case Card.CardKind.Standard:
                {
                    // Acts only once ActionMenu has no items left.
                    if (this.view.ActionMenu.IsEmpty(false))
                    {
                        // The first win against this unit's sect sets its score to 1, records
                        // "First Defeat" with 2, and clears the primary timed message if it
                        // carries this stage's key. It then queues dialogue ending in
                        // ShowFirstDefeat; later wins only show the player's image.
                        if (this.screen.GetSession().GetSect(a.GetStats(false).menPai).Score == 0)
                        {
                            this.screen.GetSession().GetSect(a.GetStats(false).menPai).Score = 1;
                            this.screen.GetCurrentCity().records.AddItem("First Defeat", 2);
                            this.view.Dialogue.AddDialogEvent(this.view.GetPlayerUnit().GetStats(false).imgName, "", null);
                            if (TimedMessageController.Instance().PrimaryMessage != null && TimedMessageController.Instance().PrimaryMessage.Message == this.view.CurrentStage.GetKey())
                            {
                                TimedMessageController.Instance().ClearPrimary();
                            }
                            this.view.Dialogue.AddDialogEvent(this.introImage, "", new DialogueCallback(this.ShowFirstDefeat));
                            this.view.Dialogue.RefreshBoard();
                        }
                        else
                        {
                            this.view.Dialogue.AddDialogEvent(this.view.GetPlayerUnit().GetStats(false).imgName, "", null);
                            this.view.Dialogue.RefreshBoard();
                        }
                    }
                    return;
                }

            default:
                // Without a group encounter, only a click on pendingTarget ends anything. The task
                // is paid out, applied and removed only if the target shares the city's menPai,
                // the pending task has the expected id, and the target's pro level is at least the
                // player's.
                if (this.activeUnit == null)
                {
                    if (this.pendingTarget == a)
                    {
                        if (this.pendingTarget.GetStats(false).menPai == this.screen.GetCurrentCity().menPai)
                        {
                            SaveData task = TaskManager.Instance().GetPendingTask();
                            if (task != null && task.Id == StringDecoder.nbw("RoiH56OLLemXqOa0vg==") && this.pendingTarget.GetStats(false).GetProLevel() >= this.view.GetPlayerUnit().GetStats(false).GetProLevel())
                            {
                                this.screen.Dialog.ShowWithCallback(null, "Awarded with trophy for defeating: " + task.Id + StringDecoder.nbw("qQ==") + task.JoinFlags(), new DialogAnswer(this.OnArenaRewardClosed));
                                task.ApplyFlags(this.screen);
                                TaskManager.Instance().RemoveTask(task);
                            }
                        }
                        // pendingTarget is cleared whether or not a reward was given.
                        this.pendingTarget = null;
                        return;
                    }
                }
                else if (this.activeUnit.IsEmpty(false) && this.view.Units[0] == this.view.GetPlayerUnit())
                {
                    // Reached when the group is empty and the player is the first unit. The level
                    // is raised before the dialog, so OnTrophyRewardClosed sees the new level.
                    this.view.GetPlayerUnit().GetStats(false).AddProLevel(1);
                    SaveData task = TaskManager.Instance().GetPendingTask();
                    this.screen.Dialog.ShowWithCallback(null, "Awarded with trophy for defeating: " + task.Id + StringDecoder.nbw("qQ==") + task.JoinFlags() + "Scaled Up by " + this.view.CurrentStage.GetTooltip(), new DialogAnswer(this.OnTrophyRewardClosed));
                    task.ApplyFlags(this.screen);
                    TaskManager.Instance().RemoveTask(task);
                    // Reverses the Code10 setup: the group is unsequenced and released, the
                    // summons are shown again, and the screen is unfrozen.
                    this.activeUnit.isSequenced = false;
                    this.activeUnit = null;
                    foreach (UnitCard summon in this.view.Summons)
                    {
                        summon.gameObject.SetActive(true);
                    }
                    this.screen.IsFrozen = false;
                    return;
                }
                break;
        }
    }


    /// <summary>
    /// Cancels whichever encounter is open, the group first, and returns false if neither is. The
    /// penalty is a / 2 in integer division, so a = 7 pushes back 3. The stat change and EndStage
    /// run only when the dialog is answered.
    /// </summary>
    public bool CancelWithRefund(int a)
    {
        if (this.activeUnit != null)
        {
            this.screen.IsFrozen = false;
            // lastEnemy is destroyed first, then the group is emptied, dropped from Menus, and the
            // board's units are cleared.
            this.activeUnit.DestroyItem(this.lastEnemy);
            this.activeUnit.ClearAll();
            this.view.Menus.Remove(this.activeUnit);
            this.view.Units.Clear();
            this.activeUnit = null;
            this.screen.Dialog.ShowWithCallback(null, string.Format("Oops, the enemy team have a strong defense! You have been pushed back by {0} meters.", a / 2), new DialogAnswer(() =>
            {
                this.screen.GetSession().AddQuaternaryStat(-a / 2, true);
                this.view.EndStage();
                return false;
            }));
            return true;
        }
        if (this.pendingTarget != null)
        {
            // The single target is destroyed in Menus[1], where Code11 spawned it.
            this.view.Menus[1].DestroyItem(this.pendingTarget);
            this.pendingTarget = null;
            this.screen.Dialog.ShowWithCallback(null, string.Format("Oops, the enemy unit have a strong defense! You have been pushed back by {0} meters.", a / 2), new DialogAnswer(() =>
            {
                this.screen.GetSession().AddQuaternaryStat(-a / 2, true);
                this.view.EndStage();
                return false;
            }));
            return true;
        }
        return false;
    }


    /// <summary>
    /// Checks pendingTarget before activeUnit, the reverse of CancelWithRefund's order, and returns
    /// true whenever a message was shown.
    /// </summary>
    public bool ShowBlockedMessage()
    {
        if (this.pendingTarget != null)
        {
            this.view.Profile.Dialog.ShowDialog("the enemy is running out of units!", true);
            return true;
        }
        if (this.activeUnit != null)
        {
            this.view.Profile.Dialog.ShowDialog("There are not too many units remaining!", true);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Dialogue callbacks from TryEndTurn; both the first and the repeat intro lead to the same
    /// wait step.
    /// </summary>
    private void OnIntroFinished()
    {
        this.view.BeginWaitStep();
    }


    private void OnRepeatIntroFinished()
    {
        this.view.BeginWaitStep();
    }


    private void ShowFirstDefeat()
    {
        this.screen.Dialog.ShowDialog("First Defeat", true);
    }


    /// <summary>
    /// Clears the leader's pending action and queues the next task name at the player's current pro
    /// level.
    /// </summary>
    private bool OnArenaRewardClosed()
    {
        this.view.LeaderUnit.pendingAction = null;
        this.view.LeaderUnit.CreateActionEntry(TaskManager.Instance().NextTaskName(), this.view.GetPlayerUnit().GetStats(false).GetProLevel());
        this.view.Dialogue.RefreshBoard();
        return false;
    }


    private bool OnTrophyRewardClosed()
    {
        // From pro level 6 upward no new task is queued, only a leader dialogue event; below that
        // it does the same as OnArenaRewardClosed.
        if (this.view.GetPlayerUnit().GetStats(false).GetProLevel() >= 6)
        {
            this.view.Dialogue.AddDialogEvent(this.view.LeaderUnit.imageName, StringDecoder.nca(""), null);
        }
        else
        {
            this.view.LeaderUnit.pendingAction = null;
            this.view.LeaderUnit.CreateActionEntry(TaskManager.Instance().NextTaskName(), this.view.GetPlayerUnit().GetStats(false).GetProLevel());
            this.view.Dialogue.RefreshBoard();
        }
        return false;
    }


}
