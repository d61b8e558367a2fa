/*
 * Runs a team-member screen. It lists the current team's members as portrait buttons, shows the
 * selected member's stats, faction, gender and team currencies, and lets the player raise one of
 * four stats by paying medals. One panel event opens the roster, another shows a single member
 * sent by the caller, and a third refreshes that member and queues it for saving. Each upgrade
 * here goes through addPropByType, which checks the price and the cap, applies the change,
 * reprices the button and deducts medals. The shared handle field is the member every handler acts
 * on, so a member must be selected or shown before an upgrade button is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成员界面
/// </summary>
public class CharacterPanel : PanelBase
{
    public Text NameText;
    /// <summary>
    /// Labels for the four stats that can be upgraded. updateInfo fills them, and addPropByType
    /// rewrites one after each successful purchase.
    /// </summary>
    public Text FirstStatText;
    public Text SecondStatText;
    public Text ThirdStatText;
    public Text FourthStatText;
    public Text LevelText;
    public Text GenderText;
    public Text FactionText;
    /// <summary>
    /// Shows the team's medals, the currency upgrades are paid with. SilverText shows the team's
    /// tickets.
    /// </summary>
    public Text GoldText;
    public Text SilverText;
    public Text DescriptionText;
    public Text TitleLabelText;

    /// <summary>
    /// Single-step upgrade buttons. Each child Text holds the current price written by
    /// getCraftPrice, and the Code57 view hides these buttons.
    /// </summary>
    public Button UpgradeStatOneButton;
    public Button UpgradeStatTwoButton;
    public Button UpgradeStatThreeButton;
    public Button UpgradeStatFourButton;
    /// <summary>
    /// Bulk buttons open a count picker instead of buying one step. They stay visible in both
    /// views.
    /// </summary>
    public Button BulkUpgradeStatOneButton;
    public Button BulkUpgradeStatTwoButton;
    public Button BulkUpgradeStatThreeButton;
    public Button BulkUpgradeStatFourButton;
    public Button InfoButton;
    public Button RulesButton;
    public Button OpenFullDetailButton;
    public Button OpenSummaryButton;
    public Button ReleaseButton;
    public Button ShareButton;

    public Transform RosterContent;
    public UnityEngine.UI.Image PortraitImage;

    /// <summary>
    /// The roster item that is currently selected. RebuildRoster resets it to null so that the
    /// first item can be selected again.
    /// </summary>
    GameObject selectObj;
    /// <summary>
    /// The member that every upgrade, save and dispatch in this panel acts on. It is set by select
    /// or updateInfo.
    /// </summary>
    Combatant handle;
    /// <summary>
    /// Container toggled on for the roster view and off for the single-member view.
    /// </summary>
    public GameObject panelRoot;

    void Start()
    {
        UpgradeStatOneButton.onClick.AddListener(onClickHpAdd);
        UpgradeStatTwoButton.onClick.AddListener(onClickAtkAdd);
        UpgradeStatThreeButton.onClick.AddListener(onClickDefAdd);
        UpgradeStatFourButton.onClick.AddListener(onClickMdefAdd);
        BulkUpgradeStatOneButton.onClick.AddListener(onClickHpCraftAdd);
        BulkUpgradeStatTwoButton.onClick.AddListener(onClickAtkCraftAdd);
        BulkUpgradeStatThreeButton.onClick.AddListener(onClickDefCraftAdd);
        BulkUpgradeStatFourButton.onClick.AddListener(onClickMdefCraftAdd);
        OpenFullDetailButton.onClick.AddListener(onClickClose);
        OpenSummaryButton.onClick.AddListener(onClickOff);
        InfoButton.GetComponent<Button>().onClick.AddListener(onClickUse);
        RulesButton.GetComponent<Button>().onClick.AddListener(onClickRules);

        // Price labels are refreshed here only if a member was already set before Start ran.
        // Otherwise getCraftPrice would dereference a null handle, and the loop does not run.
        for (int i = 0; this.handle != null && i < 4; i++)
        {
            getCraftPrice(i);
        }
    }

    /// <summary>
    /// Computes the medal price of one step for stat index i (0 to 3) and writes it onto that
    /// stat's single-step button. The price is the current stat value divided by a tier divisor,
    /// plus 1, so it rises with the stat. Higher tiers use a smaller divisor, and the top tier
    /// divides by 1. Any other index returns 1 without touching a label.
    /// </summary>
    int getCraftPrice(int i)
    {
        int num = 1;
        int fold = 1;
        switch (i)
        {
            case 0:
                fold = 35;
                if (handle.GetMaxHp() > 7000) //顶格
                {
                    fold = 1;
                }
                else if (handle.GetMaxHp() > 5000)
                {
                    fold = 2;
                }
                else if (handle.GetMaxHp() > 3000)
                {
                    fold = 5;
                }
                else if (handle.GetMaxHp() > 1000)
                {
                    fold = 10;
                }
                else if (handle.GetMaxHp() > 500)
                {
                    fold = 20;
                }

                // For example, max HP 800 falls in the over-500 tier, so fold is 20 and the price
                // is 800/20+1 = 41. Max HP 400 keeps fold 35, giving 400/35+1 = 12 in integer
                // division. Max HP 8000 gives 8001.
                num = handle.GetMaxHp() / fold + 1;
                UpgradeStatOneButton.GetComponentInChildren<Text>().text = StringDecoder.ouz("LraI6ICX") + num;
                break;
            case 1:
                fold = 3;
                if (handle.GetAtkWithBuff() > 200) //顶格
                {
                    fold = 1;
                }
                else if (handle.GetAtkWithBuff() > 100)
                {
                    fold = 2;
                }
                else if (handle.GetAtkWithBuff() > 50)
                {
                    fold = 2;
                }

                // Attack 120 gives fold 2 and a price of 61. Attack 30 keeps fold 3 and gives 11.
                // Attack 250 gives 251.
                num = handle.GetAtkWithBuff() / fold + 1;
                UpgradeStatTwoButton.GetComponentInChildren<Text>().text = StringDecoder.ouz("LraI6ICX") + num;

                break;
            case 2:
                fold = 3;
                if (handle.GetDefWithBuff() > 200) //顶格
                {
                    fold = 1;
                }
                else if (handle.GetDefWithBuff() > 100)
                {
                    fold = 2;
                }
                else if (handle.GetDefWithBuff() > 50)
                {
                    fold = 2;
                }
                num = handle.GetDefWithBuff() / fold + 1;
                UpgradeStatThreeButton.GetComponentInChildren<Text>().text = StringDecoder.ouz("LraI6ICX") + num;

                break;
            case 3:
                fold = 3;
                if (handle.GetSpdWithBuff() > 200) //顶格
                {
                    fold = 1;
                }
                else if (handle.GetSpdWithBuff() > 100)
                {
                    fold = 2;
                }
                else if (handle.GetSpdWithBuff() > 50)
                {
                    fold = 2;
                }

                num = handle.GetSpdWithBuff() / fold + 1;
                UpgradeStatFourButton.GetComponentInChildren<Text>().text = StringDecoder.ouz("LraI6ICX") + num;
                break;
        }
        return num;
    }

    /// <summary>
    /// Opens a count picker, passing 500 and a callback. The callback tries the chosen number of
    /// single steps and stops at the first step that fails, whether from too few medals or from the
    /// cap.
    /// </summary>
    void onClickCraftAdd(int type)
    {
        game.RankingPanel.OpenOffer(500, null, StringDecoder.ova(""), new AmountPickedHandler(count =>
        {
            for (int i = 0; i < count; i++)
            {
                // refreshCache is false here so that the member is not queued once per step. It is
                // queued once below, after the loop.
                if (!addPropByType(type, false))
                {
                    break;
                }
            }
            // This line runs even when no step succeeded, so the member is queued for saving
            // regardless.
            SaveManager2.GetInstance().pendingSaveItems.Add(handle);
        }));
    }

    /// <summary>
    /// Buys one step of stat t. On failure it shows a prompt and returns false before anything
    /// changes. On success it applies the stat change, reprices, deducts medals and returns true.
    /// </summary>
    bool addPropByType(int t, bool refreshCache = true)
    {
        // The price is taken before the stat changes, so the player pays the old price.
        int cost = getCraftPrice(t);
        if (game.GetCurrentTeam().GetMedals() < cost)
        {
            game.DialogPanel.ShowPrompt(null, StringDecoder.ovb("9ueCuemCveS/oeS6gOmHkemZhOaKpA=="), true);
            return false;
        }
        int count = 0;
        switch (t)
        {
            case 0:
                // The HP cap grows with total points: 500 + 400 × (points + 1). With 0 points the
                // cap is 900. Reaching the cap, not only going past it, blocks the purchase.
                count = 500 + 400 * (SaveManager2.GetInstance().GetTotalPoints() + 1);
                if (handle.GetMaxHp() >= count)
                {
                    game.DialogPanel.ShowPrompt(null, StringDecoder.ovb("9ueCuembtO+8jOacrOWFs+WNoeeahOaokeWxn+S4jeWPr+aPkOWNhw==") + count, true);
                    return false;
                }
                // HealMaxHp is called with 4 and false, and the label then shows the resulting max
                // HP.
                handle.HealMaxHp(4, false);
                FirstStatText.text = StringDecoder.ovb("y72T5YqbIA==") + handle.GetMaxHp();
                break;
            case 1:
                // Stat caps use 50 + 40 × (points + 1). With 0 points the cap is 90, and with 2
                // points it is 170.
                count = 50 + 40 * (SaveManager2.GetInstance().GetTotalPoints() + 1);
                // The cap is checked against attack with buffs, while the label below shows
                // GetAtk.
                if (handle.GetAtkWithBuff() >= count)
                {
                    game.DialogPanel.ShowPrompt(null, StringDecoder.ovb("9ueCuembtO+8jOacrOWFs+WNoeeahOaUu+WHu+S4jeWPr+aPkOWNhw==") + count, true);
                    return false;
                }
                handle.AddAtk(1);
                SecondStatText.text = StringDecoder.ovb("yZS75Ye7IA==") + handle.GetAtk();
                break;
            case 2:
                count = 50 + 40 * (SaveManager2.GetInstance().GetTotalPoints() + 1);
                if (handle.GetDef() >= count)
                {
                    game.DialogPanel.ShowPrompt(null, StringDecoder.ovb("9ueCuembtO+8jOacrOWFs+WNoeeahOaOpeaKpOS4jeWPr+aPkOWNhw==") + count, true);
                    return false;
                }
                handle.AddDef(1);
                ThirdStatText.text = StringDecoder.ovb("xpiy5b6hIA==") + handle.GetDef();
                break;
            case 3:
                count = 50 + 40 * (SaveManager2.GetInstance().GetTotalPoints() + 1);
                if (handle.GetSpd() >= count)
                {
                    game.DialogPanel.ShowPrompt(null, StringDecoder.ovb("9ueCuembtO+8jOacrOWFs+WNoeeahOmtlOaKpOS4jeWPr+aPkOWNhw==") + count, true);
                    return false;
                }
                handle.AddSpd(1);
                FourthStatText.text = StringDecoder.ovb("xoCf5bqmIA==") + handle.GetSpd();
                break;
            default:
                break;
        }
        // Reprices the button from the new stat value, so the next click shows the next price.
        getCraftPrice(t);
        // Medals are deducted only after the stat change has gone through.
        game.GetCurrentTeam().AddMedals(-cost);

        GoldText.text = StringDecoder.ovb("") + game.GetCurrentTeam().medals;
        // Single clicks queue the member for saving at once. Bulk purchases pass false and queue
        // once themselves.
        if (refreshCache)
        {
            SaveManager2.GetInstance().pendingSaveItems.Add(handle);
        }
        return true;
    }

    /// <summary>
    /// Handles the panel events this screen listens for. For Code57 and Code58, typeObj must be a
    /// Combatant, or the cast throws.
    /// </summary>
    public override void OnPanelEvent(EventBus.EventKind messageName, object typeObj)
    {
        switch (messageName)
        {
            case EventBus.EventKind.Code55:
                // Either guard shows a dialog and returns without opening the panel.
                if (!DoublingGamble.isReady)
                {
                    game.DialogPanel.ShowDialog(StringDecoder.ovc("9pCa5Y+36KGl5LyN77yM6K6p5oiR5LiN5rG56ISP5Zyw5ZG85Y+r5ZCn77yB"), true);
                    return;
                }
                if (AppConfig.IsTutorialSkipped)
                {
                    game.DialogPanel.ShowDialog(StringDecoder.ovc("aERpc3BsYXlNZW1CZXJQYW5lbEPlt7Llrozmiog="), true);
                    return;
                }
                // Roster view. RebuildRoster selects the first member, which sets handle before
                // the single-step buttons become usable.
                this.gameObject.SetActive(true);
                panelRoot.SetActive(true);
                RebuildRoster();
                UpgradeStatOneButton.gameObject.SetActive(true);
                UpgradeStatTwoButton.gameObject.SetActive(true);
                UpgradeStatThreeButton.gameObject.SetActive(true);
                UpgradeStatFourButton.gameObject.SetActive(true);
                break;
            // Single-member view. The roster is hidden, and only the single-step buttons are
            // turned off.
            case EventBus.EventKind.Code57:
                this.gameObject.SetActive(true);
                panelRoot.SetActive(false);
                // updateInfo also makes this member the shared handle, so the bulk buttons act on
                // it.
                updateInfo((Combatant)typeObj);
                UpgradeStatOneButton.gameObject.SetActive(false);
                UpgradeStatTwoButton.gameObject.SetActive(false);
                UpgradeStatThreeButton.gameObject.SetActive(false);
                UpgradeStatFourButton.gameObject.SetActive(false);
                break;
            // Refreshes the display for a member changed elsewhere and queues it for saving,
            // without changing what is shown or hidden.
            case EventBus.EventKind.Code58:
                updateInfo((Combatant)typeObj);
                SaveManager2.GetInstance().pendingSaveItems.Add((Combatant)typeObj);
                break;
            default:
                break;
        }
    }

    void Update()
    {

    }
    /// <summary>
    /// Rebuilds one portrait button per team member and selects the first one. If the team is
    /// empty, nothing is selected and handle keeps its previous member.
    /// </summary>
    public void RebuildRoster()
    {
        GameUtils.DestroyAllChildren(RosterContent);
        // Clearing this avoids the early return in select, because otherwise a stale reference
        // could match.
        selectObj = null;
        List<Combatant> list = game.GetCurrentTeam().GetMembers();

        for (int i = 0; i < list.Count; i++)
        {
            // This local is declared inside the loop, so each click lambda captures its own member
            // and item rather than the last one.
            Combatant handle = list[i];
            GameObject itemObj = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.ovd("aERpc19wb3J0cmFpdF9pdGVtRUJHYW1l"));
            // The first item is selected before it is parented and given its sprite.
            if (i == 0)
            {
                select(itemObj, handle);
            }
            itemObj.transform.SetParent(RosterContent);
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.Find(StringDecoder.ovd("scroll_portrait/Image_img")).GetComponent<Image>().sprite = ResourceCache.GetInstance().GetSprite(handle.imgName);
            // A click plays a cue and selects this item. Clicking the item that is already
            // selected does nothing.
            itemObj.GetComponent<Button>().onClick.AddListener(() =>
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.ouy("oXV0dG9u"), null);
                select(itemObj, handle);
            });
        }
    }

    /// <summary>
    /// Makes obj and handle the current selection and refreshes the display. The previously
    /// selected item's Image is reset to white.
    /// </summary>
    void select(GameObject obj, Combatant handle)
    {
        if (selectObj == obj)
        {
            return;
        }
        if (selectObj != null)
        {
            selectObj.GetComponent<Image>().color = Color.white;
        }
        this.handle = handle;
        selectObj = obj;
        updateInfo(this.handle);
    }

    /// <summary>
    /// Sets the shared handle and redraws the portrait, stats, morale, faction, name, gender and
    /// currencies. A null menPai shows a fixed fallback string.
    /// </summary>
    void updateInfo(Combatant handle)
    {
        this.handle = handle;
        PortraitImage.sprite = ResourceCache.GetInstance().GetSprite(handle.imgName);
        FirstStatText.text = StringDecoder.ove("LL2T5YqbIA==") + handle.GetMaxHp();
        SecondStatText.text = StringDecoder.ove("LpS75Ye7IA==") + handle.GetAtk();
        ThirdStatText.text = StringDecoder.ove("IZiy5b6hIA==") + handle.GetDef();
        FourthStatText.text = StringDecoder.ove("IYCf5bqmIA==") + handle.GetSpd();
        LevelText.text = StringDecoder.ove("LoKf5oCnIA==") + this.handle.GetMorale();
        FactionText.text = StringDecoder.ove("IZeo5rS+IA==") + (this.handle.menPai == null ? StringDecoder.ove("Lpeg") : this.handle.menPai);

        NameText.text = AppConfig.NormalizeKey(handle.name);
        GenderText.text = StringDecoder.ove("LoCn5YirIA==") + (handle.sex == 0 ? StringDecoder.ove("L5S3") : StringDecoder.ove("LaWz"));

        // Reprices all four single-step buttons for the newly shown member.
        for (int i = 0; i < 4; i++)
        {
            getCraftPrice(i);
        }

        GoldText.text = StringDecoder.ove("") + game.GetCurrentTeam().medals;
        SilverText.text = StringDecoder.ove("") + game.GetCurrentTeam().tickets;
    }

    /// <summary>
    /// Every tap on the panel flushes all pending saves, including members queued by the upgrade
    /// handlers.
    /// </summary>
    public override void OnTap(TouchPointInfo a)
    {
        base.OnTap(a);
        SaveManager2.GetInstance().SaveAll();
    }


    /// <summary>
    /// Each single-step handler plays a cue and buys one step with refreshCache left true.
    /// </summary>
    void onClickHpAdd()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovf("enV0dG9u"), null);
        addPropByType(0);
    }
    void onClickAtkAdd()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovg("AnV0dG9u"), null);
        addPropByType(1);
    }
    void onClickDefAdd()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovh("bHV0dG9u"), null);
        addPropByType(2);
    }
    void onClickMdefAdd()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovi("UHV0dG9u"), null);
        addPropByType(3);
    }
    /// <summary>
    /// Each bulk handler plays a cue and opens the count picker for its stat index.
    /// </summary>
    void onClickHpCraftAdd()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovj(""), null);
        onClickCraftAdd(0);
    }
    void onClickAtkCraftAdd()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovk("AnV0dG9u"), null);
        onClickCraftAdd(1);
    }
    void onClickDefCraftAdd()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovl("OHV0dG9u"), null);
        onClickCraftAdd(2);
    }
    void onClickMdefCraftAdd()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovm(""), null);
        onClickCraftAdd(3);
    }
    /// <summary>
    /// Dispatches Code36 with the current member and the flag true. onClickOff differs only by
    /// sending false.
    /// </summary>
    void onClickClose()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovn(""), null);
        Hashtable hashtable = new Hashtable();
        hashtable.Add(StringDecoder.ovn("OW5pdA=="), this.handle);
        hashtable.Add(StringDecoder.ovn("JXNaUw=="), true);
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code36, hashtable);
    }
    /// <summary>
    /// Dispatches the same event as onClickClose, but with the flag false.
    /// </summary>
    void onClickOff()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovo("qHV0dG9u"), null);
        Hashtable hashtable = new Hashtable();
        hashtable.Add(StringDecoder.ovo(""), this.handle);
        hashtable.Add(StringDecoder.ovo("o3NaUw=="), false);
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code36, hashtable);
    }
    /// <summary>
    /// Shows a fixed information dialog and does not change any state.
    /// </summary>
    void onClickUse()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovp("pXV0dG9u"), null);
        game.DialogPanel.ShowDialog(StringDecoder.ovp("9ueCuemYsuW+oeWinuWKoDLngrnmiqTnm77lgLzvvIjok53oibLmnaHvvInkuIrpmZDvvIwx54K55oqk55u+6IO95oq15raIMeeCueS8pOWus++8jOavj+i/h+S4gOS4quWbnuWQiO+8jOWcuuS4iuaJgOacieWNleS9jeS8muaBouWkjTEwJeeahOaKpOebvuWAvA=="), true);
    }
    /// <summary>
    /// Shows the rules dialog and does not change any state.
    /// </summary>
    void onClickRules()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ovq(""), null);
        game.DialogPanel.ShowDialog(StringDecoder.ovq(""), true);
    }
}
