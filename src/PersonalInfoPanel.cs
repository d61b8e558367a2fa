/*
 * Drives a Unity panel that shows the session's stats and lets the player spend resources to raise
 * levels. Start wires each button to a listener that plays a sound cue. For purchases, the
 * listener opens a choice dialog whose confirm callback recomputes the cost, checks balances,
 * deducts, raises a level and calls RefreshView. OnPanelEvent shows and refreshes the panel on one
 * event kind, and on another refreshes it only while it is active. Purchases set isDirty, which
 * OnDisable reads to schedule a context refresh when the panel closes while the board is inactive.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using App.Core;
using App.Utilities;

public class PersonalInfoPanel : PanelBase
{
    /// <summary>
    /// RefreshView writes indexes 0 to 3, so the array needs at least four elements; each element
    /// shows one stat over its matching capacity.
    /// </summary>
    public Text[] StatTexts;

    /// <summary>
    /// Start attaches listeners to indexes 0 to 3, so fewer than four elements makes Start throw
    /// IndexOutOfRangeException before the remaining buttons are wired.
    /// </summary>
    public Button[] ActionButtons;

    /// <summary>
    /// Start wires only indexes 1 to 3, so element 0 gets no listener here, but the array still
    /// needs at least four elements.
    /// </summary>
    public Button[] UpgradeButtons;

    public Text SummaryText;

    public Text PowerText;

    public Text ProductionText;

    public Text StorageText;

    public Text LevelText;

    public Text RateText;

    public Text CapacityText;

    public Button ReportButton;

    public Button InfoButton;

    public Button ExitButton;

    public Button OpenFirstTabButton;

    public Button OpenSecondTabButton;

    public Button ReturnButton;

    public Button ShowPowerButton;

    public Button ShowProductionButton;

    /// <summary>
    /// Set by every successful purchase and cleared only in OnDisable, at the moment it causes
    /// ScheduleRefresh.
    /// </summary>
    private bool isDirty;

    public PersonalInfoTab FirstPanel;

    public PersonalInfoTab SecondPanel;

    /// <summary>
    /// Starts true so RecalculateBonuses runs once per panel instance, on the first RefreshView
    /// that finds a session; later refreshes skip it.
    /// </summary>
    private bool needsBonusRefresh = true;

    private void Start()
    {
        ActionButtons[0].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdm("SXV0dG9u"), null);
            // The cost grows quadratically with the level: 500 + 500v + 100v², so v = 0 costs 500
            // and v = 2 costs 500 + 2 × 700 = 1900.
            int statValue = context.GetSession().GetSwCheckValue();
            int cost = 500 + statValue * (500 + statValue * 100);
            context.Dialog.ShowChoice("Do you want to use 1 Champion Pet? Cost: " + cost + StringDecoder.pdm("zZyo5p2Q"), StringDecoder.pdm("zZiv"), StringDecoder.pdm("zpCm"), delegate
            {
                // The level and cost are recomputed at confirm time, overwriting the captured
                // locals, so the check and the deduction use the level as it stands when the
                // player confirms, not when the dialog opened.
                statValue = context.GetSession().GetSwCheckValue();
                cost = 500 + statValue * (500 + statValue * 100);
                // The check is strict less-than, so a balance exactly equal to the cost still buys
                // and leaves zero.
                if (context.GetSession().GetTertiaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Champions.", true);
                }
                else
                {
                    // The order matters: flag the change, deduct, raise the level, then refresh
                    // the texts so they already show the new values when the success dialog
                    // appears.
                    isDirty = true;
                    context.GetSession().AddTertiaryStat(-cost, true);
                    context.GetSession().AddSwCheckLevel(1);
                    RefreshView();
                    context.Dialog.ShowDialog("You have successfully used 1 Champion Pet!\nA new enemy PvP Player will appear after a few seconds!", true);
                }
                // Both callbacks return false, like every other choice dialog in this panel.
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        // Uses the same quadratic cost and confirm flow as the first button, but reads and raises
        // the Yl level.
        ActionButtons[1].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.UseGpPet", null);
            int statValue = context.GetSession().GetYlCheckValue();
            int cost = 500 + statValue * (500 + statValue * 100);
            context.Dialog.ShowChoice("Do you want to use 1 Giga Hero Pet? Cost: " + cost + StringDecoder.pdn("Opyo5p2Q"), StringDecoder.pdn("Opiv"), StringDecoder.pdn("OZCm"), delegate
            {
                statValue = context.GetSession().GetYlCheckValue();
                cost = 500 + statValue * (500 + statValue * 100);
                if (context.GetSession().GetTertiaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Champions.", true);
                }
                else
                {
                    isDirty = true;
                    context.GetSession().AddTertiaryStat(-cost, true);
                    context.GetSession().AddYlCheckLevel(1);
                    RefreshView();
                    context.Dialog.ShowDialog("You have successfully used 1 Giga Hero Pet!\nA new legendary Giga Hero Pet will appear after a few seconds!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        ActionButtons[2].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.UseMaliciousKilling", null);
            context.GetSession().GetMcCheckValue();
            // The cost here ignores the level and is 30% of the Mc capacity, truncated toward zero
            // by the cast: a capacity of 1234 gives 370.2, which becomes 370.
            int cost = (int)((float)context.GetSession().GetMcCapacity() * 0.3f);
            context.Dialog.ShowChoice("Do you want to use 1 Malicious Killer? Cost: " + cost + " Champions", StringDecoder.pdo("V5iv"), StringDecoder.pdo("VJCm"), delegate
            {
                // Recomputed at confirm time, so a capacity change while the dialog is open
                // changes the amount charged.
                cost = (int)((float)context.GetSession().GetMcCapacity() * 0.3f);
                if (context.GetSession().GetTertiaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Champions.", true);
                }
                else
                {
                    isDirty = true;
                    context.GetSession().AddTertiaryStat(-cost, true);
                    context.GetSession().AddMcCheckLevel(1);
                    RefreshView();
                    context.Dialog.ShowDialog("You have successfully used 1 Malicious Killer!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        // Uses the same 500 + 500v + 100v² cost as the first two buttons, driven by the Yc level.
        ActionButtons[3].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.UseSpecialKillZone", null);
            int statValue = context.GetSession().GetYcCheckValue();
            int cost = 500 + statValue * (500 + statValue * 100);
            context.Dialog.ShowChoice("Do you want to use 1 Kill Zone? Cost: " + cost + " Champions", StringDecoder.pdp("M5iv"), StringDecoder.pdp("MJCm"), delegate
            {
                statValue = context.GetSession().GetYcCheckValue();
                cost = 500 + statValue * (500 + statValue * 100);
                if (context.GetSession().GetTertiaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Champions.", true);
                }
                else
                {
                    isDirty = true;
                    context.GetSession().AddTertiaryStat(-cost, true);
                    context.GetSession().AddYcCheckLevel(1);
                    RefreshView();
                    context.Dialog.ShowDialog("You have successfully used 1 Kill Zone!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        // The cost is 500 + 1000v², so v = 3 costs 9500. The same amount is charged from two
        // balances.
        UpgradeButtons[1].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdq("OXV0dG9u"), null);
            int statValue = context.GetSession().GetLwValue();
            int cost = 500 + statValue * statValue * 1000;
            context.Dialog.ShowChoice("Do you want to use 1 <color=#FF0000>[Hard Pet Cage]</color> to protect your winning?\n(Please Note: You will lost " + cost + StringDecoder.pdq("vZyo5p2QCg==") + cost + StringDecoder.pdq("spO25Lik"), StringDecoder.pdq("vZiv"), StringDecoder.pdq("vpCm"), delegate
            {
                statValue = context.GetSession().GetLwValue();
                cost = 500 + statValue * statValue * 1000;
                // The tertiary balance is tested first, so when both balances are short only the
                // Champions message appears.
                if (context.GetSession().GetTertiaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Champions.", true);
                }
                else if (context.GetSession().GetPrimaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Gold.", true);
                }
                else
                {
                    isDirty = true;
                    context.GetSession().AddTertiaryStat(-cost, true);
                    context.GetSession().AddPrimaryStat(-cost, true);
                    context.GetSession().AddRouteLevel(1);
                    RefreshView();
                    context.Dialog.ShowDialog("You have successfully used 1 Hard Pet Cage!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        // Uses the same 500 + 1000v² cost as the previous button, based on the Lq value, and
        // charges the tertiary and quaternary balances.
        UpgradeButtons[2].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdr("VXV0dG9u"), null);
            int statValue = context.GetSession().GetLqValue();
            int cost = 500 + statValue * statValue * 1000;
            context.Dialog.ShowChoice("Do you want to use 1 <color=#FF0000>[Steel Pet Cage]</color> to protect your amulet?\n(Please Note: You will lost " + cost + " Gold (" + cost + " Credits)", StringDecoder.pdr("0Ziv"), StringDecoder.pdr("0pCm"), delegate
            {
                statValue = context.GetSession().GetLqValue();
                cost = 500 + statValue * statValue * 1000;
                if (context.GetSession().GetTertiaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Champions.", true);
                }
                else if (context.GetSession().GetQuaternaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Gold.", true);
                }
                else
                {
                    isDirty = true;
                    context.GetSession().AddTertiaryStat(-cost, true);
                    context.GetSession().AddQuaternaryStat(-cost, true);
                    context.GetSession().AddReputationLevel(1);
                    RefreshView();
                    context.Dialog.ShowDialog("You have successfully used 1 Steel Pet Cage!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        // The cost is 1000 + 50v + 50v², so v = 2 costs 1000 + 2 × 150 = 1300, and that same
        // amount is checked against four balances.
        UpgradeButtons[3].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pds("pXV0dG9u"), null);
            int statValue = context.GetSession().GetCapacityLevel();
            int cost = 1000 + statValue * (50 + statValue * 50);
            context.Dialog.ShowChoice("Do you want to use 1 <color=#FF0000>[Hard Pet Cage]" + cost + " / " + cost + StringDecoder.pds("LpO25LikCg==") + cost + StringDecoder.pds("IZyo5p2QCg==") + cost + "", StringDecoder.pds("IZiv"), StringDecoder.pds("IpCm"), delegate
            {
                statValue = context.GetSession().GetCapacityLevel();
                cost = 1000 + statValue * (50 + statValue * 50);
                // The balances are tested in a fixed order and only the first shortfall is
                // reported; the purchase goes ahead only if none is short.
                if (context.GetSession().GetSecondaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Dragons.", true);
                }
                else if (context.GetSession().GetPrimaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Gold.", true);
                }
                else if (context.GetSession().GetTertiaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Champions.", true);
                }
                else if (context.GetSession().GetQuaternaryStat() < cost)
                {
                    context.Dialog.ShowDialog("You do not have enough Amulets.", true);
                }
                else
                {
                    // On success, four calls each subtract the cost, then the extra slot level
                    // rises by one.
                    isDirty = true;
                    context.GetSession().AddStamina(-cost, true);
                    context.GetSession().AddPrimaryStat(-cost, true);
                    context.GetSession().AddTertiaryStat(-cost, true);
                    context.GetSession().AddQuaternaryStat(-cost, true);
                    context.GetSession().AddExtraSlotLevel(1);
                    RefreshView();
                    context.Dialog.ShowDialog("You have successfully used 1 Mane Amulet Cage!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        // Shows values read from TaskManager in a dialog, with no session change.
        InfoButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.PNLeaderboard", null);
            // RecalculateRatings runs before the getters are read, so the dialog reflects freshly
            // computed values.
            TaskManager.Instance().RecalculateRatings();
            context.Dialog.ShowDialog($"Name: {TaskManager.Instance().GetGrowthB()}\nStrength: {TaskManager.Instance().GetGrowthA()}\nMajor Version: {TaskManager.Instance().GetGrowthC()}.{TaskManager.Instance().GetGrowthD()}", true);
        });
        ReportButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdu("xHV0dG9u"), null);
            // Builds one dialog from several session entries looked up by key, showing
            // GetCoinsEarned for each. The last line uses the same StringDecoder.pdu result as
            // both its label and its lookup key.
            context.Dialog.ShowDialog($"Friend Code: {context.GetSession().GetSect("friend_code").GetCoinsEarned()}\nWallet ID: {context.GetSession().GetSect("genyaxwlt").GetCoinsEarned()}\nDevice ID: {context.GetSession().GetSect("openudid").GetCoinsEarned()}\nApple ID: {context.GetSession().GetSect("oUdIdG").GetCoinsEarned()}\nGoogle ID: {context.GetSession().GetSect("gpid").GetCoinsEarned()}\n{StringDecoder.pdu("TpyA6YGT5YmR6Zeo")}: {context.GetSession().GetSect(StringDecoder.pdu("TpyA6YGT5YmR6Zeo")).GetCoinsEarned()}", true);
        });
        OpenFirstTabButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdv("gHV0dG9u"), null);
            // Opening a tab only calls Show on the assigned PersonalInfoTab; this panel stays as
            // it is.
            FirstPanel.Show();
        });
        OpenSecondTabButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.AmuletCage", null);
            SecondPanel.Show();
        });
        ReturnButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.Store", null);
            // Dispatches Code43 with a null payload; what happens next depends on whoever handles
            // that event.
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code43, null);
        });
        ShowPowerButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.LeaderboardDragon", null);
            // The total adds the session's Lw value to TaskManager's BonusA, and the dialog also
            // shows BonusA alone. BonusA is only recalculated on the first RefreshView, so it may
            // reflect that earlier calculation.
            int total = context.GetSession().GetLwValue() + TaskManager.Instance().GetBonusA();
            context.Dialog.ShowDialog($"Total Dragons: {total}   (PN Dragons: {TaskManager.Instance().GetBonusA()})", true);
        });
        ShowProductionButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdy("yXV0dG9u"), null);
            // Works like the previous button, pairing the Lq value with BonusB.
            int total = context.GetSession().GetLqValue() + TaskManager.Instance().GetBonusB();
            context.Dialog.ShowDialog($"Total Champions: {total}   (PN Champions: {TaskManager.Instance().GetBonusB()})", true);
        });
    }

    /// <summary>
    /// Code41 always activates the panel and then refreshes it. Code42 refreshes only when the
    /// panel's own object is active, so a hidden panel is not redrawn. Any other kind is ignored.
    /// </summary>
    public override void OnPanelEvent(EventBus.EventKind kind, object data)
    {
        switch (kind)
        {
            case EventBus.EventKind.Code41:
                base.gameObject.SetActive(true);
                RefreshView();
                break;
            case EventBus.EventKind.Code42:
                if (base.gameObject.activeSelf)
                {
                    RefreshView();
                }
                break;
        }
    }

    private void Update()
    {
    }

    private void RefreshView()
    {
        // With no session nothing is updated, and needsBonusRefresh stays true so the bonus
        // recalculation waits for a later refresh.
        PlayerSave player = context.GetSession();
        if (player != null)
        {
            // The pairings are fixed: secondary with Sw capacity, primary with Yl, tertiary with
            // Mc and quaternary with Yc. Each text is the stat, a separator string and the
            // capacity.
            StatTexts[0].text = player.GetSecondaryStat() + StringDecoder.pdl("9g==") + player.GetSwCapacity();
            StatTexts[1].text = player.GetPrimaryStat() + StringDecoder.pdl("9g==") + player.GetYlCapacity();
            StatTexts[2].text = player.GetTertiaryStat() + StringDecoder.pdl("9g==") + player.GetMcCapacity();
            StatTexts[3].text = player.GetQuaternaryStat() + StringDecoder.pdl("9g==") + player.GetYcCapacity();
            // These three labels share one prefix string and differ only in the value that
            // follows.
            PowerText.text = StringDecoder.pdl("lXY=") + player.GetLwValue();
            ProductionText.text = StringDecoder.pdl("lXY=") + player.GetLqValue();
            StorageText.text = StringDecoder.pdl("lXY=") + player.GetCapacityLevel();
            SummaryText.text = StringDecoder.pdl("Pb+u5Li6ICA=") + player.GetGold() + StringDecoder.pdl("9g==") + player.GetGoldCapacity();
            // The flag is cleared before the call, so the recalculation is not repeated on later
            // refreshes.
            if (needsBonusRefresh)
            {
                needsBonusRefresh = false;
                TaskManager.Instance().RecalculateBonuses();
            }
            // The displayed capacity is the capacity level scaled by 25% per city Pro level,
            // truncated by the int cast: level 8 with Pro level 2 gives 8 × 1.5 = 12, shown as
            // "x12".
            int capacity = (int)((float)player.GetCapacityLevel() * (1f + context.GetCurrentCity().GetProLevel() * 0.25f));
            CapacityText.text = string.Format("x{0}", capacity);
        }
    }

    /// <summary>
    /// This hides the base OnDisable with new and calls it first, then decides whether a refresh is
    /// needed.
    /// </summary>
    protected new void OnDisable()
    {
        base.OnDisable();
        // A refresh is scheduled only when a purchase happened and the board object is inactive.
        // If the board is active, isDirty stays set, so a later disable can still trigger the
        // refresh.
        if (!context.Board.gameObject.activeSelf && isDirty)
        {
            isDirty = false;
            context.ScheduleRefresh();
        }
    }
}
