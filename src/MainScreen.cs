/*
 * Runs the main game screen. Awake wires up the city slots, the saved team, audio, timers and
 * button listeners. The click handlers play a sound cue, then show a dialog, open a panel or
 * dispatch an EventBus kind. HandleEvent sends incoming kinds to a single panel or broadcasts them
 * to a fixed set of panels. A server-time request seeds two per-second counters that FixedUpdate
 * advances and OnApplicationPause stops or saves. itemSlots holds the city buttons in child order
 * and the team's posIndex indexes into it, so Awake must finish before any slot lookup or distance
 * calculation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App.Core.Common;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Core.Utils;
using Random = UnityEngine.Random;

public class MainScreen : ScreenBehaviour
{
	/// <summary>
	/// Code74, Code73 and Code18 are dropped. Each kind in the first chain goes to its one panel
	/// only. Every other kind falls into the final else, where some kinds first update text or save
	/// state and then all of them are broadcast.
	/// </summary>
	public override void HandleEvent(EventBus.EventKind kind, object payload)
	{
		if (kind == EventBus.EventKind.Code74)
		{
			return;
		}
		if (kind == EventBus.EventKind.Code73)
		{
			return;
		}
		if (kind == EventBus.EventKind.Code24)
		{
			// Code24 is the kind OnGCClick dispatches, so the guild button ends up here when this
			// screen receives its own events.
			this.GuildPanel.OnPanelEvent(kind, payload);
		}
		else if (kind == EventBus.EventKind.Code59)
		{
			this.BattlePanel.OnPanelEvent(kind, payload);
		}
		else if (kind == EventBus.EventKind.Code23)
		{
			this.CalendarPanel.OnPanelEvent(kind, payload);
		}
		else if (kind == EventBus.EventKind.Code48)
		{
			this.ArenaPanel.OnPanelEvent(kind, payload);
		}
		else if (kind == EventBus.EventKind.Code56)
		{
			this.ShopPanel.OnPanelEvent(kind, payload);
		}
		else if (kind == EventBus.EventKind.Code26)
		{
			this.InventoryPanel.OnPanelEvent(kind, payload);
		}
		else if (kind == EventBus.EventKind.Code51)
		{
			this.MailPanel.OnPanelEvent(kind, payload);
		}
		else if (kind == EventBus.EventKind.Code37)
		{
			this.NewsPanel.OnPanelEvent(kind, payload);
		}
		else if (kind == EventBus.EventKind.Code27)
		{
			this.FriendsPanel.OnPanelEvent(kind, payload);
		}
		else if (kind == EventBus.EventKind.Code67)
		{
			// Shows total points plus one, so 4 points reads "5". Awake sets the same text at
			// startup.
			this.PageNumberText.text = string.Concat(new object[]
			{
				SaveManager2.GetInstance().GetTotalPoints() + 1
			});
		}
		else if (kind == EventBus.EventKind.Code45 || kind == EventBus.EventKind.Code46)
		{
			this.SearchPanel.OnPanelEvent(kind, payload);
		}
		else if (kind == EventBus.EventKind.Code76 || kind == EventBus.EventKind.Code77)
		{
			// Code76 and Code77 reach only NavigationBar and skip the broadcast in the else
			// branch.
			this.NavigationBar.HandleEvent(kind, payload);
		}
		else
		{
			if (kind == EventBus.EventKind.Code18)
			{
				return;
			}
			else if (kind == EventBus.EventKind.Code20)
			{
				// Code20 clears debug mode and saves everything, then still falls through to the
				// broadcast below.
				AppConfig.IsDebugMode = false;
				SaveManager2.GetInstance().SaveAll();
			}
			else if (kind == EventBus.EventKind.Code68)
			{
				// string.Concat turns the payload into text, and a null payload gives an empty
				// label.
				this.StatusText.text = string.Concat(new object[]
				{
					payload
				});
			}
			else if (kind == EventBus.EventKind.Code65)
			{
				this.NoticeText.text = string.Concat(new object[]
				{
					payload
				});
			}
			else if (kind == EventBus.EventKind.Code69)
			{
				this.BadgeText.text = string.Concat(new object[]
				{
					payload
				});
			}
			else if (kind == EventBus.EventKind.Code70)
			{
				this.HintText.text = string.Concat(new object[]
				{
					payload
				});
			}
			else if (kind == EventBus.EventKind.Code1 || kind == EventBus.EventKind.Code2 || kind == EventBus.EventKind.Code3)
			{
			}
			else if (kind == EventBus.EventKind.Code7)
			{
			}
			// Every kind that gets here is passed to these eight panels in this order. That
			// includes the text-update kinds and the empty Code1–Code3 and Code7 branches.
			// BattlePanel therefore sees broadcast kinds as well as its direct Code59 route.
			this.MapView.OnPanelEvent(kind, payload);
			this.BoardPanel.OnPanelEvent(kind, payload);
			this.TaskPanel.OnPanelEvent(kind, payload);
			this.BattlePanel.OnPanelEvent(kind, payload);
			this.TeamPanel.OnPanelEvent(kind, payload);
			this.StoryPanel.OnPanelEvent(kind, payload);
			this.NavigationBar.HandleEvent(kind, payload);
			this.SettingsPanel.OnPanelEvent(kind, payload);
		}
	}

	/// <summary>
	/// Returns the list itself, not a copy, so callers share the order that Awake built.
	/// </summary>
	public List<ShopItemButton> GetItemSlots()
	{
		return this.itemSlots;
	}

	public int CalculateStepDistance(int targetIndex)
	{
		// Slots are treated as a ring of Count positions. For 10 slots, team at 8 and target 1,
		// the candidates are direct 7, forward 17 and backward 3. For team at 1 and target 8 they
		// are 7, 3 and 17, so the wrap-around route gives 3 either way.
		int direct = Mathf.Abs(this.GetCurrentTeam().posIndex - targetIndex);
		int forward = this.GetItemSlots().Count - targetIndex + this.GetCurrentTeam().posIndex;
		int backward = this.GetItemSlots().Count - this.GetCurrentTeam().posIndex + targetIndex;
		return GameUtils.MinOf(new int[]
		{
			direct,
			forward,
			backward
		});
	}

	public ShopItemButton FindSlotByName(string slotName)
	{
		// Transform.Find matches a child of CityContainer by name and gives null when no child has
		// that name.
		Transform transform = this.MapView.CityContainer.Find(slotName);
		if (transform == null)
		{
			return null;
		}
		return transform.GetComponent<ShopItemButton>();
	}

	public Team GetCurrentTeam()
	{
		return this.currentTeam;
	}

	public void OnPackClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndc(""), null);
		// Both guards must pass before Code21 is sent. Awake sets isReady to true, and the
		// tutorial flag blocks the action while set.
		if (!DoublingGamble.isReady)
		{
			this.DialogPanel.ShowDialog(StringDecoder.ndc(""), true);
			return;
		}
		if (AppConfig.IsTutorialSkipped)
		{
			this.DialogPanel.ShowDialog(StringDecoder.ndc(""), true);
			return;
		}
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code21, null);
	}

	public void OnEquipClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndd(""), null);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code55, null);
	}

	public void OnMPKeyClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.nde("QXV0dG9u"), null);
		// Code51 is the kind HandleEvent forwards to MailPanel, as Code45 below goes to
		// SearchPanel.
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code51, null);
	}

	public void OnSearchClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndf("qHV0dG9u"), null);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code45, null);
	}

	public void onXiuxing()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndg(""), null);
		this.XiuxingPanel.gameObject.SetActive(true);
	}

	public void OnHelpClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndh("+XV0dG9u"), null);
		this.HelpPanel.gameObject.SetActive(true);
	}

	public void OnMapClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndi("wXV0dG9u"), null);
		this.MapView.Open(false);
	}

	public void OnStoryClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndj("DXV0dG9u"), null);
		// Each case shows exactly one dialog and returns. The order matters because the formatted
		// messages use CurrentLine.
		if (AppConfig.IsDebugMode)
		{
			this.DialogPanel.ShowDialog(StringDecoder.ndj(""), true);
			return;
		}
		// The city under the team's current slot is compared with the tracker's current line. The
		// slot is found by posIndex, which relies on itemSlots being in child order.
		if (this.GetItemSlots()[this.GetCurrentTeam().posIndex].GetCityId() == this.ProgressTracker.CurrentLine())
		{
			this.DialogPanel.ShowDialog(string.Format(StringDecoder.ndj("ioiwezB96YCb6YCbCu+8iOWmguaenOW3sue7j+WcqOW9k+WJjeWcsOeCueWImemcgOimgemHjeaWsOi/m+WFpeaJjeiDveinpuWPkeWJp+aDhe+8iQ=="), this.ProgressTracker.CurrentLine()), true);
			return;
		}
		if (this.ProgressTracker.CurrentLine() == StringDecoder.ndj("ioWo5Ymn57uI"))
		{
			this.DialogPanel.ShowDialog(StringDecoder.ndj("ioWo5Ymn57uI"), true);
			return;
		}
		this.DialogPanel.ShowDialog(string.Format(StringDecoder.ndj(""), this.ProgressTracker.CurrentLine()), true);
	}

	public void OnTeamClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndk("pXV0dG9u"), null);
		if (!DoublingGamble.isReady)
		{
			this.DialogPanel.ShowDialog(StringDecoder.ndk(""), true);
			return;
		}
		if (AppConfig.IsTutorialSkipped)
		{
			this.DialogPanel.ShowDialog(StringDecoder.ndk(""), true);
			return;
		}
		// TeamPanel is tapped directly before Code52 goes out, so it acts before any listeners of
		// that kind.
		this.TeamPanel.OnTap(null);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code52, null);
	}

	// The heal button: HealPanel handles Code53, which no other code sends.
	public void OnHealClick()
	{
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code53, null);
	}

	public void OnGCClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndl(""), null);
		this.GuildPanel.OnTap(null);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code24, null);
	}

	public void OnRewardClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndm("bHV0dG9u"), null);
		this.RewardPopup.gameObject.SetActive(true);
	}

	public void StartServerTimeRequest()
	{
		// Each call starts a fresh coroutine. Awake calls it once and every resume from pause
		// calls it again.
		base.StartCoroutine(this.RequestServerTime(StringDecoder.ndn("")));
	}

	private IEnumerator RequestServerTime(string url)
	{
		WWW request = new WWW(url);
		yield return request;
		// On a network error the counters keep their current values and no daily bonus is applied.
		if (request.error != null)
		{
			Debug.Log(request.error);
		}
		else
		{
			JsonData json = JsonMapper.ToObject(request.text);
			// The nested JSON value is parsed and divided by 1000 with integer truncation, so
			// 12345 becomes 12. A non-numeric value makes long.Parse throw, which skips both
			// assignments and ApplyDailyBonus.
			this.ActiveTicks = long.Parse(json[StringDecoder.ncy("Q2F0YQ==")][StringDecoder.ncy("Uw==")].ToString()) / 1000L;
			this.PausedTicks = this.ActiveTicks;
			// Runs only after both counters hold the fresh server value.
			this.XiuxingPanel.ApplyDailyBonus();
		}
	}

	public void OnRestartClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndo("VXV0dG9u"), null);
		// The first answer is a delegate cached once in a static field. The second answer opens
		// the quit dialog as the follow-up choice.
		this.DialogPanel.ShowChoice(StringDecoder.ndo(""), StringDecoder.ndo("0pCm"), StringDecoder.ndo("0Ziv"), new DialogAnswer(MainScreen.ButtonHandlers.RestartCallback ?? (MainScreen.ButtonHandlers.RestartCallback = new DialogAnswer(MainScreen.ButtonHandlers.Instance.ConfirmRestart))), new DialogAnswer(this.ShowQuitDialog), false);
	}

	public void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			// Zeroing ActiveTicks stops FixedUpdate's active counter until the next server reply
			// sets it again.
			this.ActiveTicks = 0L;
			SaveManager2.GetInstance().SaveTime();
			if (this.PausedTicks > 0L)
			{
				// PausedTicks is not cleared on pause, so its last value is stored as the last
				// login time. A zero value means no server reply yet, and nothing is stored.
				SaveManager2.GetInstance().SetLastLoginTime(this.PausedTicks);
			}
		}
		else
		{
			// On resume the combat power is refreshed, then the server time is fetched again to
			// restart both counters.
			SaveManager2.GetInstance().UpdateCombatPower(true);
			this.StartServerTimeRequest();
		}
	}

	private void OnTutorialClick()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndp("pHV0dG9u"), null);
		this.TutorialPanel.gameObject.SetActive(true);
	}

	private void DestroySplash()
	{
		UnityEngine.Object.Destroy(this.SplashImage.gameObject);
	}

	private bool ShowQuitDialog()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ndq(""), null);
		this.DialogPanel.ShowChoice(StringDecoder.ndq(""), StringDecoder.ndq("tZCm"), StringDecoder.ndq("tpiv"), new DialogAnswer(MainScreen.ButtonHandlers.CancelCallback ?? (MainScreen.ButtonHandlers.CancelCallback = new DialogAnswer(MainScreen.ButtonHandlers.Instance.CancelDialog))), new DialogAnswer(MainScreen.ButtonHandlers.QuitCallback ?? (MainScreen.ButtonHandlers.QuitCallback = new DialogAnswer(MainScreen.ButtonHandlers.Instance.QuitGameCallback))), false);
		// Both answers are cached delegates on ButtonHandlers. The quit answer clears all
		// PlayerPrefs before quitting.
		return false;
	}

	private void Awake()
	{
		base.Awake();
		// These static flags are reset each time this screen wakes. That lets OnPackClick and
		// OnTeamClick pass their first guard.
		DoublingGamble.isReady = true;
		DoublingGamble.IsPlaying = false;
		Application.targetFrameRate = 60;
		// Only these three exact portrait resolutions get a 44-unit top inset. Any other size,
		// including the same sizes with width and height swapped, keeps its layout.
		if ((Screen.height == 2436 && Screen.width == 1125) || (Screen.height == 1792 && Screen.width == 828) || (Screen.height == 2688 && Screen.width == 1242))
		{
			this.SafeAreaRoot.GetComponent<RectTransform>().offsetMax = new Vector2(0f, -44f);
		}
		this.TickSource = new PeriodicTextUpdater();
		this.TickSource.Label = this.InfoText;
		ActionLookup.ResetLookup();
		base.StartCoroutine(this.FadeOutSplash());
		GameSettings.GetInstance();
		NativeAudio.GetInstance().HandleMessage(this);
		// Requires a child with this name that carries an AudioSource. Otherwise GetComponent is
		// called on null and Awake throws.
		NativeAudio.GetInstance().sfxSource = base.transform.Find(StringDecoder.ncz("iXVkaW8=")).GetComponent<AudioSource>();
		// The ratio of the real screen width to the CanvasScaler reference width, so 1080 against
		// 720 gives 1.5.
		GameTuning.SpeedScale = (float)Screen.width / GameObject.Find(StringDecoder.ncz("nUk=")).GetComponent<CanvasScaler>().referenceResolution.x;
		for (int i = 0; i < this.MapView.CityContainer.childCount; i++)
		{
			ShopItemButton component = this.MapView.CityContainer.GetChild(i).GetComponent<ShopItemButton>();
			// ItemIndex equals the child position and the list index. posIndex relies on this when
			// indexing itemSlots.
			component.ItemIndex = i;
			if (component.name != null && component.name.Length > 0)
			{
				// Decrypted names are appended in child order, so the result is a concatenation,
				// not an arithmetic sum.
				this.nameHashSum += this.HashName(component.name);
			}
			this.itemSlots.Add(component);
			component.SetOwner(this);
		}
		this.currentTeam = SaveManager2.GetInstance().GetTeam(this);
		this.ProgressTracker = new DialogueTracker();
		this.ProgressTracker.EnsureLinesLoaded();
		// A team with no saved position starts on the first city, which needs at least one child
		// in CityContainer.
		if (this.currentTeam.currPosFileName == null)
		{
			this.currentTeam.currPosFileName = this.itemSlots[0].gameObject.name;
		}
		// The saved name must match a child of CityContainer, because FindSlotByName returns null
		// otherwise.
		this.currentTeam.posIndex = this.FindSlotByName(this.currentTeam.currPosFileName).GetComponent<ShopItemButton>().ItemIndex;
		this.TutorialButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnTutorialClick));
		this.NavigationBar.ShowFlow(LevelTracker.GetInstance().CreateHandler(this, null, StringDecoder.oab("ipqr5raI6Zeo"), null));
		// The listener is created once into a static and reused when the screen wakes again.
		this.BackButton.onClick.AddListener(MainScreen.ButtonHandlers.OpenArenaAction ?? (MainScreen.ButtonHandlers.OpenArenaAction = new UnityEngine.Events.UnityAction(MainScreen.ButtonHandlers.Instance.OpenArenaPanel)));
		this.PageNumberText.text = string.Concat(new object[]
		{
			SaveManager2.GetInstance().GetTotalPoints() + 1
		});
		this.StartServerTimeRequest();
		// The server request only starts here and finishes in a later frame, so the counters are
		// still zero when the rank scores are synced.
		SaveManager2.GetInstance().SyncRankScores();
	}

	public string GetNameHashSum()
	{
		return this.nameHashSum;
	}

	/// <summary>
	/// Returns the decrypted text itself, not a digest, and Awake concatenates the results.
	/// </summary>
	public string HashName(string name)
	{
		// A city's name is a TextCipher text in the scene; one that isn't (the scene isn't here) adds nothing, as a
		// wrong code is refused in RedeemCodePanel.
		try
		{
			return TextCipher.Decrypt(name);
		}
		catch (FormatException)
		{
			return "";
		}
		catch (System.Security.Cryptography.CryptographicException)
		{
			return "";
		}
	}

	private void Start()
	{
		// Start runs after every Awake, so the reward popup's cooldown is refreshed once the scene
		// is wired.
		this.RewardPopup.RefreshCooldown();
	}

	public void SetToggleTint(bool enabled)
	{
		this.ToggleButton.image.color = ((!enabled) ? Color.gray : Color.white);
	}

	private IEnumerator FadeOutSplash()
	{
		yield return new WaitForSeconds(1f);
		// After a one-second wait, all three images fade out over one second. Only the splash is
		// destroyed, when its tween completes.
		this.SplashImage.DOFade(0f, 1f).onComplete = new TweenCallback(this.DestroySplash);
		this.BackgroundImage.DOFade(0f, 1f);
		this.OverlayImage.DOFade(0f, 1f);
	}

	private void Update()
	{
	}

	private void FixedUpdate()
	{
		// The reward timer runs only while its popup is hidden.
		if (!this.RewardPopup.gameObject.activeSelf)
		{
			this.RewardPopup.TickTimer();
		}
		if (this.ConnectionMonitor != null)
		{
			this.ConnectionMonitor.ApplyTimedPenalty();
		}
		this.TickSource.FixedUpdate();
		// The save's play time grows by the fixed step on every physics tick, whether or not the
		// counters are running.
		SaveManager2.GetInstance().time += Time.fixedDeltaTime;
		if (this.ActiveTicks > 0L)
		{
			// At a 0.02 s step, about 50 additions bring the accumulator to 1 and the next step
			// counts the tick. That gives roughly one tick per 1.02 s, with any leftover
			// discarded.
			if (this.activeTickTimer >= 1f)
			{
				this.activeTickTimer = 0f;
				this.ActiveTicks += 1L;
				if (!this.XiuxingPanel.gameObject.activeSelf)
				{
					// The lock state refreshes once per counted second, and only while the panel
					// is hidden.
					this.XiuxingPanel.UpdateLockState();
				}
			}
			else
			{
				this.activeTickTimer += Time.fixedDeltaTime;
			}
		}
		// This counter runs like the one above but keeps going through pauses. It is only stored,
		// never zeroed, in OnApplicationPause.
		if (this.PausedTicks > 0L)
		{
			if (this.pausedTickTimer >= 1f)
			{
				this.pausedTickTimer = 0f;
				this.PausedTicks += 1L;
			}
			else
			{
				this.pausedTickTimer += Time.fixedDeltaTime;
			}
		}
	}

	public void AdvanceTimeLabel()
	{
		this.time += 1f;
		// Splits time into a count of twelves and a remainder, so 26 shows 2 and 2 around the two
		// decoded labels.
		this.TimeText.text = string.Concat(new object[]
		{
			Mathf.FloorToInt(this.time / 12f),
			StringDecoder.ndb("H6Sp"),
			this.time % 12f,
			StringDecoder.ndb("HJe26L6w")
		});
	}

	public float CountdownSeconds;

	public UnityEngine.UI.Text NoticeText;

	public UnityEngine.UI.Text StatusText;

	public UnityEngine.UI.Text TimeText;

	public UnityEngine.UI.Text BadgeText;

	public UnityEngine.UI.Text HintText;

	public UnityEngine.UI.Text PageNumberText;

	public UnityEngine.UI.Text InfoText;

	public ShopPanel2 BoardPanel;

	public ShopPanel InventoryPanel;

	public RewardTimerPanel RewardPopup;

	public DeployPanel TaskPanel;

	public MessageDialog DialogPanel;

	public DialogueTracker ProgressTracker;

	public HealPanel SettingsPanel;

	public FormationPanel BattlePanel;

	public CharacterPanel TeamPanel;

	public CharacterInfoPanel ShopPanel;

	/// <summary>
	/// Seeded from the server reply, advanced about once a second by FixedUpdate, and set to 0 on
	/// pause to stop it.
	/// </summary>
	public long ActiveTicks;

	public long PausedTicks;

	public TopicMenu MailPanel;

	public ItemListView ArenaPanel;

	public SkillListPanel StoryPanel;

	public ItemLearnPanel NewsPanel;

	public MenuListPanel FriendsPanel;

	public GuildPanel2 GuildPanel;

	public DeviceCodePanel ChatPanel;

	public MainMenu SearchPanel;

	public DialogView NavigationBar;

	public HeroPanel HeroPanel;

	public MapOverlay ChestPanel;

	public MapPanel MapView;

	public RectTransform ContentRect;

	public OptionDialog LoadingOverlay;

	public TutorialPanel TutorialPanel;

	public CalendarPanel CalendarPanel;

	public QuantityDialog RankingPanel;

	public RedeemCodePanel HelpPanel;

	public TimedRewardPanel XiuxingPanel;

	public PurchaseShop NetworkClient;

	public PeriodicTextUpdater TickSource;

	public PeriodicChecker ConnectionMonitor;

	public UnityEngine.UI.Button TutorialButton;

	public UnityEngine.UI.Button ToggleButton;

	public UnityEngine.UI.Button ShareButton;

	public UnityEngine.UI.Button SettingsButton;

	public UnityEngine.UI.Button BackButton;

	public UnityEngine.UI.Text VersionText;

	public Scrollbar ListScrollbar;

	public Scrollbar ProgressScrollbar;

	public Transform ContentRoot;

	public UnityEngine.UI.Image SplashImage;

	public UnityEngine.UI.Image BackgroundImage;

	public UnityEngine.UI.Image OverlayImage;

	public Canvas MainCanvas;

	public Transform SafeAreaRoot;

	/// <summary>
	/// Filled once in Awake in CityContainer child order, so index i holds the button whose
	/// ItemIndex is i.
	/// </summary>
	private List<ShopItemButton> itemSlots = new List<ShopItemButton>();

	public float time;

	public int PageIndex;

	/// <summary>
	/// Concatenated decrypted city names, built in Awake and returned by GetNameHashSum.
	/// </summary>
	private string nameHashSum = "";

	private Team currentTeam;

	/// <summary>
	/// Seconds gathered toward the next ActiveTicks increment. pausedTickTimer does the same for
	/// PausedTicks.
	/// </summary>
	private float activeTickTimer;

	private float pausedTickTimer;

	/// <summary>
	/// Holds the handlers that use no screen state. Their delegates are created lazily into the
	/// statics below, so each button or dialog reuses one delegate instance.
	/// </summary>
	[Serializable]
	private sealed class ButtonHandlers
	{
		public static readonly MainScreen.ButtonHandlers Instance = new MainScreen.ButtonHandlers();

		public static UnityEngine.Events.UnityAction OpenArenaAction;

		public static DialogAnswer RestartCallback;

		public static DialogAnswer CancelCallback;

		public static DialogAnswer QuitCallback;

		internal void OpenArenaPanel()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.ncu("hXV0dG9u"), null);
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code48, null);
		}

		internal bool ConfirmRestart()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.ncv("SXV0dG9u"), null);
			return false;
		}

		internal bool CancelDialog()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.ncw(""), null);
			return false;
		}

		internal bool QuitGameCallback()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.ncx("LHV0dG9u"), null);
			// Wipes every PlayerPrefs key for the app before quitting. Application.Quit has no
			// effect in the Unity editor.
			PlayerPrefs.DeleteAll();
			Application.Quit();
			return false;
		}
	}
}
