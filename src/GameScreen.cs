/*
 * Runs the main game screen by tying the UI panels and buttons to the loaded player save and to
 * several singleton managers. Awake applies the stored speed and audio settings, and Initialize
 * loads the save slot, binds the managers to this screen, and either starts the new-player intro
 * or opens the map before starting a server time sync. SyncRequest turns the server timestamp into
 * offline gains and seeds pendingSeconds, which FixedUpdate then advances about once per second of
 * native time. Bus events come in through OnEvent into HandleEvent, which sends each kind to one
 * panel or to a default set. Save upload, notice offers and level-up run as chains of dialog
 * callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class GameScreen : ScreenBehaviour
{
    public MessageDialog Dialog;
    public OptionDialog ExtraPanel;
    public EncounterPanel InfoPanel;
    public BattleView Board;
    public UnitDetailPanel ShopPanel;
    public ItemDetailPanel HelpPanel;
    public Button SettingsButton;
    public Button SellButton;
    public Button InfoButton;
    /// <summary>
    /// Filled in Initialize from SaveManager after LoadSlot, so any member that reads it needs
    /// Initialize to have run first.
    /// </summary>
    private PlayerSave playerSave;
    public CardListView RankPanel;
    public MenuListPanel MessageHandler;
    public MissionPanel TimerPanel;
    public ItemPanel EventHandler;
    public DialogView StatsPanel;
    public SkillListPanel BuildingPanel;
    public WaveSpawner ActivityPanel;
    public QuantityDialog MailPanel;
    public Text DateText;
    public PersonalInfoPanel ProductionPanel;
    public SuiconPanel RewardPanel;
    public MapPanel Hud2;
    public Button BackButton;
    public Button SupportButton;
    public ProgressPanel MissionPanel;
    public ProgressPopup ChatPanel;
    public DialogPanel PromptPanel;
    public UiPanel NotificationPanel;
    public StatusPanel TutorialPanel;
    public ResourceListPanel ResetPanel;
    public UpgradePanel BuildPanel;
    public ChallengePanel EventPanel;
    public Button TopButton;
    public Button BuildButton;
    public Button CloseButton;
    public Button ItemsButton;
    public Button UpgradeButton;
    public Button PurchaseButton;
    public ItemListPanel ExtraHandler;
    public Transform ListRoot;
    /// <summary>
    /// Native time of the last FixedUpdate tick, compared against a 1000 step, so the tick rate is
    /// tied to native time rather than to Time.timeScale.
    /// </summary>
    private long lastTickTime;
    /// <summary>
    /// When true, RefreshAll returns at once and game time does not advance.
    /// </summary>
    public bool IsFrozen;
    public GameObject ShopBackdrop;
    public Button HelpButton;
    /// <summary>
    /// Appended to a fixed prefix to form the value of one header in both the sync and the post
    /// requests.
    /// </summary>
    public string AuthToken;
    public string Locale;
    public string Channel;
    /// <summary>
    /// Passed to SaveManager.WriteSaveFile when the save is uploaded.
    /// </summary>
    public int Version;
    public GameObject LoadingIndicator;
    public AudioSource Speaker;
    public OptionsPanel TipPanel;
    public Button RedeemButton;
    public Transform DetailRoot;
    /// <summary>
    /// Gate for FixedUpdate and OnApplicationPause; it stays false when the save fails its version
    /// check in Initialize.
    /// </summary>
    private bool isLoaded;
    /// <summary>
    /// Guard that limits BeginSync to one retry per ResetSync.
    /// </summary>
    private bool isSyncing;
    /// <summary>
    /// Guard that limits SendPost to one retry per RetryPost, and marks when a second failure
    /// should show its error instead.
    /// </summary>
    private bool isPosting;
    /// <summary>
    /// Accumulates fixed-step time between ticks and is reset to zero on each tick and when the app
    /// pauses.
    /// </summary>
    private float tickTimer;
    /// <summary>
    /// Last server time from a successful sync, in seconds.
    /// </summary>
    public long serverTime;
    /// <summary>
    /// Running clock in seconds, seeded by sync and incremented once per tick; zero means no sync
    /// has completed since start or since the last resume, so FixedUpdate does not tick.
    /// </summary>
    public long pendingSeconds;
    /// <summary>
    /// Lets the sync save the slot after offline gains only the first time during this screen's
    /// life.
    /// </summary>
    private bool firstSync = true;
    /// <summary>
    /// Set true by Initialize and by the deferred step of ScheduleRefresh.
    /// </summary>
    public bool canRefresh = true;
    /// <summary>
    /// Cache for BuildNameList; an empty value means it has not been built yet.
    /// </summary>
    private string cachedNames = "";

    /// <summary>
    /// Reads the speed preference, which defaults to 1: a value of 0 gives timeScale 1.0, 1 gives
    /// 1.6 and 2 gives 2.4, while any other value leaves timeScale unchanged. It then points the
    /// NativeAudio singleton at this screen and at the AudioSource on a named child, and copies the
    /// sound and music toggles from OptionsPanel.
    /// </summary>
    private void Awake()
    {
        switch (PlayerPrefs.GetInt(StringDecoder.nex("V1ItbWU="), 1))
        {
            case 0:
                Time.timeScale = 1.0F;
                break;
            case 1:
                Time.timeScale = 1.6F;
                break;
            case 2:
                Time.timeScale = 2.4F;
                break;
        }

        NativeAudio.GetInstance().SetContext(this);
        // Needs a child with this name that carries an AudioSource, because the result of Find is
        // used without a null check.
        NativeAudio.GetInstance().sfxSource = transform.Find(StringDecoder.nex("UHVkaW8=")).GetComponent<AudioSource>();
        NativeAudio.GetInstance().soundEnabled = OptionsPanel.GetToggleState();
        PurchaseShop.SetFrameRate();
        if (!OptionsPanel.GetMusicState())
        {
            Speaker.Stop();
        }
        Speaker.volume = 0.5f;
    }

    /// <summary>
    /// The order matters. LoadSlot must run before GetSaveData, and the version check must pass
    /// before any manager is bound to this screen. If the check fails, the method returns with
    /// isLoaded false, so no button handlers are added, no sync starts, and FixedUpdate stays idle.
    /// </summary>
    public void Initialize()
    {
        canRefresh = true;
        Board.Dialogue = new StageController(this);
        // Every bus event then reaches HandleEvent through OnEvent.
        EventBus.GetInstance().AddListener(registrationHandle = new EventListener(OnEvent));
        SaveManager.GetInstance().LoadSlot(this);
        isLoaded = true;
        playerSave = SaveManager.GetInstance().GetSaveData();
        if (playerSave.CheckVersion() == false)
        {
            isLoaded = false;
            return;
        }
        RedeemButton.gameObject.SetActive(playerSave.IsEntertainment);
        CardFactory.GetInstance().SetSession(this);
        TimedMessageController.Instance().SetContext(this);
        UnitCatalog.GetInstance().Initialize(this);
        GameManager.GetInstance().SetContext(this);
        TaskManager.Instance().SetOwner(this);
        RewardedAdManager.GetInstance().Bind(this);
        TimedMessageController.Instance().RestoreSavedMessage();
        // Seeds the tick clock so that the first FixedUpdate tick waits a full 1000 of native
        // time.
        lastTickTime = NativeAudio.GetInstance().GetCurrentTime();
        Board.HudController = new ActionMenu(Board);
        // A save with no team belongs to a new player, so the intro dialog runs and creates the
        // leader; otherwise the map opens.
        if (playerSave.GetTeam() == null)
        {
            Hud2.EnsureInitialized();
            StartIntroDialog();
        }
        else
        {
            Hud2.Open(false);
        }
        // Gives the team the first companion whose SavedText matches, as its gear; break stops the
        // loop at that first match.
        if (GetCurrentCity() != null)
        {
            foreach (CharacterStats head in GetSession().GetCompanions())
            {
                if (head.SavedText == StringDecoder.ney("eri76KeS"))
                {
                    GetCurrentCity().gear = head;
                    break;
                }
            }
        }
        RefreshBuild();
        CloseButton.onClick.AddListener(OnCloseButtonClick);
        HelpButton.onClick.AddListener(OnHelpButtonClick);
        BuildButton.onClick.AddListener(OnBuildButtonClick);
        SellButton.onClick.AddListener(OnSellButtonClick);
        ItemsButton.onClick.AddListener(OnItemsButtonClick);
        PurchaseButton.onClick.AddListener(OnPurchaseButtonClick);
        UpgradeButton.onClick.AddListener(OnUpgradeButtonClick);
        InfoButton.onClick.AddListener(OnInfoButtonClick);
        // The support button is shown and wired only when the native image URL equals this
        // constant.
        if (NativeAudio.GetInstance().getImageUrl() == StringDecoder.ney(""))
        {
            SupportButton.gameObject.SetActive(true);
            SupportButton.onClick.AddListener(delegate ()
            {
                NativeAudio.GetInstance().goToMore();
            });
        }
        // The date label is filled before the first sync, because the sync only moves the clocks
        // and does not redraw the label.
        UpdateDateText();
        RestartSync();
    }

    public string FormatName(string a)
    {
        return TextCipher.Decrypt(a);
    }

    /// <summary>
    /// Builds the string only while the cache is empty. On that pass it also gives each
    /// ShopItemButton under ListRoot its child index, so later calls neither renumber the buttons
    /// nor reread them. If every child name is empty the cache stays empty and the loop runs again
    /// on the next call. Each child must carry a ShopItemButton.
    /// </summary>
    public string BuildNameList()
    {
        if (cachedNames.Length == 0)
        {
            for (int i = 0; i < ListRoot.childCount; i++)
            {
                ShopItemButton watch = ListRoot.GetChild(i).GetComponent<ShopItemButton>();
                watch.ItemIndex = i;
                if (watch.name != null && watch.name.Length > 0)
                {
                    cachedNames += FormatName(watch.name);
                }
            }
        }
        return cachedNames;
    }

    public void RefreshBuild()
    {
        GetCurrentCity();
    }

    /// <summary>
    /// Queues the intro script on Board.Dialogue. The steps are lines of talk, then a two-way
    /// choice that creates the leader after a confirmation, then a six-way school choice that
    /// applies a preset after another confirmation, and finally a closing line whose callback
    /// starts DelayedRefreshRoutine. RefreshBoard is called only after every event has been queued.
    /// </summary>
    private void StartIntroDialog()
    {
        Board.Dialogue.AddDialogEvent(StringDecoder.nez("F3VyZW4z"), StringDecoder.nez(""), null);
        Board.Dialogue.AddDialogEvent(StringDecoder.nez("F3VyZW5femo="), StringDecoder.nez(""), null);
        Board.Dialogue.AddDialogEvent(StringDecoder.nez("F3VyZW4z"), StringDecoder.nez(""), null);
        Board.Dialogue.AddDialogEvent(StringDecoder.nez("F3VyZW4z"), StringDecoder.nez(""), null);
        Board.Dialogue.AddDialogEvent(StringDecoder.nez("F3VyZW5femo="), StringDecoder.nez(""), null);
        Board.Dialogue.AddDialogEvent(StringDecoder.nez("F3VyZW4z"), StringDecoder.nez(""), null);
        Board.Dialogue.AddDialogEvent(StringDecoder.nez("F3VyZW4z"), StringDecoder.nez(""), null);
        Board.Dialogue.AddDialogEvent(StringDecoder.nez("F3VyZW4z"), StringDecoder.nez(""), null);
        Board.Dialogue.AddDialogEvent(StringDecoder.nez("F3VyZW5femo="), StringDecoder.nez(""), null);
        Board.Dialogue.AddDialogEvent(StringDecoder.nez(""), StringDecoder.nez(""), null);
        // Shared by both choice closures: the first choice assigns it and the school choice reads
        // it, so the school preset relies on the leader choice having been confirmed first.
        Combatant leader = null;
        Board.Dialogue.AddChoiceEvent(new string[] { StringDecoder.nez("FWNsX+eUtw=="), StringDecoder.nez("") }).OptionSelected += delegate (int index, List<Button> buttons)
        {
            switch (index)
            {
                case 0:
                    Dialog.ShowChoiceWithHandlers(StringDecoder.nem(""), delegate
                    {
                        leader = CreateLeader(StringDecoder.nen(""), StringDecoder.nen(""));
                        return false;
                    }, delegate { return false; }, false);
                    return;
                case 1:
                    Dialog.ShowChoiceWithHandlers(StringDecoder.nem(""), delegate
                    {
                        leader = CreateLeader(StringDecoder.neo("baWz5Li76KeS"), StringDecoder.neo("baWz5Li7"));
                        return false;
                    }, delegate { return false; }, false);
                    return;
            }
        };
        Board.Dialogue.AddDialogEvent(StringDecoder.nez(""), StringDecoder.nez(""), null);
        // The clicked button is looked up as buttons[index], so the button order has to match the
        // order of these six option labels.
        Board.Dialogue.AddChoiceEvent(new string[] { StringDecoder.nez(""), StringDecoder.nez(""), StringDecoder.nez("FWNsX+eZvue/juiwtw=="), StringDecoder.nez(""), StringDecoder.nez(""), StringDecoder.nez("") }).OptionSelected += delegate (int index, List<Button> buttons)
        {
            // An index outside 0 to 5 leaves prompt null when it is passed to the confirmation
            // dialog.
            string prompt = null;
            switch (index)
            {
                case 0:
                    prompt = UnitCatalog.GetInstance().MapCode(StringDecoder.nep("")) + StringDecoder.nep("");
                    break;
                case 1:
                    prompt = UnitCatalog.GetInstance().MapCode(StringDecoder.nep("")) + StringDecoder.nep("");
                    break;
                case 2:
                    prompt = UnitCatalog.GetInstance().MapCode(StringDecoder.nep("")) + StringDecoder.nep("");
                    break;
                case 3:
                    prompt = UnitCatalog.GetInstance().MapCode(StringDecoder.nep("")) + StringDecoder.nep("");
                    break;
                case 4:
                    prompt = UnitCatalog.GetInstance().MapCode(StringDecoder.nep("")) + StringDecoder.nep("");
                    break;
                case 5:
                    prompt = UnitCatalog.GetInstance().MapCode(StringDecoder.nep("")) + StringDecoder.nep("");
                    break;
            }
            Dialog.ShowChoiceWithHandlers(prompt, delegate
            {
                ApplyBuildingPreset(leader, buttons[index]);
                return false;
            }, delegate { return false; }, false);
        };
        Board.Dialogue.AddDialogEvent(StringDecoder.nez(""), StringDecoder.nez(""), delegate
        {
            StartCoroutine(DelayedRefreshRoutine());
        });
        Board.Dialogue.RefreshBoard();
    }

    /// <summary>
    /// Creates the leader card from the factory, gives it the display name, and makes it the save's
    /// team. It then sets pro level 0, gives it a fresh Backpack, and refreshes the stats panel.
    /// Because SetTeam receives the same object, the later records assignment is also seen through
    /// GetCurrentCity.
    /// </summary>
    private Combatant CreateLeader(string cardName, string displayName)
    {
        Combatant leader = CardFactory.GetInstance().CreateCard(cardName, 0, -1, false, 1f);
        leader.name = displayName;
        playerSave.SetTeam(leader);
        leader.SetProLevel(0);
        leader.records = new Backpack();
        StatsPanel.Refresh();
        return leader;
    }

    /// <summary>
    /// Reads the school from the clicked button's child Text label and stores it in menPai, then
    /// tests it through an else-if chain so that only the first matching branch applies. Each
    /// branch grants items, flat stats and skills, plus masteries as a fraction of GetStatCap
    /// truncated by the int cast: with a cap of 55, 0.18f gives 9.9, which becomes 9. Every leader,
    /// whichever branch matched or if none did, also gets 4 of the shared item below.
    /// </summary>
    private void ApplyBuildingPreset(Combatant leader, Button button)
    {
        leader.menPai = button.GetComponentInChildren<Text>().text;
        UnitCatalog.GetInstance().CreateQuery();
        string school = leader.menPai;
        if (school == StringDecoder.neq(""))
        {
            leader.records.AddItem(StringDecoder.neq("75OB5ouz5aWX"), 1);
            leader.records.AddItem(StringDecoder.neq(""), 1);
            leader.AddAtk(15);
            leader.AddDef(30);
            leader.AddFireMastery((int)(leader.GetStatCap() * 0.18f), false);
            leader.AddSpearMastery((int)(leader.GetStatCap() * 0.18f), false);
            leader.LearnSkills(new string[] { StringDecoder.neq("") });
        }
        else if (school == StringDecoder.neq(""))
        {
            leader.records.AddItem(StringDecoder.neq("4Zqu5ouz5aWX"), 1);
            leader.records.AddItem(StringDecoder.neq(""), 1);
            leader.AddAtk(30);
            leader.AddBladeMastery((int)(leader.GetStatCap() * 0.15f), false);
            leader.AddSwordMastery((int)(leader.GetStatCap() * 0.15f), false);
            leader.AddSpearMastery((int)(leader.GetStatCap() * 0.15f), false);
            leader.AddFireMastery((int)(leader.GetStatCap() * 0.15f), false);
            leader.AddStaffMastery((int)(leader.GetStatCap() * 0.15f), false);
            leader.LearnSkills(new string[] { StringDecoder.neq("") });
        }
        else if (school == StringDecoder.neq(""))
        {
            leader.records.AddItem(StringDecoder.neq("75W/5byT"), 1);
            leader.records.AddItem(StringDecoder.neq("47yv5byT"), 1);
            leader.LearnSkills(new string[] { StringDecoder.neq("") });
            leader.AddBowMastery((int)(leader.GetStatCap() * 0.2f), false);
            leader.AddSpd(40);
        }
        else if (school == StringDecoder.neq(""))
        {
            leader.records.AddItem(StringDecoder.neq(""), 1);
            leader.records.AddItem(StringDecoder.neq("47yv5YiA"), 1);
            leader.records.AddItem(StringDecoder.neq(""), 1);
            leader.LearnSkills(new string[] { StringDecoder.neq("") });
            leader.AddBladeMastery((int)(leader.GetStatCap() * 0.08f), false);
            leader.AddSwordMastery((int)(leader.GetStatCap() * 0.08f), false);
            leader.AddSpearMastery((int)(leader.GetStatCap() * 0.08f), false);
            leader.AddFireMastery((int)(leader.GetStatCap() * 0.08f), false);
            leader.AddStaffMastery((int)(leader.GetStatCap() * 0.08f), false);
            leader.AddBowMastery((int)(leader.GetStatCap() * 0.08f), false);
            leader.AddWaterMastery((int)(leader.GetStatCap() * 0.08f), false);
            leader.AddAtk(15);
            leader.AddSpd(15);
            leader.AddDef(15);
            leader.AddNl(15);
        }
        else if (school == StringDecoder.neq(""))
        {
            leader.records.AddItem(StringDecoder.neq(""), 1);
            leader.records.AddItem(StringDecoder.neq("75OB5YiA"), 1);
            leader.LearnSkills(new string[] { StringDecoder.neq("") });
            leader.AddBladeMastery((int)(leader.GetStatCap() * 0.18f), false);
            leader.AddStaffMastery((int)(leader.GetStatCap() * 0.18f), false);
            leader.HealMaxHp(400, true);
            leader.AddNl(15);
        }
        else if (school == StringDecoder.neq(""))
        {
            leader.records.AddItem(StringDecoder.neq("75W/5YmR"), 1);
            leader.records.AddItem(StringDecoder.neq("75iU5YmR"), 1);
            leader.LearnSkills(new string[] { StringDecoder.neq("") });
            leader.AddSwordMastery((int)(leader.GetStatCap() * 0.2f), false);
            leader.AddNl(30);
        }
        leader.records.AddItem(StringDecoder.neq(""), 4);
        RefreshBuild();
        StatsPanel.Refresh();
    }

    /// <summary>
    /// The argument is not used. The first call after ResetSync starts a retry request to this
    /// method's own URL, and later calls do nothing until ResetSync clears isSyncing again. So when
    /// SyncRequest fails twice, the second error stops without a further retry.
    /// </summary>
    public void BeginSync(string a)
    {
        if (isSyncing == false)
        {
            StartCoroutine(SyncRequest(StringDecoder.nfa("")));
            isSyncing = true;
        }
    }

    /// <summary>
    /// Clears the retry guard before starting a fresh request, so that one failure of that request
    /// can still retry once.
    /// </summary>
    public void ResetSync()
    {
        isSyncing = false;
        StartCoroutine(SyncRequest(StringDecoder.nfb("")));
    }

    public void RestartSync()
    {
        ResetSync();
    }

    /// <summary>
    /// GETs the sync URL with one header built from a fixed prefix plus AuthToken, and waits for
    /// the reply. An error that contains a given substring shows a silent dialog, and any other
    /// error goes to BeginSync. A success code turns the server timestamp into seconds, applies
    /// offline gains and stores the stamp, while two other codes show silent dialogs.
    /// </summary>
    private IEnumerator SyncRequest(string url)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add(StringDecoder.ner(""), StringDecoder.ner("AWVhcmVyIA==") + AuthToken);
        WWW www = new WWW(url, null, headers);
        yield return www;
        if (www.error != null)
        {
            if (www.error.Contains(StringDecoder.ner("dzAx")))
            {
                Dialog.HideDialog(false);
                Dialog.ShowSilent(StringDecoder.ner(""));
            }
            else
            {
                BeginSync(www.error);
            }
            yield break;
        }
        JsonData json = JsonMapper.ToObject(www.text);
        string code = json[StringDecoder.ner("IG9kZQ==")].ToString();
        if (code == StringDecoder.ner("cTAw"))
        {
            // The server value is divided by 1000, turning milliseconds into seconds: 5000 becomes
            // 5.
            serverTime = long.Parse(json[StringDecoder.ner("")].ToString()) / 1000L;
            pendingSeconds = serverTime;
            long saved = playerSave.TimeStampC;
            // Gains apply only when a stamp was saved before (it is above zero) and the server
            // time is later. For example, with saved at 1000 and a server time of 1600, elapsed is
            // 600 and those 600 seconds go to the tasks, the minute tick and the rotation. The int
            // casts assume the gap fits in an int.
            if (pendingSeconds > saved && saved > 0L)
            {
                long elapsed = pendingSeconds - saved;
                TaskManager.Instance().ApplyPeriodicGains((int)elapsed, true);
                playerSave.ProcessMinuteTick((int)elapsed, true);
                playerSave.ProcessRotation((int)elapsed, true);
                playerSave.TimeStampC = pendingSeconds;
                // Saves only on the first sync that applied gains, and only while the battle board
                // is hidden.
                if (firstSync && !Board.gameObject.activeSelf)
                {
                    firstSync = false;
                    SaveManager.GetInstance().SaveSlot(this);
                }
            }
            // The stamp is stored even when no gains were applied, so a first run with saved at 0
            // starts its later offline gaps from this server time.
            playerSave.TimeStampC = pendingSeconds;
        }
        else if (code == StringDecoder.ner("cTAxMQ=="))
        {
            Dialog.HideDialog(false);
            Dialog.ShowSilent(StringDecoder.ner(""));
        }
        else if (code == StringDecoder.ner(""))
        {
            Dialog.HideDialog(false);
            Dialog.ShowSilent(StringDecoder.ner(""));
        }
    }

    /// <summary>
    /// Posts content wrapped in a one-field JSON object, encoded as UTF-8, with the prefixed
    /// AuthToken header and two more headers. An error that contains a given substring shows a
    /// silent dialog, and any other error goes to SendPost for a single retry. On a reply, the
    /// success code and two known codes each show their own dialog, and any other code shows the
    /// server's message field.
    /// </summary>
    private IEnumerator PostRequest(string url, string content)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add(StringDecoder.nes(""), StringDecoder.nes("WGVhcmVyIA==") + AuthToken);
        // Indexer assignment, unlike Add, replaces the value instead of throwing if the key is
        // already present.
        headers[StringDecoder.nes("")] = StringDecoder.nes("");
        headers[StringDecoder.nes("")] = StringDecoder.nes("");
        JsonData body = new JsonData();
        body[StringDecoder.nes("")] = content;
        WWW www = new WWW(url, Encoding.UTF8.GetBytes(body.ToJson()), headers);
        yield return www;
        if (www.error != null)
        {
            if (www.error.Contains(StringDecoder.nes("LjAx")))
            {
                Dialog.HideDialog(false);
                Dialog.ShowSilent(StringDecoder.nes(""));
            }
            else
            {
                SendPost(www.error, content);
            }
            yield break;
        }
        JsonData result = JsonMapper.ToObject(www.text);
        Dialog.HideDialog(false);
        string code = result[StringDecoder.nes("eW9kZQ==")].ToString();
        if (code == StringDecoder.nes("KDAw"))
        {
            Dialog.ShowDialog(StringDecoder.nes("/riK5Lyg5oiQ5Yqf"), true);
        }
        else if (code == StringDecoder.nes("KDAxMQ=="))
        {
            Dialog.HideDialog(false);
            Dialog.ShowSilent(StringDecoder.nes(""));
        }
        else if (code == StringDecoder.nes("KDAwNg=="))
        {
            Dialog.HideDialog(false);
            Dialog.ShowSilent(StringDecoder.nes(""));
        }
        else
        {
            Dialog.ShowDialog(result[StringDecoder.nes("d3Nn")].ToString(), true);
        }
    }

    /// <summary>
    /// a is the error text from the failed post and b is the content to send. While isPosting is
    /// false this starts one retry to its own URL with a silent dialog and sets the flag; after
    /// that, a failure shows a as the dialog text. Example: UploadSave calls RetryPost, which
    /// clears the flag, the first post fails and retries here, and if the retry also fails its
    /// error is shown.
    /// </summary>
    public void SendPost(string a, string b)
    {
        if (isPosting == false)
        {
            StartCoroutine(PostRequest(StringDecoder.nfc(""), b));
            isPosting = true;
            Dialog.ShowSilent(StringDecoder.nfc(""));
        }
        else
        {
            Dialog.HideDialog(false);
            Dialog.ShowDialog(a, true);
        }
    }

    /// <summary>
    /// Clears the retry guard and posts a, so that one failure of this post can still retry through
    /// SendPost.
    /// </summary>
    public void RetryPost(string a)
    {
        isPosting = false;
        StartCoroutine(PostRequest(StringDecoder.nfd(""), a));
    }

    /// <summary>
    /// Returns NativeAudio's current time, not the serverTime value set by sync.
    /// </summary>
    public long GetServerTime()
    {
        return NativeAudio.GetInstance().GetCurrentTime();
    }

    /// <summary>
    /// Ticks only after loading and after a sync has made pendingSeconds positive. tickTimer adds
    /// the fixed step, and fixed steps come more often per real second at higher timeScale, so at
    /// 2.4 it reaches 1 after about 0.42 real seconds. The native-time test then holds the tick
    /// until 1000 has passed. While that test fails, tickTimer is neither reset nor increased, so
    /// the test repeats on every step.
    /// </summary>
    private void FixedUpdate()
    {
        if (isLoaded == false)
        {
            return;
        }
        if (pendingSeconds > 0)
        {
            if (tickTimer >= 1)
            {
                if (NativeAudio.GetInstance().GetCurrentTime() - lastTickTime >= 1000)
                {
                    lastTickTime = NativeAudio.GetInstance().GetCurrentTime();
                    tickTimer = 0;
                    TaskManager.Instance().Update();
                    playerSave.Update();
                    pendingSeconds++;
                }
            }
            else
            {
                tickTimer += Time.fixedDeltaTime;
            }
        }
    }

    /// <summary>
    /// Yields once so that the rest runs on a later frame, outside the dialog callback that started
    /// it, and then dispatches a Code62 event with a new card.
    /// </summary>
    private IEnumerator DelayedRefreshRoutine()
    {
        yield return new WaitForSeconds(0f);
        Card card = Card.Create(this, StringDecoder.net("cKCR5p6X"), Card.CardKind.Skipped);
        card.AddPlainGroup();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, card);
    }

    public void StartCollectRoutine()
    {
        // Builds the catalog query card now and dispatches it on a later frame, as
        // DelayedCollectRoutine does.
        StartCoroutine(DelayedCollectRoutine(UnitCatalog.GetInstance().CreateQuery()));
    }

    private IEnumerator DelayedCollectRoutine(Card card)
    {
        yield return new WaitForSeconds(0f);
        card.AddPlainGroup();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, card);
    }

    /// <summary>
    /// Decides whether a timed notice interrupts the battle. One message needs more than 2 rounds
    /// and the rest need more than 0, so a RoundCount of 1 passes for the rest but not for that
    /// message. Listed stage keys, slot stages, or more than 2 menus with a conflicting primaryName
    /// block the offer. Otherwise some cases show the result at once, and the remaining cases get a
    /// prompt to accept, pay or watch an ad.
    /// </summary>
    public void HandleNotice(TimedMessage notice)
    {
        int minRounds = notice.Message == StringDecoder.nfe("") ? 2 : 0;
        if (!Board.gameObject.activeSelf || Board.RoundCount <= minRounds)
        {
            return;
        }
        bool canOffer = true;
        if (UnitCatalog.GetInstance().IsSlot(Board.CurrentStage.GetKey()) || Board.CurrentStage.GetKey() == StringDecoder.nfe("") || Board.CurrentStage.GetKey() == StringDecoder.nfe("") || Board.CurrentStage.GetKey() == StringDecoder.nfe("") || Board.CurrentStage.GetKey() == StringDecoder.nfe(""))
        {
            canOffer = false;
        }
        else if (Board.Menus.Count > 2)
        {
            foreach (TileGroup item in Board.Menus)
            {
                if (item.primaryName == notice.Message || item.primaryName == StringDecoder.nfe(""))
                {
                    canOffer = false;
                }
            }
        }
        if (!canOffer)
        {
            return;
        }
        // The cost grows with the leader's pro level: level 0 gives 0/2+1 = 1, and level 5 gives
        // 5/2+1 = 3.
        int cost = GetCurrentCity().GetProLevel() / 2 + 1;

        if (notice.Message == StringDecoder.nfe(""))
        {
            ShowNoticeResult(notice);
            return;
        }
        if (Board.GetPlayerUnit() != null && Board.GetPlayerUnit().isAttacking)
        {
            ShowNoticeResult(notice);
            return;
        }
        Board.HudController.CloseDetail();
        // The third option label and the last format argument are empty strings when
        // AppConfig.IsVibrationEnabled is false.
        PromptPanel.ShowDialog(null, string.Format(StringDecoder.nfe(""), TimedMessageController.Instance().PrimaryMessage.Message, cost, AppConfig.IsVibrationEnabled ? StringDecoder.nfe("") : ""), new string[] { StringDecoder.nfe(""), StringDecoder.nfe(""), AppConfig.IsVibrationEnabled ? StringDecoder.nfe("") : "" }, delegate (int choice)
        {
            switch (choice)
            {
                case 0:
                    ShowNoticeResult(notice);
                    return;
                case 1:
                    // Paying removes cost items and clears every timed message. When the items are
                    // short, the result is shown anyway and the prompt is locked open with
                    // canClose false.
                    if (GetCurrentCity().records.FindAny(StringDecoder.nev(""), cost) != null)
                    {
                        GetCurrentCity().records.RemoveUsable(StringDecoder.nev(""), cost);
                        TimedMessageController.Instance().ClearAll();
                        return;
                    }
                    Dialog.ShowDialog(StringDecoder.nev(""), true);
                    ShowNoticeResult(notice);
                    PromptPanel.canClose = false;
                    return;
                case 2:
                    PromptPanel.canClose = false;
                    Dialog.ShowChoiceWithHandlers(StringDecoder.nev(""), delegate
                    {
                        RewardedAdManager.GetInstance().ShowRewardVideo(OnRewardVideoFinished);
                        return false;
                    }, delegate { return false; }, false);
                    return;
            }
        });
    }

    /// <summary>
    /// Called when the rewarded video finishes; it closes the prompt and clears every timed
    /// message, with the same outcome as paying the item cost.
    /// </summary>
    private void OnRewardVideoFinished()
    {
        PromptPanel.Close();
        Dialog.ShowDialogOnce(StringDecoder.neu(""), true);
        TimedMessageController.Instance().ClearAll();
    }

    /// <summary>
    /// Skipped on slot stages. Otherwise it pauses the message controller and dispatches Code13
    /// with the notice lines, putting one specific message first when the notice is that message.
    /// </summary>
    private void ShowNoticeResult(TimedMessage d)
    {
        if (!UnitCatalog.GetInstance().IsSlot(Board.CurrentStage.GetKey()))
        {
            TimedMessageController.Instance().Pause();
            List<string> se = new List<string>();
            if (d.Message == StringDecoder.nff("Royh5aSp55uf"))
            {
                se.Add(StringDecoder.nff("Royh5aSp55uf"));
            }
            foreach (string score in d.Lines)
            {
                se.Add(score);
            }
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code13, se);
        }
    }

    public void Noop()
    {
    }

    /// <summary>
    /// Does nothing while the session time is zero or less. Otherwise it sets canRefresh and saves
    /// the slot on a later frame.
    /// </summary>
    public void ScheduleRefresh()
    {
        if (GetSession().GetTime() <= 0)
        {
            return;
        }
        StartCoroutine(ResumeRefreshRoutine());
    }

    private IEnumerator ResumeRefreshRoutine()
    {
        yield return new WaitForSeconds(0f);
        canRefresh = true;
        SaveManager.GetInstance().SaveSlot(this);
    }

    public PlayerSave GetSession()
    {
        return playerSave;
    }

    /// <summary>
    /// Returns null until a leader has been created, and GetResources dereferences this same team
    /// without a check.
    /// </summary>
    public Combatant GetCurrentCity()
    {
        return playerSave.GetTeam();
    }

    public Backpack GetResources()
    {
        return playerSave.GetTeam().records;
    }

    /// <summary>
    /// Dispatches Code55 with the team, which HandleEvent sends to ShopPanel.
    /// </summary>
    public void OnDWXXClick()
    {
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code55, GetCurrentCity());
    }

    /// <summary>
    /// Returns the number of whole 360-unit blocks of session time, which is the value
    /// UpdateDateText then splits by 12.
    /// </summary>
    public int GetYear()
    {
        return GetSession().GetTime() / 360;
    }

    /// <summary>
    /// Splits session time into four shown fields. For example, 4500 gives a = 12, which becomes 1
    /// and 0 after dividing by 12; m is 180; so the label shows 1, 1, 16 and 0 between its
    /// suffixes.
    /// </summary>
    public void UpdateDateText()
    {
        int a = GetSession().GetTime() / 360;
        int n = a / 12;
        a = a % 12;
        int m = GetSession().GetTime() % 360;
        DateText.text = n + StringDecoder.nfg("Bbm0") + (a + 1) + StringDecoder.nfg("BpyI") + (m / 12 + 1) + StringDecoder.nfg("Bpel") + m % 12 + StringDecoder.nfg("Bpe26L6w");
    }

    /// <summary>
    /// Advances session time by one step and then redraws the date, the messages, the tasks and the
    /// map events, passing a on to the map update.
    /// </summary>
    public void RefreshAll(bool a = false)
    {
        if (IsFrozen)
        {
            return;
        }
        GetSession().TickTime();
        UpdateDateText();
        TimedMessageController.Instance().UpdateMessage();
        TaskManager.Instance().RefreshTasks();
        GameManager.GetInstance().UpdateMapEvents(a);
    }

    /// <summary>
    /// Splits day by 12: 27 gives 2 and 3 for the two-field format, while values under 12 use the
    /// one-field format with the remainder only.
    /// </summary>
    public string FormatAge(int day)
    {
        int n = day / 12;
        if (n > 0)
        {
            return string.Format(StringDecoder.nfh(""), n, day % 12);
        }
        return string.Format(StringDecoder.nfh(""), day % 12);
    }

    /// <summary>
    /// Each listed kind goes to a single panel and returns. Code74 is dropped, and Code44 stores a
    /// preference and quits. Code70 and Code36 use break, so they also fall into the broadcast
    /// below, which means Code70 reaches Board.HandleEvent twice. Every unlisted kind goes to the
    /// five default handlers.
    /// </summary>
    public override void HandleEvent(EventBus.EventKind a, object b)
    {
        switch (a)
        {
            case EventBus.EventKind.Code70:
                Board.HandleEvent(a, b);
                break;
            case EventBus.EventKind.Code36:
                BuildingPanel.OnPanelEvent(a, b);
                break;
            case EventBus.EventKind.Code16:
                HandleNotice((TimedMessage)b);
                return;
            case EventBus.EventKind.Code74:
                return;
            case EventBus.EventKind.Code55:
            case EventBus.EventKind.Code58:
                ShopPanel.OnPanelEvent(a, b);
                return;
            case EventBus.EventKind.Code50:
                RewardPanel.OnPanelEvent(a, b);
                return;
            case EventBus.EventKind.Code49:
                TimerPanel.OnPanelEvent(a, b);
                return;
            case EventBus.EventKind.Code39:
            case EventBus.EventKind.Code40:
                NotificationPanel.OnPanelEvent(a, b);
                return;
            case EventBus.EventKind.Code41:
            case EventBus.EventKind.Code42:
                ProductionPanel.OnPanelEvent(a, b);
                return;
            case EventBus.EventKind.Code43:
                ExtraHandler.OnPanelEvent(a, b);
                return;
            case EventBus.EventKind.Code44:
                PlayerPrefs.SetString(StringDecoder.nfi(""), StringDecoder.nfi(""));
                Application.Quit();
                return;
        }
        MessageHandler.OnPanelEvent(a, b);
        EventHandler.OnPanelEvent(a, b);
        Hud2.OnPanelEvent(a, b);
        Board.HandleEvent(a, b);
        StatsPanel.HandleEvent(a, b);
    }

    /// <summary>
    /// Unity passes true when the app is paused. Pausing saves the running clock as the stamp.
    /// Resuming sets pendingSeconds to 0, which stops ticks until RestartSync fetches fresh server
    /// time, so a pause at stamp 2000 followed by a sync reading 2300 applies 300 seconds of gains.
    /// </summary>
    public void OnApplicationPause(bool focus)
    {
        if (!isLoaded)
        {
            return;
        }

        if (focus)
        {
            tickTimer = 0;
            if (pendingSeconds > 0)
            {
                playerSave.TimeStampC = pendingSeconds;
            }
        }
        else
        {
            pendingSeconds = 0;
            RestartSync();
        }
    }

    private void OnEvent(EventBus.EventKind a, object b)
    {
        HandleEvent(a, b);
    }

    /// <summary>
    /// Hides the detail view and its named child if the view is open, and then always shows the
    /// reset panel.
    /// </summary>
    private void OnCloseButtonClick()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.nfj(""), null);
        if (DetailRoot.gameObject.activeSelf)
        {
            DetailRoot.gameObject.SetActive(false);
            DetailRoot.Find(StringDecoder.nfj("tmMy")).gameObject.SetActive(false);
        }
        ResetPanel.Show();
    }

    private void OnHelpButtonClick()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.nfk("vHV0dG9u"), null);
        ShopBackdrop.SetActive(true);
    }

    private void OnBuildButtonClick()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.nfl(""), null);
        BuildPanel.Show();
    }

    /// <summary>
    /// When the session's vTag matches the constant, only a message is shown; otherwise a
    /// confirmation with UploadSave as the confirm handler.
    /// </summary>
    private void OnSellButtonClick()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.nfm(""), null);
        if (GetSession().vTag == StringDecoder.nfm(""))
        {
            Dialog.ShowDialog(StringDecoder.nfm(""), true);
            return;
        }
        Dialog.ShowChoiceWithHandlers(StringDecoder.nfm(""), UploadSave, delegate { return false; }, false);
    }

    /// <summary>
    /// Serializes the session to JSON, writes it with Version through SaveManager, and posts the
    /// result through RetryPost so that one failure can still retry.
    /// </summary>
    private bool UploadSave()
    {
        Dialog.ShowSilent(StringDecoder.nfn("HbiK5Lyg5LitLi4u"));
        string data = SaveManager.GetInstance().WriteSaveFile(this, JsonMapper.ToJson(GetSession().ToHashtable()), true, Version);
        RetryPost(data);
        return false;
    }

    private void OnItemsButtonClick()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.nfo("lXV0dG9u"), null);
        TipPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Entertainment sessions get a message instead of entering the event panel, the same flag that
    /// shows RedeemButton in Initialize.
    /// </summary>
    private void OnPurchaseButtonClick()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.nfp(""), null);
        if (GetSession().IsEntertainment)
        {
            Dialog.ShowDialog(StringDecoder.nfp(""), true);
            return;
        }
        EventPanel.TryEnter();
    }

    /// <summary>
    /// Levels of 7 or more get only a notice; below that, a two-option confirm prompt calls
    /// OnUpgradeConfirm.
    /// </summary>
    private void OnUpgradeButtonClick()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.nfq("pXV0dG9u"), null);
        if (GetSession().GetWordLevel() >= 7)
        {
            Dialog.ShowPrompt(StringDecoder.nfq("") + GetSession().GetWordLevel(), StringDecoder.nfq("Irey5ruh57qn"), true);
            return;
        }
        PromptPanel.ShowDialog(StringDecoder.nfq("") + GetSession().GetWordLevel(), string.Format(StringDecoder.nfq("")), new string[] { StringDecoder.nfq("Io+W5raI"), StringDecoder.nfq("Io2H57qn") }, OnUpgradeConfirm);
    }

    /// <summary>
    /// Only option 1 goes on. The required experience comes from the current level, with 1 for
    /// levels outside 1 to 7, and a shortfall shows the required value. On success the level rises,
    /// every active record gains the mastery bonus read after the raise, and companions that match
    /// or outrank the leader are removed. The method then rebuilds the entries, schedules a save
    /// and reports.
    /// </summary>
    private void OnUpgradeConfirm(int choice)
    {
        if (choice != 1)
        {
            return;
        }
        int required = 1;
        switch (GetSession().GetWordLevel())
        {
            case 1:
                required = int.Parse(StringDecoder.nfr("NzA="));
                break;
            case 2:
                required = int.Parse(StringDecoder.nfr("OjA="));
                break;
            case 3:
                required = int.Parse(StringDecoder.nfr("MzEw"));
                break;
            case 4:
                required = int.Parse(StringDecoder.nfr("MzQw"));
                break;
            case 5:
                required = int.Parse(StringDecoder.nfr("MzYw"));
                break;
            case 6:
                required = int.Parse(StringDecoder.nfr("Mzcw"));
                break;
            case 7:
                required = int.Parse(StringDecoder.nfr("Mzgw"));
                break;
        }
        if (required > GetCurrentCity().GetExperienceLevel())
        {
            Dialog.ShowDialog(StringDecoder.nfr("") + required, true);
            return;
        }
        GetSession().AddMasteryLevel(1);
        foreach (DictionaryEntry entry in GetSession().ctyInfoMap)
        {
            ProgressRecord record = (ProgressRecord)entry.Value;
            if (record.IsActive)
            {
                record.AddStamina(GetSession().GetMasteryBonus());
            }
        }
        int power = GetCurrentCity().GetSkillPower();
        string removedText = "";
        int removedCount = 0;
        // Walks backwards so that RemoveAt does not shift entries that are still to be checked.
        // removedText reflects only the final count and stays empty when none are removed.
        for (int i = GetSession().suicongs.Count - 1; i >= 0; i--)
        {
            // A card is created for each companion name only to read its pro level and skill
            // power.
            Combatant companion = CardFactory.GetInstance().CreateCard(GetSession().suicongs[i], 0, -1, false, 1f);
            if (companion.GetProLevel() >= GetCurrentCity().GetProLevel() || companion.GetSkillPower() >= power)
            {
                GetSession().suicongs.RemoveAt(i);
                removedCount++;
                removedText = StringDecoder.nfr("") + removedCount + StringDecoder.nfr("");
            }
        }
        BuildPanel.BuildEntries();
        ScheduleRefresh();
        Dialog.ShowDialog(StringDecoder.nfr("") + removedText, true);
    }

    private void OnInfoButtonClick()
    {
        InfoPanel.gameObject.SetActive(true);
    }
}
