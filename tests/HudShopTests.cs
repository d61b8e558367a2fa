/*
 * Drives the game's HUD, gem shop, redeem panels, ads, watchdogs, settings, dialogs, touch and
 * audio cues through the scene, as a player would. Each test starts from a new save (Start.Fresh,
 * usually by way of NewGame) and acts through Program.Click, Program.Type or a direct handler
 * call. It then advances frames or simulated seconds with Engine so the game's timers and
 * listeners run, and checks panel activity, dialog text, PlayerPrefs and SaveManager2. Static
 * state that other tests share (SignedOffsets, DoublingGamble.isReady, AppConfig flags, the sound
 * switch, the singleton's item ids) is put back in finally blocks or closing lines.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The gem shop, redeem codes, rewarded ads and the anti-cheat watchdogs; the settings, the HUD buttons,
// the popups, touch and the audio cues. Texts are hidden literals, shown as written. The store answers
// every purchase as unpaid and no ad ever finishes: only a test's own call changes either.
public class HudShopTests
{
	private static MainScreen Hud()
	{
		// Looks the MainScreen up again on each call rather than keeping one, so a test never
		// holds a reference from before its own Start.Fresh; FindObjectOfType returns null when
		// the scene has none.
		return UnityEngine.Object.FindObjectOfType<MainScreen>();
	}

	// A new hero with the dialog that the intro leaves open closed.
	private static GameScreen NewGame()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		// Several tests check that Dialog is inactive before acting, so the intro's open dialog
		// must be gone first.
		screen.Dialog.HideDialog(true);
		return screen;
	}

	// A panel that a scene button opened (SetActive, as its listener in the scene did).
	private static void Open(Component panel)
	{
		// SetActive goes through Program.Call with its argument as a string, and one frame then
		// runs before any check. That frame lets whatever the panel does on being shown happen
		// first.
		Program.Call(panel.gameObject, "SetActive", new string[] { "true" });
		Engine.RunFrames(1);
	}

	private static void Click(Component target)
	{
		// Each click is followed by one frame so that the button's effects can be seen by the next
		// assertion.
		Program.Click(target.gameObject);
		Engine.RunFrames(1);
	}

	private static string Label(Transform button)
	{
		// Takes the first Text component found below the button, which may be the button's own.
		// With no Text anywhere below it, this throws a NullReferenceException.
		return button.GetComponentInChildren<Text>().text;
	}

	[Fact]
	public void TheGemShopListsItsProductsAndAPurchaseIsRefusedUnpaid()
	{
		GameScreen screen = NewGame();
		PurchaseShop shop = Hud().NetworkClient;
		Open(shop);
		Assert.Equal(8, shop.ButtonContainer.childCount);
		Assert.Equal("AQ==ozAwMDA=5pyJ77yM5pu+5Y6fICAqQ==", Label(shop.ButtonContainer.GetChild(3)));
		Assert.EndsWith("AQ==oTAwMDAwMA==5pyJ77yM5pu+5Y6fICAoTAz", Label(shop.ButtonContainer.GetChild(7)));
		Assert.False(screen.Dialog.gameObject.activeSelf);
		// Tier 3 is the fourth button. The store answers unpaid, so the click only shows the
		// failure message and grants neither the tier nor a rebirth count of 1.
		Click(shop.ButtonContainer.GetChild(3));
		Assert.EndsWith("6LSt5LmwIOWksei0pSA=", screen.Dialog.MessageText.text);
		Assert.DoesNotContain(3, SaveManager2.GetInstance().ItemIds);
		Assert.NotEqual(1, SaveManager2.GetInstance().GetRebirthCount());
	}

	[Fact]
	public void APurchaseTheStoreCompletesUnlocksItsTier()
	{
		GameScreen screen = NewGame();
		MainScreen hud = Hud();
		Open(hud.NetworkClient);
		hud.OnSearchClick();
		Assert.Equal("7Lac5bGVIA==", hud.SearchPanel.InfoText.text);
		int gold = hud.GetCurrentTeam().GetGold();
		try
		{
			// The test completes the purchase itself. Tier 3 then adds item id 3, sets the rebirth
			// count to 1 and pays exactly 10000 gold onto the team.
			Assert.Equal(PurchaseProcessingResult.Complete, UnityPurchasing.CompletePurchaseForTest("1lhINA=="));
			Assert.Contains(3, SaveManager2.GetInstance().ItemIds);
			Assert.Equal(1, SaveManager2.GetInstance().GetRebirthCount());
			Assert.Equal(gold + 10000, hud.GetCurrentTeam().GetGold());
			Assert.Equal("6LSt5LmwIA==", Label(hud.NetworkClient.ButtonContainer.GetChild(3)));
			// The tier's income: the search panel and the gem ticker now take the highest tier's amount.
			hud.OnSearchClick();
			Assert.Equal("5bey6Kej6Zmk", hud.SearchPanel.InfoText.text);
			Engine.RunSeconds(11f);
			Assert.Equal("Wq6d55+zIA==" + SaveManager2.GetInstance().GetCoinCount(), hud.InfoText.text);
			// A product the shop doesn't list grants nothing (not tier 0) and ends cleanly.
			Assert.Equal(PurchaseProcessingResult.Complete, UnityPurchasing.CompletePurchaseForTest("another-product"));
			Assert.DoesNotContain(0, SaveManager2.GetInstance().ItemIds);
		}
		finally
		{
			// SaveManager2 is a singleton that outlives the test. Without this reset, the redeem
			// test's Assert.Empty on ItemIds would fail after this one.
			SaveManager2.GetInstance().ItemIds.Clear();
			SaveManager2.GetInstance().SetRebirthCount(0);
		}
	}

	[Fact]
	public void TheRedeemPanelsShowTheDeviceIdAndRefuseAWrongCode()
	{
		GameScreen screen = NewGame();
		MainScreen hud = Hud();
		// Coins and ItemIds are read again at the end to prove that no refused code paid out
		// anything.
		int coins = SaveManager2.GetInstance().GetCoinCount();
		hud.OnHelpClick();
		Engine.RunFrames(1);
		Assert.Equal("test-device", hud.HelpPanel.deviceIdText.text);
		Click(hud.HelpPanel.copyDeviceIdButton);
		Assert.Equal("test-device", TextEditor.Clipboard);
		Assert.Equal("复制成功!", screen.Dialog.MessageText.text);
		screen.Dialog.HideDialog(true);
		// The empty input is checked first and gets its own message; the wrong code, typed in
		// afterwards, gets another.
		Click(hud.HelpPanel.redeemButton);
		Assert.Equal("输入密钥!", screen.Dialog.MessageText.text);
		screen.Dialog.HideDialog(true);
		Program.Type(hud.HelpPanel.codeInput.gameObject, "AAAA1234");
		Click(hud.HelpPanel.redeemButton);
		Assert.Equal("密钥错误!", screen.Dialog.MessageText.text);
		screen.Dialog.HideDialog(true);
		// The same wrong code is tried on the chat panel and on the legacy panel. All three redeem
		// paths show the same device id.
		Open(hud.ChatPanel);
		Assert.Equal("test-device", hud.ChatPanel.IdLabel.text);
		Program.Type(hud.ChatPanel.CodeInput.gameObject, "AAAA1234");
		Click(hud.ChatPanel.ConfirmButton);
		Assert.True(screen.Dialog.gameObject.activeSelf);
		screen.Dialog.HideDialog(true);
		LegacyRedeemPanel legacy = Engine.FindPath("LegacyRedeemPanel").GetComponent<LegacyRedeemPanel>();
		Open(legacy);
		Assert.Equal("版本号:test-device", legacy.deviceIdText.text);
		Program.Type(legacy.codeInput.gameObject, "AAAA1234");
		Click(legacy.redeemButton);
		Assert.Equal("无效密钥!", screen.Dialog.MessageText.text);
		Assert.Equal(coins, SaveManager2.GetInstance().GetCoinCount());
		Assert.Empty(SaveManager2.GetInstance().ItemIds);
	}

	[Fact]
	public void AnAdAskedForGrantsNothingUntilItsListenerIsCalled()
	{
		GameScreen screen = NewGame();
		MainScreen hud = Hud();
		int gold = hud.GetCurrentTeam().GetGold();
		hud.OnRewardClick();
		Engine.RunFrames(1);
		Click(hud.RewardPopup.WatchAdButton);
		int rewarded = 0;
		// The ad call hands its listener to AndroidJavaProxy, and the test picks it up from there.
		// Five seconds pass with no reward, because no ad ever finishes on its own.
		RewardedAdManager.GetInstance().ShowRewardVideo(() => rewarded++);
		Assert.True(screen.Dialog.gameObject.activeSelf);
		AndroidPlayerListener listener = Assert.IsType<AndroidPlayerListener>(AndroidJavaProxy.LastHandedOver);
		Engine.RunSeconds(5f);
		Assert.Equal(0, rewarded);
		Assert.Equal(gold, hud.GetCurrentTeam().GetGold());
		// Closing the player only hides the waiting dialog. The reward counter moves from 0 to 1
		// only once CheckTimeout runs.
		listener.OnPlayerClosed();
		Assert.False(screen.Dialog.gameObject.activeSelf);
		Assert.Equal(0, rewarded);
		listener.CheckTimeout();
		Assert.Equal(1, rewarded);
		// The reward popup's ad finished by the test's own call of the SDK's callback: its gold follows.
		GameSettings.GetInstance().Callback(GameSettings.Mode.Running);
		Assert.InRange(hud.GetCurrentTeam().GetGold() - gold, 40, 90);
	}

	[Fact]
	public void HonestPlaySetsOffNoWatchdog()
	{
		NewGame();
		// Twenty-five seconds is longer than the 21 that the tamper test below needs. Nothing
		// quits, the "cg" preference stays empty and the tutorial flag is left alone.
		Engine.RunSeconds(25f);
		Assert.False(Application.isQuitting);
		Assert.Equal("", PlayerPrefs.GetString("cg"));
		Assert.False(SaveManager2.GetInstance().IsTutorialSeen());
	}

	[Fact]
	public void AValueChangedBehindTheCodesBackSetsOffTheWatchdogs()
	{
		GameScreen screen = NewGame();
		int offset = GameUtils.SignedOffsets[2];
		try
		{
			// With the offset at index 2 set to 0, 21 simulated seconds are enough for the game to
			// start quitting. The finally puts the old offset back so that later tests read values
			// as before.
			GameUtils.SignedOffsets[2] = 0;
			Engine.RunSeconds(21f);
			Assert.True(Application.isQuitting);
		}
		finally
		{
			GameUtils.SignedOffsets[2] = offset;
		}
		Start.Fresh();
		screen = Start.NewGame();
		// A save of this build is an old one (major 1 <= 12: IsEntertainment), which the stat check lets be; a newer one's
		// hero is checked.
		screen.GetSession().IsEntertainment = false;
		Combatant hero = screen.GetCurrentCity();
		// The private field is written past its setter, as 9012 plus the offset at index 1.
		// Reading it back through GetAtk then yields the gear's atk alone, and that read is what
		// starts the quit.
		typeof(Combatant).GetField("atk", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(hero, 9012 + GameUtils.SignedOffsets[1]);
		Assert.Equal(0, hero.GetAtk() - hero.GetGear().atk);
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void TheSettingsAreKeptAndReadBackAtTheNextStart()
	{
		// Fresh returns the save folder, which Start.Again reopens later to prove that the
		// settings were kept.
		string folder = Start.Fresh();
		GameScreen screen = Start.NewGame();
		Click(screen.ItemsButton);
		Assert.True(screen.TipPanel.gameObject.activeSelf);
		Assert.Equal(1.6f, Time.timeScale);
		// Speed cycles 1.6, 2.4, 1 and back to 1.6. The two extra clicks wrap round to 2.4 again.
		Click(screen.TipPanel.SpeedButton);
		Assert.Equal(2.4f, Time.timeScale);
		Click(screen.TipPanel.SpeedButton);
		Assert.Equal(1f, Time.timeScale);
		Click(screen.TipPanel.SpeedButton);
		Click(screen.TipPanel.SpeedButton);
		Assert.Equal(2.4f, Time.timeScale);
		Click(screen.TipPanel.ToggleButton);
		Assert.False(NativeAudio.GetInstance().soundEnabled);
		screen.Speaker.clip = new AudioClip();
		screen.Speaker.Play();
		Click(screen.TipPanel.MusicButton);
		Assert.False(screen.Speaker.isPlaying);
		Click(screen.TipPanel.MusicButton);
		Assert.True(screen.Speaker.isPlaying);
		Engine.RunSeconds(11f);
		// Sound is switched on by hand before the restart. A false value after Start.Again must
		// therefore come from the kept settings and not from memory.
		NativeAudio.GetInstance().soundEnabled = true;
		Start.Again(folder);
		screen = Start.Session();
		Assert.Equal(2.4f, Time.timeScale);
		Assert.False(NativeAudio.GetInstance().soundEnabled);
		Click(screen.ItemsButton);
		// Turning sound back on here leaves it on for the tests that follow.
		Click(screen.TipPanel.ToggleButton);
		Assert.True(NativeAudio.GetInstance().soundEnabled);
	}

	[Fact]
	public void RestartWipesTheDataAfterTwoConfirmsAndQuits()
	{
		GameScreen screen = NewGame();
		MainScreen hud = Hud();
		OptionsPanel.CycleSpeed();
		// CycleSpeed writes the speed key, so the test can see it disappear. StringDecoder.nex
		// gives the name under which the key is stored.
		string speedKey = StringDecoder.nex("V1ItbWU=");
		hud.OnRestartClick();
		// The first flow's confirm only closes the dialog and the key stays. The wipe needs the
		// second flow's cancel button pressed twice, and its label changes between the two
		// presses.
		Click(screen.Dialog.ConfirmButton);
		Assert.False(screen.Dialog.gameObject.activeSelf);
		Assert.True(PlayerPrefs.HasKey(speedKey));
		hud.OnRestartClick();
		Assert.Equal("0Ziv", Label(screen.Dialog.CancelButton.transform));
		Click(screen.Dialog.CancelButton);
		Assert.True(screen.Dialog.gameObject.activeSelf);
		Assert.Equal("tpiv", Label(screen.Dialog.CancelButton.transform));
		Assert.False(Application.isQuitting);
		Click(screen.Dialog.CancelButton);
		Assert.False(PlayerPrefs.HasKey(speedKey));
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void EachHudButtonOpensItsPanel()
	{
		GameScreen screen = NewGame();
		MainScreen hud = Hud();
		(Action, Component)[] buttons = new (Action, Component)[]
		{
			(hud.OnPackClick, hud.TaskPanel),
			(hud.OnEquipClick, hud.TeamPanel),
			(hud.OnMPKeyClick, hud.MailPanel),
			(hud.OnSearchClick, hud.SearchPanel),
			(hud.onXiuxing, hud.XiuxingPanel),
			(hud.OnHelpClick, hud.HelpPanel),
			(hud.OnMapClick, screen.Hud2),
			(hud.OnStoryClick, screen.Dialog),
			(hud.OnTeamClick, hud.BattlePanel),
			(hud.OnGCClick, hud.GuildPanel),
			(hud.OnRewardClick, hud.RewardPopup),
			(hud.OnRestartClick, screen.Dialog),
			(hud.TutorialButton.onClick.Invoke, hud.TutorialPanel),
			(hud.BackButton.onClick.Invoke, hud.ArenaPanel),
			(screen.CloseButton.onClick.Invoke, screen.ResetPanel),
			(screen.HelpButton.onClick.Invoke, screen.ShopBackdrop.transform),
			(screen.BuildButton.onClick.Invoke, screen.BuildPanel),
			(screen.SellButton.onClick.Invoke, screen.Dialog),
			(screen.ItemsButton.onClick.Invoke, screen.TipPanel),
			(screen.PurchaseButton.onClick.Invoke, screen.Dialog),
			(screen.UpgradeButton.onClick.Invoke, screen.PromptPanel),
			(screen.InfoButton.onClick.Invoke, screen.InfoPanel),
		};
		foreach ((Action click, Component panel) in buttons)
		{
			// The target is deactivated before each click, so the assertion proves that this click
			// opened it. Closing it afterwards keeps a shared Dialog from carrying over to the
			// next pair.
			panel.gameObject.SetActive(false);
			try
			{
				click();
			}
			catch (NullReferenceException)
			{
				// What the panel shows once open is another test's (the team roster, the upgrade list).
			}
			Engine.RunFrames(1);
			Assert.True(panel.gameObject.activeSelf, panel.name);
			panel.gameObject.SetActive(false);
		}
	}

	[Fact]
	public void TheGatesKeepTheTeamAndPackPanelsShut()
	{
		GameScreen screen = NewGame();
		MainScreen hud = Hud();
		try
		{
			// There are two gates: the gamble not being ready, and a skipped tutorial. Under each
			// gate both handlers show a dialog and neither panel opens.
			DoublingGamble.isReady = false;
			hud.OnPackClick();
			hud.OnTeamClick();
			Engine.RunFrames(1);
			Assert.True(screen.Dialog.gameObject.activeSelf);
			Assert.False(hud.TaskPanel.gameObject.activeSelf);
			Assert.False(hud.BattlePanel.gameObject.activeSelf);
			screen.Dialog.HideDialog(true);
			DoublingGamble.isReady = true;
			AppConfig.IsTutorialSkipped = true;
			hud.OnPackClick();
			hud.OnTeamClick();
			Engine.RunFrames(1);
			Assert.True(screen.Dialog.gameObject.activeSelf);
			Assert.False(hud.TaskPanel.gameObject.activeSelf);
			Assert.False(hud.BattlePanel.gameObject.activeSelf);
		}
		finally
		{
			// These are the defaults that other tests rely on.
			DoublingGamble.isReady = true;
			AppConfig.IsTutorialSkipped = false;
		}
	}

	[Fact]
	public void TheMessageDialogShowsPromptsChoicesAndQueues()
	{
		GameScreen screen = NewGame();
		MessageDialog dialog = screen.Dialog;
		dialog.ShowPrompt("title", "first", true);
		Assert.Equal("title", dialog.TitleText.text);
		Assert.Equal("first", dialog.MessageText.text);
		int done = 0;
		// A queued message waits behind the one shown. The first tap brings up "second", and the
		// next tap closes the dialog and runs the handler once.
		dialog.QueueDialog("second", () => { done++; return false; });
		Assert.Equal("first", dialog.MessageText.text);
		dialog.OnTap(null);
		Assert.Equal("second", dialog.MessageText.text);
		Assert.Equal(0, done);
		dialog.OnTap(null);
		Assert.False(dialog.gameObject.activeSelf);
		Assert.Equal(1, done);
		// OK keeps the dialog open when its handler says so; Cancel's handler closes it.
		dialog.ShowChoice("choose", "yes", "no", () => { done += 10; return true; }, () => { done += 100; return false; });
		Assert.Equal("yes", Label(dialog.ConfirmButton.transform));
		Click(dialog.ConfirmButton);
		Assert.True(dialog.gameObject.activeSelf);
		dialog.ShowChoiceWithHandlers("choose", () => false, () => { done += 100; return false; });
		Click(dialog.CancelButton);
		Assert.False(dialog.gameObject.activeSelf);
		// 111 adds up the queue's 1, the confirm handler's 10 and the cancel handler's 100. The
		// cancel of the first choice is never pressed.
		Assert.Equal(111, done);
		// A silent message ignores taps and only goes away through HideDialog.
		dialog.ShowSilent("busy");
		dialog.OnTap(null);
		Assert.True(dialog.gameObject.activeSelf);
		dialog.HideDialog(true);
		Assert.False(dialog.gameObject.activeSelf);
		// A callback may open the next message with its own callback: that one waits for the next tap.
		dialog.ShowWithCallback(null, "third", () => { done++; dialog.ShowWithCallback(null, "fourth", () => { done += 1000; return false; }); return false; });
		dialog.OnTap(null);
		Assert.Equal("fourth", dialog.MessageText.text);
		// The first tap runs only the outer callback, giving 111 + 1 = 112. The nested message's
		// 1000 waits for the second tap and brings the total to 1112.
		Assert.Equal(112, done);
		dialog.OnTap(null);
		Assert.Equal(1112, done);
		// A delayed prompt opens the hidden dialog at once and shows its title and text when the time is up.
		dialog.ShowDelayed("later", "fifth", 0.5f);
		// One second covers the 0.5-second delay, after which the title and text are in place.
		Engine.RunSeconds(1f);
		Assert.Equal("later", dialog.TitleText.text);
		Assert.Equal("fifth", dialog.MessageText.text);
		Assert.True(dialog.PromptRoot.gameObject.activeSelf);
	}

	[Fact]
	public void TheOptionAndConfirmDialogsAnswerTheirButtons()
	{
		GameScreen screen = NewGame();
		int chosen = -1;
		screen.PromptPanel.ShowDialog("title", "message", new string[] { "a", "b" }, choice => chosen = choice);
		Assert.Equal(2, screen.PromptPanel.optionContainer.childCount);
		Click(screen.PromptPanel.optionContainer.GetChild(1).Find("").GetComponent<Button>());
		Assert.Equal(1, chosen);
		Assert.False(screen.PromptPanel.gameObject.activeSelf);
		System.Collections.Generic.List<int> picked = null;
		// With a limit of one, the first toggle switched on closes the overlay and hands over the
		// list { 1 }.
		Hud().LoadingOverlay.Show("pick", 1, new string[] { "x", "y" }, list => picked = list);
		Assert.True(Hud().LoadingOverlay.gameObject.activeSelf);
		Hud().LoadingOverlay.container.GetChild(1).GetComponentInChildren<Toggle>().onValueChanged.Invoke(true);
		Assert.Equal(new int[] { 1 }, picked);
		Assert.False(Hud().LoadingOverlay.gameObject.activeSelf);
		// No code opens the confirm dialog; the mission panel holds one.
		Open(screen.TimerPanel);
		ConfirmDialog confirm = screen.TimerPanel.ConfirmDialog.GetComponent<ConfirmDialog>();
		int answered = 0;
		// Cancel runs only the second action, which adds 10. OnTap then closes the confirm dialog.
		confirm.Show("title", "message", "ok", "cancel", () => answered++, () => answered += 10);
		Assert.Equal("ok", Label(confirm.ConfirmButton.transform));
		Assert.Equal("cancel", Label(confirm.CancelButton.transform));
		Click(confirm.CancelButton);
		Assert.Equal(10, answered);
		confirm.OnTap(null);
		Assert.False(confirm.gameObject.activeSelf);
	}

	[Fact]
	public void ATapClosesTheTopPanel()
	{
		GameScreen screen = NewGame();
		MainScreen hud = Hud();
		hud.OnHelpClick();
		// The idle panel opens after the help panel, so it is on top. The first tap closes it
		// alone and the second tap closes help.
		hud.onXiuxing();
		Engine.RunFrames(1);
		Input.Tap(300f, 400f);
		Engine.RunFrames(2);
		Assert.False(hud.XiuxingPanel.gameObject.activeSelf);
		Assert.True(hud.HelpPanel.gameObject.activeSelf);
		Input.Tap(300f, 400f);
		Engine.RunFrames(2);
		Assert.False(hud.HelpPanel.gameObject.activeSelf);
	}

	[Fact]
	public void ACueReachesTheAudioDeviceUnlessTheSoundIsOff()
	{
		GameScreen screen = NewGame();
		MainScreen hud = Hud();
		Click(screen.HelpButton);
		// LastCallArgs records what reached the audio device: the cue and a volume of 1. Once
		// sound is off, no call is recorded, and the closing line switches sound back on for the
		// tests that follow.
		Assert.Equal(new object[] { "vHV0dG9u", 1f }, AndroidJavaObject.LastCallArgs);
		Click(screen.ItemsButton);
		Click(screen.TipPanel.ToggleButton);
		AndroidJavaObject.LastCallArgs = null;
		Click(screen.HelpButton);
		Assert.Null(AndroidJavaObject.LastCallArgs);
		NativeAudio.GetInstance().soundEnabled = true;
	}
}
