/*
 * Runs a timed session in which the player picks a level, optionally spends one gem on a boost,
 * and starts a countdown measured in the game's ActiveTicks. Starting stores endTime as
 * ActiveTicks plus the level's duration, both in memory and through SetLastRewardTime. FixedUpdate
 * refreshes the countdown once per accumulated second. When ActiveTicks reaches endTime,
 * CompleteSession pays four amounts from the saved level and clears both copies of endTime, so the
 * same session cannot pay twice. The use button's colour is the boost toggle that the start button
 * reads.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class TimedRewardPanel : PanelBase
{
    public UnityEngine.UI.Button UseButton;
    public UnityEngine.UI.Button StartButton;
    private UnityEngine.UI.Image useButtonImage;
    public UnityEngine.UI.Text TimerText;
    public UnityEngine.Transform LevelList;
    public UnityEngine.Transform TimerRoot;
    public UnityEngine.Transform ReadyRoot;
    public UnityEngine.GameObject LockedOverlay;
    /// <summary>
    /// Session lengths in ticks per level index, paired by index with rewardRates; the level
    /// buttons must not outnumber these six entries.
    /// </summary>
    private long[] durations = new long[]
    {
        1800L,
        3600L,
        7200L,
        14400L,
        21600L,
        43200L
    };
    private float[] rewardRates = new float[]
    {
        0.3f,
        0.28f,
        0.24f,
        0.2f,
        0.16f,
        0.1f
    };
    private bool isTiming;
    private int selectedLevel;
    private UnityEngine.UI.Image selectedImage;
    /// <summary>
    /// Makes UpdateLockState load endTime from the save only on its first call.
    /// </summary>
    private bool firstCheck = true;
    private long endTime;
    private float tickTimer;
    private void Awake()
    {
        // The highlighted level starts from the saved ZyLevel, so a saved index with no matching
        // child leaves no button highlighted.
        selectedLevel = SaveManager2.GetInstance().ZyLevel;
        for (int d = 0; d < LevelList.childCount; d++)
        {
            Image levelImage = LevelList.GetChild(d).GetComponent<Image>();
            bool flag = this.selectedLevel == d;
            if (flag)
            {
                this.selectedImage = levelImage;
                levelImage.color = new UnityEngine.Color(1f, 0.6156863f, 0.31764707f);
            }
            else
            {
                levelImage.color = UnityEngine.Color.white;
            }
            // A per-iteration copy is needed because the lambda would otherwise capture the shared
            // loop variable and see its final value.
            int levelIndex = d;
            LevelList.GetChild(d).GetComponent<Button>().onClick.AddListener(delegate()
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.oxf(""), null);
                levelImage.color = new UnityEngine.Color(1f, 0.6156863f, 0.31764707f);
                this.selectedLevel = levelIndex;
                // Resets the previous highlight only when another button was tapped, so tapping
                // the current one keeps it highlighted.
                if (this.selectedImage != null && this.selectedImage != levelImage)
                {
                    this.selectedImage.color = UnityEngine.Color.white;
                }
                this.selectedImage = levelImage;
            });
        }
        UseButton.onClick.AddListener(new UnityAction(OnUseButtonClicked));
        StartButton.onClick.AddListener(new UnityAction(OnStartButtonClicked));
        useButtonImage = UseButton.GetComponent<Image>();
        RefreshUseButton();
        UpdateLockState();
    }

    private void RefreshUseButton()
    {
        // The button is highlighted only when gems remain and the saved boost flag is on; with
        // zero gems it always shows white.
        bool flag = SaveManager2.GetInstance().GetGemCount() > 0;
        if (flag)
        {
            bool isUseZY = SaveManager2.GetInstance().isUseZY;
            if (isUseZY)
            {
                useButtonImage.color = new UnityEngine.Color(1f, 0.6156863f, 0.31764707f);
            }
            else
            {
                useButtonImage.color = UnityEngine.Color.white;
            }
        }
        else
        {
            useButtonImage.color = UnityEngine.Color.white;
        }
        UseButton.GetComponentInChildren<Text>().text = string.Format("{0}", SaveManager2.GetInstance().GetGemCount());
    }
    private void OnEnable()
    {
        base.OnEnable();
        // An in-memory endTime above zero takes precedence; otherwise the saved end time is
        // loaded, and 0 means no session is running.
        endTime = endTime > 0L ? endTime : SaveManager2.GetInstance().GetLastRewardTime();
        bool flag = endTime <= 0L;
        if (flag)
        {
            TimerRoot.gameObject.SetActive(false);
            ReadyRoot.gameObject.SetActive(true);
            RefreshUseButton();
        }
        else
        {
            // A session that ended while the panel was hidden is paid out as soon as the panel is
            // enabled again.
            bool flag2 = this.game.ActiveTicks > 0L && endTime <= this.game.ActiveTicks;
            if (flag2)
            {
                CompleteSession();
            }
        }
        UpdateTimerText();
    }

    private void CompleteSession()
    {
        this.TimerRoot.gameObject.SetActive(false);
        this.ReadyRoot.gameObject.SetActive(true);
        // The payout uses the saved level rather than the on-screen selection.
        this.selectedLevel = SaveManager2.GetInstance().ZyLevel;
        // Multiplier = (2 with boost, else 1) × (TotalPoints × 0.1 + 1). For level 0 with boost
        // and 0 points: 1800 × 0.3 × 2 = 1080 for AddGold, then 1080 ÷ 8 = 135 for AddGems, ÷ 3 =
        // 360 for AddMedals and ÷ 4 = 270 for AddTickets, each truncated to int.
        float num2 = SaveManager2.GetInstance().isUseZY ? 2f : 1f;
        num2 *= SaveManager2.GetInstance().GetTotalPoints() * 0.1f + 1f;
        int num3 = (int)((float)this.durations[this.selectedLevel] * this.rewardRates[this.selectedLevel] * num2);
        int num4 = (int)((float)this.durations[this.selectedLevel] * this.rewardRates[this.selectedLevel] / 8f * num2);
        int num5 = (int)((float)this.durations[this.selectedLevel] * this.rewardRates[this.selectedLevel] / 3f * num2);
        int num6 = (int)((float)this.durations[this.selectedLevel] * this.rewardRates[this.selectedLevel] / 4f * num2);
        this.game.GetCurrentTeam().AddGold(num3);
        this.game.GetCurrentTeam().AddGems(num4);
        this.game.GetCurrentTeam().AddMedals(num5);
        this.game.GetCurrentTeam().AddTickets(num6);
        this.game.DialogPanel.ShowDialog(string.Format("获得经验{0}，金币{1}，钻石{2}，精魄{3}", new object[]
        {
            num3,
            num4,
            num5,
            num6
        }), true);
        // Clearing both the saved and the in-memory end time returns the panel to its ready state
        // and prevents a second payout.
        SaveManager2.GetInstance().SetLastRewardTime(0L);
        this.endTime = 0L;
        this.RefreshUseButton();
        // The saved boost flag is switched off once the gem count falls to zero or below.
        bool flag = SaveManager2.GetInstance().GetGemCount() <= 0;
        if (flag)
        {
            SaveManager2.GetInstance().SetZyEnabled(false);
        }
        SaveManager2.GetInstance().SaveAll();
    }

    public void UpdateLockState()
    {
        bool flag = this.firstCheck;
        if (flag)
        {
            this.firstCheck = false;
            this.endTime = SaveManager2.GetInstance().GetLastRewardTime();
        }
        // The overlay is shown only when both values are positive and the session has already
        // ended.
        bool flag2 = this.game.ActiveTicks > 0L && this.endTime > 0L;
        if (flag2)
        {
            this.LockedOverlay.SetActive(this.endTime <= this.game.ActiveTicks);
        }
        else
        {
            this.LockedOverlay.SetActive(false);
        }
    }

    public void ApplyDailyBonus()
    {
        long num = SaveManager2.GetInstance().GetLastLoginTime();
        long num2 = this.game.PausedTicks;
        bool flag = num2 > num && num > 0L;
        if (flag)
        {
            // Whole units of ten ticks since the last login, multiplied by the shop bonus; for
            // example, a gap of 125 gives 12 × the bonus. A result of zero or less shows nothing.
            long num3 = (num2 - num) / 10L * PurchaseShop.GetHighestTierBonus();
            bool flag2 = num3 > 0L;
            if (flag2)
            {
                this.game.DialogPanel.ShowDialog("竞技场结算，获得金币" + num3, true);
                SaveManager2.GetInstance().AddCoins((int)num3);
                bool activeSelf = this.game.SearchPanel.gameObject.activeSelf;
                if (activeSelf)
                {
                    this.game.SearchPanel.RefreshGold();
                }
            }
        }
    }

    public void UpdateTimerText()
    {
        // With no active ticks, the panel shows a fixed full-day timer instead of a countdown.
        bool flag = this.game.ActiveTicks <= 0L;
        if (flag)
        {
            TimerRoot.gameObject.SetActive(true);
            ReadyRoot.gameObject.SetActive(false);
            TimerText.text = "24:00:00";
        }
        else
        {
            bool flag2 = this.endTime > this.game.ActiveTicks;
            if (flag2)
            {
                this.TimerRoot.gameObject.SetActive(true);
                this.ReadyRoot.gameObject.SetActive(false);
                this.game.ContentRoot.gameObject.SetActive(false);
                this.isTiming = false;
                // The remaining ticks are split into hours, minutes and seconds; 3725 gives 1, 2
                // and 5. Values under 10 get a prefix from StringDecoder.oxj.
                long num = this.endTime - this.game.ActiveTicks;
                int num2 = (int)(num % 86400L / 3600L);
                int num3 = (int)(num % 3600L / 60L);
                int num4 = (int)(num % 60L);
                string text = (num2 >= 10) ? ("" + num2) : (StringDecoder.oxj("ww==") + num2);
                string text2 = (num3 >= 10) ? ("" + num3) : (StringDecoder.oxj("ww==") + num3);
                string text3 = (num4 >= 10) ? ("" + num4) : (StringDecoder.oxj("ww==") + num4);
                this.TimerText.text = string.Concat(new string[]
                {
                    text,
                    StringDecoder.oxj("yQ=="),
                    text2,
                    StringDecoder.oxj("yQ=="),
                    text3
                });
            }
            else
            {
                // The end time has been reached, so a positive endTime triggers the payout here as
                // well as in OnEnable.
                bool flag3 = this.endTime > 0L;
                if (flag3)
                {
                    this.CompleteSession();
                }
            }
        }
    }

    private void FixedUpdate()
    {
        this.TickTimer();
    }

    public void TickTimer()
    {
        bool flag = this.game.ActiveTicks > 0L;
        if (flag)
        {
            // Accumulates fixed steps and refreshes the text once per second, only while active
            // ticks are positive.
            bool flag2 = this.tickTimer >= 1f;
            if (flag2)
            {
                this.tickTimer = 0f;
                this.UpdateTimerText();
            }
            else
            {
                this.tickTimer += Time.fixedDeltaTime;
            }
        }
    }

    private void OnUseButtonClicked()
    {
        NativeAudio.GetInstance().PlayCue("age", null);
        bool flag = SaveManager2.GetInstance().GetGemCount() > 0;
        if (flag)
        {
            // Only the colour records the toggle, and it changes only while gems remain.
            bool isWhite = this.useButtonImage.color == Color.white;
            if (isWhite)
            {
                this.useButtonImage.color = new UnityEngine.Color(1f, 0.6156863f, 0.31764707f);
            }
            else
            {
                this.useButtonImage.color = UnityEngine.Color.white;
            }
        }
    }

    private void OnStartButtonClicked()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.oxl("zXV0dG9u"), null);
        // Starting requires positive active ticks, because endTime is computed from them.
        bool flag = this.game.ActiveTicks <= 0L;
        if (flag)
        {
            this.game.DialogPanel.ShowDialog("今日无修仙时长!", true);
        }
        else
        {
            base.gameObject.SetActive(false);
            this.game.DialogPanel.ShowDialog(StringDecoder.oxl("SryA5aeL5L+u6KGM"), true);
            // Any non-white colour counts as boosted; the gem is deducted at start, not at payout.
            SaveManager2.GetInstance().SetZyEnabled(this.useButtonImage.color != Color.white);
            bool flag2 = this.useButtonImage.color != Color.white;
            if (flag2)
            {
                SaveManager2.GetInstance().AddGems(-1);
            }
            // The level is saved before the end time because CompleteSession reads the saved level
            // to choose the duration and rate.
            SaveManager2.GetInstance().SetZyLevel(this.selectedLevel);
            this.endTime = this.game.ActiveTicks + this.durations[this.selectedLevel];
            SaveManager2.GetInstance().SetLastRewardTime(this.endTime);
        }
    }
}
