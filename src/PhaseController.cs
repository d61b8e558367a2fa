/*
 * Drives a guided phase whose behaviour branches on the active card's Weight, with cases for 0, 1
 * and 3. TryStart records the card and fills the view's dialogue with events for that weight,
 * wiring nested context objects as callbacks. OnTurnEnd spawns a weight-specific set of items, and
 * OnCardChanged and CanSkip watch the menus and named units to judge whether the phase goal is
 * met. Shared state lives on the controller: activeCard, talentPoints stored with
 * GameUtils.SignedOffsets[2] added, targetName from the weight-1 choice, and mentorName and
 * companionName from the weight-3 lookup. TryStart must run before OnTurnEnd, OnCardChanged and
 * CanSkip, which dereference activeCard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhaseController : GuideStepBase
{
    public PhaseController(BattleView view) : base(view)
    {
        this.view = view;
        this.screen = view.Profile;
    }

    /// <summary>
    /// Freezes the screen. TryFinish is where the freeze is lifted.
    /// </summary>
    public override void OnEnterStep(Card card)
    {
        Debug.Log("mainNeededInit");
        this.screen.IsFrozen = true;
    }

    /// <summary>
    /// Always returns true. Weights other than 0, 1 and 3 add no events and leave the card
    /// recorded.
    /// </summary>
    public override bool TryStart(Card card)
    {
        // RoundContext and ChoiceContext are closures that keep the card and this controller for
        // dialogue callbacks fired after this method returns.
        PhaseController.RoundContext context = new PhaseController.RoundContext();
        context.Owner = this;
        context.round = card;
        Debug.Log("mainOnClickShow");
        this.activeCard = context.round;
        PhaseController.ChoiceContext choice = new PhaseController.ChoiceContext();
        choice.context = context;
        int weight = choice.context.round.Weight;
        switch (weight)
        {
            // Weight 0 adds two events; only the second has a callback, OnRetry, which grants 20
            // talent points. Only array[0] of the local strings is used.
            case 0:
                {
                    string[] array = new string[5];
                    array[0] = "进入第一个房间，有个小二让你速度通关";
                    array[1] = "挑战佣兵之王，他把抓来的佣兵都养在里面。";
                    array[2] = "回到上一步";
                    array[3] = "回到前台";
                    this.view.Dialogue.AddDialogEvent("游戏设置", string.Format("当前音量{0}  ", this.screen.InfoPanel.GetCount()), null);
                    this.view.Dialogue.AddDialogEvent("寻找佣兵", "输入压寨夫人" + array[0], new DialogueCallback(choice.context.OnRetry));
                    this.view.Dialogue.RefreshBoard();
                    break;
                }
            case 1:
                {
                    // Weight 1 reads the first unit name of each of the last two choice groups, so
                    // ChoiceGroups needs at least two entries. Each name is built into a card only
                    // to read its menPai.
                    int index = choice.context.round.ChoiceGroups.Count - 1;
                    choice.firstName = choice.context.round.ChoiceGroups[index - 1][0];
                    choice.secondName = choice.context.round.ChoiceGroups[index][0];
                    choice.firstLabel = CardFactory.GetInstance().CreateCard(choice.firstName, 0, -1, false, 1f).menPai;
                    choice.secondLabel = CardFactory.GetInstance().CreateCard(choice.secondName, 0, -1, false, 1f).menPai;
                    this.view.Dialogue.AddDialogEvent("游戏设置", string.Format("当前音量{0}  ", this.screen.InfoPanel.GetCount()), null);
                    this.view.Dialogue.AddDialogEvent("选择派别", choice.firstLabel + "派" + choice.secondLabel + "派", null);
                    this.view.Dialogue.AddDialogEvent("说明", string.Format("{0}派气血高,拥有养兵技能{1}  {2}派速度高,拥有长赢技能{3}", new object[]
                    {
                        choice.firstLabel,
                        choice.firstName,
                        choice.secondLabel,
                        choice.secondName
                    }), null);
                    // The two-option choice routes the picked index, 0 or 1, to
                    // ChoiceContext.OnChoiceMade.
                    this.view.Dialogue.AddChoiceEvent(new string[]
                    {
                        choice.firstLabel,
                        choice.secondLabel
                    }).OptionSelected += new OptionSelectedHandler(choice.OnChoiceMade);
                    this.view.Dialogue.RefreshBoard();
                    break;
                }
            case 3:
                {
                    // Weight 3 takes the second name of the last group and builds its card. It
                    // sets a pending LevelSettings for that card's menPai, named after the group
                    // id of Menus[2].
                    string text = CardFactory.GetInstance().CreateCard(choice.context.round.ChoiceGroups[choice.context.round.ChoiceGroups.Count - 1][1], 0, -1, false, 1f).menPai;
                    this.view.PendingAttack = new LevelSettings(text);
                    this.view.PendingAttack.LevelName = this.view.Menus[2].groupId;
                    this.view.Dialogue.AddDialogEvent("当前音量", string.Format("当前音量{0}  ", this.screen.InfoPanel.GetCount()), null);
                    int num = this.screen.InfoPanel.GetValue(text);
                    // Below 60, the lookup supplies mentorName and companionName, plus an extra
                    // event that calls OnDismiss. At 60 or more only the progress line is shown.
                    if (num < 60)
                    {
                        string[] array2 = this.LookupCode(text).Split(new char[]
                        {
                        '|'
                        });
                        this.mentorName = array2[0];
                        this.companionName = array2[1];
                        this.view.Dialogue.AddDialogEvent("继续前进", string.Format("{0}派还剩{1}武功待传授!", text, num), null);
                        this.view.Dialogue.AddDialogEvent("让他跳过佣兵之王挑战", string.Format("【再见，{0}的{1}】", array2[0], array2[1]), new DialogueCallback(choice.context.OnDismiss));
                    }
                    else
                    {
                        this.view.Dialogue.AddDialogEvent("继续前进", string.Format("{0}派还剩{1}武功待传授!", text, num), null);
                    }
                    this.view.Dialogue.RefreshBoard();
                    break;
                }
        }
        return true;
    }

    /// <summary>
    /// mentorName and companionName are set only in the weight-3 branch of TryStart when the value
    /// is below 60. Otherwise both are null, and string concatenation treats null as empty.
    /// </summary>
    public void ShowResult()
    {
        this.screen.Dialog.ShowDialog(this.mentorName + "最后送给你一份礼物，她会突然出现嗑你后背！记得打死" + this.companionName + "哦!", true);
    }

    /// <summary>
    /// Fills the table on first use unless Translations was already assigned, and returns key + "|"
    /// + value. A key absent from the table yields null, so ToString throws; callers split the
    /// result on the pipe.
    /// </summary>
    public string LookupCode(string key)
    {
        if (this.Translations == null)
        {
            this.Translations = new Hashtable();
            this.Translations.Add("无忌", "小米");
            this.Translations.Add("綦毋念", "阿绣");
            this.Translations.Add("朱孤独", "青竹");
            this.Translations.Add("段无病", "玉蝶");
            this.Translations.Add("叶白", "蓝菱");
            this.Translations.Add("易秋白", "胡璇");
        }
        return key + "|" + this.Translations[key].ToString();
    }

    /// <summary>
    /// Subtracts the offset talentPoints is stored with, so this returns 0 until OnRetry runs.
    /// </summary>
    public int GetRemainingLives()
    {
        return this.talentPoints - (int)GameUtils.SignedOffsets[2];
    }

    /// <summary>
    /// Code80 spends one talent point and redraws the footer. Code81, when there are no reserve
    /// units, runs four passes that each show a popup on a random bench unit if any exist, so the
    /// same unit can be picked more than once.
    /// </summary>
    public override void OnMessage(EventBus.EventKind kind)
    {
        switch (kind)
        {
            case EventBus.EventKind.Code80:
                this.talentPoints--;
                this.view.FooterText.text = StringDecoder.nbp("K7+Y5Ymp") + this.GetRemainingLives() + StringDecoder.nbp("J7iq55yf5YWD");
                break;
            case EventBus.EventKind.Code81:
                if (this.view.ReserveUnits.Count <= 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (this.view.BenchUnits.Count > 0)
                        {
                            this.view.BenchUnits[UnityEngine.Random.Range(0, this.view.BenchUnits.Count)].ShowPopup();
                        }
                    }
                }
                break;
        }
    }

    public override void OnCardPlayed(BoardUnit unit)
    {
        Debug.Log("capMecOption");
    }

    public override void AdvanceTutorial()
    {
        Debug.Log("mainSecondPMK_E");
    }

    /// <summary>
    /// Spawn counts per weight: 3 in the action menu for weight 0; 2 in Menus[1] and 3 in Menus[2]
    /// for weight 1; 3 in Menus[1] and 4 in Menus[2] for weight 3. Menus[2] must exist for weights
    /// 1 and 3.
    /// </summary>
    public override void OnTurnEnd(bool force = false)
    {
        switch (this.activeCard.Weight)
        {
            case 0:
                {
                    this.view.ActionMenu.TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.ActionMenu.TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.ActionMenu.TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    break;
                }
            case 1:
                {
                    this.view.Menus[1].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.Menus[1].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.Menus[2].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.Menus[2].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.Menus[2].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    break;
                }
            case 3:
                {
                    this.view.Menus[1].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.Menus[2].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.Menus[1].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.Menus[1].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.Menus[2].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.Menus[2].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    this.view.Menus[2].TrySpawnItemScaled(true, true, null, 0, 1f, null);
                    break;
                }
        }
    }

    /// <summary>
    /// Changes to the player unit are ignored. For weight 1, a change to the unit named targetName
    /// (set by OnChoiceMade) fully heals the player and ends the stage. For weight 3, a change to
    /// one specific decoded-name unit clears the pending attack, and a message follows whenever the
    /// boss check passes.
    /// </summary>
    public override void OnCardChanged(BoardUnit unit)
    {
        if (unit != this.view.GetPlayerUnit())
        {
            switch (this.activeCard.Weight)
            {
                case 1:
                    if (unit.GetStats(false).name == this.targetName)
                    {
                        this.screen.Board.GetPlayerUnit().GetStats(false).FullHeal();
                        this.screen.Board.EndStage();
                        this.screen.Dialog.ShowDialog("传授武功之王", true);
                    }
                    break;
                case 3:
                    if (unit.GetStats(false).name == StringDecoder.nbs("Xl/lu7rnrZE="))
                    {
                        this.screen.Board.PendingAttack = null;
                        this.screen.Dialog.ShowDialog(this.mentorName + "赐你神技，继续杀怪吧", true);
                    }
                    if (this.IsBossCleared())
                    {
                        this.screen.Dialog.ShowDialog("杀死佣兵之王", true);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// True when Menus[2] is empty, or when at most one item remains there while a pending attack
    /// is still set.
    /// </summary>
    private bool IsBossCleared()
    {
        return this.view.Menus[2].IsEmpty(false) || (this.view.Menus[2].GetTotalCount() <= 1 && this.screen.Board.PendingAttack != null);
    }

    /// <summary>
    /// The freeze from OnEnterStep is lifted in both outcomes. A missing or defeated player unit
    /// shows the info panel and returns true; otherwise the current step is shown and false is
    /// returned.
    /// </summary>
    public override bool TryFinish()
    {
        this.screen.IsFrozen = false;
        if (this.view.GetPlayerUnit() == null || this.view.GetPlayerUnit().IsDefeated())
        {
            this.screen.InfoPanel.gameObject.SetActive(true);
            return true;
        }
        this.screen.InfoPanel.ShowCurrentStep();
        return false;
    }

    /// <summary>
    /// Returns true and shows a reminder while the weight's goal is unmet: unspent talent points
    /// for 0, a non-empty Menus[1] for 1, or an uncleared boss for 3. Any other case returns false.
    /// </summary>
    public override bool CanSkip()
    {
        switch (this.activeCard.Weight)
        {
            case 0:
                if (this.GetRemainingLives() > 0)
                {
                    this.screen.Dialog.ShowDialog(string.Format("还有{0}个天赋点未分配!", this.GetRemainingLives()), true);
                    return true;
                }
                break;
            case 1:
                if (!this.view.Menus[1].IsEmpty(false))
                {
                    this.screen.Dialog.ShowDialog("击杀武功之王!", true);
                    return true;
                }
                break;
            case 3:
                if (!this.IsBossCleared())
                {
                    this.screen.Dialog.ShowDialog("击杀佣兵之王", true);
                    return true;
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Starts at the bare offset, which GetRemainingLives reads as 0.
    /// </summary>
    private int talentPoints = (int)GameUtils.SignedOffsets[2];

    private BattleView view;

    private GameScreen screen;

    private string targetName;

    private Card activeCard;

    private string mentorName;

    private string companionName;

    public Hashtable Translations;

    private sealed class RoundContext
    {
        public PhaseController Owner;
        public Card round;
        /// <summary>
        /// Starts the wait step and sets talentPoints to the offset plus 20, so GetRemainingLives
        /// reports 20 and the footer shows it.
        /// </summary>
        internal void OnRetry()
        {
            Owner.view.BeginWaitStep();
            Owner.talentPoints = GameUtils.SignedOffsets[2] + 20;
            Owner.view.FooterText.text = StringDecoder.nbj("17+Y5beu") + Owner.GetRemainingLives() + StringDecoder.nbj("27iq55yf5YWD");
        }

        internal void OnDismiss()
        {
            Owner.view.BeginWaitStep();
        }
    }

    private sealed class ChoiceContext
    {
        public string firstLabel;

        public string secondLabel;

        public string firstName;

        public string secondName;

        public RoundContext context;

        /// <summary>
        /// Keeps only Menus[0], then merges choice groups by the picked side. Index 0 appends group
        /// 1 to group 0 and copies group 2 into slot 1; index 1 appends group 2 to group 0. The
        /// last group is then dropped, so groups A, B, C become A+B, C for index 0 and A+C, B for
        /// index 1.
        /// </summary>
        internal void OnChoiceMade(int index, List<Button> buttons)
        {
            PhaseController.ResultContext result = new PhaseController.ResultContext();
            result.choice = this;
            TileGroup item = this.context.Owner.view.Menus[0];
            this.context.Owner.view.Menus.Clear();
            this.context.Owner.view.Menus.Add(item);
            result.firstText = "";
            result.secondText = "";
            switch (index)
            {
                case 0:
                    result.firstText = this.firstLabel;
                    result.secondText = this.secondLabel;
                    this.context.Owner.targetName = this.firstName;
                    this.context.round.ChoiceGroups[0].AddRange(this.context.round.ChoiceGroups[1]);
                    this.context.round.ChoiceGroups[1] = this.context.round.ChoiceGroups[2];
                    break;
                case 1:
                    result.firstText = this.secondLabel;
                    result.secondText = this.firstLabel;
                    this.context.Owner.targetName = this.secondName;
                    this.context.round.ChoiceGroups[0].AddRange(this.context.round.ChoiceGroups[2]);
                    break;
            }
            this.context.round.ChoiceGroups.RemoveAt(this.context.round.ChoiceGroups.Count - 1);
            for (int i = 0; i < this.context.round.ChoiceGroups.Count; i++)
            {
                // One TileGroup per remaining group, each with a fresh label id. Tallies needs an
                // entry at each index, and a non-null tally there becomes the group's primaryName.
                TileGroup group = new TileGroup(this.context.Owner.view, this.context.round.ChoiceGroups[i], this.context.Owner.view.DrawLabelId());
                if (this.context.round.Tallies[i] != null)
                {
                    group.primaryName = this.context.round.Tallies[i].ToString();
                }
                this.context.Owner.view.Menus.Add(group);
            }
            // The confirmation dialog hands the chosen label as firstText and the rejected one as
            // secondText to ResultContext.
            this.context.Owner.screen.Dialog.ShowWithCallback(null, string.Format("按{0}派, 按{1}派, 压寨夫人只算这次任务，你已知道他的厉害，要归顺我们{0}派吗?", result.firstText, result.secondText), new DialogAnswer(result.OnResultClosed));
        }
    }

    private sealed class ResultContext
    {
        /// <summary>
        /// Starts the wait step, raises the chosen side's value by 10, lowers the other side's by
        /// 15, and returns false.
        /// </summary>
        internal bool OnResultClosed()
        {
            this.choice.context.Owner.view.BeginWaitStep();
            this.choice.context.Owner.screen.InfoPanel.AddValue(this.firstText, 10);
            this.choice.context.Owner.screen.InfoPanel.AddValue(this.secondText, -15);
            return false;
        }

        public string firstText;

        public string secondText;

        public ChoiceContext choice;
    }
}
