/*
 * Holds one task's data: identity and display fields, item, skill and stat counters, reward flags
 * and three remaining counters stored with an offset. ToHashtable and FromHashtable convert it to
 * and from a Hashtable, the latter reading nested collections as LitJson data. ConsumeItem and
 * ConsumeStat draw these counters down. When a counter, or every existing collection, runs out,
 * Finish shows a dialog, applies each flag to the session through ApplyFlags and removes the task
 * from TaskManager. Finishing an inactive task whose Id ends with a set suffix then creates and
 * registers a default task through CreateDefault.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class SaveData
{
    public string LocationName;
    public string ImageKey;
    public string Id;
    public string Title;
    public int Level;
    public int Exp;
    /// <summary>
    /// Starts empty rather than null, so JoinFlags and ApplyFlags can run on a new instance;
    /// SetFlags can still store null.
    /// </summary>
    public string[] Flags = new string[0];
    public List<string> Tags = new List<string>();
    public Hashtable ItemCounts;
    public Hashtable Skills;
    public Hashtable Stats;
    /// <summary>
    /// All three remaining counters are stored shifted by GameUtils.SignedOffsets[2]. The getters
    /// subtract that offset again, so a new instance reports 0 for each.
    /// </summary>
    private int remainingA = (int)GameUtils.SignedOffsets[2];
    private int remainingB = (int)GameUtils.SignedOffsets[2];
    private int remainingC = (int)GameUtils.SignedOffsets[2];
    private BoardUnit owner ;
    private UnitCard npc;
    private string dialogue;
    private int proLv;
    /// <summary>
    /// Defaults to 1, not 0.
    /// </summary>
    private int stage = 1;
    public bool Completed;
    private bool visited;
    private string imgName;
    private int slot;

    /// <summary>
    /// Adds straight to the stored value; the offset is already in it, so a plain add keeps the
    /// getter's result right.
    /// </summary>
    public void AddRemainingA(int amount)
    {
        this.remainingA += amount;
    }
    public void AddRemainingB(int amount)
    {
        this.remainingB += amount;
    }
    public void AddRemainingC(int amount)
    {
        this.remainingC += amount;
    }
    /// <summary>
    /// Example with offset k: after AddRemainingA(5) and AddRemainingA(-2), the field holds k + 3
    /// and this returns 3.
    /// </summary>
    public int GetRemainingA()
    {
        return this.remainingA - (int)GameUtils.SignedOffsets[2];
    }
    public int GetRemainingB()
    {
        return this.remainingB - (int)GameUtils.SignedOffsets[2];
    }
    public int GetRemainingC()
    {
        return this.remainingC - (int)GameUtils.SignedOffsets[2];
    }
    /// <summary>
    /// Puts all three counters back to the bare offset, which the getters report as 0.
    /// </summary>
    public void ResetRemaining()
    {
        this.remainingA = (int)GameUtils.SignedOffsets[2];
        this.remainingB = (int)GameUtils.SignedOffsets[2];
        this.remainingC = (int)GameUtils.SignedOffsets[2];
    }

    /// <summary>
    /// Writes only fields that differ from their defaults. Null strings and collections, a Level or
    /// Exp of zero, a true Active and a false Completed are left out.
    /// </summary>
    public Hashtable ToHashtable()
    {
        Hashtable hashtable = new Hashtable();
        if (this.Id != null)
        {
            hashtable.Add(StringDecoder.oac("MGxl"), this.Id);
        }
        if (this.Title != null)
        {
            hashtable.Add(StringDecoder.oac("IHRs"), this.Title);
        }
        if (this.ImageKey != null)
        {
            hashtable.Add(StringDecoder.oac("MGc="), this.ImageKey);
        }
        if (this.Level != 0)
        {
            hashtable.Add(StringDecoder.oac("J2xU"), this.Level);
        }
        if (this.Exp != 0)
        {
            hashtable.Add(StringDecoder.oac("JWtM"), this.Exp);
        }
        // Active defaults to true, so only the false case is recorded.
        if (!this.Active)
        {
            hashtable.Add(StringDecoder.oac("LXNB"), this.Active);
        }
        if (this.Completed)
        {
            hashtable.Add(StringDecoder.oac("LXNH"), this.Completed);
        }
        if (this.LocationName != null)
        {
            hashtable.Add(StringDecoder.oac("MFA="), this.LocationName);
        }
        if (this.ItemCounts != null)
        {
            hashtable.Add(StringDecoder.oac("L2xz"), this.ItemCounts);
        }
        if (this.Skills != null)
        {
            hashtable.Add(StringDecoder.oac("KnBz"), this.Skills);
        }
        if (this.Stats != null)
        {
            hashtable.Add(StringDecoder.oac("J2xz"), this.Stats);
        }
        if (this.Flags != null)
        {
            hashtable.Add(StringDecoder.oac("NmRz"), this.Flags);
        }
        if (this.Tags != null)
        {
            hashtable.Add(StringDecoder.oac("JW1z"), this.Tags);
        }
        return hashtable;
    }
    /// <summary>
    /// Returns null for null input. Otherwise it starts from a new instance and passes that
    /// instance's field values as defaults, so keys absent from data leave Active true, Flags empty
    /// and Tags an empty list.
    /// </summary>
    public static SaveData FromHashtable(Hashtable data)
    {
        if (data == null)
        {
            return null;
        }
        SaveData save = new SaveData();
        save.Id = GameUtils.ToStringOrDefault(data[StringDecoder.oad("JWxl")], save.Id);
        save.Title = GameUtils.ToStringOrDefault(data[StringDecoder.oad("NXRs")], save.Title);
        save.ImageKey = GameUtils.ToStringOrDefault(data[StringDecoder.oad("JWc=")], save.ImageKey);
        save.Level = GameUtils.ParseIntOrDefault(data[StringDecoder.oad("MmxU")], save.Level);
        save.Exp = GameUtils.ParseIntOrDefault(data[StringDecoder.oad("MGtM")], save.Exp);
        save.Active = GameUtils.ParseBoolOrDefault(data[StringDecoder.oad("OHNB")], save.Active);
        save.Completed = GameUtils.ParseBoolOrDefault(data[StringDecoder.oad("OHNH")], save.Completed);
        save.LocationName = GameUtils.ToStringOrDefault(data[StringDecoder.oad("JVA=")], save.LocationName);
        // The Hashtable indexer returns null for a missing key, which skips this block. A value
        // that is present must be JsonData, or the cast throws InvalidCastException.
        JsonData jsonData = (JsonData)data[StringDecoder.oad("Omxz")];
        if (jsonData != null)
        {
            save.ItemCounts = GameUtils.JsonToHashtable(jsonData);
        }
        JsonData jsonData2 = (JsonData)data[StringDecoder.oad("P3Bz")];
        if (jsonData2 != null)
        {
            save.Skills = GameUtils.JsonToHashtable(jsonData2);
        }
        JsonData jsonData3 = (JsonData)data[StringDecoder.oad("Mmxz")];
        if (jsonData3 != null)
        {
            save.Stats = GameUtils.JsonToHashtable(jsonData3);
        }
        JsonData jsonData4 = (JsonData)data[StringDecoder.oad("I2Rz")];
        if (jsonData4 != null)
        {
            // Goes through JSON text so that LitJson maps the data into a typed string array.
            save.Flags = JsonMapper.ToObject<string[]>(JsonMapper.ToJson(jsonData4));
        }
        JsonData jsonData5 = (JsonData)data[StringDecoder.oad("MG1z")];
        if (jsonData5 != null)
        {
            save.Tags = JsonMapper.ToObject<List<string>>(JsonMapper.ToJson(jsonData5));
        }
        return save;
    }
    public void SetDialogue(string s)
    {
        this.dialogue = s;
    }
    public string GetDialogue()
    {
        return this.dialogue;
    }
	public void SetImageName(string t)
    {
        this.imgName = t;
    }
    public string GetImageName()
    {
        return this.imgName;
    }
	
    public void SetOwner(BoardUnit i)
    {
        this.owner = i;
    }
    public BoardUnit GetOwner()
    {
        return this.owner;
    }
    public void SetNpc(UnitCard i)
    {
        this.npc = i;
    }
    public UnitCard GetNpc()
    {
        return this.npc;
    }
	
	public void SetSlot(int i)
    {
        this.slot = i;
    }
    public int GetSlot()
    {
        return this.slot;
    }
    public void SetStage(int i)
    {
        this.stage = i;
    }
    public int GetStage()
    {
        return this.stage;
    }
	
    public void SetProLevel(int i)
    {
        this.proLv = i;
    }
    public int GetProLevel()
    {
        return this.proLv;
    }
	
    public void SetVisited(bool i)
    {
        this.visited = i;
    }
    public bool IsVisited()
    {
        return this.visited;
    }
    public bool Active = true;
    public SaveData()
    {
    }
    /// <summary>
    /// Creates the table on first use. An entry containing the marker string is split on '|': its
    /// first part becomes the name and its second part, parsed with int.Parse, the count. Any other
    /// entry adds itself with count 1. A name already present makes Hashtable.Add throw
    /// ArgumentException.
    /// </summary>
    public void AddItemCounts(params string[] prms)
    {
        if (this.ItemCounts == null)
        {
            this.ItemCounts = new Hashtable();
        }
        foreach (string text in prms)
        {
            if (text.Contains(StringDecoder.oae("Ng==")))
            {
                string[] array = text.Split('|');
                this.ItemCounts.Add(array[0], int.Parse(array[1]));
            }
            else
            {
                this.ItemCounts.Add(text, 1);
            }
        }
    }
    /// <summary>
    /// Every entry must look like "name|number". Without a '|', array[1] throws
    /// IndexOutOfRangeException; a non-numeric count throws FormatException; a repeated name throws
    /// ArgumentException.
    /// </summary>
    public void AddSkills(params string[] prms)
    {
        if (this.Skills == null)
        {
            this.Skills = new Hashtable();
        }
        foreach (string text in prms)
        {
            string[] array = text.Split('|');
            this.Skills.Add(array[0], int.Parse(array[1]));
        }
    }
    /// <summary>
    /// Takes the last '|' part as the value, so "hp|a|7" stores hp as 7. An entry without '|' uses
    /// its whole text as the key and as the text to parse.
    /// </summary>
    public void AddStats(params string[] prms)
    {
        if (this.Stats == null)
        {
            this.Stats = new Hashtable();
        }
        foreach (string text in prms)
        {
            string[] array = text.Split('|');
            this.Stats.Add(array[0], GameUtils.ParseIntOrDefault(array[array.Length - 1]));
        }
    }
    public void SetFlags(params string[] prms)
    {
        this.Flags = prms;
    }
    /// <summary>
    /// Appends a decoded separator after every flag, including the last one; an empty Flags gives
    /// an empty string.
    /// </summary>
    public string JoinFlags()
    {
        string str = "";
        foreach (string text in this.Flags)
        {
            str += text;
            str += StringDecoder.oaf("AQ==");
        }
        return str;
    }

    /// <summary>
    /// Takes amount from the first of the counters A, B and C that is still positive, calls Finish
    /// once that counter reaches zero or below, and returns amount unchanged. Only when all three
    /// are used up does it reduce the target's count in ItemCounts.
    /// </summary>
    public int ConsumeItem(GameScreen screen, Combatant target, int amount = 1)
    {
        if (this.GetRemainingA() > 0)
        {
            this.AddRemainingA(-amount);
            if (this.GetRemainingA() <= 0) { this.Finish(screen); }
        }
        else if (this.GetRemainingB() > 0)
        {
            this.AddRemainingB(-amount);
            if (this.GetRemainingB() <= 0) { this.Finish(screen); }
        }
        else if (this.GetRemainingC() > 0)
        {
            this.AddRemainingC(-amount);
            if (this.GetRemainingC() <= 0) { this.Finish(screen); }
        }
        else
        {
            if (target != null)
            {
                string name = target.name;
                // The stored count must be a boxed int, since the unboxing cast fails for other
                // numeric types. A stored 0 is treated like a missing item.
                if (this.ItemCounts != null && this.ItemCounts.Contains(name) && (int)this.ItemCounts[name] != 0)
                {
                    // Example: a count of 5 with amount 2 leaves 3 and returns 0. A count of 2
                    // with amount 5 removes the entry and returns the 3 that could not be covered.
                    int num = (int)this.ItemCounts[name] - amount;
                    if (num <= 0)
                    {
                        this.ItemCounts.Remove(name);
                    }
                    else
                    {
                        this.ItemCounts[name] = num;
                    }
                    // Runs whether or not the entry was removed, so using up the last item
                    // finishes the task when Stats is null or empty.
                    this.CheckComplete(screen);
                    if (num >= 0)
                    {
                        return 0;
                    }
                    return -num;
                }
            }
            // No target, an unknown name or a zero count consumes nothing and returns the full
            // amount.
            return amount;
        }
        return amount;
    }

    /// <summary>
    /// Works like the item branch of ConsumeItem but is keyed by stat name. It returns 0 when the
    /// stat covered amount, the shortfall when it did not, and amount itself when the key is absent
    /// or holds zero.
    /// </summary>
    public int ConsumeStat(GameScreen screen, string key, int amount = 1)
    {
        if (this.Stats != null && this.Stats.Contains(key) && (int)this.Stats[key] != 0)
        {
            int i = (int)this.Stats[key] - amount;
            this.Stats[key] = i;

            if (i <= 0) { this.Stats.Remove(key); }
            else { this.Stats[key] = i; }

            this.CheckComplete(screen);
            if (i >= 0)
            {
                return 0;
            }
            return -i;
        }

        return amount;
    }

    /// <summary>
    /// Each flag is read as "key+value": the first '+' part selects a session method, and the last
    /// part, parsed with ParseIntOrDefault, is the amount, so "key+30" passes 30. The branches are
    /// checked in order and the first match wins; keys matching no branch are ignored.
    /// </summary>
    public void ApplyFlags(GameScreen screen)
    {
        foreach (string text in this.Flags)
        {
            string[] array = text.Split('+');
            int value = GameUtils.ParseIntOrDefault(array[array.Length - 1]);
            string key = array[0];

            if (key == StringDecoder.oag("h5O25Lik"))
            {
                screen.GetSession().AddPrimaryStat(value, true);
            }
            else if (key == StringDecoder.oag("h6Of54mp"))
            {
                screen.GetSession().AddStamina(value, true);
            }
            else if (key == StringDecoder.oag("iJyo5p2Q"))
            {
                screen.GetSession().AddTertiaryStat(value, true);
            }
            else if (key == StringDecoder.oag(""))
            {
                screen.GetSession().AddQuaternaryStat(value, true);
            }
            else if (key == StringDecoder.oag("ir+u5Li6"))
            {
                screen.GetSession().AddGold(value, true);
            }
            else if (key == StringDecoder.oag(""))
            {
                screen.GetSession().GainExperience(value);
            }
        }
    }
    /// <summary>
    /// Finishes only when at least one of ItemCounts and Stats exists and every existing one is
    /// empty. With both null, nothing happens.
    /// </summary>
    public void CheckComplete(GameScreen screen)
    {
        if (this.ItemCounts == null && this.Stats == null)
        {
            return;
        }
        if (this.ItemCounts != null && this.ItemCounts.Count > 0)
        {
            return;
        }
        if (this.Stats != null && this.Stats.Count > 0)
        {
            return;
        }
        this.Finish(screen, null);
    }
    /// <summary>
    /// Returns before doing anything when the TaskManager instance is not active. Otherwise it
    /// shows a dialog built from Id and the joined flags, applies the flags, then removes this
    /// task. onDone reaches the dialog through a wrapper that calls it only when it is non-null.
    /// </summary>
    public void Finish(GameScreen screen, DialogAnswer onDone = null)
    {
        SaveData.FinishCallback callback = new SaveData.FinishCallback();
        callback.Callback = onDone;
        if (!TaskManager.Instance().isActive)
        {
            return;
        }
        screen.Dialog.ShowWithCallback(null, StringDecoder.oah("") + this.Id + StringDecoder.oah("qw==") + this.JoinFlags(), new DialogAnswer(callback.Invoke));
        this.ApplyFlags(screen);
        TaskManager.Instance().RemoveTask(this);

        // Only a task that is inactive and whose Id ends with the decoded suffix chains into a new
        // default task. Id must be non-null whenever Active is false, or EndsWith throws.
        if (!this.Active && this.Id.EndsWith(StringDecoder.oah("jOmXqOa0vg==")))
        {
            SaveData.CreateDefault(screen);
        }
    }
    public void OnEnter(GameScreen screen)
    {
    }
    public void OnExit(GameScreen screen)
    {
    }
    /// <summary>
    /// Builds an inactive, completed task whose LocationName comes from the current team and
    /// registers it with TaskManager. It then shows a dialog with the formatted title text and
    /// resets the board only when the board's GameObject is active.
    /// </summary>
    public static SaveData CreateDefault(GameScreen screen)
    {
        SaveData save = new SaveData { Flags = new string[0] };
        save.Id = StringDecoder.oai("X5ue5biI6Zeo5oql5ZGKLemXqOa0vg==");
        save.LocationName = screen.GetSession().GetTeam().menPai;
        save.Title = string.Format(StringDecoder.oai("7Y+35aOr6Zeo"), save.LocationName);
        save.Active = false;
        save.Completed = true;
        TaskManager.Instance().AddTask(save);
        screen.Dialog.ShowDialog(string.Format(StringDecoder.oai("7Y+35aOr6Zeo"), save.LocationName), true);
        if (screen.Board.gameObject.activeSelf)
        {
            screen.Board.Reset();
        }
        return save;
    }

    /// <summary>
    /// Wraps an optional DialogAnswer so the dialog always gets a callback; Invoke always returns
    /// false.
    /// </summary>
    private sealed class FinishCallback
    {
        public DialogAnswer Callback;

        internal bool Invoke()
        {
            if (this.Callback != null)
            {
                this.Callback.Invoke();
            }
            return false;
        }
    }
}
