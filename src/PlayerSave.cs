/*
 * Holds one player's save state: resources, levels and counters, sect and task records, and the
 * team, with getters, adders and the conversion to and from a flat Hashtable for storage. Most
 * numeric values are kept as decimal text of the value plus an entry of GameUtils.SignedOffsets;
 * each getter parses the text and subtracts the same entry, while the adders add plain amounts to
 * the stored number. ToHashtable and FromHashtable must use matching keys, and ToHashtable also
 * rebuilds StatRows from SectSlots. The screen reference is set by ApplyCode or InitializeNewGame,
 * and Update drives the periodic gold, experience and city record ticks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PlayerSave
{
    /// <summary>
    /// The player's combatant; null until SetTeam runs or a saved team table is loaded, and
    /// ProcessMinuteTick, DistributeSectRewards and the team part of ToHashtable do nothing while
    /// it is null.
    /// </summary>
    private Combatant team;

    public string currCityId;

    public string zjStr;

    public bool IsEntertainment;

    public string zhuishaMp;

    public int zhuishaTime;

    public string SaveVersion;

    public int ActionCount;

    public int GameProgress;

    public int taskIndex;

    /// <summary>
    /// Set by ApplyCode and by InitializeNewGame when given a screen; FromHashtable leaves it
    /// unset, so a loaded save needs ApplyCode before CheckVersion, the record and task updates,
    /// the reward ticks or any getter that reads the current city.
    /// </summary>
    private GameScreen game;

    /// <summary>
    /// Still-encrypted channel text of the last code ApplyCode accepted; its decrypted count is the
    /// baseline for the next code, so presenting the same code again grants nothing.
    /// </summary>
    public string LastProcessedCode;

    public long TimeStampA;

    public long TimeStampB;

    public long TimeStampC;

    /// <summary>
    /// Grows by the whole minutes ProcessMinuteTick applies; saved and loaded as a plain int.
    /// </summary>
    public int ElapsedMinutes;

    public string UserId;

    public bool HasZhuishaTask;

    public bool IsSectLeader;

    public string vTag;

    /// <summary>
    /// Counts AddBookExp calls that were not refused for a maxed book; saved and loaded as a plain
    /// int.
    /// </summary>
    public int ExpUseCount;

    /// <summary>
    /// Update counts this from 0 to 60 between minute ticks; a map catch-up in ProcessMinuteTick
    /// leaves the remainder below 60 here.
    /// </summary>
    private int minuteTicks;

    /// <summary>
    /// Update counts this up to GetRotationInterval between rotations; ProcessRotation keeps the
    /// remainder of a map catch-up here.
    /// </summary>
    private int rotationTicks;

    /// <summary>
    /// Each of these fields holds its starting value plus an offset entry as text: yl,
    /// secondaryStat, mc and yc start at 1000, yb and the four check levels at 0. Each getter
    /// subtracts the same index the field was built with, and FromHashtable overwrites the text
    /// with saved text, so a field and its getter must keep using the same index.
    /// </summary>
    private string yl = (1000 + GameUtils.SignedOffsets[1]).ToString();

    private string secondaryStat = (1000 + GameUtils.SignedOffsets[2]).ToString();

    private string mc = (1000 + GameUtils.SignedOffsets[3]).ToString();

    private string yc = (1000 + GameUtils.SignedOffsets[4]).ToString();

    private string yb = GameUtils.SignedOffsets[2].ToString();

    private string ylCkLv = GameUtils.SignedOffsets[5].ToString();

    private string swCkLv = GameUtils.SignedOffsets[5].ToString();

    private string mcCkLv = GameUtils.SignedOffsets[5].ToString();

    private string ycCkLv = GameUtils.SignedOffsets[5].ToString();

    /// <summary>
    /// Capacity, route and reputation levels start at 1, so GetGoldCapacity is 1000 on a new save.
    /// </summary>
    private string ystLv = (1 + GameUtils.SignedOffsets[0]).ToString();

    private string lwLv = (1 + GameUtils.SignedOffsets[0]).ToString();

    private string lqLv = (1 + GameUtils.SignedOffsets[0]).ToString();

    /// <summary>
    /// bw, lt and wb start at 0 and only grow through RaiseBwLevel, RaiseLtLevel and RaiseWbLevel.
    /// </summary>
    private string bwLv = GameUtils.SignedOffsets[1].ToString();

    private string ltLv = GameUtils.SignedOffsets[1].ToString();

    private string wbLv = GameUtils.SignedOffsets[1].ToString();

    /// <summary>
    /// gx is the gold amount, starting at 0; stamina starts at 1 and maxJL at 20, which
    /// GetMaxEnergy reports as 50.
    /// </summary>
    private string gx = GameUtils.SignedOffsets[3].ToString();

    private string stamina = (1 + GameUtils.SignedOffsets[3]).ToString();

    private string maxJL = (20 + GameUtils.SignedOffsets[3]).ToString();

    /// <summary>
    /// Starting caps: 8 for mxGfCount, 9 skill points and 6 arena points before the morale bonus,
    /// book level 1, 3 training and 8 recruit counts, difficulty 1 and word level 1.
    /// </summary>
    private string mxGfCount = (8 + GameUtils.SignedOffsets[4]).ToString();

    private string mxZsPoint = (9 + GameUtils.SignedOffsets[4]).ToString();

    private string mxJjPoint = (6 + GameUtils.SignedOffsets[4]).ToString();

    private string bkLv = (1 + GameUtils.SignedOffsets[4]).ToString();

    private string tkCount = (3 + GameUtils.SignedOffsets[4]).ToString();

    private string czCount = (8 + GameUtils.SignedOffsets[3]).ToString();

    private string difficulty = (1 + GameUtils.SignedOffsets[3]).ToString();

    private string wordLv = (1 + GameUtils.SignedOffsets[2]).ToString();

    private string ysCount = GameUtils.SignedOffsets[2].ToString();

    private string bkExp = GameUtils.SignedOffsets[3].ToString();

    /// <summary>
    /// Raw time counter; GetTime adds 16, so a new save reads 0, and ToHashtable stores the raw
    /// value.
    /// </summary>
    private int time = -16;

    public bool IsSoundOn = true;

    /// <summary>
    /// Total experience, starting at 0; GetSectLevel divides it by expThreshold, which starts at
    /// 482.
    /// </summary>
    private string mxExp = GameUtils.SignedOffsets[2].ToString();

    private string expThreshold = (482 + GameUtils.SignedOffsets[3]).ToString();

    /// <summary>
    /// Build tag this save was last checked against; CheckVersion compares its first '_'-separated
    /// part with the running build and then overwrites it.
    /// </summary>
    public string CurrentVersion = AppConfig.BuildTag;

    /// <summary>
    /// Sect name to PlayerStats; InitializeNewGame adds seven entries and FromHashtable converts
    /// the loaded JSON values into PlayerStats.
    /// </summary>
    public Hashtable menpaiMap = new Hashtable();

    public List<string> suicongs = new List<string>();

    /// <summary>
    /// Key to list of strings once loaded; FromHashtable drops entries that start with a certain
    /// prefix.
    /// </summary>
    public Hashtable mpUnitMap = new Hashtable();

    public Hashtable mpRenMap = new Hashtable();

    /// <summary>
    /// Each entry is '|'-separated text: id, a count read by GetTaskCount, a level read by
    /// GetTaskLevel and an optional path read by GetTaskPath.
    /// </summary>
    public List<string> TaskRecords = new List<string>();

    /// <summary>
    /// Key to ProgressRecord; ProcessRotation raises mood and stamina of the active records, and
    /// ToHashtable writes the map only when it has entries.
    /// </summary>
    public Hashtable ctyInfoMap = new Hashtable();

    public List<string> MapNames = new List<string>();

    // A sample of every sect's units, each with its grade appended (UnitCatalog.Initialize builds it, SelectUnits draws from it).
    public List<string> kts = new List<string>();

    /// <summary>
    /// Best scores, only ever raised by the Save*Record methods and stored under plain keys.
    /// </summary>
    private int quickRecord;

    private int swiftRecord;

    private int passiveRecord;

    /// <summary>
    /// Text rows, one per sect slot, with experience followed by the five stats; this is the stored
    /// form of SectSlots, read by BuildSectSlots and regenerated by ToHashtable.
    /// </summary>
    public List<string> StatRows = new List<string>();

    /// <summary>
    /// Built from StatRows by BuildSectSlots, which appends to it; FromHashtable calls that only
    /// while this list is empty.
    /// </summary>
    public List<HeroProgress> SectSlots = new List<HeroProgress>();

    /// <summary>
    /// Loaded from saved text through CharacterStats.Deserialize; GetCompanions adds a default
    /// companion when the list is empty.
    /// </summary>
    private List<CharacterStats> companions = new List<CharacterStats>();

    public Hashtable mpZmMap = new Hashtable();

    /// <summary>
    /// Key to int once loaded.
    /// </summary>
    public Hashtable StatMap = new Hashtable();

    /// <summary>
    /// Filled on load from both a saved JSON list and a saved JSON map of task tables.
    /// </summary>
    public List<SaveData> Tasks = new List<SaveData>();

    /// <summary>
    /// Key to SaveData; written by ToHashtable only when non-empty.
    /// </summary>
    public Hashtable autoTaskMap = new Hashtable();

    /// <summary>
    /// Key to list of strings once loaded; a null list becomes an empty one.
    /// </summary>
    public Hashtable liPinMap = new Hashtable();

    /// <summary>
    /// Saved and loaded as a plain int; a save without the key keeps 60.
    /// </summary>
    public int mapTime = 60;

    public bool hasSuicong = true;

    public string JcKey = StringDecoder.noc("J3ww");

    /// <summary>
    /// -1 means unset: InitializeNewGame and FromHashtable replace it with a random 0, 1 or 2.
    /// </summary>
    public int gxIndex = -1;

    public string GgmtKey = StringDecoder.noc("IV8w");

    /// <summary>
    /// Id to '|'-separated record text, changed through UpdateTargetRecord; LzMap below works the
    /// same way through UpdateLzRecord.
    /// </summary>
    public Hashtable TargetMap = new Hashtable();

    public Hashtable LzMap = new Hashtable();

    /// <summary>
    /// Returned by GetSect for a sect whose entry is null; one instance shared by every such call
    /// on this save.
    /// </summary>
    private PlayerStats defaultStats = new PlayerStats();

    public void ApplyCode(GameScreen a)
    {
        // Stored before any checks, so the rest of the class can reach the screen even when no
        // code is pending.
        this.game = a;
        if (a.Channel != null && a.Channel.Length > 0)
        {
            // The cipher is built from the screen's name list; the new channel text and the
            // previously accepted code are both decrypted with it, the latter only when one
            // exists.
            RsaCipher cipher = new RsaCipher(a.BuildNameList());
            string text = cipher.Decrypt(a.Channel);
            string text2 = ((this.LastProcessedCode == null) ? null : cipher.Decrypt(this.LastProcessedCode));
            // A decrypted text without the StringDecoder marker is ignored entirely.
            if (!text.Contains(StringDecoder.nod("DQ==")))
            {
                return;
            }
            // The text must split into at least three '|' fields: index 1 must equal the screen's
            // Locale and index 2 is a cumulative count.
            string[] array = text.Split('|');
            if (a.Locale != null && array[1] == a.Locale)
            {
                int num = 0;
                int num2 = int.Parse(array[2]);
                if (text2 != null)
                {
                    num = int.Parse(text2.Split('|')[2]);
                }
                // Only growth since the last accepted code counts: a previous count of 3 and a new
                // count of 5 give num3 = 2, so the points granted are twice the per-unit constant.
                // Without a previous code the baseline is 0, and no growth means no grant and no
                // save.
                int num3 = num2 - num;
                if (num3 > 0)
                {
                    int amount = num3 * int.Parse(StringDecoder.nod("QDAw"));
                    this.AddTrainingPoints(amount);
                    // The thresholds are tested in this order on the cumulative count, and the
                    // first one reached sets the book level to 8, 6, 5, 4, 3 or 2; when none is
                    // reached the level stays as it was.
                    if (num2 >= int.Parse(StringDecoder.nod("RzQ4")))
                    {
                        this.SetBookLevel(8);
                    }
                    else if (num2 >= int.Parse(StringDecoder.nod("QjI4")))
                    {
                        this.SetBookLevel(6);
                    }
                    else if (num2 >= int.Parse(StringDecoder.nod("QDk4")))
                    {
                        this.SetBookLevel(5);
                    }
                    else if (num2 >= int.Parse(StringDecoder.nod("SDg=")))
                    {
                        this.SetBookLevel(4);
                    }
                    else if (num2 >= int.Parse(StringDecoder.nod("RTA=")))
                    {
                        this.SetBookLevel(3);
                    }
                    else if (num2 >= int.Parse(StringDecoder.nod("QDA=")))
                    {
                        this.SetBookLevel(2);
                    }
                    // The dialog reports the points granted and the resulting book level.
                    a.Dialog.ShowDialog(string.Format("\u5145\u8D39{0}M\u5E01\u83B7\u5F97{1}\u8461\u8404", amount, this.GetBookLevel()), true);
                    // Recording the channel and saving the slot at once keeps the grant and its
                    // new baseline together in storage.
                    this.LastProcessedCode = a.Channel;
                    SaveManager.GetInstance().SaveSlot(a);
                }
            }
        }
    }

    public bool CheckVersion()
    {
        // Without a Locale the check cannot pass.
        if (this.game.Locale == null)
        {
            return false;
        }
        // Both tags are split on '_'; the first part of each is read as an integer, and the
        // running tag needs a second part.
        string[] array = this.CurrentVersion.Split('_');
        string[] array2 = AppConfig.BuildTag.Split('_');
        // When the running build's second part is empty and its number is larger than the saved
        // one, the check fails before CurrentVersion is updated, so the save keeps its old tag.
        if (array2[1] == "" && int.Parse(array2[0]) > int.Parse(array[0]))
        {
            return false;
        }
        // Saves whose tag number is 12 or lower are flagged IsEntertainment; a saved tag of 12_x
        // sets it, 13_x does not.
        if (int.Parse(array[0]) <= 12)
        {
            this.IsEntertainment = true;
        }
        this.CurrentVersion = AppConfig.BuildTag;
        // An unset vTag becomes the empty string only when NativeAudio reports an empty image URL;
        // with a URL present it stays null and passes the next test.
        if (this.vTag == null || this.vTag.Length == 0)
        {
            if (NativeAudio.GetInstance().getImageUrl() == "")
            {
                this.vTag = "";
            }
        }
        // An empty vTag combined with a non-empty image URL fails the check.
        if (this.vTag == "" && NativeAudio.GetInstance().getImageUrl() != "")
        {
            return false;
        }
        // The last test passes only for the user the save was created for, the one
        // InitializeNewGame recorded.
        return this.game.Locale == this.UserId;
    }

    public Combatant GetTeam()
    {
        return this.team;
    }

    public bool UpdateTargetRecord(string tgId, string src)
    {
        // Changes are refused with a dialog while pendingSeconds is not positive; false tells the
        // caller nothing was stored.
        if (this.game.pendingSeconds <= 0L)
        {
            this.game.Dialog.ShowDialog("\u672A\u767B\u5F55", true);
            return false;
        }
        // A new id is stored as given. For an existing id, a new record whose first field is the
        // marker replaces the old one only when the old record's first field is the other marker
        // or their second fields differ; any other new record always replaces it.
        if (!this.TargetMap.Contains(tgId))
        {
            this.TargetMap.Add(tgId, src);
        }
        else
        {
            string[] array = src.Split('|');
            if (array[0] == StringDecoder.nof("9A=="))
            {
                string[] array2 = this.TargetMap[tgId].ToString().Split('|');
                if (array2[0] == StringDecoder.nof("9Q==") || array2[1] != array[1])
                {
                    this.TargetMap[tgId] = src;
                }
            }
            else
            {
                this.TargetMap[tgId] = src;
            }
        }
        return true;
    }

    public bool UpdateLzRecord(string gfId, string src)
    {
        // Same rules as UpdateTargetRecord, applied to LzMap with its own pair of markers.
        if (this.game.pendingSeconds <= 0L)
        {
            this.game.Dialog.ShowDialog("\u672A\u767B\u5F55", true);
            return false;
        }
        if (!this.LzMap.Contains(gfId))
        {
            this.LzMap.Add(gfId, src);
        }
        else
        {
            string[] array = src.Split('|');
            if (array[0] == StringDecoder.nog("5A=="))
            {
                string[] array2 = this.LzMap[gfId].ToString().Split('|');
                if (array2[0] == StringDecoder.nog("5Q==") || array2[1] != array[1])
                {
                    this.LzMap[gfId] = src;
                }
            }
            else
            {
                this.LzMap[gfId] = src;
            }
        }
        return true;
    }

    public CharacterStats FindCompanion(string tyId)
    {
        // Linear match on SavedText; a null id or no match gives null, and unlike GetCompanions
        // this never adds the default companion.
        if (tyId != null)
        {
            for (int i = 0; i < this.companions.Count; i++)
            {
                if (this.companions[i].SavedText == tyId)
                {
                    return this.companions[i];
                }
            }
        }
        return null;
    }

    public List<CharacterStats> GetCompanions()
    {
        // An empty list gets one default companion with a fixed SavedText, so callers always
        // receive at least one entry; the live list is returned, not a copy.
        if (this.companions.Count == 0)
        {
            this.companions.Add(new CharacterStats());
            this.companions[0].SavedText = StringDecoder.noh("77i76KeS");
        }
        return this.companions;
    }

    public int GetTotalPower()
    {
        // wb counts half, rounded down: bw 3, lt 2 and wb 5 give 3 + 2 + 2 = 7.
        return this.GetBwValue() + this.GetLtValue() + this.GetWbValue() / 2;
    }

    public void TickTime()
    {
        this.time++;
    }

    public int GetTime()
    {
        return this.time + 16;
    }

    public void SetTeam(Combatant data)
    {
        this.team = data;
    }

    public int GetGold()
    {
        // Like every getter here, this parses the text and subtracts the offset it was stored
        // with; for an offset k, 120 gold is stored as the text of 120 + k.
        return int.Parse(this.gx) - GameUtils.SignedOffsets[3];
    }

    public int GetDifficulty()
    {
        return int.Parse(this.difficulty) - GameUtils.SignedOffsets[3];
    }

    public int GetStamina()
    {
        return int.Parse(this.stamina) - GameUtils.SignedOffsets[3];
    }

    public int GetMaxEnergy()
    {
        // Adds 30 on top of the stored value, so the starting 20 reads as 50.
        return int.Parse(this.maxJL) - GameUtils.SignedOffsets[3] + 30;
    }

    public int GetMasteryBonus()
    {
        // (w - 1) * (8 + w) for word level w: 0 at level 1, 10 at level 2, 22 at level 3.
        return (this.GetWordLevel() - 1) * (8 + this.GetWordLevel());
    }

    public int GetWordLevel()
    {
        return int.Parse(this.wordLv) - GameUtils.SignedOffsets[2];
    }

    public int GetTrainingPoints()
    {
        return int.Parse(this.yb) - GameUtils.SignedOffsets[2];
    }

    public int GetPrimaryStat()
    {
        return int.Parse(this.yl) - GameUtils.SignedOffsets[1];
    }

    public int GetSecondaryStat()
    {
        return int.Parse(this.secondaryStat) - GameUtils.SignedOffsets[2];
    }

    public int GetTertiaryStat()
    {
        return int.Parse(this.mc) - GameUtils.SignedOffsets[3];
    }

    public int GetQuaternaryStat()
    {
        return int.Parse(this.yc) - GameUtils.SignedOffsets[4];
    }

    public int GetSwCheckValue()
    {
        return int.Parse(this.swCkLv) - GameUtils.SignedOffsets[5];
    }

    public int GetGoldCapacity()
    {
        // 500 per capacity level plus 500: level 1 allows 1000 gold, level 3 allows 2000.
        return 500 + this.GetCapacityLevel() * 500;
    }

    public int GetSwCapacity()
    {
        // 5000 plus 1000 per check level; the Yl, Mc and Yc capacities below follow the same rule
        // with their own check levels.
        return 5000 + this.GetSwCheckValue() * 1000;
    }

    public int GetYlCheckValue()
    {
        return int.Parse(this.ylCkLv) - GameUtils.SignedOffsets[5];
    }

    public int GetYlCapacity()
    {
        return 5000 + this.GetYlCheckValue() * 1000;
    }

    public int GetMcCheckValue()
    {
        return int.Parse(this.mcCkLv) - GameUtils.SignedOffsets[5];
    }

    public int GetMcCapacity()
    {
        return 5000 + this.GetMcCheckValue() * 1000;
    }

    public int GetYcCheckValue()
    {
        return int.Parse(this.ycCkLv) - GameUtils.SignedOffsets[5];
    }

    public int GetYcCapacity()
    {
        return 5000 + this.GetYcCheckValue() * 1000;
    }

    public int GetBookLevel()
    {
        return int.Parse(this.bkLv) - GameUtils.SignedOffsets[4];
    }

    public int GetTrainingCount()
    {
        return int.Parse(this.tkCount) - GameUtils.SignedOffsets[4];
    }

    public int GetIdleCount()
    {
        return int.Parse(this.ysCount) - GameUtils.SignedOffsets[2];
    }

    public int GetRecruitCount()
    {
        return int.Parse(this.czCount) - GameUtils.SignedOffsets[3];
    }

    public int GetCapacityLevel()
    {
        return int.Parse(this.ystLv) - GameUtils.SignedOffsets[0];
    }

    public int GetLwValue()
    {
        return int.Parse(this.lwLv) - GameUtils.SignedOffsets[0];
    }

    public int GetExpThreshold()
    {
        return int.Parse(this.expThreshold) - GameUtils.SignedOffsets[3];
    }

    public int GetSectLevel()
    {
        // One level per full threshold of experience, starting at 1 and capped at 35: 1000
        // experience over a 482 threshold gives 1000 / 482 + 1 = 3.
        int num = this.GetExperience() / this.GetExpThreshold() + 1;
        if (num <= 35)
        {
            return num;
        }
        return 35;
    }

    public int GetLqValue()
    {
        return int.Parse(this.lqLv) - GameUtils.SignedOffsets[0];
    }

    public int GetBwValue()
    {
        return int.Parse(this.bwLv) - GameUtils.SignedOffsets[1];
    }

    public int GetLtValue()
    {
        return int.Parse(this.ltLv) - GameUtils.SignedOffsets[1];
    }

    public int GetWbValue()
    {
        return int.Parse(this.wbLv) - GameUtils.SignedOffsets[1];
    }

    public int GetRecruitLimit()
    {
        // Needs the screen set. For city morale 200 and word level 1: 9 + 200 / 66 + 3 = 9 + 3 + 3
        // = 15.
        return 9 + this.game.GetCurrentCity().GetMorale() / 66 + this.GetWordLevel() * 3;
    }

    public int GetMaxSkillPoints()
    {
        // Adds one point per 100 morale of the current city to the stored cap; GetMaxArenaPoints
        // does the same for its cap.
        return int.Parse(this.mxZsPoint) - GameUtils.SignedOffsets[4] + this.game.GetCurrentCity().GetMorale() / 100;
    }

    public int GetMaxArenaPoints()
    {
        return int.Parse(this.mxJjPoint) - GameUtils.SignedOffsets[4] + this.game.GetCurrentCity().GetMorale() / 100;
    }

    public void RaiseBwLevel(int lv)
    {
        // Only raises: a level at or below the current one is ignored. RaiseLtLevel and
        // RaiseWbLevel behave alike.
        if (lv > this.GetBwValue())
        {
            this.bwLv = (lv + GameUtils.SignedOffsets[1]).ToString();
        }
    }

    public void SetBookLevel(int lv)
    {
        // Unlike the Raise methods this sets the level unconditionally, lowering it when lv is
        // smaller.
        this.bkLv = (lv + GameUtils.SignedOffsets[4]).ToString();
    }

    public void RaiseLtLevel(int lv)
    {
        if (lv > this.GetLtValue())
        {
            this.ltLv = (lv + GameUtils.SignedOffsets[1]).ToString();
        }
    }

    public void RaiseWbLevel(int lv)
    {
        if (lv > this.GetWbValue())
        {
            this.wbLv = (lv + GameUtils.SignedOffsets[1]).ToString();
        }
    }

    public int AddMaxSkillPoints(int amount)
    {
        // Adds the plain amount to the stored number, whose offset is already inside it; the
        // return value is that stored number, offset included, not the plain value. The other
        // plain Add methods below work the same way.
        int num = int.Parse(this.mxZsPoint);
        num += amount;
        this.mxZsPoint = num.ToString();
        return num;
    }

    public int AddMaxArenaPoints(int amount)
    {
        int num = int.Parse(this.mxJjPoint);
        num += amount;
        this.mxJjPoint = num.ToString();
        return num;
    }

    public int AddMasteryLevel(int amount)
    {
        int num = int.Parse(this.wordLv);
        num += amount;
        this.wordLv = num.ToString();
        return num;
    }

    public int AddIdleCount(int amount)
    {
        int num = int.Parse(this.ysCount);
        num += amount;
        this.ysCount = num.ToString();
        return num;
    }

    public int AddGold(int amount, bool full = true)
    {
        // With full false the gain is capped at GetGoldCapacity: at or above the cap a
        // non-negative amount changes nothing and returns early without the event, while a
        // negative amount still goes through; below the cap a gain that would pass it is cut to
        // reach it exactly, so gold 950, cap 1000 and +100 add 50.
        int num = int.Parse(this.gx);
        if (!full)
        {
            int num2 = this.GetGoldCapacity();
            if (this.GetGold() >= num2)
            {
                if (amount >= 0)
                {
                    return num;
                }
            }
            else if (amount + this.GetGold() > num2)
            {
                amount = num2 - this.GetGold();
            }
        }
        num += amount;
        this.gx = num.ToString();
        // Code42 is dispatched after the change here, in the other capped adders and in the check
        // and level adders that follow the same pattern.
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int AddStamina(int amount, bool full = true)
    {
        // Changes secondaryStat, capped by GetSwCapacity, with the same rules as AddGold; the
        // stamina field itself is changed by AddStaminaPoints.
        int num = int.Parse(this.secondaryStat);
        if (!full)
        {
            int num2 = this.GetSwCapacity();
            if (this.GetSecondaryStat() >= num2)
            {
                if (amount >= 0)
                {
                    return num;
                }
            }
            else if (amount + this.GetSecondaryStat() > num2)
            {
                amount = num2 - this.GetSecondaryStat();
            }
        }
        num += amount;
        this.secondaryStat = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int AddPrimaryStat(int amount, bool full = true)
    {
        // Same capping rules as AddGold, against GetYlCapacity.
        int num = int.Parse(this.yl);
        if (!full)
        {
            int num2 = this.GetYlCapacity();
            if (this.GetPrimaryStat() >= num2)
            {
                if (amount >= 0)
                {
                    return num;
                }
            }
            else if (amount + this.GetPrimaryStat() > num2)
            {
                amount = num2 - this.GetPrimaryStat();
            }
        }
        num += amount;
        this.yl = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public string GetBookProgressText()
    {
        // Percentage of the current book level's cap already earned, formatted with the format
        // string StringDecoder returns; 30 of 120 gives 25.
        return ((float)this.GetBookExp() / (float)this.GetBookExpCap() * 100f).ToString(StringDecoder.noi("QzE="));
    }

    public int GetBookExp()
    {
        return int.Parse(this.bkExp) - GameUtils.SignedOffsets[3];
    }

    public int AddBookExp(int amount)
    {
        int num = int.Parse(this.bkExp);
        // Above level 7 the book cannot grow: the dialog is shown, the unchanged stored value is
        // returned and ExpUseCount is not counted.
        if (this.GetBookLevel() > 7)
        {
            this.game.Dialog.ShowDialogOnce("\u65E0\u6CD5\u7EE7\u7EED\u5347\u7EA7\u80CC\u5305", true);
            return num;
        }
        this.ExpUseCount++;
        num += amount;
        int num2 = this.GetBookExpCap();
        int num3 = this.GetBookExp() + amount;
        // Passing the cap strictly levels up once and carries the excess: cap 100, exp 90 and
        // amount 30 give a total of 120, so the book gains a level and keeps 20. Only one level is
        // gained per call, and an amount landing exactly on the cap stays at this level. At level
        // 7 the cap is 0, so any positive amount moves to level 8 with the whole total kept.
        if (num3 > num2)
        {
            // The carried plain excess gets the offset added back before being stored.
            num = num3 - num2 + GameUtils.SignedOffsets[3];
            this.AddBookLevel(1);
            this.game.Dialog.ShowDialogOnce("\u80CC\u5305\u5347\u7EA7 \u6781\u54C1" + this.GetBookLevel(), true);
        }
        else
        {
            this.game.Dialog.ShowDialogOnce("\u80CC\u5305\u7ECF\u9A8C+" + amount, true);
        }
        this.bkExp = num.ToString();
        return num;
    }

    public int GetBookExpCap()
    {
        // Levels 1 to 6 each have their own cap from StringDecoder; any other level yields 0.
        switch (this.GetBookLevel())
        {
            case 1:
                return int.Parse(StringDecoder.nok("XjIz"));
            case 2:
                return int.Parse(StringDecoder.nok("XDQ4"));
            case 3:
                return int.Parse(StringDecoder.nok("WjQ1"));
            case 4:
                return int.Parse(StringDecoder.nok("WDU2"));
            case 5:
                return int.Parse(StringDecoder.nok("VjIz"));
            case 6:
                return int.Parse(StringDecoder.nok("XjI1NA=="));
            default:
                return 0;
        }
    }

    public int AddTrainingPoints(int amount)
    {
        int num = int.Parse(this.yb);
        num += amount;
        this.yb = num.ToString();
        return num;
    }

    public int AddTertiaryStat(int amount, bool full = true)
    {
        // Same capping as AddGold against GetMcCapacity; AddQuaternaryStat below does the same
        // against GetYcCapacity.
        int num = int.Parse(this.mc);
        if (!full)
        {
            int num2 = this.GetMcCapacity();
            if (this.GetTertiaryStat() >= num2)
            {
                if (amount >= 0)
                {
                    return num;
                }
            }
            else if (amount + this.GetTertiaryStat() > num2)
            {
                amount = num2 - this.GetTertiaryStat();
            }
        }
        num += amount;
        this.mc = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int AddQuaternaryStat(int amount, bool full = true)
    {
        int num = int.Parse(this.yc);
        if (!full)
        {
            int num2 = this.GetYcCapacity();
            if (this.GetQuaternaryStat() >= num2)
            {
                if (amount >= 0)
                {
                    return num;
                }
            }
            else if (amount + this.GetQuaternaryStat() > num2)
            {
                amount = num2 - this.GetQuaternaryStat();
            }
        }
        num += amount;
        this.yc = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int AddSwCheckLevel(int amount)
    {
        // Each check level step raises the matching capacity by 1000, and the event lets listeners
        // refresh.
        int num = int.Parse(this.swCkLv);
        num += amount;
        this.swCkLv = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int AddYlCheckLevel(int amount)
    {
        int num = int.Parse(this.ylCkLv);
        num += amount;
        this.ylCkLv = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int AddMcCheckLevel(int amount)
    {
        int num = int.Parse(this.mcCkLv);
        num += amount;
        this.mcCkLv = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int AddYcCheckLevel(int amount)
    {
        int num = int.Parse(this.ycCkLv);
        num += amount;
        this.ycCkLv = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int AddStaminaPoints(int amount)
    {
        int num = int.Parse(this.stamina);
        num += amount;
        this.stamina = num.ToString();
        return num;
    }

    public int AddMaxEnergy(int amount)
    {
        int num = int.Parse(this.maxJL);
        num += amount;
        this.maxJL = num.ToString();
        return num;
    }

    public int AddDifficulty(int amount)
    {
        int num = int.Parse(this.difficulty);
        num += amount;
        this.difficulty = num.ToString();
        return num;
    }

    public int AddBookLevel(int amount)
    {
        int num = int.Parse(this.bkLv);
        num += amount;
        this.bkLv = num.ToString();
        return num;
    }

    public int AddTrainingCount(int amount)
    {
        int num = int.Parse(this.tkCount);
        num += amount;
        this.tkCount = num.ToString();
        return num;
    }

    public int AddRecruitCount(int amount)
    {
        int num = int.Parse(this.czCount);
        num += amount;
        this.czCount = num.ToString();
        return num;
    }

    public int AddExtraSlotLevel(int amount)
    {
        // Changes the value GetCapacityLevel reads, which drives both the gold cap and the gold
        // earned in ProcessMinuteTick.
        int num = int.Parse(this.ystLv);
        num += amount;
        this.ystLv = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int AddRouteLevel(int amount)
    {
        // lwLv feeds GetLwValue, the per-unit experience given to the team's primary links.
        int num = int.Parse(this.lwLv);
        num += amount;
        this.lwLv = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int AddReputationLevel(int amount)
    {
        // lqLv feeds GetLqValue, the per-unit experience given to the team's secondary links.
        int num = int.Parse(this.lqLv);
        num += amount;
        this.lqLv = num.ToString();
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code42, null);
        return num;
    }

    public int CountActiveTasks()
    {
        int num = 0;
        foreach (string text in this.TaskRecords)
        {
            // A record counts unless its second field equals the marker; every record needs at
            // least two fields.
            if (text.Split('|')[1] != StringDecoder.nol("uQ=="))
            {
                num++;
            }
        }
        return num;
    }

    public void UpdateTaskLevel(string id, int time)
    {
        for (int i = 0; i < this.TaskRecords.Count; i++)
        {
            // Only the first record with this id changes: its second field, the one GetTaskCount
            // reads, becomes time, the third field is kept and a fourth field is kept when
            // present. TasksRefreshPending asks the timer panel to redraw.
            string[] array = this.TaskRecords[i].Split('|');
            if (array[0] == id)
            {
                this.TaskRecords[i] = id + StringDecoder.nom("Fw==") + time + StringDecoder.nom("Fw==") + array[2] + ((array.Length > 3) ? (StringDecoder.nom("Fw==") + array[3]) : "");
                this.game.TimerPanel.TasksRefreshPending = true;
                break;
            }
        }
    }

    public void UpdateTaskRecord(string id, string zd)
    {
        for (int i = 0; i < this.TaskRecords.Count; i++)
        {
            string[] array = this.TaskRecords[i].Split('|');
            if (array[0] == id)
            {
                // Sets or replaces the fourth field with zd, keeping the first three; the record
                // must already have three fields.
                this.TaskRecords[i] = id + StringDecoder.non("JA==") + array[1] + StringDecoder.non("JA==") + array[2] + StringDecoder.non("JA==") + zd;
                this.game.TimerPanel.TasksRefreshPending = true;
                break;
            }
        }
    }

    public int GetTaskLevel(string id)
    {
        // A missing id reads as level 1.
        for (int i = 0; i < this.TaskRecords.Count; i++)
        {
            string[] array = this.TaskRecords[i].Split('|');
            if (array[0] == id)
            {
                return int.Parse(array[2]);
            }
        }
        return 1;
    }

    public string GetTaskPath(string id)
    {
        for (int i = 0; i < this.TaskRecords.Count; i++)
        {
            string[] array = this.TaskRecords[i].Split('|');
            if (array[0] == id)
            {
                // A path exists only when the record has a fourth field containing the marker;
                // otherwise, and for a missing id, the result is empty.
                if (array.Length <= 3 || !array[3].Contains(StringDecoder.noo("iQ==")))
                {
                    break;
                }
                // The fourth field is split on '.', empty pieces are skipped and each remaining
                // piece gets the StringDecoder prefix, so a.b. yields prefix + a + prefix + b.
                string[] array2 = array[3].Split('.');
                string text = "";
                string[] array3 = array2;
                foreach (string text2 in array3)
                {
                    if (text2.Length > 0)
                    {
                        text = text + StringDecoder.noo("rQ==") + text2;
                    }
                }
                return text;
            }
        }
        return "";
    }

    public int GetTaskCount(string id)
    {
        // A missing id reads as 0.
        for (int i = 0; i < this.TaskRecords.Count; i++)
        {
            string[] array = this.TaskRecords[i].Split('|');
            if (array[0] == id)
            {
                return int.Parse(array[1]);
            }
        }
        return 0;
    }

    public int GetExperience()
    {
        return int.Parse(this.mxExp) - GameUtils.SignedOffsets[2];
    }

    public string GetExperiencePercentText()
    {
        // Progress within the current level: 1000 experience over a 482 threshold leaves 36, about
        // 7.5 percent.
        return ((float)(this.GetExperience() % this.GetExpThreshold()) / (float)this.GetExpThreshold() * 100f).ToString(StringDecoder.nop("CjI="));
    }

    public int GainExperience(int exp)
    {
        // Non-positive amounts and saves already at level 35 gain nothing and return 0.
        if (exp <= 0)
        {
            return 0;
        }
        if (this.GetSectLevel() >= 35)
        {
            return 0;
        }
        // Word level scales the gain by 40 percent per level above 1: word level 3 turns 100 into
        // 180.
        exp = (int)((1f + (float)(this.GetWordLevel() - 1) * 0.4f) * (float)exp);
        int num = this.GetExpThreshold();
        float num2 = this.GetExperience();
        int num3 = this.GetSectLevel();
        // The gain is split into whole thresholds and a remainder. The remainder is divided by the
        // current level and scaled by 1 - (level / 4) * 0.08, with level / 4 as integer division,
        // and never adds less than 1.
        int num4 = exp % num;
        int num5 = exp / num;
        float num6 = 1f - (float)(num3 / 4) * 0.08f;
        int num7 = (int)((float)num4 / (float)num3 * num6);
        if (num7 < 1)
        {
            num7 = 1;
        }
        this.mxExp = (int.Parse(this.mxExp) + num7).ToString();
        if (num5 > 0)
        {
            // Each whole threshold is added separately, with level and scale recomputed after each
            // step, so later steps give less. With word level 1, no experience and a 482
            // threshold, 1000 splits into a remainder of 36 and 2 steps: +36, then +482 reaching
            // level 2, then +241, for 759 in total and one level gained.
            for (int i = 0; i < num5; i++)
            {
                num6 = 1f - (float)(this.GetSectLevel() / 4) * 0.08f;
                num7 = (int)((float)num / (float)this.GetSectLevel() * num6);
                if (num7 < 1)
                {
                    num7 = 1;
                }
                this.mxExp = (int.Parse(this.mxExp) + num7).ToString();
            }
        }
        // The return value and the queued dialog report the levels gained across the whole call.
        int num8 = this.GetSectLevel() - num3;
        if (num8 > 0)
        {
            this.game.Dialog.QueueDialog("\u7B49\u7EA7\u63D0\u5347 \u540D\u5C06" + num8, null);
        }
        return num8;
    }

    public void InitializeNewGame(GameScreen screen)
    {
        // A null screen keeps game and UserId as they are; FromHashtable uses this when a save has
        // no sect data.
        if (screen != null)
        {
            this.game = screen;
            this.UserId = screen.Locale;
        }
        // Unity's integer Range excludes the upper bound, so gxIndex becomes 0, 1 or 2.
        this.gxIndex = UnityEngine.Random.Range(0, 3);
        // Hashtable.Add throws on a key already present, so these additions need a menpaiMap
        // without these sects.
        this.menpaiMap.Add("\u5C11\u6797\u6D3E", new PlayerStats());
        this.menpaiMap.Add("\u6B66\u5F53\u6D3E", new PlayerStats());
        this.menpaiMap.Add(StringDecoder.nor("DKGA5b2x5pWZ"), new PlayerStats());
        this.menpaiMap.Add("\u9752\u57CE\u6D3E", new PlayerStats());
        this.menpaiMap.Add("\u77F3\u9F13\u5CB3\u6D3E", new PlayerStats());
        this.menpaiMap.Add(StringDecoder.nor("DJyA6YGT5YmR6Zeo"), new PlayerStats());
        this.menpaiMap.Add(StringDecoder.nor("AYyh5aSp55uf"), new PlayerStats());
        // One StatRows entry per SectSlot name, each built from a leading piece and one piece per
        // ActionKind name.
        int num = Enum.GetNames(typeof(SectSlot)).Length;
        int num2 = Enum.GetNames(typeof(ActionKind)).Length;
        for (int i = 0; i < num; i++)
        {
            string text = StringDecoder.nor("1A==");
            for (int j = 0; j < num2; j++)
            {
                text += StringDecoder.nor("mDA=");
            }
            this.StatRows.Add(text);
        }
        // refresh true gives each slot its name and school but leaves its stats and experience
        // unset.
        BuildSectSlots(true, this);
    }

    private static void BuildSectSlots(bool refresh, PlayerSave s)
    {
        // The row index picks the slot's name and SkillSchool for the first six rows; further rows
        // get neither.
        int num = 0;
        foreach (string item in s.StatRows)
        {
            string[] array = item.Split(StringDecoder.@not("9g=="));
            HeroProgress hero = new HeroProgress(s);
            switch (num)
            {
                case 0:
                    hero.name = StringDecoder.nos("vomR");
                    hero.Job = SkillSchool.Sword;
                    break;
                case 1:
                    hero.name = StringDecoder.nos("voiA");
                    hero.Job = SkillSchool.Blade;
                    break;
                case 2:
                    hero.name = StringDecoder.nos("vZ6q");
                    hero.Job = SkillSchool.Spear;
                    break;
                case 3:
                    hero.name = StringDecoder.nos("vYmL5aWX");
                    hero.Job = SkillSchool.Staff;
                    break;
                case 4:
                    hero.name = StringDecoder.nos("vYuz5aWX");
                    hero.Job = SkillSchool.Firearm;
                    break;
                case 5:
                    hero.name = StringDecoder.nos("vryT");
                    hero.Job = SkillSchool.Ranged;
                    break;
            }
            // When loading, column 0 is experience and columns 1 to 5 are Attack, Magic, Defense,
            // Speed and Luck, the order ToHashtable writes; extra columns are ignored and a
            // non-numeric column makes int.Parse throw.
            if (!refresh)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    switch (i - 1)
                    {
                        case 0:
                            hero.Attack = int.Parse(array[i]);
                            break;
                        case 1:
                            hero.Magic = int.Parse(array[i]);
                            break;
                        case 2:
                            hero.Defense = int.Parse(array[i]);
                            break;
                        case 3:
                            hero.Speed = int.Parse(array[i]);
                            break;
                        case 4:
                            hero.Luck = int.Parse(array[i]);
                            break;
                    }
                }
                hero.exp = int.Parse(array[0]);
            }
            // Slots are appended to whatever SectSlots already holds.
            s.SectSlots.Add(hero);
            num++;
        }
    }

    public Hashtable ToHashtable()
    {
        // Every key written here must match the key FromHashtable reads, or that value falls back
        // to its default on load. The offset-carrying fields are stored as their raw text, offset
        // included.
        Hashtable hashtable = new Hashtable();
        hashtable.Add(StringDecoder.@not("82w="), this.yl);
        hashtable.Add(StringDecoder.@not("+Xc="), this.secondaryStat);
        hashtable.Add(StringDecoder.@not("52M="), this.mc);
        hashtable.Add(StringDecoder.@not("82M="), this.yc);
        hashtable.Add(StringDecoder.@not("82I="), this.yb);
        hashtable.Add(StringDecoder.@not("+XdDa0x2"), this.swCkLv);
        hashtable.Add("HmxDa0x2", this.ylCkLv);
        hashtable.Add("CmNDa0x2", this.mcCkLv);
        hashtable.Add("HmNDa0x2", this.ycCkLv);
        hashtable.Add("EnRsdg==", this.lwLv);
        hashtable.Add("GXRsdg==", this.lqLv);
        hashtable.Add("HG7ohIk=", this.bwLv);
        hashtable.Add("E3Tohok=", this.ltLv);
        hashtable.Add("EGJMdg==", this.wbLv);
        hashtable.Add(StringDecoder.@not("83N0THY="), this.ystLv);
        hashtable.Add("F25h6Ikucw==", this.bkLv);
        hashtable.Add("E2tDb3VudA==", this.tkCount);
        hashtable.Add(StringDecoder.@not("6XpDb3VudA=="), this.czCount);
        hashtable.Add(StringDecoder.@not("7Xg="), this.gx);
        hashtable.Add(StringDecoder.@not("+WQ="), this.stamina);
        hashtable.Add("5pyA5aSn6YeN6YeP", this.maxJL);
        hashtable.Add(StringDecoder.@not("53hFeHA="), this.mxExp);
        hashtable.Add(StringDecoder.@not("+HY="), this.difficulty);
        hashtable.Add(StringDecoder.@not("/3M="), this.UserId);
        hashtable.Add(StringDecoder.@not("4GM="), this.JcKey);
        hashtable.Add("6Kej5rGqUw==", this.GgmtKey);
        hashtable.Add("771T5pS2VGFn", this.vTag);
        hashtable.Add(StringDecoder.@not("6GtFeHA="), this.bkExp);
        hashtable.Add("5pyA5aSn6LCD5oiQ5Liq5pWwMw==", this.mxGfCount);
        hashtable.Add(StringDecoder.@not("53hac1BvaW50"), this.mxZsPoint);
        hashtable.Add(StringDecoder.@not("53hKalBvaW50"), this.mxJjPoint);
        hashtable.Add("57yT5Yay6KeG6Zew", this.currCityId);
        hashtable.Add("57yT5Yay6LWw5Yq/", this.zjStr);
        // time is stored raw, without the 16 GetTime adds.
        hashtable.Add("5a6J5aWW5pe26Ze0", this.time);
        hashtable.Add(StringDecoder.@not("83hqZA=="), this.GameProgress);
        hashtable.Add(StringDecoder.@not("7mht"), this.LastProcessedCode);
        hashtable.Add(StringDecoder.@not("/HNj"), this.CurrentVersion);
        hashtable.Add(StringDecoder.@not("6GtU"), this.TimeStampB);
        hashtable.Add(StringDecoder.@not("82JU"), this.TimeStampA);
        hashtable.Add(StringDecoder.@not("5nhU"), this.TimeStampC);
        hashtable.Add("5LqM5oiY5pe26Ze0", this.ElapsedMinutes);
        // The zhuisha values come from the timed message controller's primary message rather than
        // from zhuishaMp and zhuishaTime; without a message they are stored as null and 0.
        if (TimedMessageController.Instance().PrimaryMessage == null)
        {
            hashtable.Add(StringDecoder.nou("HWh1aXNoYU1w"), null);
            hashtable.Add("6L+96YCh5pe26Ze0", 0);
        }
        else
        {
            hashtable.Add(StringDecoder.nou("HWh1aXNoYU1w"), TimedMessageController.Instance().PrimaryMessage.Message);
            hashtable.Add("6L+96YCh5pe26Ze0", TimedMessageController.Instance().PrimaryMessage.time);
        }
        hashtable.Add("5Zyw5Zu+5aKe5rqQ5pe26Ze0", this.mapTime);
        hashtable.Add(StringDecoder.@not("/mFza0luZGV4"), this.taskIndex);
        hashtable.Add(StringDecoder.@not("/W9yZEx2"), this.wordLv);
        hashtable.Add(StringDecoder.@not("83NDb3VudA=="), this.ysCount);
        // Collections are stored as JSON strings inside the flat table.
        hashtable.Add(StringDecoder.@not("52VucGFpTWFw"), JsonMapper.ToJson(this.menpaiMap));
        hashtable.Add("+HJz", JsonMapper.ToJson(this.suicongs));
        hashtable.Add(StringDecoder.@not("53Bz"), JsonMapper.ToJson(this.MapNames));
        hashtable.Add("6Z2W5Y2V5paw6IGe", JsonMapper.ToJson(this.mpUnitMap));
        hashtable.Add(StringDecoder.@not("53BabU1hcA=="), JsonMapper.ToJson(this.mpZmMap));
        hashtable.Add(StringDecoder.@not("53BSZW5NYXA="), JsonMapper.ToJson(this.mpRenMap));
        hashtable.Add(StringDecoder.@not("6HNDak1hcDI="), JsonMapper.ToJson(this.TargetMap));
        hashtable.Add(StringDecoder.@not("5npDak1hcA=="), JsonMapper.ToJson(this.LzMap));
        hashtable.Add(StringDecoder.@not("4XRz"), JsonMapper.ToJson(this.TaskRecords));
        hashtable.Add(StringDecoder.@not("6GtLYw=="), JsonMapper.ToJson(this.StatMap));
        // Companions are stored through ToAlternateText, which FromHashtable reads back with
        // CharacterStats.Deserialize.
        List<string> list = new List<string>();
        foreach (CharacterStats item in this.companions)
        {
            list.Add(item.ToAlternateText());
        }
        hashtable.Add(StringDecoder.@not("8nRz"), JsonMapper.ToJson(list));
        hashtable.Add("6rGg55qE5YyC6KKl5pyA6auY6K6w5b2V", this.ExpUseCount);
        hashtable.Add(StringDecoder.@not("5mlQaW5NYXA="), JsonMapper.ToJson(this.liPinMap));
        // StatRows is rebuilt from SectSlots here, so saving is what brings it up to date with
        // slot changes.
        this.StatRows.Clear();
        foreach (HeroProgress item2 in this.SectSlots)
        {
            string text = "" + item2.exp;
            int num = Enum.GetNames(typeof(ActionKind)).Length;
            for (int i = 0; i < num; i++)
            {
                // The switch maps ActionKind index 0 to Attack, 1 to Magic (its break falls to the
                // line after the switch), 2 to Defense, 3 to Speed and 4 to Luck; other indexes
                // add nothing. This order must match the parse in BuildSectSlots.
                switch (i)
                {
                    case 0:
                        text = text + StringDecoder.@not("9g==") + item2.Attack;
                        continue;
                    case 3:
                        text = text + StringDecoder.@not("9g==") + item2.Speed;
                        continue;
                    case 4:
                        text = text + StringDecoder.@not("9g==") + item2.Luck;
                        continue;
                    case 2:
                        text = text + StringDecoder.@not("9g==") + item2.Defense;
                        continue;
                    case 1:
                        break;
                    default:
                        continue;
                }
                text = text + StringDecoder.@not("9g==") + item2.Magic;
            }
            this.StatRows.Add(text);
        }
        hashtable.Add("8na1XQ==", JsonMapper.ToJson(this.StatRows));
        List<Hashtable> list2 = new List<Hashtable>();
        foreach (SaveData item3 in this.Tasks)
        {
            list2.Add(item3.ToHashtable());
        }
        hashtable.Add(StringDecoder.@not("/mFza3M="), JsonMapper.ToJson(list2));
        // The city map and the auto task map are written only when they have entries;
        // FromHashtable keeps them empty when the key is missing.
        if (this.ctyInfoMap.Count > 0)
        {
            Hashtable hashtable2 = new Hashtable();
            foreach (DictionaryEntry item4 in this.ctyInfoMap)
            {
                ProgressRecord record = (ProgressRecord)item4.Value;
                hashtable2.Add((string)item4.Key, record.ToHashtable());
            }
            hashtable.Add("5Lu75Yqh5YiX6KGo", JsonMapper.ToJson(hashtable2));
        }
        if (this.autoTaskMap.Count > 0)
        {
            Hashtable hashtable3 = new Hashtable();
            foreach (DictionaryEntry item5 in this.autoTaskMap)
            {
                SaveData task = (SaveData)item5.Value;
                hashtable3.Add((string)item5.Key, task.ToHashtable());
            }
            hashtable.Add("6Ieq5Yqo5Lu75YqhTGlzdA==", JsonMapper.ToJson(hashtable3));
        }
        // Flags are stored as 1 or 0.
        hashtable.Add("5piv5ZCm5pyJ6afp5Li6", (!this.hasSuicong) ? 0 : 1);
        hashtable.Add(StringDecoder.@not("43NGWlM="), (!this.IsSoundOn) ? 0 : 1);
        hashtable.Add(StringDecoder.@not("4nNabVRr"), (!this.HasZhuishaTask) ? 0 : 1);
        hashtable.Add(StringDecoder.@not("43NNeg=="), (!this.IsSectLeader) ? 0 : 1);
        hashtable.Add("quickRecord", this.quickRecord);
        hashtable.Add("swiftRecord", this.swiftRecord);
        hashtable.Add("passiveRecord", this.passiveRecord);
        hashtable.Add(StringDecoder.@not("43NZdUxl"), (!this.IsEntertainment) ? 0 : 1);
        hashtable.Add("5pyJ5b2h5YWz5rOo5pCc57SiSW5kZXg=", this.gxIndex);
        // The team is written only when set; FromHashtable turns a missing key back into null.
        if (this.team != null)
        {
            hashtable.Add(StringDecoder.@not("4nI="), JsonMapper.ToJson(this.team.ToTable(false)));
        }
        return hashtable;
    }

    public static PlayerSave FromHashtable(Hashtable map)
    {
        // Starts from a fresh object, so each key missing from map leaves that field at its
        // initial value unless a line below names another default.
        PlayerSave save = new PlayerSave();
        save.yl = ((map[StringDecoder.@not("82w=")] == null) ? save.yl : map[StringDecoder.@not("82w=")].ToString());
        save.secondaryStat = ((map[StringDecoder.@not("+Xc=")] == null) ? save.secondaryStat : map[StringDecoder.@not("+Xc=")].ToString());
        save.mc = ((map[StringDecoder.@not("52M=")] == null) ? save.mc : map[StringDecoder.@not("52M=")].ToString());
        save.yc = ((map[StringDecoder.@not("82M=")] == null) ? save.yc : map[StringDecoder.@not("82M=")].ToString());
        save.yb = ((map[StringDecoder.@not("82I=")] == null) ? save.yb : map[StringDecoder.@not("82I=")].ToString());
        save.swCkLv = ((map[StringDecoder.nou("FHdDa0x2")] == null) ? save.swCkLv : map[StringDecoder.nou("FHdDa0x2")].ToString());
        save.ylCkLv = ((map[StringDecoder.nou("HmxDa0x2")] == null) ? save.ylCkLv : map[StringDecoder.nou("HmxDa0x2")].ToString());
        save.mcCkLv = ((map[StringDecoder.nou("CmNDa0x2")] == null) ? save.mcCkLv : map[StringDecoder.nou("CmNDa0x2")].ToString());
        save.ycCkLv = ((map[StringDecoder.nou("HmNDa0x2")] == null) ? save.ycCkLv : map[StringDecoder.nou("HmNDa0x2")].ToString());
        save.lwLv = ((map["EnRsdg=="] == null) ? save.lwLv : map["EnRsdg=="].ToString());
        save.lqLv = ((map["GXRsdg=="] == null) ? save.lqLv : map["GXRsdg=="].ToString());
        save.bwLv = ((map["HG7ohIk="] == null) ? save.bwLv : map["HG7ohIk="].ToString());
        save.ltLv = ((map["E3Tohok="] == null) ? save.ltLv : map["E3Tohok="].ToString());
        save.wbLv = ((map[StringDecoder.nou("EGJMdg==")] == null) ? save.wbLv : map[StringDecoder.nou("EGJMdg==")].ToString());
        save.ystLv = ((map[StringDecoder.nou("HnN0THY=")] == null) ? save.ystLv : map[StringDecoder.nou("HnN0THY=")].ToString());
        save.CurrentVersion = GameUtils.ToStringOrDefault(map[StringDecoder.nou("EXNj")], save.CurrentVersion);
        save.bkLv = ((map["F25h6Ikucw=="] == null) ? save.bkLv : map["F25h6Ikucw=="].ToString());
        save.tkCount = ((map[StringDecoder.nou("E2tDb3VudA==")] == null) ? save.tkCount : map[StringDecoder.nou("E2tDb3VudA==")].ToString());
        save.czCount = ((map["6XpDb3VudA=="] == null) ? save.czCount : map["6XpDb3VudA=="].ToString());
        save.stamina = ((map[StringDecoder.nou("FGQ=")] == null) ? save.stamina : map[StringDecoder.nou("FGQ=")].ToString());
        save.maxJL = ((map["5pyA5aSn6YeN6YeP"] == null) ? save.maxJL : map["5pyA5aSn6YeN6YeP"].ToString());
        save.mxExp = ((map[StringDecoder.nou("CnhFeHA=")] == null) ? save.mxExp : map[StringDecoder.nou("CnhFeHA=")].ToString());
        save.difficulty = ((map[StringDecoder.nou("FXY=")] == null) ? save.difficulty : map[StringDecoder.nou("FXY=")].ToString());
        save.gx = ((map[StringDecoder.@not("7Xg=")] == null) ? save.gx : map[StringDecoder.@not("7Xg=")].ToString());
        save.mxGfCount = ((map["5pyA5aSn6LCD5oiQ5Liq5pWwMw=="] == null) ? save.mxGfCount : map["5pyA5aSn6LCD5oiQ5Liq5pWwMw=="].ToString());
        save.mxZsPoint = ((map[StringDecoder.nou("Cnhac1BvaW50")] == null) ? save.mxZsPoint : map[StringDecoder.nou("Cnhac1BvaW50")].ToString());
        save.mxJjPoint = ((map[StringDecoder.nou("CnhKalBvaW50")] == null) ? save.mxJjPoint : map[StringDecoder.nou("CnhKalBvaW50")].ToString());
        save.zjStr = ((map["57yT5Yay6LWw5Yq/"] == null) ? save.zjStr : map["57yT5Yay6LWw5Yq/"].ToString());
        save.currCityId = ((map["57yT5Yay6KeG6Zew"] == null) ? save.currCityId : map["57yT5Yay6KeG6Zew"].ToString());
        save.zhuishaMp = ((map[StringDecoder.nou("HWh1aXNoYU1w")] == null) ? save.zhuishaMp : map[StringDecoder.nou("HWh1aXNoYU1w")].ToString());
        save.UserId = GameUtils.ToStringOrDefault(map[StringDecoder.@not("/3M=")], save.UserId);
        save.JcKey = GameUtils.ToStringOrDefault(map[StringDecoder.nou("DWM=")], save.JcKey);
        save.GgmtKey = GameUtils.ToStringOrDefault(map["6Kej5rGqUw=="], save.GgmtKey);
        save.vTag = GameUtils.ToStringOrDefault(map["771T5pS2VGFn"], save.vTag);
        save.bkExp = GameUtils.ToStringOrDefault(map[StringDecoder.nou("BWtFeHA=")], save.bkExp);
        save.time = GameUtils.ParseIntOrDefault(map["5a6J5aWW5pe26Ze0"], save.time);
        save.GameProgress = GameUtils.ParseIntOrDefault(map["6K6p5YKK5rS757uP6aqM"], save.GameProgress);
        save.mapTime = GameUtils.ParseIntOrDefault(map["5Zyw5Zu+5aKe5rqQ5pe26Ze0"], save.mapTime);
        save.zhuishaTime = GameUtils.ParseIntOrDefault(map["6L+96YCh5pe26Ze0"], save.zhuishaTime);
        save.taskIndex = GameUtils.ParseIntOrDefault(map[StringDecoder.nou("E2Fza0luZGV4")], save.taskIndex);
        // These flags read as false when their key is missing, including hasSuicong and IsSoundOn,
        // which start true on a new object.
        save.hasSuicong = GameUtils.ParseIntOrDefault(map["5piv5ZCm5pyJ6afp5Li6"], 0) == 1;
        save.IsSoundOn = GameUtils.ParseIntOrDefault(map["S3NGWlM="], 0) == 1;
        save.HasZhuishaTask = GameUtils.ParseIntOrDefault(map[StringDecoder.nou("D3NabVRr")], 0) == 1;
        save.IsSectLeader = GameUtils.ParseIntOrDefault(map[StringDecoder.nou("DnNNeg==")], 0) == 1;
        save.quickRecord = GameUtils.ParseIntOrDefault(map["quickRecord"], 0);
        save.swiftRecord = GameUtils.ParseIntOrDefault(map["swiftRecord"], 0);
        save.passiveRecord = GameUtils.ParseIntOrDefault(map["passiveRecord"], 0);
        save.IsEntertainment = GameUtils.ParseIntOrDefault(map["S3NZdUxl"], 0) == 1;
        save.LastProcessedCode = GameUtils.ToStringOrDefault(map[StringDecoder.nou("A2ht")], save.LastProcessedCode);
        // Timestamps and ElapsedMinutes default to 0 rather than to the field's current value.
        save.TimeStampB = GameUtils.ParseLongOrDefault(map[StringDecoder.nou("BWtU")], 0L);
        save.TimeStampA = GameUtils.ParseLongOrDefault(map[StringDecoder.nou("HmJU")], 0L);
        save.TimeStampC = GameUtils.ParseLongOrDefault(map[StringDecoder.@not("5nhU")], 0L);
        save.ElapsedMinutes = GameUtils.ParseIntOrDefault(map["5LqM5oiY5pe26Ze0"], 0);
        save.gxIndex = GameUtils.ParseIntOrDefault(map["5pyJ5b2h5YWz5rOo5pCc57SiSW5kZXg="], save.gxIndex);
        save.wordLv = GameUtils.ToStringOrDefault(map[StringDecoder.nou("EG9yZEx2")], save.wordLv);
        save.ysCount = GameUtils.ToStringOrDefault(map["83NDb3VudA=="], save.ysCount);
        save.ExpUseCount = GameUtils.ParseIntOrDefault(map["6rGg55qE5YyC6KKl5pyA6auY6K6w5b2V"], 0);
        // The team is rebuilt before the lists and maps below are loaded, so Combatant.FromTable
        // sees this save with those still at their initial values.
        if (map[StringDecoder.@not("4nI=")] == null)
        {
            save.team = null;
        }
        else
        {
            save.team = Combatant.FromTable(save, JsonMapper.ToObject<Hashtable>(map[StringDecoder.@not("4nI=")].ToString()));
        }
        // A save without a chosen index gets a random one.
        if (save.gxIndex == -1)
        {
            save.gxIndex = UnityEngine.Random.Range(0, 3);
        }
        // A missing or empty JSON text leaves the collection as the constructor built it.
        string text = GameUtils.ToStringOrDefault(map["8na1XQ=="], null);
        if (text != null && text != "")
        {
            save.StatRows = JsonMapper.ToObject<List<string>>(text);
        }
        string text2 = GameUtils.ToStringOrDefault(map["5bey55+l5puH"], null);
        if (text2 != null && text2 != "")
        {
            save.suicongs = JsonMapper.ToObject<List<string>>(text2);
        }
        string text3 = GameUtils.ToStringOrDefault(map[StringDecoder.@not("8nRz")], null);
        if (text3 != null && text3 != "")
        {
            List<string> list = JsonMapper.ToObject<List<string>>(text3);
            foreach (string item in list)
            {
                save.companions.Add(CharacterStats.Deserialize(item));
            }
        }
        string text4 = GameUtils.ToStringOrDefault(map[StringDecoder.nou("CnBz")], null);
        if (text4 != null && text4 != "")
        {
            save.MapNames = JsonMapper.ToObject<List<string>>(text4);
        }
        string text5 = GameUtils.ToStringOrDefault(map[StringDecoder.@not("52VucGFpTWFw")], null);
        if (text5 != null && text5 != "")
        {
            // Each JsonData value becomes a PlayerStats, and one particular sect entry is added
            // with default stats when the save lacks it.
            save.menpaiMap = JsonMapper.ToObject<Hashtable>(text5);
            Hashtable hashtable = new Hashtable();
            foreach (DictionaryEntry item2 in save.menpaiMap)
            {
                hashtable.Add(item2.Key, PlayerStats.FromTable(GameUtils.JsonToHashtable((JsonData)item2.Value)));
            }
            if (!hashtable.Contains(StringDecoder.nou("goyh5aSp55uf")))
            {
                hashtable.Add(StringDecoder.nou("goyh5aSp55uf"), new PlayerStats());
            }
            save.menpaiMap = hashtable;
        }
        else
        {
            // Without sect data a fresh sect setup is made, which also builds SectSlots, so the
            // check below skips parsing StatRows.
            save.InitializeNewGame(null);
        }
        // Slots are parsed from the loaded StatRows only if nothing has built them yet.
        if (save.SectSlots.Count == 0) BuildSectSlots(false, save);
        string text6 = GameUtils.ToStringOrDefault(map["6Z2W5Y2V5paw6IGe"], null);
        if (text6 != null && text6 != "")
        {
            save.mpUnitMap = JsonMapper.ToObject<Hashtable>(text6);
            Hashtable hashtable2 = new Hashtable();
            foreach (DictionaryEntry item3 in save.mpUnitMap)
            {
                List<string> list2 = JsonMapper.ToObject<List<string>>(JsonMapper.ToJson(item3.Value));
                if (list2 == null)
                {
                    list2 = new List<string>();
                }
                // Entries starting with the StringDecoder prefix are removed; walking backward
                // keeps RemoveAt from shifting items not yet visited.
                for (int num = list2.Count - 1; num >= 0; num--)
                {
                    if (list2[num].StartsWith(StringDecoder.nou("CV8=")))
                    {
                        list2.RemoveAt(num);
                    }
                }
                hashtable2.Add(item3.Key, list2);
            }
            save.mpUnitMap = hashtable2;
        }
        string text7 = GameUtils.ToStringOrDefault(map["6Z2W5Y2VbU1hcA=="], null);
        if (text7 != null && text7 != "")
        {
            save.mpZmMap = JsonMapper.ToObject<Hashtable>(text7);
            Hashtable hashtable3 = new Hashtable();
            foreach (DictionaryEntry item4 in save.mpZmMap)
            {
                // Values become plain strings in place of the JsonData objects LitJson produced.
                hashtable3.Add(item4.Key, item4.Value.ToString());
            }
            save.mpZmMap = hashtable3;
        }
        string text8 = GameUtils.ToStringOrDefault(map["6ZW+5pe2Y1Zy5Liq5pWwY0Zyb20="], null);
        if (text8 != null && text8 != "")
        {
            save.StatMap = JsonMapper.ToObject<Hashtable>(text8);
            Hashtable hashtable4 = new Hashtable();
            foreach (DictionaryEntry item5 in save.StatMap)
            {
                // StatMap values are converted to int; a non-numeric value makes int.Parse throw.
                hashtable4.Add(item5.Key, int.Parse(item5.Value.ToString()));
            }
            save.StatMap = hashtable4;
        }
        string text9 = GameUtils.ToStringOrDefault(map[StringDecoder.nou("C2lQaW5NYXA=")], null);
        if (text9 != null && text9 != "")
        {
            save.liPinMap = JsonMapper.ToObject<Hashtable>(text9);
            Hashtable hashtable5 = new Hashtable();
            foreach (DictionaryEntry item6 in save.liPinMap)
            {
                List<string> list3 = JsonMapper.ToObject<List<string>>(JsonMapper.ToJson(item6.Value));
                if (list3 == null)
                {
                    list3 = new List<string>();
                }
                hashtable5.Add(item6.Key, list3);
            }
            save.liPinMap = hashtable5;
        }
        string text10 = GameUtils.ToStringOrDefault(map[StringDecoder.nou("CnBSZW5NYXA=")], null);
        if (text10 != null && text10 != "")
        {
            save.mpRenMap = JsonMapper.ToObject<Hashtable>(text10);
            Hashtable hashtable6 = new Hashtable();
            foreach (DictionaryEntry item7 in save.mpRenMap)
            {
                hashtable6.Add(item7.Key, item7.Value.ToString());
            }
            save.mpRenMap = hashtable6;
        }
        string text11 = GameUtils.ToStringOrDefault(map[StringDecoder.nou("DHRz")], null);
        if (text11 != null && text11 != "")
        {
            save.TaskRecords = JsonMapper.ToObject<List<string>>(text11);
        }
        string text12 = GameUtils.ToStringOrDefault(map["5Lu75Yqh5YiX6KGo"], null);
        if (text12 != null && text12 != "")
        {
            save.ctyInfoMap = JsonMapper.ToObject<Hashtable>(text12);
            Hashtable hashtable7 = new Hashtable();
            foreach (DictionaryEntry item8 in save.ctyInfoMap)
            {
                hashtable7.Add(item8.Key, ProgressRecord.FromHashtable(GameUtils.JsonToHashtable((JsonData)item8.Value), (string)item8.Key));
            }
            save.ctyInfoMap = hashtable7;
        }
        string text13 = GameUtils.ToStringOrDefault(map[StringDecoder.nou("E2Fza3M=")], null);
        if (text13 != null && text13 != "")
        {
            // Tasks are collected from two keys, a JSON list and a JSON map, both appended to the
            // same Tasks list.
            List<Hashtable> list4 = JsonMapper.ToObject<List<Hashtable>>(text13);
            foreach (Hashtable item9 in list4)
            {
                SaveData task = SaveData.FromHashtable(item9);
                save.Tasks.Add(task);
            }
        }
        string text14 = GameUtils.ToStringOrDefault(map[StringDecoder.nou("E2Fza01hcA==")], null);
        if (text14 != null && text14 != "")
        {
            Hashtable hashtable8 = JsonMapper.ToObject<Hashtable>(text14);
            foreach (DictionaryEntry item10 in hashtable8)
            {
                SaveData task2 = SaveData.FromHashtable(GameUtils.JsonToHashtable((JsonData)item10.Value));
                save.Tasks.Add(task2);
            }
        }
        string text15 = GameUtils.ToStringOrDefault(map["6Ieq5Yqo5Lu75YqhTGlzdA=="], null);
        if (text15 != null && text15 != "")
        {
            save.autoTaskMap = JsonMapper.ToObject<Hashtable>(text15);
            Hashtable hashtable9 = new Hashtable();
            foreach (DictionaryEntry item11 in save.autoTaskMap)
            {
                hashtable9.Add(item11.Key, SaveData.FromHashtable(GameUtils.JsonToHashtable((JsonData)item11.Value)));
            }
            save.autoTaskMap = hashtable9;
        }
        string text16 = GameUtils.ToStringOrDefault(map[StringDecoder.nou("BXNDak1hcDI=")], null);
        if (text16 != null && text16 != "")
        {
            save.TargetMap = JsonMapper.ToObject<Hashtable>(text16);
            Hashtable hashtable10 = new Hashtable();
            foreach (DictionaryEntry item12 in save.TargetMap)
            {
                hashtable10.Add(item12.Key, item12.Value.ToString());
            }
            save.TargetMap = hashtable10;
        }
        string text17 = GameUtils.ToStringOrDefault(map[StringDecoder.nou("C3pDak1hcA==")], null);
        if (text17 != null && text17 != "")
        {
            save.LzMap = JsonMapper.ToObject<Hashtable>(text17);
            Hashtable hashtable11 = new Hashtable();
            foreach (DictionaryEntry item13 in save.LzMap)
            {
                hashtable11.Add(item13.Key, item13.Value.ToString());
            }
            save.LzMap = hashtable11;
        }
        // A loaded team at pro level 7 without the task flag gets the flag and two of a fixed
        // item; the flag is saved, so later loads skip this.
        if (save.team != null && save.team.GetProLevel() == 7 && !save.HasZhuishaTask)
        {
            save.HasZhuishaTask = true;
            save.team.records.AddItem("\u4E58\u52A9\u5C0F\u5B66\u5BB6", 2);
        }
        return save;
    }

    public void Update()
    {
        // minuteTicks climbs from 0 to 60, so the minute work fires on every 61st call with a
        // fixed time of 60; the rotation counter works the same way against GetRotationInterval.
        if (this.minuteTicks >= 60)
        {
            this.minuteTicks = 0;
            this.ProcessMinuteTick(60, false);
        }
        else
        {
            this.minuteTicks++;
        }
        int num = this.GetRotationInterval();
        if (this.rotationTicks >= num)
        {
            this.rotationTicks = 0;
            this.ProcessRotation(num, false);
        }
        else
        {
            this.rotationTicks++;
        }
    }

    public void DistributeSectRewards(int time, bool tip)
    {
        // Rewards come in units of 10: time 35 gives 3 units, and anything under 10 or a missing
        // team gives nothing.
        if (time < 10 || this.team == null)
        {
            return;
        }
        int num = time / 10;
        int num2 = 0;
        // With tip the task bonuses are recalculated first and each reward is announced.
        if (tip)
        {
            TaskManager.Instance().RecalculateBonuses();
        }
        foreach (Building item in this.team.GetPrimaryLinks())
        {
            // Each primary link gets (GetLwValue + bonus A) times the units: route level 1, bonus
            // 2 and 3 units give 9 each. The dialog shows the last link's amount, which equals
            // each link's amount.
            int num3 = (this.GetLwValue() + TaskManager.Instance().GetBonusA()) * num;
            num2 = num3;
            item.AddExperience(num3);
        }
        if (tip && num > 0 && this.team.GetPrimaryLinks().Count > 0)
        {
            this.game.Dialog.ShowDialog("\u6B66\u5B66\u9AD8\u624B+" + num2, true);
        }
        num2 = 0;
        foreach (Building item2 in this.team.GetSecondaryLinks())
        {
            int num3 = (this.GetLqValue() + TaskManager.Instance().GetBonusB()) * num;
            num2 = num3;
            item2.AddExperience(num3);
        }
        if (tip && num > 0 && this.team.GetSecondaryLinks().Count > 0)
        {
            this.game.Dialog.ShowDialog("\u8F7B\u529F\u9AD8\u624B+" + num2, true);
        }
        // The current city gains bonus C times the units, announced only when positive.
        int netWorth = TaskManager.Instance().GetBonusC() * num;
        this.game.GetCurrentCity().GainExperience(netWorth);
        if (tip && num > 0 && netWorth > 0)
        {
            this.game.Dialog.ShowDialog("\u5546\u8D38\u9AD8\u624B+" + netWorth, true);
        }
    }

    public void ProcessMinuteTick(int time, bool isMap)
    {
        // Map time adds the leftover ticks; once the sum reaches 60 the remainder is kept for the
        // next call, while a sum below 60 applies nothing and leaves minuteTicks as it was.
        if (isMap)
        {
            time += this.minuteTicks;
            if (time >= 60)
            {
                this.minuteTicks = time % 60;
            }
        }
        if (time >= 60 && this.team != null)
        {
            // Whole minutes only: a time of 150 gives 2.
            int num = time / 60;
            this.ElapsedMinutes += num;
            // Gold is capacity level times minutes, raised 25 percent per team pro level and
            // truncated: level 2, 3 minutes and pro level 2 give 6 * 1.5 = 9, added without
            // passing the gold cap.
            int num2 = (int)((float)(this.GetCapacityLevel() * num) * (1f + this.GetTeam().GetProLevel() * 0.25f));
            this.AddGold(num2, false);
            if (isMap && num > 0 && num2 > 0)
            {
                // A gold store at its cap is announced with a separate text instead of the amount.
                if (this.GetGold() >= this.GetGoldCapacity())
                {
                    num2 = -1;
                }
                this.game.Dialog.ShowDialog(StringDecoder.now("cKa757q/5L+u5Li6Kw==") + ((num2 < 0) ? StringDecoder.now("crey5ruh") : num2.ToString()), true);
            }
            num2 = 0;
            if (isMap)
            {
                TaskManager.Instance().RecalculateBonuses();
            }
            // The primary and secondary links then get experience per minute, computed as in
            // DistributeSectRewards.
            foreach (Building item in this.team.GetPrimaryLinks())
            {
                int num3 = (this.GetLwValue() + TaskManager.Instance().GetBonusA()) * num;
                num2 = num3;
                item.AddExperience(num3);
            }
            if (isMap && num > 0 && this.team.GetPrimaryLinks().Count > 0)
            {
                this.game.Dialog.ShowDialog(StringDecoder.now("cYub5byP57uP6aqMKw==") + num2, true);
            }
            num2 = 0;
            foreach (Building item2 in this.team.GetSecondaryLinks())
            {
                int num3 = (this.GetLqValue() + TaskManager.Instance().GetBonusB()) * num;
                num2 = num3;
                item2.AddExperience(num3);
            }
            if (isMap && num > 0 && this.team.GetSecondaryLinks().Count > 0)
            {
                this.game.Dialog.ShowDialog(StringDecoder.now("cLud5oqA57uP6aqMKw==") + num2, true);
            }
        }
    }

    private int GetRotationInterval()
    {
        // Shrinks by 7 percent per difficulty point and truncates: difficulty 1 gives 334, 2 gives
        // 309, 3 gives 284.
        return (int)(360f * (1f - (float)this.GetDifficulty() * 0.07f));
    }

    public void ProcessRotation(int time, bool isMap)
    {
        int num = this.GetRotationInterval();
        // Same leftover handling as ProcessMinuteTick, against the rotation interval.
        if (isMap)
        {
            time += this.rotationTicks;
            if (time >= num)
            {
                this.rotationTicks = time % num;
            }
        }
        if (time >= num)
        {
            int num2 = time / num;
            if (num2 > 0)
            {
                // Each active record gets up to num2 steps of +1 mood or +1 stamina; inactive
                // records are skipped.
                foreach (DictionaryEntry item in this.ctyInfoMap)
                {
                    int num3 = num2;
                    ProgressRecord record = (ProgressRecord)item.Value;
                    if (!record.IsActive)
                    {
                        continue;
                    }
                    while (num3 > 0)
                    {
                        bool flag = false;
                        int num4 = (this.GetDifficulty() - 1) * 5;
                        // A roll of 51 to 99, 49 of the 100 values, raises mood first while it is
                        // under 40; otherwise stamina rises while under 15 + (difficulty - 1) * 5
                        // + GetMasteryBonus, with mood as the fallback. Difficulty 2 and word
                        // level 1 cap stamina at 20. A step that raises nothing ends that record's
                        // loop early.
                        if (UnityEngine.Random.Range(0, 100) > 50 && record.GetMood() < 40)
                        {
                            record.AddMood(1);
                            flag = true;
                        }
                        else if (record.GetStamina() < 15 + num4 + this.GetMasteryBonus())
                        {
                            record.AddStamina(1);
                            flag = true;
                        }
                        else if (record.GetMood() < 40)
                        {
                            record.AddMood(1);
                            flag = true;
                        }
                        if (!flag)
                        {
                            break;
                        }
                        num3--;
                    }
                }
            }
            // City states on Hud2 refresh only while the board object is inactive.
            if (!this.game.Board.gameObject.activeSelf)
            {
                this.game.Hud2.UpdateCityStates();
            }
        }
    }

    public PlayerStats GetSect(string menPai)
    {
        // Null or unknown names give null; a name mapped to null gives the shared default stats.
        if (menPai == null || !this.menpaiMap.Contains(menPai))
        {
            return null;
        }
        PlayerStats stats = (PlayerStats)this.menpaiMap[menPai];
        if (stats == null)
        {
            return this.defaultStats;
        }
        // The stats are stamped with the key they are stored under.
        stats.name = menPai;
        return stats;
    }

    public float GetSectFactor(string menPai)
    {
        PlayerStats stats = this.GetSect(menPai);
        // Falls from 2 by 0.001 per coin earned, floored at 0.4: 500 coins give 1.5, 1800 coins
        // give 0.4. menPai must name a sect present in menpaiMap.
        float num = 2f - (float)stats.GetCoinsEarned() / 1000f;
        if (num < 0.4f)
        {
            num = 0.4f;
        }
        return num;
    }

    // The best score of a quick, swift or passive challenge round (RoundController by Card.CardKind).
    public void SaveQuickRecord(int score)
    {
        // Keeps the higher of the stored and new score; SaveSwiftRecord and SavePassiveRecord do
        // the same for their own records.
        this.quickRecord = Math.Max(this.quickRecord, score);
    }

    public void SaveSwiftRecord(int score)
    {
        this.swiftRecord = Math.Max(this.swiftRecord, score);
    }

    public void SavePassiveRecord(int score)
    {
        this.passiveRecord = Math.Max(this.passiveRecord, score);
    }
}
