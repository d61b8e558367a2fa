/*
 * Holds the melee skill strike logic, a dialog/option controller, and the flow that moves a team
 * around a ring of item slots. It also holds four battle stages that differ only in constants and
 * enemy lists. AttackSkill prepares a bonus value in MoveToFront, then Strike picks targets and
 * calls hurtCul once per target. StageController keeps option cards in buttonItems, and queues
 * dialog events in a linked list through a cursor that preserves insertion order. StageNavigator
 * owns the current slot index, rebuilds its stage through IniWeb on each move, and forwards every
 * phase event to that stage. RetryStage expects its parent flow to be a StageNavigator.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class AttackSkill : UnitActor
{
    /// <summary>
    /// Bonus added to every hit of the current strike. MoveToFront sets it for PiercingLance,
    /// LifeLink and bdy, and hurtCul reassigns it for beg, bdz, bec, bed, bef and WaterBobby.
    /// </summary>
    private int move;
    public AttackSkill(BoardUnit _fsm) : base(_fsm)
    {
    }

    /// <summary>
    /// Resets the bonus, then handles Staff-school actions. Those record an unlock, set ResourceA
    /// from GetOutputI, show an orange jumper text and add the owner's crit strike as experience.
    /// Finally it precomputes the bonus for the kinds below.
    /// </summary>
    protected override void MoveToFront()
    {
        base.MoveToFront();

        move = 0;
        #region 特殊类型战斗处理
        if (CurrentAction.Owner == SkillSchool.Staff)
        {
            RecordUnlock(CurrentAction.name);
            CurrentAction.ResourceA = CurrentAction.GetOutputI(null);
            Owner.jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
            CurrentAction.AddExperience(Owner.GetStats(false).CritStrike());
        }
        #endregion

        #region 受击索敌类型驱动
        SkillKind aim = CurrentAction.Visuals;
        switch (aim)
        {
            case SkillKind.bef:
                // Bonus from missing health: max HP 1000, HP 600, ratio 0.5 gives 200.
                move = (int)((Owner.GetStats(false).GetMaxHp() - Owner.GetStats(false).GetHp()) * CurrentAction.GetOutputARatio(null));
                break;
            case SkillKind.PiercingLance:
                // Negative bonus: this strike's hits are reduced by attack × ratio.
                move = -(int)(Owner.GetStats(false).GetAtkWithBuff() * CurrentAction.GetOutputARatio(null));

                // Counts enemy units, with a floor of 1. With an output of 2 and three enemies,
                // the integer Random.Range yields 2, 3 or 4, because its upper bound is exclusive.
                int c = 0;
                foreach (BoardUnit item in Owner.battle.Units)
                {
                    if (item.Side != Owner.Side) { c++; }
                }
                if (c == 0) { c = 1; }
                CurrentAction.ResourceA = UnityEngine.Random.Range(CurrentAction.GetOutputI(null), CurrentAction.GetOutputI(null) + c);
                break;
            case SkillKind.LifeLink:
                move = (int)(Owner.GetStats(false).GetDefWithBuff() * CurrentAction.GetOutputARatio(null));
                break;
            case SkillKind.bdy:
                move = (int)(Target.GetStats(false).GetFocusWithBuff() * CurrentAction.GetOutputARatio(null));
                break;
        }
        #endregion
    }

    protected override void OnTick()
    {
        UpdateMovement();
    }
    /// <summary>
    /// Computes the bonus for this target where the kind needs it. It deals (int)(total attack × (1
    /// + St ratio)) + bonus; attack 100, ratio 0.2 and bonus 30 give 150. On-hit effects run only
    /// when ApplyDamage reports damage above zero. Returns the damage dealt.
    /// </summary>
    int hurtCul(BoardUnit m)
    {
        int hu = 0;
        SkillKind aim = CurrentAction.Visuals;
        switch (aim)
        {
            case SkillKind.beg:
                move = (int)((m.GetTotalAttack() + Owner.GetTotalAttack()) * CurrentAction.GetOutputARatio(null));
                break;
            case SkillKind.bdz:
                // Bonus grows with the target's Rogue stacks: focus 50, 2 stacks and ratio 0.5
                // give 50 × 2 = 100.
                move = (int)(Owner.GetStats(false).GetFocusWithBuff() * (1f + Target.aura.GetModule(ModuleManager.ModuleKind.Rogue).GetStacks() * CurrentAction.GetOutputARatio(null)));
                break;
            case SkillKind.bec:
                move = Target.aura.GetModule(ModuleManager.ModuleKind.Mage).GetStacks() * CurrentAction.GetOutputG(null);
                break;
            case SkillKind.bed:
                // Takes the target's highest of attack, defense, speed and focus, then scales it
                // by the ratio.
                int t = GameUtils.MaxOf(new int[] { m.GetStats(false).GetAtkWithBuff(), m.GetStats(false).GetDefWithBuff(), m.GetStats(false).GetSpdWithBuff(), m.GetStats(false).GetFocusWithBuff() });
                move = (int)(t * CurrentAction.GetOutputARatio(null));
                break;
            case SkillKind.bef:
                move = CurrentAction.GetOutputG(null);
                break;
            case SkillKind.WaterBobby:
                move = (int)(Owner.GetStats(false).GetSpdWithBuff() * CurrentAction.GetOutputARatio(null));
                break;
        }
        hu = m.ApplyDamage(Owner, (int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetStRatio())) + move, HitType.Normal, AttackType.Melee, CurrentAction, false);

        if (hu > 0)
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.nya("5Lq65Y+j"), null);
            ShowPopup(m, StringDecoder.nya("5Lq65Y+j"), 1.5f);

            // Range(0, 100) yields 0 to 99, so a crit chance of 30 succeeds on 30 of the 100
            // values. Success heals missing HP × OffsetX; failure adds GetEvade as attack.
            if (Owner.GetSlot().GetCritChance() > UnityEngine.Random.Range(0, 100))
                Owner.ChangeHealth((int)((Owner.GetStats(false).GetMaxHp() - Owner.GetStats(false).GetHp()) * Owner.GetSlot().OffsetX), null, null, true, HitType.Normal, false, false);
            else
                Owner.AddAttack(Owner.GetSlot().GetEvade());
            #region 打击效果类型

            if (CurrentAction != null)
            {
                aim = CurrentAction.Visuals;
                BattleUnit target = m;
                BattleUnit self = Owner;
                switch (aim)
                {
                    // Each positive stat of the target drops by at most the output F, and the
                    // owner gains the total. With F 5, defense 3, attack 10, speed 0 and focus 7,
                    // the owner gains 3 + 5 + 0 + 5 = 13 attack.
                    case SkillKind.bee:
                        int b = CurrentAction.GetOutputF(null);
                        int g = 0, p = 0, t = 0, n = 0, l = 0;
                        if (target.GetStats(false).GetDefWithBuff() > 0)
                        {
                            g = target.GetStats(false).GetDefWithBuff() > b ? b : target.GetStats(false).GetDefWithBuff();
                            target.AddDefense(-g);
                            p = g;
                        }
                        if (target.GetStats(false).GetAtkWithBuff() > 0)
                        {
                            g = target.GetStats(false).GetAtkWithBuff() > b ? b : target.GetStats(false).GetAtkWithBuff();
                            target.AddAttack(-g);
                            t = g;
                        }
                        if (target.GetStats(false).GetSpdWithBuff() > 0)
                        {
                            g = target.GetStats(false).GetSpdWithBuff() > b ? b : target.GetStats(false).GetSpdWithBuff();
                            target.AddSpeed(-g);
                            n = g;
                        }
                        if (target.GetStats(false).GetFocusWithBuff() > 0)
                        {
                            g = target.GetStats(false).GetFocusWithBuff() > b ? b : target.GetStats(false).GetFocusWithBuff();
                            target.AddAgility(-g);
                            l = g;
                        }
                        self.AddAttack(p + t + n + l);
                        break;
                    case SkillKind.beg:
                        // Integer range 0..3 picks exactly one of the four stats to lower by F.
                        switch (UnityEngine.Random.Range(0, 4))
                        {
                            case 0: target.AddAttack(-CurrentAction.GetOutputF(null)); break;
                            case 1: target.AddDefense(-CurrentAction.GetOutputF(null)); break;
                            case 2: target.AddSpeed(-CurrentAction.GetOutputF(null)); break;
                            case 3: target.AddAgility(-CurrentAction.GetOutputF(null)); break;
                        }
                        break;
                    case SkillKind.WaterBobby:
                        int d = CurrentAction.GetOutputF(null);
                        // Moves up to F speed from target to owner, capped by what the target has;
                        // nothing happens at zero speed.
                        if (target.GetStats(false).GetSpdWithBuff() <= 0) { break; }
                        d = target.GetStats(false).GetSpdWithBuff() > d ? d : target.GetStats(false).GetSpdWithBuff();
                        target.AddSpeed(-d);
                        self.AddSpeed(d);
                        break;
                    case SkillKind.bdy:
                        target.aura.GetModule(ModuleManager.ModuleKind.Archer).AddStacks(CurrentAction.GetOutputF(null));
                        break;
                    case SkillKind.bea:
                        // Defense gain is a share of the damage just dealt, taken from the bea
                        // action's ratio and never below 1.
                        int h = (int)(GetAction(SkillKind.bea).GetOutputARatio(null) * hu);
                        self.AddDefense(h < 1 ? 1 : h);
                        break;
                    case SkillKind.bdz:
                        target.aura.GetModule(ModuleManager.ModuleKind.Rogue).AddStacks(CurrentAction.GetOutputF(null));
                        break;
                    case SkillKind.bed:
                        Owner.ChangeHealth(move, null, null, true, HitType.Normal, false, false);
                        break;
                    case SkillKind.beb:
                        target.aura.GetModule(ModuleManager.ModuleKind.Ranged).AddStacks(CurrentAction.GetOutputF(null));
                        // Defense gained equals the target's total Ranged stacks after this
                        // addition, times G.
                        int t1 = target.aura.GetModule(ModuleManager.ModuleKind.Ranged).GetStacks();
                        self.AddDefense(t1 * CurrentAction.GetOutputG(null));
                        break;
                }
            }
            #endregion
        }
        return hu;
    }
    /// <summary>
    /// Chooses targets by the action's Visuals and returns the summed damage. bec and PiercingLance
    /// add Mage stacks before hitting, so the hit sees the new count. bef and bee hit every enemy
    /// that has stats. beg and WaterBobby retarget to the nearest item after their hit. Other kinds
    /// hit Target once.
    /// </summary>
    protected override int Strike()
    {
        int hurt = 0;
        List<BoardUnit> roles = Owner.battle.Units;
        SkillKind aim = CurrentAction.Visuals;
        switch (aim)
        {
            case SkillKind.bec:
                Target.aura.GetModule(ModuleManager.ModuleKind.Mage).AddStacks(CurrentAction.GetOutputF(null));
                hurt = hurtCul(Target);
                break;
            case SkillKind.PiercingLance:
                Target.aura.GetModule(ModuleManager.ModuleKind.Mage).AddStacks(CurrentAction.GetOutputF(null));
                // A temporary evade buff of stacks × B ratio × focus × 0.5 is applied only for
                // this hit and removed right after; 4 stacks, ratio 0.5 and focus 40 give 40.
                int v = (int)(Target.aura.GetModule(ModuleManager.ModuleKind.Mage).GetStacks() * CurrentAction.GetOutputBRatio(null) * Owner.GetStats(false).GetFocusWithBuff() * 0.5f);
                Owner.GetStats(false).AddEvadeBuff(v);
                hurt = hurtCul(Target);
                Owner.GetStats(false).AddEvadeBuff(-v);
                break;
            case SkillKind.beg:
            case SkillKind.WaterBobby:
                hurt = hurtCul(Target);
                Target = Owner.GetTile().FindNearbyItem(Owner, false);
                break;
            case SkillKind.bef:
                foreach (var item in roles)
                {
                    if (item.GetStats(false) != null && item.Side != Owner.Side)
                    {
                        int r = hurtCul(item);
                        hurt += r;
                    }
                }
                break;
            case SkillKind.bee:
                for (int i = 0; i < roles.Count; i++)
                {
                    if (roles[i].GetStats(false) != null && roles[i].Side != Owner.Side)
                    {
                        int r = hurtCul(roles[i]);
                        hurt += r;
                    }
                }
                break;
            default:
                hurt = hurtCul(Target);
                break;

        }
        return hurt;
    }
}

/// <summary>
/// Drives a DialogView with two structures. buttonItems holds option cards added through AddItem
/// and AddItemFromSlot. eventQueue is a linked list of dialog nodes with currentNode as the
/// insertion cursor.
/// </summary>
public class StageController
{
    protected LinkedListNode<FlagHolder> currentNode;
    protected DialogView board;
    protected GameScreen owner;
    protected FlagHolder pendingEvent;
    public int posLevel;
    protected List<DialogLine> buttonItems = new List<DialogLine>();
    protected LinkedList<FlagHolder> eventQueue = new LinkedList<FlagHolder>();
    public int maxLevel = 2;
    public List<string> optionLabels = new List<string>();
    public StageController(GameScreen manager)
    {
        owner = manager;
        if (NativeAudio.GetInstance().region != null && NativeAudio.GetInstance().region != StringDecoder.nyc(""))
        {
            pendingEvent = new FlagHolder();
        }
        board = owner.StatsPanel;
    }
    public DialogView GetBoard()
    {
        return board;
    }
    /// <summary>
    /// Draws a label uniformly from optionLabels and passes it to SelectOption with id 1;
    /// optionLabels must not be empty.
    /// </summary>
    public virtual void PickRandomOption()
    {
        SelectOption(optionLabels[UnityEngine.Random.Range(0, optionLabels.Count)], 1);
    }

    /// <summary>
    /// Exits only once three cards exist, so a subclass's SelectOption must add cards, for example
    /// through AddItem.
    /// </summary>
    public virtual void RunUntilReady()
    {
        while (buttonItems.Count < 3)
        {
            PickRandomOption();
        }
    }
    protected virtual string FormatLabel(string headImage)
    {
        return headImage;
    }

    public virtual void AddOptions(params string[] names)
    {
        foreach (var item in names)
        {
            optionLabels.Add(item);
        }
    }
    public virtual void OnTurnStart(int time)
    {

    }
    /// <summary>
    /// Every index from 0 to count − 1 is visited exactly once. The first count/2 + 1 positions are
    /// swapped with random positions first; count 4 swaps positions 0, 1 and 2.
    /// </summary>
    public void ShuffleAndVisit(int time, int count)
    {
        List<int> indexs = new List<int>();
        for (int i = 0; i < count; i++)
        {
            indexs.Add(i);
        }
        int x;
        int y;
        for (int i = 0; i < count / 2 + 1; i++)
        {
            x = indexs[i];
            y = UnityEngine.Random.Range(0, indexs.Count);
            indexs[i] = indexs[y];
            indexs[y] = x;
        }
        foreach (var item in indexs)
        {
            VisitCell(item);
        }
    }

    public virtual void VisitCell(int index)
    {

    }

    public void ShowMessage(int index, params string[] ems)
    {

    }

    /// <summary>
    /// A fixed extra option is appended after the given ones, so two strings give three options.
    /// The card goes into buttonItems and onto the board.
    /// </summary>
    public DialogLine AddItem(LineOwner pos, int _selOpStyle, string _fName, string _lbStr, params string[] strs)
    {
        DialogLine so = new DialogLine();
        so.speaker = _fName;
        so.content = _lbStr;
        so.effect = this;
        string[] strL = new string[strs.Length + 1];
        for (int i = 0; i < strs.Length; i++)
            strL[i] = strs[i];
        strL[strs.Length] = StringDecoder.nyd("jaa75byA");
        so.options = strL;
        so.level = _selOpStyle;
        so.owner = pos;
        buttonItems.Add(so);
        board.AddCard(so, null);
        return so;
    }
    /// <summary>
    /// The options are always the same three fixed strings; strs is not read. The stats panel is
    /// activated and bound to this controller before the card is added.
    /// </summary>
    public DialogLine AddItemFromSlot(LineOwner pos, SaveData r, params string[] strs)
    {
        DialogLine so = new DialogLine();
        so.speaker = r.Id;
        so.content = r.GetDialogue();
        so.effect = this;
        so.options = new string[]
        {
                StringDecoder.nye(""),
                StringDecoder.nye(""),
                StringDecoder.nye("Yq+m5oOF")
        };
        so.owner = pos;
        buttonItems.Add(so);
        owner.StatsPanel.gameObject.SetActive(true);
        owner.StatsPanel.SetController(this);
        board.AddCard(so, r);
        return so;
    }

    /// <summary>
    /// For an Active record, Title becomes the dialogue from the first found marker up to, but not
    /// including, its last character. The prompt is then queued. Ids not ending in the marker also
    /// get a three-option choice, whose handler runs when an option is picked.
    /// </summary>
    public void ShowDialog(SaveData r, params string[] strs)
    {
        if (r.Active)
        {
            int num = r.GetDialogue().IndexOf(StringDecoder.nyf(""));
            if (num < 0)
            {
                num = r.GetDialogue().IndexOf(StringDecoder.nyf(""));
            }
            r.Title = StringDecoder.nyf("") + r.GetDialogue().Substring(num, r.GetDialogue().Length - 1 - num) + StringDecoder.nyf("");
        }
        AddPromptEvent(r.GetImageName(), r.GetDialogue(), true);
        if (!r.Id.EndsWith(StringDecoder.nyf("")))
        {
            AddChoiceEvent(StringDecoder.nyf(""), StringDecoder.nyf(""), StringDecoder.nyf("")).OptionSelected += delegate (int id, List<Button> btns)
            {
                switch (id)
                {
                    // Requirements are checked in order, and the first failure shows its message.
                    // The order is city pro level, experience level, then NPC vigor. Vigor
                    // compares ratio × 100 with the slot value, so 0.45 fails against 50. Last
                    // comes the task cap, counted over auto tasks for Active records and active
                    // tasks otherwise.
                    case 0:
                        {
                            if (owner.GetCurrentCity().GetProLevel() < r.GetProLevel())
                            {
                                owner.Dialog.ShowDialog(string.Format(StringDecoder.nyb(""), UnitCatalog.GetInstance().ResolveCode(owner.GetCurrentCity().menPai, r.GetProLevel())), true);
                                break;
                            }
                            if (owner.GetCurrentCity().GetExperienceLevel() < r.GetStage())
                            {
                                owner.Dialog.ShowDialog(string.Format(StringDecoder.nyb(""), r.GetStage()), true);
                                break;
                            }
                            if (r.GetNpc().Champion.GetVigorRatio() * 100f < r.GetSlot())
                            {
                                owner.Dialog.ShowDialog(string.Format(StringDecoder.nyb(""), r.GetSlot()), true);
                                break;
                            }
                            if (r.Active && TaskManager.Instance().AutoTasks().Count >= owner.GetSession().GetTrainingCount())
                            {
                                owner.Dialog.ShowDialog(StringDecoder.nyb("") + owner.GetSession().GetTrainingCount() + StringDecoder.nyb(""), true);
                            }
                            else if (!r.Active && TaskManager.Instance().ActiveTasks().Count >= owner.GetSession().GetTrainingCount())
                            {
                                owner.Dialog.ShowDialog(StringDecoder.nyb("") + owner.GetSession().GetTrainingCount() + StringDecoder.nyb(""), true);
                            }
                            else
                            {
                                // A duplicate id is refused; otherwise the task is added and the
                                // NPC's state is reset.
                                if (TaskManager.Instance().HasTaskOrAuto(r.Id))
                                {
                                    owner.Dialog.ShowDialog(StringDecoder.nyb(""), true);
                                    break;
                                }
                                TaskManager.Instance().AddTask(r);
                                r.GetNpc().状态重置();
                            }
                            break;
                        }
                    // Option 2 shows the Title, followed by the record's flags for non-Active
                    // records. Option 1 does nothing.
                    case 2:
                        if (r.Active)
                        {
                            owner.Dialog.ShowDialog(r.Title, true);
                            break;
                        }
                        owner.Dialog.ShowDialog(r.Title + StringDecoder.nyb("") + r.JoinFlags(), true);
                        break;
                }
            };
            return;
        }
        // Ids ending in the marker skip every check: the queued prompt's callback adds the task
        // directly.
        AddPromptEvent(owner.GetSession().GetTeam().imgName, StringDecoder.nyf(""), isLoadBG: false, act: delegate
        {
            TaskManager.Instance().AddTask(r);
        });
    }

    /// <summary>
    /// 获取所有选项
    /// </summary>
    public List<DialogLine> GetItems()
    {
        return buttonItems;
    }

    /// <summary>
    /// 清除所有选项
    /// </summary>
    public void ClearItems()
    {
        buttonItems.Clear();
    }

    /// <summary>
    /// A line's card was closed on the board: fill the list up again
    /// </summary>
    public void OnLineClosed()
    {
        RunUntilReady();
    }
    public virtual bool IsFinished()
    {
        return false;
    }
    public DialogEntry CreateRecord(string fName, string text)
    {
        DialogEntry rv = new DialogEntry();
        rv.SoundId = fName;
        rv.content = text;
        board.ShowEntry(rv);
        return rv;
    }

    /// <summary>
    /// The first insert goes to the front, and later inserts go right after the cursor, which then
    /// moves to them. A batch therefore keeps its call order even when nodes follow: with [X, Y]
    /// and the cursor on X, inserting A then B gives [X, A, B, Y].
    /// </summary>
    private void InsterNode(FlagHolder node)
    {
        if (currentNode == null)
            currentNode = eventQueue.AddFirst(node);
        else
            currentNode = eventQueue.AddAfter(currentNode, node);
    }

    public DialogEntry AddDialogEvent(string fName, string text, DialogueCallback act = null)
    {
        DialogEntry rv = new DialogEntry();
        rv.SoundId = fName;
        rv.content = text;
        rv.Speaker = act;
        InsterNode(rv);
        return rv;
    }
    public DialogEntry AddPromptEvent(string fName, string text, bool isLoadBG, DialogueCallback act = null)
    {
        DialogEntry fileNode = new DialogEntry();
        fileNode.SoundId = fName;
        fileNode.content = text;
        fileNode.Speaker = act;
        fileNode.IsRead = isLoadBG;
        InsterNode(fileNode);
        return fileNode;
    }
    /// <summary>
    /// The choice is disabled when its first option equals one fixed string; AddFixedChoiceEvent
    /// always disables it.
    /// </summary>
    public ChoiceNode AddChoiceEvent(params string[] strs)
    {
        ChoiceNode sn = new ChoiceNode();
        sn.options = strs;
        if (strs[0] == StringDecoder.nyg("raa75byA"))
            sn.IsEnabled = false;
        InsterNode(sn);
        return sn;
    }
    public ChoiceNode AddFixedChoiceEvent(params string[] strs)
    {
        ChoiceNode select = AddChoiceEvent(strs);
        select.IsEnabled = false;
        return select;
    }
    /// <summary>
    /// 获得对话所有结点
    /// </summary>
    public LinkedList<FlagHolder> GetEventQueue()
    {
        return eventQueue;
    }
    /// <summary>
    /// 获得当前对话结点
    /// </summary>
    public FlagHolder PeekEvent()
    {
        if (eventQueue.First == null) return null; else return eventQueue.First.Value;
    }

    public void ShowBoard()
    {
        owner.StatsPanel.Refresh();
    }

    /// <summary>
    /// 移除当前节点
    /// </summary>
    public void DequeueEvent()
    {
        // LinkedList.RemoveFirst throws on an empty queue; the cursor moves to the new front so
        // later inserts follow it.
        eventQueue.RemoveFirst();
        currentNode = eventQueue.First;
    }

    /// <summary>
    /// 移除节点列表
    /// </summary>
    public void ClearEvents()
    {
        while (eventQueue.First != null) eventQueue.RemoveFirst();
        currentNode = null;
    }

    public void RefreshBoard()
    {
        owner.StatsPanel.SetController(this);
        owner.StatsPanel.Play();
    }

    public virtual void SelectOption(string headImage, int id = 1)
    {
    }
    public virtual void HandleSetting(EventBus.EventKind eventName, object param)
    {
        if (eventName == EventBus.EventKind.Code7)
        {
            var isGetMapInfo = (bool)param;
        }
    }
}

public class RetryStage : DialogFlow
{
    private DialogFlow parentFlow;
    /// <summary>
    /// The parent is kept for OnRetryChoice, which casts it to StageNavigator.
    /// </summary>
    public RetryStage(MainScreen manager, ShopItemButton button, DialogFlow parent = null) : base(manager, button, parent)
    {
        parentFlow = parent;
    }
    public override void OnStep(int id)
    {
    }
    /// <summary>
    /// Queues a two-option choice and always reports true. Option 0 lets the parent navigator offer
    /// neighbouring slots; any other option sets the stage to Normal and opens the map.
    /// </summary>
    public override bool TryAdvance()
    {
        AddChoice(new string[] { StringDecoder.nyi("Kqa75byA"), StringDecoder.nyi("") }).OptionSelected += OnRetryChoice;
        return true;
    }
    private void OnRetryChoice(int id, List<Button> btns)
    {
        if (id == 0)
        {
            ((StageNavigator)(object)parentFlow).OfferNavigation();
        }
        else
        {
            AppConfig.CurrentStage = GameStage.Normal;
            host.MapView.Open(true);
        }
    }
}

public class StageNavigator : DialogFlow
{
    /// <summary>
    /// The stage built from the current slot; TryAdvance and OnPhaseChanged delegate to it.
    /// </summary>
    private DialogFlow currentStage;
    /// <summary>
    /// Index into host.GetItemSlots, treated as a ring by the neighbour calculations.
    /// </summary>
    int i;
    public StageNavigator(MainScreen manager, ShopItemButton button) : base(manager, button, null)
    {
        // The constructor starts at the team's saved slot index and calls IniWeb(false), which
        // loads that slot without resetting team counters or saving.
        i = host.GetCurrentTeam().posIndex;
        IniWeb(false);

    }
    /// <summary>
    /// Loads slot i as the speaker and records its city id. It builds currentStage from the slot
    /// and restores its sequenceIndex from the team's posLv. Only on an actual move does it reset
    /// team counters, set the position and save; the reset runs before posLv is read.
    /// </summary>
    private void IniWeb(bool isClickNext = true)
    {
        if (isClickNext)
        {
            host.GetCurrentTeam().SetIsEnter(0);
            host.GetCurrentTeam().SetEventCount(0);
            host.GetCurrentTeam().SetPosLevel(0);
        }
        speaker = host.GetItemSlots()[i];
        host.GetCurrentTeam().currPosFileName = speaker.GetCityId();
        currentStage = speaker.GetAction(this);
        if (isClickNext)
        {
            host.GetCurrentTeam().SetPosition(speaker.gameObject.name, host);
        }
        currentStage.sequenceIndex = host.GetCurrentTeam().posLv;
        if (isClickNext)
            SaveManager2.GetInstance().SaveAll();
    }

    public override bool TryAdvance()
    {
        // Every RoundLimit events, with eventCount above zero and a multiple of the limit, the
        // player is offered a move; other calls advance the stage and then count the event.
        if (host.GetCurrentTeam().eventCount > 0 && host.GetCurrentTeam().eventCount % GameTuning.RoundLimit == 0)
        {
            // Neighbours wrap: with five slots, i = 4 gives previous 3 and next 0, and i = 0 gives
            // previous 4.
            int preIndex = i == 0 ? host.GetItemSlots().Count - 1 : i - 1;
            int next = i == host.GetItemSlots().Count - 1 ? 0 : i + 1;
            // Once the next sequence step would exceed retryLimit, staying is no longer offered
            // and only the two neighbours remain.
            if (currentStage.sequenceIndex + 1 > currentStage.retryLimit)
            {
                AddChoice(new string[] { host.GetItemSlots()[preIndex].GetCityId(), host.GetItemSlots()[next].GetCityId() }).OptionSelected += delegate (int id, List<Button> btns)
                {
                    switch (id)
                    {
                        case 0:
                            SaveManager2.GetInstance().SetFlagB(true);
                            i = preIndex;
                            IniWeb();
                            break;
                        case 1:
                            SaveManager2.GetInstance().SetFlagB(true);
                            i = next;
                            IniWeb();
                            break;
                    }
                };
            }
            else
            {
                AddChoice(new string[] { string.Format(StringDecoder.nyj("SL6AezB95pa55ZCRCijlnLDlm77pgIbml7bpkogp"), host.GetItemSlots()[preIndex].GetCityId()), StringDecoder.nyj("Srun57ut"), string.Format(StringDecoder.nyj("SL6AezB95pa55ZCRCijlnLDlm77pobrml7bpkogp"), host.GetItemSlots()[next].GetCityId()) }).OptionSelected += delegate (int id, List<Button> btns)
                {
                    switch (id)
                    {
                        case 0:
                            SaveManager2.GetInstance().SetFlagB(true);
                            i = preIndex;
                            IniWeb();
                            break;
                        // Staying advances the sequence, stores it as posLv and adds one event.
                        // The count then stops being a multiple of RoundLimit: with a limit of 5,
                        // the count goes from 5 to 6, so the next call advances normally.
                        case 1:
                            {
                                currentStage.sequenceIndex++;
                                host.GetCurrentTeam().posLv = currentStage.sequenceIndex;
                                host.GetCurrentTeam().SetEventCount(host.GetCurrentTeam().eventCount + 1);
                                currentStage.TryAdvance();
                                break;
                            }
                        case 2:
                            SaveManager2.GetInstance().SetFlagB(true);
                            i = next;
                            IniWeb();
                            break;
                    }
                };
            }
        }
        else
        {
            currentStage.TryAdvance();
            host.GetCurrentTeam().SetEventCount(host.GetCurrentTeam().eventCount + 1);
        }

        return true;
    }
    /// <summary>
    /// Offers the same two neighbour moves as the exhausted case of TryAdvance; each move sets flag
    /// B and reinitialises through IniWeb.
    /// </summary>
    public void OfferNavigation()
    {
        int preIndex = i == 0 ? host.GetItemSlots().Count - 1 : i - 1;
        int next = i == host.GetItemSlots().Count - 1 ? 0 : i + 1;
        AddChoice(new string[] { host.GetItemSlots()[preIndex].GetCityId() + StringDecoder.nyk(""), host.GetItemSlots()[next].GetCityId() + StringDecoder.nyk("") }).OptionSelected += delegate (int id, List<Button> btns)
        {
            switch (id)
            {
                case 0:
                    SaveManager2.GetInstance().SetFlagB(true);
                    i = preIndex;
                    IniWeb();
                    break;
                case 1:
                    SaveManager2.GetInstance().SetFlagB(true);
                    i = next;
                    IniWeb();
                    break;
            }
        };
    }
    /// <summary>
    /// Every path forwards the event to currentStage exactly once: the non-debug Code17 branch
    /// forwards, dispatches Code77 and returns early, and the other cases fall through to the final
    /// call.
    /// </summary>
    public override void OnPhaseChanged(EventBus.EventKind eventName, object param)
    {
        switch (eventName)
        {
            case EventBus.EventKind.Code17:
                // In debug mode, Code17 clears debug, enables music, saves, clears the nodes and
                // re-enters a battle stage before the flow is shown again.
                if (AppConfig.IsDebugMode)
                {
                    AppConfig.IsDebugMode = false;
                    AppConfig.IsMusicEnabled = true;
                    SaveManager2.GetInstance().SaveAll();
                    ClearNodes();
                    if (currentStage is BattleStageBase)
                        (currentStage as BattleStageBase).TryEnterStage();
                    view.ShowFlow(this);
                }
                else
                {
                    currentStage.OnPhaseChanged(eventName, param);
                    EventBus.GetInstance().Dispatch(EventBus.EventKind.Code77, null);
                    return;
                }
                break;
            case EventBus.EventKind.Code62:
                ClearNodes();
                // Code62 carries the new slot index; IniWeb with its default argument performs a
                // full move, including the counter reset and save.
                i = (int)param;
                IniWeb();
                view.ShowFlow(this);
                break;
            case EventBus.EventKind.Code20:
                ClearNodes();
                SaveManager2.GetInstance().SetFlagB(false);
                if (currentStage is BattleStageBase)
                    (currentStage as BattleStageBase).TryEnterStage();
                break;
        }
        currentStage.OnPhaseChanged(eventName, param);
    }
}

/// <summary>
/// Fills the base stage fields with fixed constants, calls TryEnterStage and adds the same enemy
/// option set three times. TryEnterStage runs before giftAmount and the option sets are assigned,
/// so it sees only the fields set above it.
/// </summary>
public class BasicTrainingStage : BattleStageBase
{
    public BasicTrainingStage(MainScreen manager, ShopItemButton button, DialogFlow parent = null) : base(manager, button, parent)
    {
        stageLevel = 3;
        requiredLevel = 20;
        HandleAction(StringDecoder.nyl(""), string.Format(StringDecoder.nyl(""), stageLevel));
        speakerName = StringDecoder.nyl("");
        emptySlot = StringDecoder.nyl("");
        footerText = StringDecoder.nyl("");
        difficulty = 12;
        goldDelta = -30;
        reward = 230;
        TryEnterStage();
        giftAmount = 2;
        for (int i = 0; i < 3; i++)
        {
            AddOptionSet(new string[] { MakeEnemyName(StringDecoder.nyl("")), MakeEnemyName(StringDecoder.nyl("")), MakeEnemyName(StringDecoder.nyl("")), MakeEnemyName(StringDecoder.nyl("")), MakeEnemyName(StringDecoder.nyl("")) });
        }

    }
    /// <summary>
    /// Each team lists three positions, with emptySlot filling unused ones; the five AddTeam calls
    /// are made in this order.
    /// </summary>
    protected override void BuildTeams()
    {
        AddTeam(new string[] { StringDecoder.nym("coav5Y+z5Liw"), emptySlot, emptySlot });
        AddTeam(new string[] { StringDecoder.nym(""), StringDecoder.nym("coav5Y+z5Liw"), emptySlot });
        AddTeam(new string[] { StringDecoder.nym(""), StringDecoder.nym(""), StringDecoder.nym("coav5Y+z5Liw") });
        AddTeam(new string[] { StringDecoder.nym(""), StringDecoder.nym(""), StringDecoder.nym("coav5Y+z5Liw") });
        AddTeam(new string[] { StringDecoder.nym(""), StringDecoder.nym(""), StringDecoder.nym("") });
    }
}

/// <summary>
/// Same construction pattern as BasicTrainingStage with its own constants and seven enemy names per
/// option set.
/// </summary>
public class AdvancedStage : BattleStageBase
{
    public AdvancedStage(MainScreen manager, ShopItemButton button, DialogFlow parent = null) : base(manager, button, parent)
    {
        stageLevel = 5;
        requiredLevel = 48;
        HandleAction(StringDecoder.nyn(""), string.Format(StringDecoder.nyn(""), stageLevel));

        speakerName = StringDecoder.nyn("");
        emptySlot = StringDecoder.nyn("");
        footerText = StringDecoder.nyn("");
        difficulty = 20;
        goldDelta = -30;
        reward = 300;
        TryEnterStage();
        giftAmount = 1;
        for (int i = 0; i < 3; i++)
        {
            AddOptionSet(new string[] { MakeEnemyName(StringDecoder.nyn("JLyf5a2Q")), MakeEnemyName(StringDecoder.nyn("KYGC6a2F")), MakeEnemyName(StringDecoder.nyn("KYGC5qKm")), MakeEnemyName(StringDecoder.nyn("")), MakeEnemyName(StringDecoder.nyn("Jbil5pyU")), MakeEnemyName(StringDecoder.nyn("")), MakeEnemyName(StringDecoder.nyn("JIa354OI")) });
        }
    }
    /// <summary>
    /// Defines six teams of three positions, with emptySlot padding the first team.
    /// </summary>
    protected override void BuildTeams()
    {
        AddTeam(new string[] { StringDecoder.nyo("LYGC6a2F"), emptySlot, emptySlot });
        AddTeam(new string[] { StringDecoder.nyo("LYGC6a2F"), StringDecoder.nyo("LYGC5qKm"), StringDecoder.nyo("") });
        AddTeam(new string[] { StringDecoder.nyo("IbqO5p6t"), StringDecoder.nyo("LYGC6a2F"), StringDecoder.nyo("LYGC5qKm") });
        AddTeam(new string[] { StringDecoder.nyo("Ibil5pyU"), StringDecoder.nyo("IbqO5p6t"), StringDecoder.nyo("LYGC6a2F") });
        AddTeam(new string[] { StringDecoder.nyo(""), StringDecoder.nyo(""), StringDecoder.nyo("") });
        AddTeam(new string[] { StringDecoder.nyo(""), StringDecoder.nyo("Ibil5pyU"), StringDecoder.nyo("IbqO5p6t") });
    }
}

/// <summary>
/// Same construction pattern; unlike the two stages above, goldDelta here is positive.
/// </summary>
public class PlainsStage : BattleStageBase
{
    public PlainsStage(MainScreen manager, ShopItemButton button, DialogFlow parent = null) : base(manager, button, parent)
    {
        stageLevel = 5;
        requiredLevel = 6;
        HandleAction(StringDecoder.nyp(""), string.Format(StringDecoder.nyp(""), stageLevel));
        speakerName = StringDecoder.nyp("sXlzemRpemk=");
        emptySlot = StringDecoder.nyp("");
        footerText = StringDecoder.nyp("");
        difficulty = 20;
        goldDelta = 70;
        reward = 300;
        TryEnterStage();
        giftAmount = 3;
        for (int i = 0; i < 3; i++)
        {
            AddOptionSet(new string[] { MakeEnemyName(StringDecoder.nyp("PLyf5a2Q")), MakeEnemyName(StringDecoder.nyp("MJmI5pet")), MakeEnemyName(StringDecoder.nyp("")), MakeEnemyName(StringDecoder.nyp("")), MakeEnemyName(StringDecoder.nyp("MJyN6LaF")), MakeEnemyName(StringDecoder.nyp("MaKB56yZ")), MakeEnemyName(StringDecoder.nyp("")) });
        }

    }
    /// <summary>
    /// Defines five teams; only the first one uses emptySlot.
    /// </summary>
    protected override void BuildTeams()
    {
        AddTeam(new string[] { StringDecoder.nyq("qpmI5pet"), StringDecoder.nyq(""), emptySlot });
        AddTeam(new string[] { StringDecoder.nyq("qpyN6LaF"), StringDecoder.nyq("qpmI5pet"), StringDecoder.nyq("") });
        AddTeam(new string[] { StringDecoder.nyq(""), StringDecoder.nyq("qpyN6LaF"), StringDecoder.nyq("qpmI5pet") });
        AddTeam(new string[] { StringDecoder.nyq("q6KB56yZ"), StringDecoder.nyq(""), StringDecoder.nyq("qpyN6LaF") });
        AddTeam(new string[] { StringDecoder.nyq(""), StringDecoder.nyq("q6KB56yZ"), StringDecoder.nyq("") });
    }
}

/// <summary>
/// Same construction pattern; here emptySlot is assigned before speakerName, which has no effect on
/// the result since neither is read before TryEnterStage.
/// </summary>
public class ForestStage : BattleStageBase
{
    public ForestStage(MainScreen manager, ShopItemButton button, DialogFlow parent = null) : base(manager, button, parent)
    {
        stageLevel = 2;
        requiredLevel = 9;
        HandleAction(StringDecoder.nyr(""), string.Format(StringDecoder.nyr(""), stageLevel));
        emptySlot = StringDecoder.nyr("");
        speakerName = StringDecoder.nyr("");
        footerText = StringDecoder.nyr("");
        difficulty = 5;
        goldDelta = 50;
        reward = 180;
        TryEnterStage();
        giftAmount = 1;
        for (int i = 0; i < 3; i++)
        {
            AddOptionSet(new string[] { MakeEnemyName(StringDecoder.nyr("cLyf5a2Q")), MakeEnemyName(StringDecoder.nyr("fZme5q2m")), MakeEnemyName(StringDecoder.nyr("")), MakeEnemyName(StringDecoder.nyr("fYuP5rOJ")), MakeEnemyName(StringDecoder.nyr("")), MakeEnemyName(StringDecoder.nyr("faKB5Yia")) });
        }


    }
    /// <summary>
    /// Defines five teams of three positions, padding the first two with emptySlot.
    /// </summary>
    protected override void BuildTeams()
    {
        AddTeam(new string[] { StringDecoder.nys("+Zme5q2m"), emptySlot, emptySlot });
        AddTeam(new string[] { StringDecoder.nys("+YuP5rOJ"), StringDecoder.nys("+Zme5q2m"), emptySlot });
        AddTeam(new string[] { StringDecoder.nys(""), StringDecoder.nys("+YuP5rOJ"), StringDecoder.nys("+Zme5q2m") });
        AddTeam(new string[] { StringDecoder.nys("+aKB5Yia"), StringDecoder.nys(""), StringDecoder.nys("+YuP5rOJ") });
        AddTeam(new string[] { StringDecoder.nys(""), StringDecoder.nys("+aKB5Yia"), StringDecoder.nys("") });
    }
}
