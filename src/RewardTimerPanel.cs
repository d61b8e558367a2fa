/*
 * Cooldown panel for a timed reward: it reads the next-reward tick count from SaveManager2 when
 * enabled or refreshed, and FixedUpdate re-evaluates it about once a second. UpdateTimer either
 * shows the remaining minutes and seconds or marks the reward claimable and shows the game's
 * badge. Both buttons only act while claimable; they register a completion callback with
 * GameSettings, and the Running result grants a random amount of gold or gems and shows a dialog.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RewardTimerPanel : PanelBase
{
	public Button WatchAdButton;

	public Button ClaimButton;

	public Text TimerText;

	private bool canClaim;

	private long nextRewardTicks;

	private float tickElapsed;

	private void Start()
	{
		WatchAdButton.onClick.AddListener(OnWatchAdClicked);
		ClaimButton.onClick.AddListener(OnClaimClicked);
	}

	public void StartTextLoad()
	{
		StartCoroutine(LoadText(StringDecoder.ota("")));
	}

	private IEnumerator LoadText(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			Debug.Log(www.error);
		}
		else
		{
			Debug.Log(www.text);
		}
	}

	private void OnEnable()
	{
		base.OnEnable();
		nextRewardTicks = SaveManager2.GetInstance().GetLastRewardTime();
		UpdateTimer();
	}

	public void RefreshCooldown()
	{
		nextRewardTicks = SaveManager2.GetInstance().GetLastRewardTime();
		UpdateTimer();
	}

	public void UpdateTimer()
	{
		if (nextRewardTicks > DateTime.Now.Ticks)
		{
			game.BadgeText.gameObject.SetActive(value: false);
			canClaim = false;
			TimeSpan timeSpan = new TimeSpan(DateTime.Now.Ticks);
			TimeSpan t = new TimeSpan(nextRewardTicks);
			// Remaining time is the absolute tick difference, and only its Minutes and Seconds
			// parts are shown, so hours drop out. Values under 10 get a decoded prefix: 125
			// seconds left gives 2 and 5, both prefixed.
			TimeSpan timeSpan2 = timeSpan.Subtract(t).Duration();
			int minutes = timeSpan2.Minutes;
			int seconds = timeSpan2.Seconds;
			string text = ((minutes >= 10) ? minutes.ToString() : (StringDecoder.otb("iQ==") + minutes));
			string text2 = ((seconds >= 10) ? seconds.ToString() : (StringDecoder.otb("iQ==") + seconds));
			TimerText.text = string.Concat(StringDecoder.otb(""), text, StringDecoder.otb("gw=="), text2);
		}
		else
		{
			game.BadgeText.gameObject.SetActive(value: true);
			canClaim = true;
			TimerText.text = StringDecoder.otb("");
		}
	}

	private void FixedUpdate()
	{
		TickTimer();
	}

	public void TickTimer()
	{
		// The counter resets without adding this step's time, so refreshes come slightly over a
		// second apart.
		if (tickElapsed >= 1f)
		{
			tickElapsed = 0f;
			UpdateTimer();
		}
		else
		{
			tickElapsed += Time.fixedDeltaTime;
		}
	}

	private void OnWatchAdClicked()
	{
		if (canClaim)
		{
			GameSettings.GetInstance().SetCallback(OnWatchAdDone);
		}
	}

	private void OnWatchAdDone(GameSettings.Mode id)
	{
		switch (id)
		{
		case GameSettings.Mode.Running:
			SaveManager2.GetInstance().SetLastRewardTime(nextRewardTicks);
			UpdateTimer();
			// Random.Range with ints excludes the upper bound, giving 40 to 90 gold; the gem
			// branch gives 1 to 5.
			int num = UnityEngine.Random.Range(40, 91);
			game.DialogPanel.ShowDialog(StringDecoder.otc("lZO25LikKw==") + num, true);
			game.GetCurrentTeam().AddGold(num);
			break;
		case GameSettings.Mode.Finished:
			game.DialogPanel.ShowDialog(StringDecoder.otc(""), true);
			break;
		}
	}

	private void OnClaimClicked()
	{
		if (canClaim)
		{
			GameSettings.GetInstance().SetCallback(OnClaimDone);
		}
	}

	private void OnClaimDone(GameSettings.Mode id)
	{
		switch (id)
		{
		case GameSettings.Mode.Running:
			SaveManager2.GetInstance().SetLastRewardTime(nextRewardTicks);
			UpdateTimer();
			int num = UnityEngine.Random.Range(1, 6);
			game.DialogPanel.ShowDialog(StringDecoder.otd("") + num, true);
			game.GetCurrentTeam().AddGems(num);
			break;
		case GameSettings.Mode.Finished:
			game.DialogPanel.ShowDialog(StringDecoder.otd(""), true);
			break;
		}
	}
}
