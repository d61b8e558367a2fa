/*
 * Runs one clickable character card on a BattleView: Initialize builds the Champion from a key,
 * SetVisible scales the avatar in, and 点击核心 routes each click by the card's state (random-refresh
 * flag, scripted outcome keys, linked facility, rank and sect match) into dialogue lines and
 * choice menus on gameContext.Dialogue. The menu handlers feed into sparring, recruiting,
 * challenging, expelling, facility and promotion flows. CreateActionEntry turns an event name into
 * a SaveData task entry and shows it. pendingAction is shared state: while it is set, later
 * requests re-show that entry instead of building a new one. gameContext must be assigned before
 * any menu, dialogue or Dismiss call; SpawnCard shows the full spawn, initialize, act, dismiss
 * order.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 门派弟子/交互信息
/// </summary>
public class UnitCard : MonoBehaviour
{
    // 基础UI组件
    private Transform image_分组;
    /// <summary>
    /// Avatar Image on the child named "image". Awake shrinks it to zero scale, so it stays hidden
    /// until SetVisible(true) tweens it back; RefreshSprite swaps its sprite.
    /// </summary>
    private Image image_头像;

    /// <summary>
    /// Battle and UI context behind every dialogue, profile, session and unit-list call. Nothing
    /// here assigns it except SpawnCard, so whoever creates the card must set it before the first
    /// click or action.
    /// </summary>
    public BattleView gameContext;

    /// <summary>
    /// Key passed to CardFactory to build Champion. When Initialize gets a composite key, this is
    /// its first '|' segment. 设施交互 and 点击核心 also test it by substring, and 发起挑战 dispatches it with
    /// the challenge event.
    /// </summary>
    public string unitKey;
    private string 原始姓名数据;
    /// <summary>
    /// Entry most recently built by CreateActionEntry. While it is non-null, CreateActionEntry and
    /// 宗拜门派信息选择 re-show it rather than build another. 状态重置 and the random-refresh click path clear
    /// it.
    /// </summary>
    public SaveData pendingAction;
    /// <summary>
    /// Facility this card is attached to. It must be assigned before Initialize for the highlight
    /// tint and reset to apply, and a non-null value sends clicks to 设施交互.
    /// </summary>
    public Card linkedFacility;
    /// <summary>
    /// Second '|' segment of a composite key. When set, clicks bypass the menus and go either to
    /// ApplyOutcome with this value or to CreateActionEntry with 城市数据.
    /// </summary>
    private string 备用姓名;
    /// <summary>
    /// Optional third '|' segment, used as an event name for CreateActionEntry. It stays null for
    /// two-segment keys, which also keeps rnd at 0.
    /// </summary>
    private string 城市数据;
    private int 备用计数;
    /// <summary>
    /// Rolled once in Awake and cleared by 状态重置. While true, RefreshSprite shows the background
    /// sprite and a click creates one of three random entries.
    /// </summary>
    private bool 随机刷新状态标记;  // 是否处于随机刷新状态
    /// <summary>
    /// Zero means not yet rolled. The first click with 城市数据 present sets it to 1..99, and it then
    /// fixes the choice for the card's lifetime: values 41..99 (59 of 99) pick the 城市数据 entry, and
    /// lower values pick ApplyOutcome.
    /// </summary>
    private int rnd = 0;
    /// <summary>
    /// Cache of the current city's buildings that match the Champion's linked buildings below level
    /// 8. 门派切磋 builds it on first use only, so later changes to levels or links are not picked up
    /// by this card.
    /// </summary>
    private List<Building> list;
    /// <summary>
    /// Champion's image name, copied in Initialize. It is the speaker image for every line this
    /// card queues and the image set on created entries.
    /// </summary>
    public string imageName;
    /// <summary>
    /// Character this card stands for, created by Initialize from unitKey. Almost every method
    /// reads it, so Initialize must run before any interaction.
    /// </summary>
    public Combatant Champion;
    /// <summary>
    /// Cached on first call to GetAnchoredPosition.
    /// </summary>
    private RectTransform rectTransform;
    /// <summary>
    /// Gate for clicks: 点击核心 does nothing but play its sound unless SetVisible(true) has set this.
    /// </summary>
    private bool isShow = false;

    private void Awake()
    {
        image_头像 = transform.Find("image").GetComponent<Image>();
        // Starting from zero scale keeps the avatar invisible until SetVisible(true) tweens it to
        // full size.
        image_头像.transform.localScale = Vector2.zero;
        // Random.Range(0, 10) returns an int from 0 to 9, and only 7, 8 and 9 pass the test, so
        // the flag is on in 3 of 10 cards when vibration is enabled and always off otherwise.
        随机刷新状态标记 = AppConfig.IsVibrationEnabled ? (UnityEngine.Random.Range(0, 10) > 6f) : false;
        RefreshSprite();
        // Clicks on the avatar child's Button go to 点击核心, which checks isShow before doing
        // anything beyond the sound cue.
        transform.Find("image").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(点击核心));
    }

    /// <summary>
    /// 刷新头像显示
    /// </summary>
    public void RefreshSprite()
    {
        // Flagged cards get the "background" sprite and return early; every other card gets the
        // decoded sprite name below.
        if (随机刷新状态标记)
        {
            image_头像.sprite = ResourceCache.GetInstance().GetOtherSprite("background");
            return;
        }
        image_头像.sprite = ResourceCache.GetInstance().GetOtherSprite(StringDecoder.ona(""));
    }

    /// <summary>
    /// 重置状态
    /// </summary>
    public void 状态重置()
    {
        // The flag is cleared before RefreshSprite, so the normal sprite is chosen. Clearing
        // pendingAction lets the next CreateActionEntry build a new entry instead of re-showing
        // the old one.
        随机刷新状态标记 = false;
        RefreshSprite();
        pendingAction = null;
    }

    #region 核心交互功能
    /// <summary>
    /// 切磋：提升匹配建筑的经验
    /// </summary>
    private void 门派切磋()
    {
        int level;
        float _loyalityValue;
        // The match runs once per card. For each city building, it compares names against each
        // Champion link, keeping only buildings below level 8. A building whose name matches more
        // than one link is added more than once, which raises its odds in the random picks below.
        // Index is overwritten with the level of the last matching link.
        if (list == null)
        {
            list = new List<Building>();
            List<Building> 精英门派弟子 = gameContext.Profile.GetCurrentCity().GetPrimarySkills();
            List<Building> 普通门派弟子 = gameContext.Profile.GetCurrentCity().GetSecondarySkills();
            List<Building> 贡献学生 = Champion.GetPrimaryLinks();
            List<Building> 贡献弟子 = Champion.GetSecondaryLinks();
            foreach (var item in 精英门派弟子)
            {
                foreach (var _弟子 in 贡献学生)
                {
                    if (_弟子.name == item.name && item.GetLevel() < 8)
                    {
                        list.Add(item);
                        // Index stores the Champion's own building level on the city building; the
                        // reward below multiplies by it.
                        item.Index = _弟子.GetLevel();
                    }
                }
            }
            foreach (var item in 普通门派弟子)
            {
                foreach (var _弟子 in 贡献弟子)
                {
                    if (_弟子.name == item.name && item.GetLevel() < 8)
                    {
                        list.Add(item);
                        item.Index = _弟子.GetLevel();
                    }
                }
            }
        }
        // With no matching building the flow stops at a message; the word inserted into it depends
        // on Champion.sex.
        if (list.Count == 0)
        {
            string _文件值 = Champion.sex == 1 ? StringDecoder.onb("PKW5") : StringDecoder.onb("PbuW");
            gameContext.Profile.Dialog.ShowDialog(StringDecoder.onb("") + _文件值 + "，  你门派未有可贡献的弟子哦~", true);
            return;
        }

        level = Champion.GetLevel();
        // The cost falls as the Champion's vigor ratio rises. Example: level 4 and ratio 0.5 give
        // 1500*4 - (int)(700*4*0.5) = 6000 - 1400 = 4600.
        int cost = 1500 * level - (int)(700 * level * Champion.GetVigorRatio());
        // Dividing by 8f keeps this a float division: level 4 gives 0.2 + 0.5 = 0.7, whereas
        // integer division would give 0.2.
        float multiplier = 0.2f + level / 8f;
        // A Champion from the player's current sect is charged 70 percent. The 4600 from the
        // example above becomes (int)(4600*0.7) = 3220.
        _loyalityValue = Champion.menPai == gameContext.Profile.GetCurrentCity().menPai ? 0.7f : 1f;
        cost = (int)(cost * _loyalityValue);
        string title;
        // The first substring match on Champion.displayKey picks the resource label, and the order
        // of the tests decides ties. Anything unmatched falls to the last label.
        if (Champion.displayKey.Contains(StringDecoder.onb("P5yo")))
        {
            title = "武学修为";
        }
        else if (Champion.displayKey.Contains(StringDecoder.onb("MY2J")) || Champion.displayKey.Contains(StringDecoder.onb("MYqx")))
        {
            title = "内力修为";
        }
        else if (Champion.displayKey.Contains(StringDecoder.onb("PIqo54mp")))
        {
            title = StringDecoder.onb("MKOf54mp");
        }
        else
        {
            title = StringDecoder.onb("MJO25Lik");
        }

        gameContext.Profile.Dialog.ShowChoiceWithHandlers(string.Concat(new object[]
        {
            StringDecoder.onb("P4yH5a+86IO95aKe5Yqg5L2g56ym5ZCI5p2h5Lu25Yqf5rOV77yI5Yqf5rOV562J57qn5bCP5LqOOO+8ieS4remaj+acuuS4gOS4queahOe7j+mqjOWAvO+8jOiLpeWFtuivpeWKn+azleeahOetiee6p+i2iumrmOWKoOeahOe7j+mqjOi2iuWkmu+8jOatpOS6uuivt+aVmeS4gOasoemcgOimgQ=="),
            cost,
            title,
            StringDecoder.onb("0++8iOS4jeWQjOS6uuaKpemFrOeahOi1hOa6kOexu+Wei+WPr+iDveS4jeWQjO+8jOW5tuS4lOWPi+WlveW6pui2iumrmOaKpemFrOi2iuWwj++8jOWQjOmXqOa0vuaKpemFrOS5n+S8mumZjeS9jjMwJe+8iQ==")
        }), () =>
        {
            // After confirmation, the offer panel is opened with the label and cost text. Its
            // callback gets count, the number of times the spar is applied.
            gameContext.Profile.MailPanel.OpenOffer(50, null, title + StringDecoder.omp("Bg==") + cost, count =>
            {
                string names = "";
                for (int n = 0; n < count; n++)
                {
                    // Random.Range with int bounds excludes the upper bound, so any index of list
                    // can be picked and none falls outside it.
                    Building building = list[UnityEngine.Random.Range(0, list.Count)];
                    // The experience gained is Index * 500 * multiplier. Example: Index 3 with
                    // multiplier 0.7 gives (int)1050.0 = 1050.
                    building.AddExperience((int)(building.Index * 500 * multiplier));
                    // Contains is a substring test, so a name that already appears inside the text
                    // is not appended a second time.
                    if (!names.Contains(building.name))
                    {
                        names = names + building.name + StringDecoder.omq("u4CB");
                    }
                }
                // Drops the last character of the built string, which is the tail of the separator
                // appended after the final name.
                names = names.Substring(0, names.Length - 1);
                gameContext.Profile.Dialog.ShowDialog(names + StringDecoder.omq(""), true);
            });
            return false;
        }, () => false, false);
    }

    /// <summary>
    /// 收徒
    /// </summary>
    private void 门派收徒()
    {
        // The session's task count for this Champion acts as a status code: 2 gives the VIP
        // message, 0 the age message and 1 the recruiting scene, while any other value does
        // nothing.
        int _备用年龄 = gameContext.Profile.GetSession().GetTaskCount(Champion.name);
        if (_备用年龄 == 2)
        {
            gameContext.Profile.Dialog.ShowDialog("VIP才可收徒70岁以上的角色。", true);
            return;
        }
        switch (_备用年龄)
        {
            case 0:
                gameContext.Profile.Dialog.ShowDialog("不到能拜师的年纪哦~", true);
                return;
            case 1:
                gameContext.Dialogue.AddDialogEvent(gameContext.Profile.GetCurrentCity().imgName, "不够让你看的，哼~", null);
                // With at most one active task the long introduction plays and ends in 收徒完成, which
                // also sets GameProgress. Otherwise a short scene ends in 收徒完成2.
                if (gameContext.Profile.GetSession().CountActiveTasks() <= 1)
                {
                    string _img = gameContext.Profile.GetCurrentCity().imgName;
                    gameContext.Dialogue.AddDialogEvent(imageName, "怎么样？一眼就上头的眼光吧~", null);
                    gameContext.Dialogue.AddDialogEvent(_img, "那我就先记录找过来的顾客，也不知他们那一方到底是谁。", null);
                    gameContext.Dialogue.AddDialogEvent(imageName, "发生什么事了？", null);
                    gameContext.Dialogue.AddDialogEvent(_img, "不用害怕，我来跟你讲，有些不想参与内部纷争的弟子，在门派都是一个不受待见的眼中钉，尤其是在商讨内部决策的时候。", null);
                    gameContext.Dialogue.AddDialogEvent(imageName, "这样啊！先介绍一下我的门派吧？", null);
                    gameContext.Dialogue.AddDialogEvent(imageName, "正想请你介绍一下我们门派呢~", null);
                    gameContext.Dialogue.AddDialogEvent(_img, "这样啊。", null);
                    gameContext.Dialogue.AddDialogEvent(imageName, "有什么疑问可以询问我们门派所有人~", null);
                    gameContext.Dialogue.AddDialogEvent(_img, "能加入门派确实有了一丝安全感。", null);
                    gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onc(""), null);
                    gameContext.Dialogue.AddDialogEvent(_img, StringDecoder.onc(""), null);
                    gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onc(""), null);
                    // The callback on the last queued line runs the reward only once the dialogue
                    // reaches that line, not when it is queued here.
                    gameContext.Dialogue.AddDialogEvent(StringDecoder.onc(""), StringDecoder.onc("") + Champion.name, new DialogueCallback(收徒完成));
                }
                else
                {
                    gameContext.Dialogue.AddDialogEvent(imageName, "点击中间标记的双交叉剑，有概率讲述门派历史", null);
                    gameContext.Dialogue.AddDialogEvent(StringDecoder.onc(""), "...没办法收徒、甚至聊天还不如去试试别的~", null);
                    gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onc(""), null);
                    gameContext.Dialogue.AddDialogEvent(StringDecoder.onc(""), StringDecoder.onc("") + (Champion.sex == 1 ? StringDecoder.onc("") : StringDecoder.onc("")), new DialogueCallback(收徒完成2));
                }
                // Redrawing the board is what makes the lines queued above appear.
                gameContext.Dialogue.RefreshBoard();
                return;
        }
    }

    /// <summary>
    /// 领取门派任务
    /// </summary>
    private void 宗拜门派信息选择()
    {
        // An unfinished entry takes priority, so repeated clicks re-show the same task and no new
        // one is rolled.
        if (pendingAction != null)
        {
            gameContext.Dialogue.ShowDialog(pendingAction);
            return;
        }
        // Entries for this Champion get Champion.name appended to their Id in CreateActionEntry,
        // so this check finds an already-accepted task from the same character and refuses
        // another.
        if (TaskManager.Instance().HasTaskEndingWith(Champion.name))
        {
            gameContext.Dialogue.AddDialogEvent(StringDecoder.ond(""), StringDecoder.ond(""), null);
            return;
        }
        Combatant player = gameContext.Profile.GetCurrentCity();
        int roll;
        // The sect-leader and lower-rank prefaces only add lines; the code then falls through to
        // roll a task in both cases.
        if (gameContext.Profile.GetSession().IsSectLeader)
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.ond(""), null);
            gameContext.Dialogue.AddDialogEvent(player.imgName, StringDecoder.ond(""), null);
        }
        else if (Champion.GetProLevel() < player.GetProLevel())
        {
            string code = UnitCatalog.GetInstance().ResolveCode(player.menPai, player.GetProLevel());
            gameContext.Dialogue.AddDialogEvent(imageName, code + StringDecoder.ond(""), null);
            gameContext.Dialogue.AddDialogEvent(player.imgName, StringDecoder.ond(""), null);
        }
        // Range(0, 11) yields 0..10. A ranked Champion takes the keyword path when roll is 0..7 (8
        // of 11); otherwise, or at rank 0, the level-based entry is used.
        roll = UnityEngine.Random.Range(0, 11);
        if (Champion.GetProLevel() > 0 && 8 > roll)
        {
            int rnd_2 = UnityEngine.Random.Range(0, 10);
            // Within the keyword path, rnd_2 of 0..6 (7 of 10) maps the Champion's display key to
            // an entry; 7..9 picks a wildcard entry with variant 1.
            if (7 > rnd_2)
            {
                int variant = UnityEngine.Random.Range(0, 2);
                if (Champion.GetLevel() >= 5)
                {
                    // Level 5 and above widens the variant range from 0..1 to 0..2, which unlocks
                    // the stage-20 case in CreateActionEntry's variant branches.
                    variant = UnityEngine.Random.Range(0, 3);
                }
                CreateActionEntry(TaskManager.Instance().MapKeyword(Champion.displayKey), variant);
                return;
            }
            CreateActionEntry(TaskManager.Instance().PickWildcardEntry(), 1);
            return;
        }
        // The level-based entry is used for rank 0 and for rolls of 8..10.
        CreateActionEntry(TaskManager.Instance().PickLevelEntry(Champion.GetProLevel()), 1);
    }

    /// <summary>
    /// 门派情报
    /// </summary>
    private void 门派情报()
    {
        Combatant player = gameContext.Profile.GetCurrentCity();
        // Only one line is ever queued. The leader gets its own line; an equal-or-higher or
        // other-sect Champion gets the second; only a lower-ranked member of the player's sect
        // gets a line prefixed with the code for the player's sect and rank.
        if (gameContext.Profile.GetSession().IsSectLeader)
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.one(""), null);
            return;
        }
        if (Champion.GetProLevel() >= player.GetProLevel() || Champion.menPai != player.menPai)
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.one(""), null);
            return;
        }
        string code = UnitCatalog.GetInstance().ResolveCode(player.menPai, player.GetProLevel());
        gameContext.Dialogue.AddDialogEvent(imageName, code + StringDecoder.one(""), null);
    }

    /// <summary>
    /// 发起挑战
    /// </summary>
    private void 发起挑战()
    {
        // The challenge is refused while more than one unit is present. keepChoice keeps the
        // current choice menu on the board, so the player can pick again.
        if (gameContext.Units.Count > 1)
        {
            gameContext.Profile.Dialog.ShowDialog(StringDecoder.onf(""), true);
            gameContext.Dialogue.GetBoard().keepChoice = true;
            return;
        }
        // The challenge event carries unitKey. Dismiss then removes and destroys the card, but
        // Unity defers Destroy to the end of the frame, so the StatsPanel call below still runs.
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code11, unitKey);
        Dismiss();
        gameContext.Profile.StatsPanel.OnTap(null);
    }

    /// <summary>
    /// 设施交互
    /// </summary>
    private void 设施交互()
    {
        // A unitKey containing the decoded marker gets a two-option menu. 设施菜单 acts only on index
        // 0, so the second option just closes.
        if (unitKey.Contains(StringDecoder.ong("R7i76KeS")))
        {
            gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.ong(""), StringDecoder.ong("RKa75byA") }).OptionSelected += new OptionSelectedHandler(设施菜单);
            return;
        }
        // A Champion from another sect than the player unit gets the five-option menu handled by
        // 外门设施菜单.
        if (gameContext.GetPlayerUnit().GetStats(false).menPai != Champion.menPai)
        {
            gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.ong(""), StringDecoder.ong("RoiH56OL"), StringDecoder.ong("SoCB56S8"), StringDecoder.ong(""), StringDecoder.ong("RKa75byA") }).OptionSelected += new OptionSelectedHandler(外门设施菜单);
            return;
        }
        Combatant source = gameContext.GetPlayerUnit().GetStats(false);
        int proLv = source.GetProLevel();
        // The same-sect menu has four options, and its second label changes when the player's rank
        // is exactly 6. Index 3 has no case, so choosing it does nothing.
        gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.ong(""), proLv == 6 ? StringDecoder.ong("Ro+W6ICM5Luj5LmL") : StringDecoder.ong(""), StringDecoder.ong(""), StringDecoder.ong("RKa75byA") }).OptionSelected += (index, buttons) =>
        {
            switch (index)
            {
                case 0:
                    // The facility itself is sent with the event, so linkedFacility is expected to
                    // be set on this path.
                    EventBus.GetInstance().Dispatch(EventBus.EventKind.Code28, linkedFacility);
                    return;
                case 1:
                    // Option 1 acts only when the facility is a CardDeck; for other cards the
                    // switch breaks and nothing happens.
                    if (linkedFacility is CardDeck deck)
                    {
                        GameUtils.ParseIntOrDefault(linkedFacility.GetSubtitle().Split(new char[] { '_' })[^1]);
                        // Below rank 6 the player needs a pending task with a specific Id. Without
                        // it a line is queued and 设施交互 re-adds this menu, so the player returns to
                        // the same choices.
                        if (proLv < 6)
                        {
                            if (TaskManager.Instance().GetPendingTask() == null || TaskManager.Instance().GetPendingTask().Id != StringDecoder.omr(""))
                            {
                                gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.omr(""), null);
                                设施交互();
                                return;
                            }
                            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.omr(""), null);
                            gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.omr(""), StringDecoder.omr("") }).OptionSelected += (choice, choiceButtons) =>
                            {
                                switch (choice)
                                {
                                    case 0:
                                        // This uses the same single-unit guard as 发起挑战, but it
                                        // dispatches a hand built from the deck and does not
                                        // dismiss the card.
                                        if (gameContext.Units.Count > 1)
                                        {
                                            gameContext.Profile.Dialog.ShowDialog(StringDecoder.oms(""), true);
                                            gameContext.Dialogue.GetBoard().keepChoice = true;
                                            return;
                                        }
                                        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code10, deck.BuildHand());
                                        gameContext.Profile.StatsPanel.OnTap(null);
                                        return;
                                    case 1:
                                        设施交互();
                                        return;
                                }
                            };
                            return;
                        }
                        // At rank 6 and above, GameProgress must be at least 1. 收徒完成 is where that
                        // value is set to 1.
                        if (gameContext.Profile.GetSession().GameProgress < 1)
                        {
                            gameContext.Profile.Dialog.ShowDialog(StringDecoder.omr(""), true);
                            设施交互();
                            return;
                        }
                        // When TryEscapeMenu succeeds, a four-line promotion scene is queued, with
                        // a code resolved at GameTuning.DeckSize as the rank. Its last line runs
                        // 晋升完成; on failure the menu is shown again.
                        if (UnitCatalog.GetInstance().TryEscapeMenu())
                        {
                            string code = UnitCatalog.GetInstance().ResolveCode(source.menPai, GameTuning.DeckSize);
                            gameContext.Dialogue.AddDialogEvent(source.imgName, code + StringDecoder.omr(""), null);
                            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.omr(""), null);
                            gameContext.Dialogue.AddDialogEvent(StringDecoder.omr(""), Champion.name + StringDecoder.omr(""), null);
                            gameContext.Dialogue.AddDialogEvent(StringDecoder.omr(""), StringDecoder.omr("") + code, new DialogueCallback(晋升完成));
                            return;
                        }
                        设施交互();
                        return;
                    }
                    break;
                case 2:
                    gameContext.Profile.HelpPanel.ShowDetail(Champion, false);
                    break;
            }
        };
    }
    #endregion

    /// <summary>
    /// Removing from Summons first keeps the battle view's list free of a card that is about to be
    /// destroyed. Callers must not touch the card afterwards.
    /// </summary>
    public void Dismiss()
    {
        gameContext.Summons.Remove(this);
        Destroy(gameObject);
    }

    public void Initialize(string key)
    {
        // Marked keys are split on '|', and parts[1] is read without a length check, so such keys
        // need at least two segments. For example, "a|b|c" gives unitKey "a", 备用姓名 "b" and 城市数据
        // "c".
        if (key.Contains(StringDecoder.onh("1A==")))
        {
            string[] parts = key.Split(new char[] { '|' });
            unitKey = parts[0];
            备用姓名 = parts[1];
            if (parts.Length > 2)
            {
                城市数据 = parts[2];
            }
        }
        else
        {
            unitKey = key;
        }
        // The Champion is built from the bare unitKey, never from the composite key.
        Champion = CardFactory.GetInstance().CreateCard(unitKey, 0, -1, false, 1f);
        imageName = Champion.imgName;
        // This sets the root object's Image, which is separate from the avatar child that
        // RefreshSprite changes.
        GetComponent<Image>().sprite = ResourceCache.GetInstance().GetSprite(imageName);
        if (linkedFacility != null)
        {
            transform.Find(StringDecoder.onh("")).GetComponent<Image>().color = GameUtils.ColorFromBytes(255, 216, 4, 1f);
            // Facility cards are reset, which turns off any random-refresh flag rolled in Awake
            // and clears pendingAction.
            状态重置();
        }
    }

    /// <summary>
    /// 根据事件名生成任务条目
    /// </summary>
    public SaveData CreateActionEntry(string name, int variant = 1)
    {
        // A null name produces nothing and leaves pendingAction untouched.
        if (name == null)
        {
            return null;
        }
        // An existing pending entry is re-shown and returned. In that case the requested name and
        // variant are ignored.
        if (pendingAction != null)
        {
            gameContext.Dialogue.ShowDialog(pendingAction);
            return pendingAction;
        }
        SaveData entry = new SaveData();
        // The entry keeps a reference to this card and uses the event name as its Id. Some
        // branches later append Champion.name to the Id.
        entry.SetNpc(this);
        entry.Id = name;
        entry.SetImageName(imageName);
        // The team image is the second speaker in the immediate-resolution branch further down.
        string hostImage = gameContext.Profile.GetSession().GetTeam().imgName;
        // The entry is stored before any branch runs, so a name that matches no branch still
        // leaves a pending entry. That entry is returned but not shown.
        pendingAction = entry;
        // level stays 1 unless a branch reads the city rank into it. The reward branch that writes
        // entry.Exp does not, so it uses 1 there.
        int level = 1;
        int proLv = 0;

        // The name is compared against each decoded event name in order, and the first equal one
        // builds the entry. Most branches mark it inactive, fill flags, stats or item counts,
        // dialogue and title, then show it at once.
        if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.Active = false;
            entry.AddStats(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(StringDecoder.oni(""));
            entry.Title = StringDecoder.oni("");
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.Active = false;
            entry.AddStats(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(StringDecoder.oni(""));
            entry.Title = StringDecoder.oni("");
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            string label = UnitCatalog.GetInstance().GetLabel();
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.AddStats(new string[] { label + StringDecoder.oni("") });
            entry.SetDialogue(StringDecoder.oni("") + label);
            entry.Title = StringDecoder.oni("") + label;
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.Active = false;
            entry.Tags.Add(StringDecoder.oni(""));
            entry.LocationName = UnitCatalog.GetInstance().GetCategory();
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.LocationName));
            entry.Title = string.Format(StringDecoder.oni(""), entry.LocationName);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            // This branch and the next read the current city's rank and, after showing the entry,
            // call ResetMapTimer(true).
            level = gameContext.Profile.GetCurrentCity().GetProLevel();
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(StringDecoder.oni(""));
            entry.Title = StringDecoder.oni("");
            gameContext.Dialogue.ShowDialog(entry);
            GameManager.GetInstance().ResetMapTimer(true);
        }
        else if (name == StringDecoder.oni(""))
        {
            level = gameContext.Profile.GetCurrentCity().GetProLevel();
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(StringDecoder.oni(""));
            entry.Title = StringDecoder.oni("");
            gameContext.Dialogue.ShowDialog(entry);
            GameManager.GetInstance().ResetMapTimer(true);
        }
        else if (name == StringDecoder.oni(""))
        {
            level = gameContext.Profile.GetCurrentCity().GetProLevel();
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            // The location is the current city's sect rather than a catalog category.
            entry.LocationName = gameContext.Profile.GetCurrentCity().menPai;
            entry.SetDialogue(StringDecoder.oni(""));
            entry.Title = StringDecoder.oni("");
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.AddItemCounts(new string[] { StringDecoder.oni("") });
            entry.LocationName = UnitCatalog.GetInstance().GetCategory();
            entry.Title = string.Format(StringDecoder.oni(""), entry.LocationName);
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.LocationName));
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.AddItemCounts(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.LocationName = StringDecoder.oni("");
            entry.Title = string.Format(StringDecoder.oni(""), entry.LocationName);
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.LocationName));
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.AddItemCounts(new string[] { StringDecoder.oni("") });
            entry.LocationName = StringDecoder.oni("");
            entry.Title = string.Format(StringDecoder.oni(""), entry.LocationName);
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.LocationName));
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.AddItemCounts(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.Title = StringDecoder.oni("");
            entry.SetDialogue(StringDecoder.oni(""));
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.LocationName = StringDecoder.oni("");
            entry.SetDialogue(StringDecoder.oni(""));
            entry.Title = StringDecoder.oni("");
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.LocationName = StringDecoder.oni("");
            entry.SetDialogue(StringDecoder.oni(""));
            entry.Title = StringDecoder.oni("");
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.Active = false;
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.LocationName = StringDecoder.oni("");
            entry.SetDialogue(StringDecoder.oni(""));
            entry.Title = StringDecoder.oni("");
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            // This branch shows no entry. It queues two lines, the first of which formats 3 +
            // rank*2 (rank 2 gives 7), and the real task is made only when the second line's
            // callback runs.
            proLv = gameContext.Profile.GetCurrentCity().GetProLevel();
            gameContext.Dialogue.AddDialogEvent(imageName, string.Format(StringDecoder.oni(""), 3 + proLv * 2), null);
            gameContext.Dialogue.AddDialogEvent(gameContext.Profile.GetSession().GetTeam().imgName, StringDecoder.oni(""), new DialogueCallback(() =>
            {
                gameContext.BeginWaitStep();
                // The callback reassigns the captured local, but CreateActionEntry has returned
                // long before that. The caller and pendingAction therefore keep the first entry,
                // and only the new one goes to TaskManager.
                entry = new SaveData();
                entry.Id = name;
                entry.Active = false;
                // The flag carries (rank + 1) * 1000, so rank 2 gives 3000. The rank is read when
                // the branch runs, not when the callback fires.
                entry.SetFlags(new string[] { StringDecoder.omy("") + (proLv + 1) * 1000 });
                entry.SetDialogue(string.Format(StringDecoder.omy(""), UnitCatalog.GetInstance().ResolveCode(gameContext.Profile.GetSession().GetTeam().menPai, 7)));
                entry.Title = string.Format(StringDecoder.omy(""), UnitCatalog.GetInstance().ResolveCode(gameContext.Profile.GetSession().GetTeam().menPai, 7));
                TaskManager.Instance().AddTask(entry);
            }));
        }
        else if (name == StringDecoder.oni(""))
        {
            // The variant picks one of three setups, and only variant 2 sets stage 20. A variant
            // outside 0..2 leaves the entry without stats or flags, but it is still shown.
            switch (variant)
            {
                case 0:
                    entry.AddStats(new string[] { StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
                case 1:
                    entry.AddStats(new string[] { StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
                case 2:
                    entry.AddStats(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    entry.SetStage(20);
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
            }
            entry.Active = false;
            // Appending Champion.name is what lets 宗拜门派信息选择 find this task through
            // HasTaskEndingWith.
            entry.Id = entry.Id + StringDecoder.oni("") + Champion.name;
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            switch (variant)
            {
                case 0:
                    entry.AddStats(new string[] { StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
                case 1:
                    entry.AddStats(new string[] { StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
                case 2:
                    entry.AddStats(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = string.Format(StringDecoder.oni(""), entry.LocationName);
                    entry.SetStage(20);
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
            }
            entry.Active = false;
            entry.Id = entry.Id + StringDecoder.oni("") + Champion.name;
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.Active = false;
            entry.Id = entry.Id + StringDecoder.oni("") + Champion.name;
            switch (variant)
            {
                case 0:
                    entry.AddStats(new string[] { StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    gameContext.Dialogue.ShowDialog(entry);
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
                case 1:
                    entry.AddStats(new string[] { StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
                case 2:
                    entry.AddStats(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    entry.SetStage(20);
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
            }
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.Active = false;
            entry.Id = entry.Id + StringDecoder.oni("") + Champion.name;
            switch (variant)
            {
                case 0:
                    entry.AddStats(new string[] { StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    gameContext.Dialogue.ShowDialog(entry);
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
                case 1:
                    entry.AddStats(new string[] { StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
                case 2:
                    entry.AddStats(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
                    entry.SetDialogue(StringDecoder.oni(""));
                    entry.Title = StringDecoder.oni("");
                    entry.SetStage(20);
                    entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
                    break;
            }
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            // Both flags grow with the square of (rank + 1). Example: rank 2 gives 130 + 20*9 =
            // 310 and 200 + 150*9 = 1550. The float sums are concatenated into the strings.
            level = gameContext.Profile.GetCurrentCity().GetProLevel();
            entry.Active = false;
            entry.SetFlags(new string[]
            {
                StringDecoder.oni("") + (130f + 20f * Mathf.Pow(level + 1, 2f)),
                StringDecoder.oni("") + (200f + 150f * Mathf.Pow(level + 1, 2f)),
                StringDecoder.oni("")
            });
            entry.SetDialogue(StringDecoder.oni(""));
            entry.Title = StringDecoder.oni("");
            gameContext.Dialogue.ShowDialog(entry);
            // Unlike the earlier rank branches, this one and the next call ResetMapTimer(false).
            GameManager.GetInstance().ResetMapTimer(false);
        }
        else if (name == StringDecoder.oni(""))
        {
            level = gameContext.Profile.GetCurrentCity().GetProLevel();
            entry.Active = false;
            entry.SetFlags(new string[]
            {
                StringDecoder.oni("") + (100f + 20f * Mathf.Pow(level + 1, 2f)),
                StringDecoder.oni("") + (150f + 120f * Mathf.Pow(level + 1, 2f)),
                StringDecoder.oni("")
            });
            // The cast requires that the catalog group for the city's sect is a List<string>, and
            // the index requires that the list has more entries than the rank value.
            List<string> images = (List<string>)UnitCatalog.GetInstance().Groups[gameContext.Profile.GetCurrentCity().menPai];
            entry.ImageKey = images[level];
            entry.SetDialogue(string.Format(StringDecoder.oni(""), AppConfig.NormalizeKey(entry.ImageKey)));
            entry.Title = string.Format(StringDecoder.oni(""), AppConfig.NormalizeKey(entry.ImageKey));
            gameContext.Dialogue.ShowDialog(entry);
            GameManager.GetInstance().ResetMapTimer(false);
        }
        else if (name == StringDecoder.oni(""))
        {
            // These branches put a single flag into the dialogue through string.Format. The ones
            // that follow add a fixed pro level or stage instead of a title.
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetProLevel(2);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetProLevel(2);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetProLevel(2);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0], entry.Flags[1]));
            entry.SetProLevel(2);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0], entry.Flags[1]));
            entry.SetProLevel(4);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetProLevel(4);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetProLevel(4);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0], entry.Flags[1], entry.Flags[2]));
            entry.SetProLevel(4);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetStage(4);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0], entry.Flags[1]));
            entry.SetStage(3);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetStage(4);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0], entry.Flags[1]));
            entry.SetStage(5);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetStage(10);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0], entry.Flags[1]));
            entry.SetStage(5);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0], entry.Flags[1], entry.Flags[2]));
            entry.SetStage(20);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0], entry.Flags[1]));
            entry.SetStage(20);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni(""), StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0], entry.Flags[1]));
            entry.SetStage(20);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetStage(20);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            // The required amount grows by 2 per Champion level: level 3 gives 1 + 2*2 = 5. The
            // slot is fixed at 30, and the Id is tagged with the Champion's name.
            entry.SetFlags(new string[] { StringDecoder.oni("") + (1 + (Champion.GetLevel() - 1) * 2) });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetSlot(30);
            entry.Id = entry.Id + StringDecoder.oni("") + Champion.name;
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            entry.SetFlags(new string[] { StringDecoder.oni("") + (1 + (Champion.GetLevel() - 1) * 2) });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetSlot(30);
            entry.Id = entry.Id + StringDecoder.oni("") + Champion.name;
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            // This version grows by 5 per level: level 3 gives 3 + 2*5 = 13.
            entry.SetFlags(new string[] { StringDecoder.oni("") + (3 + (Champion.GetLevel() - 1) * 5) });
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Flags[0]));
            entry.SetSlot(30);
            entry.Id = entry.Id + StringDecoder.oni("") + Champion.name;
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            // level is still its default of 1 here, so the flag carries 30 + 25 = 55 and Exp is 1.
            entry.SetFlags(new string[] { StringDecoder.oni("") + (30 + level * 25) });
            entry.Exp = level;
            // One sect other than the Champion's own is picked. Its name becomes the location and
            // is resolved to a code at the same level for the text.
            entry.Tags = UnitCatalog.GetInstance().PickExcluding(Champion.menPai, 1);
            entry.LocationName = entry.Tags[0];
            string code = UnitCatalog.GetInstance().ResolveCode(entry.Tags[0], level);
            entry.SetDialogue(string.Format(StringDecoder.oni(""), entry.Tags[0], code));
            entry.Title = string.Format(StringDecoder.oni(""), entry.Tags[0], code);
            gameContext.Dialogue.ShowDialog(entry);
        }
        else if (name == StringDecoder.oni(""))
        {
            // This event resolves on the spot. The coin changes apply as soon as the lines are
            // queued, while the item is granted only when the callback line plays.
            if (gameContext.Profile.GetCurrentCity().menPai == StringDecoder.oni(""))
            {
                List<string> rivals = UnitCatalog.GetInstance().PickExcluding(gameContext.Profile.GetCurrentCity().menPai, 5);
                gameContext.Dialogue.AddDialogEvent(imageName, string.Format(StringDecoder.oni("")), null);
                gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.oni(""), null);
                gameContext.Dialogue.AddDialogEvent(hostImage, StringDecoder.oni(""), null);
                gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.oni(""), new DialogueCallback(() => gameContext.Profile.GetResources().AddItemWithNotice(gameContext.Profile, StringDecoder.omt(""), 1)));
                gameContext.Dialogue.AddDialogEvent(StringDecoder.oni(""), StringDecoder.oni(""), null);
                gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.oni(""), null);
                // Own sect gains 300 and each of the five picked rivals loses 800.
                gameContext.Profile.GetSession().GetSect(gameContext.Profile.GetCurrentCity().menPai).AddCoins(300);
                foreach (string rival in rivals)
                {
                    gameContext.Profile.GetSession().GetSect(rival).AddCoins(-800);
                }
            }
            else
            {
                List<string> rivals = UnitCatalog.GetInstance().PickExcluding(gameContext.Profile.GetCurrentCity().menPai + StringDecoder.oni(""), 1);
                gameContext.Dialogue.AddDialogEvent(imageName, string.Format(StringDecoder.oni("")), null);
                gameContext.Dialogue.AddDialogEvent(imageName, string.Format(StringDecoder.oni(""), rivals[0]), null);
                gameContext.Dialogue.AddDialogEvent(hostImage, StringDecoder.oni(""), null);
                gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.oni(""), new DialogueCallback(() => gameContext.Profile.GetResources().AddItemWithNotice(gameContext.Profile, StringDecoder.omu(""), 1)));
                gameContext.Dialogue.AddDialogEvent(StringDecoder.oni(""), StringDecoder.oni(""), null);
                gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.oni(""), null);
                // In this case the own sect gains 300, one picked rival loses 400 and one fixed
                // sect loses 800.
                gameContext.Profile.GetSession().GetSect(gameContext.Profile.GetCurrentCity().menPai).AddCoins(300);
                gameContext.Profile.GetSession().GetSect(rivals[0]).AddCoins(-400);
                gameContext.Profile.GetSession().GetSect(StringDecoder.oni("")).AddCoins(-800);
            }
            // pendingAction is cleared so that the recursive call below builds and shows a
            // follow-up entry, using the city's rank as the variant. This call still returns its
            // own first entry.
            pendingAction = null;
            CreateActionEntry(TaskManager.Instance().NextTaskName(), gameContext.Profile.GetCurrentCity().GetProLevel());
            gameContext.Dialogue.RefreshBoard();
        }
        else if (name == StringDecoder.oni(""))
        {
            gameContext.Dialogue.RefreshBoard();
        }
        else if (name == StringDecoder.oni(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.oni(""), null);
            // Option 0 only resets the card. Option 1 plays a rewarded video, and the reward
            // callback resets first and then grants one random amount.
            gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.oni(""), StringDecoder.oni("") }).OptionSelected += (index, buttons) =>
            {
                switch (index)
                {
                    case 0:
                        状态重置();
                        return;
                    case 1:
                        RewardedAdManager.GetInstance().ShowRewardVideo(() =>
                        {
                            状态重置();
                            // Range with int bounds gives 100..499, scaled by 1 + 0.25 per word
                            // level. Example: 200 at word level 2 gives (int)(200*1.5) = 300.
                            int amount = (int)(UnityEngine.Random.Range(100, 500) * (1f + gameContext.Profile.GetSession().GetWordLevel() * 0.25f));
                            // Values 6..9 of 0..9 pass, so stamina is granted 4 times in 10 and
                            // the primary stat 6 times in 10.
                            if (UnityEngine.Random.Range(0, 10) > 5)
                            {
                                gameContext.Profile.Dialog.ShowDialogOnce(StringDecoder.omv("eqOf54mpKw==") + amount, true);
                                gameContext.Profile.GetSession().AddStamina(amount, true);
                                return;
                            }
                            gameContext.Profile.Dialog.ShowDialogOnce(StringDecoder.omv("epO25LikKw==") + amount, true);
                            gameContext.Profile.GetSession().AddPrimaryStat(amount, true);
                        });
                        return;
                }
            };
            gameContext.Dialogue.RefreshBoard();
        }
        else if (name == StringDecoder.oni(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.oni(""), null);
            gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.oni(""), StringDecoder.oni("") }).OptionSelected += (index, buttons) =>
            {
                switch (index)
                {
                    case 0:
                        状态重置();
                        return;
                    case 1:
                        RewardedAdManager.GetInstance().ShowRewardVideo(() =>
                        {
                            状态重置();
                            int amount = (int)(UnityEngine.Random.Range(100, 500) * (1f + gameContext.Profile.GetSession().GetWordLevel() * 0.25f));
                            // The same 4-in-10 split applies here, between the tertiary and
                            // quaternary stats.
                            if (UnityEngine.Random.Range(0, 10) > 5)
                            {
                                gameContext.Profile.Dialog.ShowDialogOnce(StringDecoder.omw("XJyo5p2QKw==") + amount, true);
                                gameContext.Profile.GetSession().AddTertiaryStat(amount, true);
                                return;
                            }
                            gameContext.Profile.Dialog.ShowDialogOnce(StringDecoder.omw("") + amount, true);
                            gameContext.Profile.GetSession().AddQuaternaryStat(amount, true);
                        });
                        return;
                }
            };
            gameContext.Dialogue.RefreshBoard();
        }
        else if (name == StringDecoder.oni(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.oni(""), null);
            gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.oni(""), StringDecoder.oni("") }).OptionSelected += (index, buttons) =>
            {
                switch (index)
                {
                    case 0:
                        状态重置();
                        return;
                    case 1:
                        RewardedAdManager.GetInstance().ShowRewardVideo(() =>
                        {
                            状态重置();
                            // The base range here is 80..399, with the same word-level scaling.
                            int amount = (int)(UnityEngine.Random.Range(80, 400) * (1f + gameContext.Profile.GetSession().GetWordLevel() * 0.25f));
                            // Gold comes first at 4 in 10. Of the rest, a fresh roll gives
                            // training points 4 in 10 of the time, and the book-experience tier is
                            // used otherwise.
                            if (UnityEngine.Random.Range(0, 10) > 5)
                            {
                                gameContext.Profile.Dialog.ShowDialogOnce(StringDecoder.omx("") + amount, true);
                                gameContext.Profile.GetSession().AddGold(amount, true);
                                return;
                            }
                            if (UnityEngine.Random.Range(0, 10) > 5)
                            {
                                // Integer division, so 300 becomes 37.
                                amount /= 8;
                                gameContext.Profile.Dialog.ShowDialogOnce(StringDecoder.omx("yoWD5a6dKw==") + amount, true);
                                gameContext.Profile.GetSession().AddTrainingPoints(amount);
                                return;
                            }
                            int tier = 2;
                            // Each test draws a fresh 0..99 roll. The tier is 6 on 91..99 (9
                            // percent); failing that, a new roll gives 5 on 81..99, then another
                            // gives 4 on 71..99, and 2 remains otherwise.
                            if (UnityEngine.Random.Range(0, 100) > 90)
                            {
                                tier = 6;
                            }
                            else if (UnityEngine.Random.Range(0, 100) > 80)
                            {
                                tier = 5;
                            }
                            else if (UnityEngine.Random.Range(0, 100) > 70)
                            {
                                tier = 4;
                            }
                            gameContext.Profile.GetSession().AddBookExp(tier);
                        });
                        return;
                }
            };
            gameContext.Dialogue.RefreshBoard();
        }
        return entry;
    }

    public Vector3 GetAnchoredPosition()
    {
        // The RectTransform is fetched once and reused on later calls.
        if (rectTransform == null)
        {
            rectTransform = GetComponent<RectTransform>();
        }
        return rectTransform.anchoredPosition3D;
    }

    public void SetVisible(bool visible)
    {
        // isShow changes at once, so clicks are accepted or ignored before the 0.5 second scale
        // tween ends.
        isShow = visible;
        if (visible)
        {
            image_头像.transform.DOScale(Vector2.one, 0.5f);
            return;
        }
        image_头像.transform.DOScale(Vector2.zero, 0.5f);
    }

    public static void SpawnCard(BattleView battle, string key, string action)
    {
        // The prefab's Awake runs on spawn, and context and key are then set. The order matters
        // because CreateActionEntry reads gameContext and Champion. CreateActionEntry hands its
        // entry to the dialogue before Dismiss destroys this temporary card at the end of the
        // frame.
        UnitCard card = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.onj("N3Bj")).GetComponent<UnitCard>();
        card.gameContext = battle;
        card.Initialize(key);
        card.CreateActionEntry(action, 1);
        card.Dismiss();
    }

    /// <summary>
    /// 根据结果键输出对白
    /// </summary>
    public void ApplyOutcome(string outcome)
    {
        // The outcome key is compared against decoded keys in order, and the first match queues
        // one line under the card's image. An unmatched key adds nothing, and the caller refreshes
        // the board.
        if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6bqm5Z+OMQ=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6YW05beeMQ=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6YW05beeMg=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6YW05beeMw=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6YW05beeNA=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6a6B5beeMQ=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6aeR5aiYX+WugeW3njE="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6rSb5beeMQ=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6rSb5beeMg=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6rSb5beeMw=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6YeJ5beeMQ=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6YeJ5beeMg=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6YeJ5beeMw=="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6aeR5aiYX+W6n+ivnTE="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk("6aeR5aiYX+W6n+ivnTI="))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
        else if (outcome == StringDecoder.onk(""))
        {
            gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onk(""), null);
        }
    }

    /// <summary>
    /// 点击头像
    /// </summary>
    private void 点击核心()
    {
        // The cue plays on every click, even when the card is hidden and the click does nothing
        // else.
        NativeAudio.GetInstance().PlayCue(StringDecoder.onl(""), null);
        if (isShow)
        {
            Combatant player;
            // The branches run in priority order: random-refresh flag, then 备用姓名, then
            // linkedFacility, then Champion rank above 0, then the rank-0 menus.
            if (随机刷新状态标记)
            {
                string entryName = StringDecoder.onl("");
                // Range(0, 3) yields 0..2 and each value has a case, so the initial name is always
                // replaced. pendingAction is cleared so a new entry is created every time, and the
                // flag stays on until a reward choice calls 状态重置.
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        entryName = StringDecoder.onl("");
                        break;
                    case 1:
                        entryName = StringDecoder.onl("");
                        break;
                    case 2:
                        entryName = StringDecoder.onl("");
                        break;
                }
                pendingAction = null;
                CreateActionEntry(entryName, 1);
                return;
            }
            player = gameContext.GetPlayerUnit().GetStats(false);
            if (备用姓名 != null)
            {
                // The roll is taken only when 城市数据 exists. Without it rnd stays 0, fails the test
                // below, and every click goes to ApplyOutcome.
                if (rnd == 0 && 城市数据 != null)
                {
                    rnd = UnityEngine.Random.Range(1, 100);
                }
                if (rnd > 40)
                {
                    CreateActionEntry(城市数据, 1);
                }
                else
                {
                    ApplyOutcome(备用姓名);
                }
            }
            else if (linkedFacility != null)
            {
                // A one-line preface chosen by key marker, leadership or default precedes the
                // facility menu.
                if (unitKey.Contains(StringDecoder.onl("iLi76KeS")))
                {
                    gameContext.Dialogue.AddDialogEvent(StringDecoder.onl(""), StringDecoder.onl(""), null);
                }
                else if (gameContext.Profile.GetSession().IsSectLeader)
                {
                    gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onl(""), null);
                }
                else
                {
                    gameContext.Dialogue.AddDialogEvent(imageName, StringDecoder.onl(""), null);
                }
                设施交互();
            }
            else if (Champion.GetProLevel() > 0)
            {
                门派情报();
                // A Champion at or above GameTuning.DeckSize rank gets the facility menu even when
                // no facility is linked.
                if (Champion.GetProLevel() >= GameTuning.DeckSize)
                {
                    设施交互();
                }
                else if (player.menPai != Champion.menPai)
                {
                    // The seven-option other-sect menu is mapped by 外门菜单 for indexes 0..5, so the
                    // last option only closes.
                    gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.onl(""), StringDecoder.onl("iYiH56OL"), StringDecoder.onl("hLCD5p+l"), StringDecoder.onl("hYCB56S8"), StringDecoder.onl("ioub5o+9"), StringDecoder.onl(""), StringDecoder.onl("i6a75byA") }).OptionSelected += new OptionSelectedHandler(外门菜单);
                }
                else
                {
                    // The eight-option same-sect menu is mapped by 本门菜单 for indexes 0..6, so the
                    // last option only closes.
                    gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.onl("iLu75Yqh"), StringDecoder.onl(""), StringDecoder.onl("iYiH56OL"), StringDecoder.onl("hYCB56S8"), StringDecoder.onl("hLCD5p+l"), StringDecoder.onl("hL6e6YCA"), StringDecoder.onl(""), StringDecoder.onl("i6a75byA") }).OptionSelected += new OptionSelectedHandler(本门菜单);
                }
            }
            else
            {
                门派情报();
                if (player.menPai != Champion.menPai)
                {
                    // Rank-0 Champions get short menus, and their final options have no handler
                    // case.
                    gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.onl("iYiH56OL"), StringDecoder.onl(""), StringDecoder.onl("i6a75byA") }).OptionSelected += new OptionSelectedHandler(外门新人菜单);
                }
                else
                {
                    gameContext.Dialogue.AddChoiceEvent(new string[] { StringDecoder.onl("iLu75Yqh"), StringDecoder.onl("iYiH56OL"), StringDecoder.onl(""), StringDecoder.onl("i6a75byA") }).OptionSelected += new OptionSelectedHandler(本门新人菜单);
                }
            }
            // Redrawing the board is what makes the queued lines and menu visible.
            gameContext.Dialogue.RefreshBoard();
        }
    }

    #region 门派管理功能模块
    private void 外门菜单(int index, List<Button> buttons)
    {
        switch (index)
        {
            case 0:
                门派切磋();
                return;
            case 1:
                发起挑战();
                return;
            case 2:
                门派收徒();
                return;
            case 3:
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code39, Champion);
                return;
            case 4:
                // Recruiting is refused when the player's sect already has 18 or more units in the
                // catalog.
                if (UnitCatalog.GetInstance().GetUnits(gameContext.GetPlayerUnit().GetStats(false).menPai).Count >= 18)
                {
                    gameContext.Profile.Dialog.ShowDialog(StringDecoder.onm(""), true);
                    return;
                }
                // The Champion's skill power must be below the current city's.
                if (Champion.GetSkillPower() >= gameContext.Profile.GetCurrentCity().GetSkillPower())
                {
                    gameContext.Profile.Dialog.ShowDialog(StringDecoder.onm(""), true);
                    return;
                }
                if (Champion.GetLevel() >= 5)
                {
                    // From level 5 on, total power must reach level * 18; level 6 needs 108.
                    int required = Champion.GetLevel() * 18;
                    if (required > gameContext.Profile.GetSession().GetTotalPower())
                    {
                        gameContext.Profile.Dialog.ShowDialog(StringDecoder.onm("") + required + StringDecoder.onm(""), true);
                        return;
                    }
                }
                // The Champion must be at 95 percent vigor or more.
                if (Champion.GetVigorRatio() < 0.95f)
                {
                    gameContext.Profile.Dialog.ShowDialog(StringDecoder.onm(""), true);
                    return;
                }
                gameContext.Profile.Dialog.ShowChoiceWithHandlers(StringDecoder.onm("") + gameContext.GetPlayerUnit().GetStats(false).menPai, new DialogAnswer(确认收编), () => false, false);
                return;
            case 5:
                gameContext.Profile.HelpPanel.ShowDetail(Champion, false);
                return;
        }
    }

    private bool 确认收编()
    {
        // The message is built before the move, so it still reads the Champion's old sect.
        gameContext.Profile.Dialog.ShowDialog(Champion.name + StringDecoder.onn("8qa75byA") + Champion.menPai + StringDecoder.onn("") + gameContext.GetPlayerUnit().GetStats(false).menPai, true);
        // After the catalog moves the Champion to the player's sect, the card is dismissed, so
        // this character's card does not stay on the board.
        UnitCatalog.GetInstance().MoveToMenu(Champion, gameContext.GetPlayerUnit().GetStats(false).menPai);
        Dismiss();
        return false;
    }

    private void 本门菜单(int index, List<Button> buttons)
    {
        switch (index)
        {
            case 0:
                宗拜门派信息选择();
                return;
            case 1:
                门派切磋();
                return;
            case 2:
                发起挑战();
                return;
            case 3:
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code39, Champion);
                return;
            case 4:
                门派收徒();
                return;
            case 5:
                // Expelling is allowed only for a Champion ranked below the current city.
                if (Champion.GetProLevel() >= gameContext.Profile.GetCurrentCity().GetProLevel())
                {
                    gameContext.Profile.Dialog.ShowDialog(StringDecoder.ono(""), true);
                    return;
                }
                gameContext.Profile.Dialog.ShowChoiceWithHandlers(StringDecoder.ono("") + gameContext.GetPlayerUnit().GetStats(false).menPai, new DialogAnswer(确认逐出), () => false, false);
                return;
            case 6:
                gameContext.Profile.HelpPanel.ShowDetail(Champion, false);
                return;
        }
    }

    private bool 确认逐出()
    {
        gameContext.Profile.Dialog.ShowDialog(Champion.name + StringDecoder.onp("P6a75byA") + gameContext.GetPlayerUnit().GetStats(false).menPai + StringDecoder.onp(""), true);
        // Expelling removes the name from the session's suicongs and cuts vigor by 30 percent
        // (1000 vigor loses 300). It then moves the Champion to a random sect and dismisses the
        // card.
        gameContext.Profile.GetSession().suicongs.Remove(Champion.name);
        Champion.GainVigor(Champion.sex, -(int)(Champion.GetVigor() * 0.3f));
        UnitCatalog.GetInstance().MoveToRandomMenu(Champion);
        Dismiss();
        return false;
    }

    /// <summary>
    /// Two options map here; the third one in the menu has no case.
    /// </summary>
    private void 外门新人菜单(int index, List<Button> buttons)
    {
        switch (index)
        {
            case 0:
                发起挑战();
                return;
            case 1:
                gameContext.Profile.HelpPanel.ShowDetail(Champion, false);
                return;
        }
    }

    /// <summary>
    /// Three options map here; the fourth one in the menu has no case.
    /// </summary>
    private void 本门新人菜单(int index, List<Button> buttons)
    {
        switch (index)
        {
            case 0:
                宗拜门派信息选择();
                return;
            case 1:
                发起挑战();
                return;
            case 2:
                gameContext.Profile.HelpPanel.ShowDetail(Champion, false);
                return;
        }
    }

    private void 收徒完成()
    {
        // The vigor gain is keyed by the current city's sex value.
        Champion.GainVigor(gameContext.Profile.GetCurrentCity().sex, 5000);
        gameContext.Profile.Dialog.ShowDialog(Champion.name + StringDecoder.onq(""), true);
        // This tops the item up to 60: holding 40 adds 20.
        int remaining = 60 - gameContext.Profile.GetResources().FindUsable(StringDecoder.onq(""), 1).GetQuantity();
        gameContext.Profile.GetResources().AddItem(StringDecoder.onq(""), remaining);
        // Experience shrinks with the stored task level: level 0 gives 6000/1 + 300 = 6300, and
        // level 2 gives 6000/3 + 300 = 2300. The same value is shown and granted.
        int times = gameContext.Profile.GetSession().GetTaskLevel(Champion.name) + 1;
        gameContext.Profile.Dialog.QueueDialog(StringDecoder.onq("") + (6000 / times + 300), null);
        gameContext.Profile.GetSession().GainExperience(6000 / times + 300);
        // The task level is then set to 2, so any later grant for this Champion computes 2300.
        gameContext.Profile.GetSession().UpdateTaskLevel(Champion.name, 2);
        gameContext.Profile.Dialog.QueueDialog(StringDecoder.onq("") + remaining, null);
        // GameProgress 1 is the value that 设施交互 requires before the rank-6 promotion path opens.
        gameContext.Profile.GetSession().GameProgress = 1;
        gameContext.Profile.Dialog.QueueDialog(StringDecoder.onq(""), null);
    }

    /// <summary>
    /// Same reward as 收徒完成 but with one item instead of a top-up, and GameProgress is not changed.
    /// </summary>
    private void 收徒完成2()
    {
        Champion.GainVigor(gameContext.Profile.GetCurrentCity().sex, 5000);
        gameContext.Profile.Dialog.ShowDialog(Champion.name + StringDecoder.onr(""), true);
        gameContext.Profile.GetResources().AddItem(StringDecoder.onr(""), 1);
        int times = gameContext.Profile.GetSession().GetTaskLevel(Champion.name) + 1;
        gameContext.Profile.Dialog.QueueDialog(StringDecoder.onr("") + (6000 / times + 300), null);
        gameContext.Profile.GetSession().GainExperience(6000 / times + 300);
        gameContext.Profile.GetSession().UpdateTaskLevel(Champion.name, 2);
        gameContext.Profile.Dialog.QueueDialog(StringDecoder.onr(""), null);
    }

    private void 设施菜单(int index, List<Button> buttons)
    {
        // Only the first option acts, by sending the linked facility with the Code28 event.
        if (index == 0)
        {
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code28, linkedFacility);
        }
    }

    private void 外门设施菜单(int index, List<Button> buttons)
    {
        // Maps the five-option other-sect facility menu; index 4 has no case.
        switch (index)
        {
            case 0:
                门派切磋();
                return;
            case 1:
                发起挑战();
                return;
            case 2:
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code39, Champion);
                return;
            case 3:
                gameContext.Profile.HelpPanel.ShowDetail(Champion, false);
                return;
        }
    }

    private void 晋升完成()
    {
        // The catalog is refreshed and the city's rank raised, both before gameContext.Reset. The
        // session flag and the two-item record grant also happen before the reset.
        UnitCatalog.GetInstance().RefreshProgress();
        gameContext.Profile.GetCurrentCity().AddProLevel(1);
        gameContext.Profile.GetSession().HasZhuishaTask = true;
        gameContext.Profile.GetCurrentCity().records.AddItemWithNotice(gameContext.Profile, StringDecoder.ons(""), 2);
        gameContext.Reset();
    }
    #endregion
}
