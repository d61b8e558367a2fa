/*
 * Shows a countdown to a stored end time, switching between a running view and an expired view.
 * OnEnable and ReloadTime read the end time from the save singleton and redraw. After that,
 * FixedUpdate adds up fixed timesteps and redraws about once per second of game time. The
 * remaining time is the end value minus game.ActiveTicks, read as seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountdownTimer : PanelBase
{
    public Button PrimaryButton;
    public Button SecondaryButton;
    public Text CountdownText;
    public Transform CountdownView, ExpiredView;
    bool finished;
    /// <summary>
    /// Uses the same units as game.ActiveTicks and is only re-read in OnEnable or ReloadTime.
    /// </summary>
    long endTime;
    private float elapsed = 0f;

    void Start()
    {
        PrimaryButton.onClick.AddListener(() => { });
        SecondaryButton.onClick.AddListener(() => { });
    }

    void OnEnable()
    {
        base.OnEnable();
        endTime = SaveManager2.GetInstance().GetLastRewardTime();
        UpdateDisplay();
    }

    public void ReloadTime()
    {
        endTime = SaveManager2.GetInstance().GetLastRewardTime();
        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        int hour, minute, second;
        string sMinute;
        string sSecond;
        if (endTime > game.ActiveTicks)
        {
            CountdownView.gameObject.SetActive(true);
            ExpiredView.gameObject.SetActive(false);
            game.BadgeText.gameObject.SetActive(false);
            finished = false;
            // The remaining seconds are split into fields: 3725 gives hour 1, minute 2, second 5.
            // Hours wrap at a day, so 90000 shows hour 1.
            long time = endTime - game.ActiveTicks;

            hour = (int)(time % (3600 * 24) / 3600);
            minute = (int)(time % 3600 / 60);
            second = (int)(time % 60);
            //分
            sMinute = minute < 10 ? StringDecoder.oyq("LQ==") + minute : "" + minute;
            sSecond = second < 10 ? StringDecoder.oyq("LQ==") + second : "" + second;
            CountdownText.text = hour + StringDecoder.oyq("Jw==") + sMinute + StringDecoder.oyq("Jw==") + sSecond;
        }
        else
        {
            CountdownView.gameObject.SetActive(false);
            ExpiredView.gameObject.SetActive(true);
        }
    }


    void FixedUpdate()
    {
        Tick();
    }

    public void Tick()
    {
        // Once the total reaches 1 it resets to 0 and redraws. Any leftover fraction is dropped,
        // so each redraw comes slightly later than one second.
        if (elapsed >= 1)
        {
            elapsed = 0;
            UpdateDisplay();
        }
        else
        {
            elapsed += Time.fixedDeltaTime;
        }
    }
}
