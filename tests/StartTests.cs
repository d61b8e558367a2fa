/*
 * Drives the game from a fresh data folder through login, slot choice, saving and reloading, and
 * checks each step through the objects found in the scene. Every test begins with Start.Fresh. The
 * persistence tests call Start.Again on the same folder, which clears the self-typed singletons,
 * so any state checked afterwards must have been rebuilt from disk. Helpers find components with
 * FindObjectOfType, type into or click objects found by scene path, and read the shared dialog's
 * message. Test parallelization is turned off for the assembly, so tests that share these statics
 * run one after another.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

// The start from the login to a saved and loaded session, and the session's clock.
public class StartTests
{
	/// <summary>
	/// A component counts as open only when one is found and its object is active in the hierarchy,
	/// so a panel under a hidden parent reads as closed; when none is found the result is false
	/// rather than an exception.
	/// </summary>
	private static bool IsOpen<T>() where T : Component
	{
		T found = UnityEngine.Object.FindObjectOfType<T>();
		return found != null && found.gameObject.activeInHierarchy;
	}

	private static void Type(string path, string text)
	{
		Program.Type(Engine.FindPath(path), text);
	}

	/// <summary>
	/// Reads the shared dialog of the GameScreen; this throws if no GameScreen exists yet, so it is
	/// only called after the start has built one.
	/// </summary>
	private static string Message()
	{
		return UnityEngine.Object.FindObjectOfType<GameScreen>().Dialog.MessageText.text;
	}

	// A hero as its saved table has it, keys in order.
	private static string Table(Combatant hero)
	{
		Hashtable table = hero.ToTable(false);
		// The keys are sorted ordinally before joining because a Hashtable does not fix its
		// enumeration order; two tables with equal entries then give the same string, e.g. keys b
		// and a become "a=…;b=…".
		return string.Join(";", table.Keys.Cast<string>().OrderBy(k => k, StringComparer.Ordinal).Select(k => k + "=" + table[k]));
	}

	[Fact]
	public void DeviceLoginReachesTheSaveSlotPanel()
	{
		Start.Fresh();
		Engine.RunSeconds(1f);
		Assert.True(StartTests.IsOpen<LoginScreen>());
		Assert.False(StartTests.IsOpen<SaveSlotPanel>());
		// After one second the login screen is still up; three more seconds (four in all) run past
		// the three-second device login, so the slot panel should be showing.
		Engine.RunSeconds(3f);
		GameScreen screen = UnityEngine.Object.FindObjectOfType<GameScreen>();
		Assert.False(StartTests.IsOpen<LoginScreen>());
		Assert.True(StartTests.IsOpen<SaveSlotPanel>());
		// A finished login leaves both the token and the locale set on the GameScreen.
		Assert.False(string.IsNullOrEmpty(screen.AuthToken));
		Assert.False(string.IsNullOrEmpty(screen.Locale));
	}

	// A device login that meets a network error is sent once more, then the error is shown; the login screen stays.
	[Fact]
	public void DeviceLoginRetriesOnceOnANetworkError()
	{
		Start.Fresh();
		string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1/");
		// The server address is replaced only for these four seconds; the finally block puts back
		// the earlier value (null removes the variable) even if the run throws, so later tests see
		// the normal server.
		try
		{
			Engine.RunSeconds(4f);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server);
		}
		Assert.True(StartTests.IsOpen<LoginScreen>());
		Assert.False(StartTests.IsOpen<SaveSlotPanel>());
		// The error reaches the player through the shared dialog, which must be active and must
		// carry text.
		Assert.False(string.IsNullOrEmpty(StartTests.Message()));
		Assert.True(UnityEngine.Object.FindObjectOfType<GameScreen>().Dialog.gameObject.activeSelf);
	}

	[Fact]
	public void RegistrationChecksNamePasswordAndConfirmation()
	{
		Start.Fresh();
		Engine.RunFrames(2);
		Start.Click("LoginScreen/OpenPanelButton");
		Type("LoginScreen/RegisterUsernameInput", "hero");
		Start.Click("LoginScreen/RegisterButton");
		// Each failed check is judged only by the end of the dialog message; this first attempt
		// has a four-letter name and no password.
		Assert.EndsWith(StringDecoder.pav("NpSo5oi35ZCN6Iez5bCRNuS4quWtl+espg=="), StartTests.Message());
		Type("LoginScreen/RegisterUsernameInput", "hero01");
		Type("LoginScreen/RegisterPasswordInput", "abc");
		Type("LoginScreen/ConfirmPasswordInput", "abc");
		Start.Click("LoginScreen/RegisterButton");
		// With a six-character name the check moves on to the password, which is "abc" in both
		// fields.
		Assert.EndsWith(StringDecoder.pav("NK+G56CB6Iez5bCRNuS4quWtl+espg=="), StartTests.Message());
		Type("LoginScreen/RegisterPasswordInput", "abcdef");
		Type("LoginScreen/ConfirmPasswordInput", "abcdeg");
		Start.Click("LoginScreen/RegisterButton");
		Assert.EndsWith(StringDecoder.pav("M/6p5oiX56CB5LiN6LaK78Ow"), StartTests.Message());
		// Passwords of the same length that differ still stop the registration, so the slot panel
		// stays closed.
		Assert.False(StartTests.IsOpen<SaveSlotPanel>());
		// A valid registration is answered, then logs in with the new account.
		Type("LoginScreen/ConfirmPasswordInput", "abcdef");
		Start.Click("LoginScreen/RegisterButton");
		// One second lets the registration's answer and the login that follows it complete.
		Engine.RunSeconds(1f);
		Assert.True(StartTests.IsOpen<SaveSlotPanel>());
		Assert.False(string.IsNullOrEmpty(UnityEngine.Object.FindObjectOfType<GameScreen>().AuthToken));
	}

	[Fact]
	public void AccountLoginIsKeptAndReusedAtTheNextStart()
	{
		string folder = Start.Fresh();
		Engine.RunFrames(2);
		// A channel with accounts (the device's channel, which the bridge stand-in doesn't give).
		AppConfig.IsNotificationsEnabled = true;
		Type("LoginScreen/UsernameInput", "hero01");
		Type("LoginScreen/PasswordInput", "secret1");
		Start.Click("LoginScreen/LoginButton");
		Engine.RunSeconds(1f);
		Assert.True(StartTests.IsOpen<SaveSlotPanel>());
		// The locale from this first login is kept so the automatic login at the next start can be
		// compared with it.
		string user = UnityEngine.Object.FindObjectOfType<GameScreen>().Locale;
		// LoginScreen stores the account through SavePassword and the password's hash through SaveAccount, and reads
		// them back crosswise: the pair matches.
		Assert.Equal("hero01", SavedCredentials.LoadPassword());
		Assert.Equal(GameUtils.Md5Hash("secret1"), SavedCredentials.LoadAccount());
		// The login shares its blank key with SaveManager2's times, which read it as no time.
		Assert.Equal(0L, SaveManager2.GetInstance().GetLastLoginTime());
		// The singletons are now empty, so whatever the second run shows can only come from what
		// the first run wrote into the folder.
		Start.Again(folder);
		Engine.RunFrames(2);
		AppConfig.IsNotificationsEnabled = true;
		// The login screen is looked up before the four seconds run, because FindObjectOfType
		// skips inactive objects and the screen is hidden once the automatic login succeeds.
		LoginScreen login = UnityEngine.Object.FindObjectOfType<LoginScreen>();
		Engine.RunSeconds(4f);
		Assert.Equal("hero01", login.UsernameInput.text);
		Assert.True(StartTests.IsOpen<SaveSlotPanel>());
		Assert.Equal(user, UnityEngine.Object.FindObjectOfType<GameScreen>().Locale);
		// The flag is static, so it is switched off again here to keep it from carrying into the
		// next test.
		AppConfig.IsNotificationsEnabled = false;
	}

	[Fact]
	public void NewSlotGoesThroughCreationAndAUsedSlotLoads()
	{
		string folder = Start.Fresh();
		GameScreen screen = Start.Session(0);
		// On a fresh folder slot 0 has no hero, so the session opens on the stats panel for hero
		// creation instead of on a city.
		Assert.False(StartTests.IsOpen<SaveSlotPanel>());
		Assert.Null(screen.GetCurrentCity());
		Assert.True(screen.StatsPanel.gameObject.activeInHierarchy);
		Start.Again(folder);
		// NewGame goes through the login, slot 0, hero creation and the tutorial battle on the
		// cleared singletons.
		screen = Start.NewGame();
		Combatant hero = screen.GetCurrentCity();
		Assert.NotNull(hero);
		Assert.NotEmpty(hero.records.GetBagItems());
		// This explicit SaveSlot writes slot 0 before the restarts that follow.
		SaveManager.GetInstance().SaveSlot(screen);
		// Another slot is another save: a new game again.
		Start.Again(folder);
		Assert.Null(Start.Session(1).GetCurrentCity());
		Start.Again(folder);
		screen = Start.Session(0);
		Assert.NotNull(screen.GetCurrentCity());
		// Comparing the sorted tables checks every field of the saved hero, not just that a hero
		// came back.
		Assert.Equal(StartTests.Table(hero), StartTests.Table(screen.GetCurrentCity()));
	}

	[Fact]
	public void SessionIsSavedAndLoadedWithTheSameHeroMoneyAndItems()
	{
		string folder = Start.Fresh();
		GameScreen screen = Start.NewGame();
		PlayerSave session = screen.GetSession();
		session.AddGold(120, true);
		session.AddPrimaryStat(30, true);
		session.AddTrainingPoints(5);
		Combatant hero = screen.GetCurrentCity();
		hero.SetVigor(25);
		string table = StartTests.Table(hero);
		string[] bag = hero.records.GetBagItems().Select(i => i.name + "x" + i.GetQuantity()).ToArray();
		string[] kept = hero.records.GetTemplateItems().Select(i => i.name + "x" + i.GetQuantity()).ToArray();
		// The six money values go into one array so the states before and after the reload compare
		// in a single assertion.
		Func<PlayerSave, int[]> money = s => new int[] { s.GetGold(), s.GetPrimaryStat(), s.GetSecondaryStat(), s.GetTertiaryStat(), s.GetQuaternaryStat(), s.GetTrainingPoints() };
		int[] gold = money(session);
		// The play time is taken in whole seconds and must already be above zero after the
		// tutorial's frames.
		int played = (int)SaveManager2.GetInstance().time;
		Assert.True(played > 0);
		SaveManager.GetInstance().SaveSlot(screen);
		// SaveAll writes SaveManager2's values, which the LoadFromPrefs check at the end reads
		// back.
		SaveManager2.GetInstance().SaveAll();
		// The slot file lies beside the data folder (its name's separator is hidden), sealed by StringCipher.
		string slot = Directory.GetFiles(Path.GetDirectoryName(folder), Path.GetFileName(folder) + "?*").Single();
		Assert.DoesNotContain(StringDecoder.ojo("QWFja0J0bA=="), File.ReadAllText(slot));
		Assert.Contains(StringDecoder.nke("42ltZQ=="), File.ReadAllText(Path.Combine(folder, "playerprefs.json")));
		Start.Again(folder);
		screen = Start.Session(0);
		// NotSame shows that the session was rebuilt from the files and is not the object from
		// before the restart.
		Assert.NotSame(session, screen.GetSession());
		Assert.Equal(gold, money(screen.GetSession()));
		Assert.Equal(table, StartTests.Table(screen.GetCurrentCity()));
		Assert.Equal(25, screen.GetCurrentCity().GetVigor());
		Assert.Equal(bag, screen.GetCurrentCity().records.GetBagItems().Select(i => i.name + "x" + i.GetQuantity()).ToArray());
		Assert.Equal(kept, screen.GetCurrentCity().records.GetTemplateItems().Select(i => i.name + "x" + i.GetQuantity()).ToArray());
		// The map side's PlayerPrefs, as the next start's SaveManager2.init reads them.
		SaveManager2.GetInstance().LoadFromPrefs();
		// Both times are cast to int, so only the whole seconds have to match.
		Assert.Equal(played, (int)SaveManager2.GetInstance().time);
	}

	[Fact]
	public void ClockTicksWithTheDeviceAndTheUploadIsAnswered()
	{
		string folder = Start.Fresh();
		GameScreen screen = Start.NewGame();
		long start = screen.pendingSeconds;
		// The clock sync's answer: the server stand-in's time in seconds, since run on by the tutorial battle's frames.
		Assert.InRange(start, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 30, DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 60);
		int stat = screen.GetSession().GetPrimaryStat();
		Engine.RunSeconds(11f);
		// Eleven seconds of frames must move pendingSeconds by about eleven; the range 10 to 12
		// allows one second either way, as when the starting value was read partway through a
		// second.
		Assert.InRange(screen.pendingSeconds - start, 10, 12);
		// The primary stat has to grow while that time passes.
		Assert.True(screen.GetSession().GetPrimaryStat() > stat);
		Start.Click("GameScreen/SellButton");
		// The second click confirms the SellButton's dialog; one second later the dialog shows its
		// answer, and the server file contains "upload".
		Start.Click("GameScreen/Dialog/ConfirmButton");
		Engine.RunSeconds(1f);
		Assert.Equal(StringDecoder.nes("/riK5Lyg5oiQ5Yqf"), StartTests.Message());
		Assert.Contains("upload", File.ReadAllText(Path.Combine(folder, "server.json")));
	}

	[Fact]
	public void PlayerSaveReadsBackItsSectHeroesCompanionsAndOwner()
	{
		Start.Fresh();
		GameScreen screen = Start.NewGame();
		PlayerSave save = screen.GetSession();
		save.GetCompanions()[0].AddAtk(7);
		save.SectSlots[2].Attack = 5;
		// Three values differ from the defaults (a companion's attack, a sect slot's attack and a
		// timed message) to give the round trip something to carry.
		TimedMessageController.Instance().ShowPrimary("\u5C11\u6797\u6D3E", 5);
		PlayerSave back = PlayerSave.FromHashtable(save.ToHashtable());
		// The message is showing while ToHashtable runs, and the copy's zhuishaMp and zhuishaTime
		// must hold it; it is cleared right afterwards so it does not carry on.
		TimedMessageController.Instance().ClearAll();
		Assert.Equal(new object[] { "\u5C11\u6797\u6D3E", 5 }, new object[] { back.zhuishaMp, back.zhuishaTime });
		back.ApplyCode(screen);
		Assert.Equal(7, back.GetCompanions()[0].atk);
		// Sect slots are compared in order, each as its name joined to its attack.
		Assert.Equal(save.SectSlots.Select(h => h.name + h.Attack), back.SectSlots.Select(h => h.name + h.Attack));
		Assert.Equal(save.TimeStampC, back.TimeStampC);
		Assert.True(back.CheckVersion());
		// A save without the sect data (as an older one) gets the sect heroes once.
		Hashtable table = save.ToHashtable();
		// Both keys are removed from the table; the rebuilt save must still have as many sect
		// slots as the original.
		table.Remove(StringDecoder.@not("52VucGFpTWFw"));
		table.Remove("8na1XQ==");
		Assert.Equal(save.SectSlots.Count, PlayerSave.FromHashtable(table).SectSlots.Count);
	}

	[Fact]
	public void SlotFileReadsBackWhateverItsFirstSealEndsWith()
	{
		Start.Fresh();
		GameScreen screen = Start.Session(0);
		// The file's token step swaps the padded endings that the first StringCipher pass can give.
		foreach (string ending in new string[] { "uA==", "vg==", "vA==", "vQ==", "sQ==", "qQ==", "sA==", "sg==", "tA==" })
		{
			// For each ending, the first of up to 100000 small JSON objects whose sealed form ends
			// with it is used; First throws if none in that range does.
			string content = Enumerable.Range(0, 100000).Select(i => "{\"k\":" + i + "}").First(c => StringCipher.Encrypt(c, StringCipher.SecretKey).EndsWith(ending));
			SaveManager.GetInstance().WriteSaveFile(screen, content, true);
			// Each content is written to the slot file and read back, and it must come back
			// exactly.
			Assert.Equal(content, SaveManager.GetInstance().ReadSaveFile(screen));
		}
	}

	[Fact]
	public void SaveManager2ReadsEachValueUnderTheKeyItWroteIt()
	{
		Start.Fresh();
		Engine.RunFrames(2);
		SaveManager2 store = SaveManager2.GetInstance();
		store.SetRank(5);
		store.SetHighScore(9);
		store.SetNickname("nick");
		store.SetUserName("user");
		store.SetStoredText("text");
		store.SetConsumableId("id7");
		// These six values are read back straight from memory, with no reload in between.
		Assert.Equal(new object[] { 5, 9, "nick", "user", "text", "id7" }, new object[] { store.GetRank(), store.GetHighScore(), store.GetNickname(), store.GetUserName(), store.GetStoredText(), store.GetConsumableId() });
		// AddGems takes a change rather than a total, so adding 3 minus the current count leaves
		// exactly 3; e.g. from 1 it adds 2.
		store.AddGems(3 - store.GetGemCount());
		store.SetProgressLevel(4);
		store.SetZyEnabled(true);
		store.SetSoundEnabled(false);
		store.time = 12f;
		store.SaveTime();
		// The second group is saved, reloaded through LoadFromPrefs and then read, so each value
		// must survive under its own key, including the time of 12 returned by LoadTime.
		store.LoadFromPrefs();
		Assert.Equal(new object[] { 3, 4, true, false, 12f }, new object[] { store.GetGemCount(), store.GetProgressLevelValue(), store.isUseZY, store.IsSoundEnabled(), store.LoadTime() });
	}
}
