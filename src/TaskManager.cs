/*
 * Manages the session's task collections and the periodic stat gains they drive through a single
 * lazily created instance. The constructor fills fixed name tables and pools. The tasks themselves
 * live in the GameScreen session set by SetOwner: a Tasks list for entries whose Active flag is
 * false and an autoTaskMap hashtable, keyed by Id, for active ones. Adding or removing an active
 * task recomputes growth and bonus totals from the flags of the map's tasks, and Update or
 * ApplyPeriodicGains turns growth into stat increases. Other methods route items, stats, rewards
 * and completion checks to list tasks matched by location.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TaskManager
{
    /// <summary>
    /// Filled once in the constructor with 19 entries. NextTaskName walks it using the session's
    /// taskIndex.
    /// </summary>
    public List<string> taskNames;

    /// <summary>
    /// Three pools in constructor order, indexed 0..2 by the level bands in PickLevelEntry.
    /// </summary>
    public List<List<string>> levelPools;

    /// <summary>
    /// The constructor leaves this empty; only AddExtraPool appends to it.
    /// </summary>
    public List<List<string>> extraPools;

    /// <summary>
    /// Holds one pool of two entries, and PickWildcardEntry reads only pool 0.
    /// </summary>
    public List<List<string>> wildcardPool;

    /// <summary>
    /// Cache for GetPendingTask. RemoveTask clears it when the cached task is removed.
    /// </summary>
    public SaveData currentTask;

    private static TaskManager instance;

    /// <summary>
    /// Stored with GameUtils.SignedOffsets added and read back by subtracting them, so each slot
    /// starts at an effective growth of 0 until RecalculateRatings runs. The slots are in the order
    /// A, B, C, D.
    /// </summary>
    private int[] growth = new int[]
    {
        GameUtils.SignedOffsets[0], GameUtils.SignedOffsets[1], GameUtils.SignedOffsets[2], GameUtils.SignedOffsets[3]
    };

    /// <summary>
    /// Uses the same offset scheme as growth, with three slots read by GetBonusA, GetBonusB and
    /// GetBonusC.
    /// </summary>
    private int[] bonuses = new int[]
    {
        GameUtils.SignedOffsets[0], GameUtils.SignedOffsets[1], GameUtils.SignedOffsets[2]
    };

    private GameScreen game;

    /// <summary>
    /// Counts Update calls between rounds of periodic gains.
    /// </summary>
    private float tickCounter;

    public bool isActive = true;

    /// <summary>
    /// Builds 19 task names, three level pools of 5, 4 and 5 entries, and one wildcard pool of 2,
    /// while extraPools stays empty. The order of the AddLevelPool calls fixes which pool each
    /// level band gets.
    /// </summary>
    private TaskManager()
    {
        this.taskNames = new List<string>();
        this.levelPools = new List<List<string>>();
        this.extraPools = new List<List<string>>();
        this.wildcardPool = new List<List<string>>();
        this.AddTaskNames(new string[]
        {
            StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna("")
        });
        this.AddLevelPool(new string[]
        {
            StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna("")
        });
        this.AddLevelPool(new string[]
        {
            StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna("")
        });
        this.AddLevelPool(new string[]
        {
            StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna(""), StringDecoder.nna("")
        });
        this.AddWildcardPool(new string[]
        {
            StringDecoder.nna(""), StringDecoder.nna("")
        });
    }

    /// <summary>
    /// Must run before any method that reads game, because the constructor leaves game null and
    /// every session access goes through it.
    /// </summary>
    public void SetOwner(GameScreen owner)
    {
        this.game = owner;
    }

    public void AddTaskNames(params string[] names)
    {
        foreach (string text in names)
        {
            this.taskNames.Add(text);
        }
    }

    /// <summary>
    /// Levels 4 and above use pool 2, levels 2 and 3 use pool 1, and anything lower, including
    /// negative levels, uses pool 0. Random.Range with int bounds excludes the upper bound, so
    /// indexes 0 to Count-1 can come out. An empty pool yields index 0 and the lookup throws.
    /// </summary>
    public string PickLevelEntry(int level)
    {
        if (level >= 4)
        {
            return this.levelPools[2][UnityEngine.Random.Range(0, this.levelPools[2].Count)];
        }
        if (level >= 2)
        {
            return this.levelPools[1][UnityEngine.Random.Range(0, this.levelPools[1].Count)];
        }
        return this.levelPools[0][UnityEngine.Random.Range(0, this.levelPools[0].Count)];
    }

    public string PickWildcardEntry()
    {
        return this.wildcardPool[0][UnityEngine.Random.Range(0, this.wildcardPool[0].Count)];
    }

    /// <summary>
    /// When the keyword contains the marker, it is split on '、' and one piece is chosen at random
    /// before matching, so a list keyword maps through a single random choice. The first branch
    /// accepts either of two keywords, and an unmatched keyword reaches the final default return.
    /// </summary>
    public string MapKeyword(string keyword)
    {
        if (keyword.Contains(StringDecoder.nnb("Y4CB")))
        {
            string[] options = keyword.Split(new char[]
            {
                '、'
            });
            keyword = options[UnityEngine.Random.Range(0, options.Length)];
        }
        if (keyword == StringDecoder.nnb("aIqx") || keyword == StringDecoder.nnb("aI2J"))
        {
            return StringDecoder.nnb("");
        }
        if (keyword == StringDecoder.nnb("Zpyo"))
        {
            return StringDecoder.nnb("");
        }
        if (keyword == StringDecoder.nnb("Z5+z"))
        {
            return StringDecoder.nnb("");
        }
        if (keyword == StringDecoder.nnb("ZYqo54mp"))
        {
            return StringDecoder.nnb("");
        }
        return StringDecoder.nnb("");
    }

    /// <summary>
    /// Each call appends a new pool rather than extending an existing one, so three calls give
    /// pools at indexes 0, 1 and 2.
    /// </summary>
    public void AddLevelPool(params string[] names)
    {
        List<string> list = new List<string>();
        foreach (string item in names)
        {
            list.Add(item);
        }
        this.levelPools.Add(list);
    }

    public void AddExtraPool(params string[] names)
    {
        List<string> list = new List<string>();
        foreach (string item in names)
        {
            list.Add(item);
        }
        this.extraPools.Add(list);
    }

    public void AddWildcardPool(params string[] names)
    {
        List<string> list = new List<string>();
        foreach (string item in names)
        {
            list.Add(item);
        }
        this.wildcardPool.Add(list);
    }

    /// <summary>
    /// Created on the first call and reused afterwards. The private constructor makes this the only
    /// way to obtain an instance.
    /// </summary>
    public static TaskManager Instance()
    {
        if (TaskManager.instance == null)
        {
            TaskManager.instance = new TaskManager();
        }
        return TaskManager.instance;
    }

    /// <summary>
    /// Always increments the session's taskIndex, even when it returns null. With 19 names,
    /// taskIndex 18 returns name 18 and leaves the index at 19. The next call finds 19 out of
    /// range, raises the index to 20 and returns null. After that, GetPendingTask stops searching,
    /// because taskIndex exceeds the count.
    /// </summary>
    public string NextTaskName()
    {
        int index = this.game.GetSession().taskIndex;
        string result = (index >= 0 && index < this.taskNames.Count) ? this.taskNames[index] : null;
        this.game.GetSession().taskIndex++;
        if (this.game.GetSession().taskIndex > this.taskNames.Count)
        {
            return null;
        }
        return result;
    }

    /// <summary>
    /// Fires on the call after the counter reaches 10. Starting from 0, ten calls raise it to 10
    /// and the eleventh resets it and applies one round, so a round happens every 11 calls. These
    /// rounds pass announce as false, so they never recalculate ratings.
    /// </summary>
    public void Update()
    {
        if (this.tickCounter >= 10f)
        {
            this.tickCounter = 0f;
            this.ApplyPeriodicGains(10, false);
        }
        else
        {
            this.tickCounter += 1f;
        }
    }

    /// <summary>
    /// Below 10 ticks nothing happens. Otherwise the multiplier is ticks / 10 in integer division,
    /// so 25 ticks gives 2, and growth 3 then gives a gain of 6. With announce set, ratings are
    /// recomputed first so the gains reflect the current active tasks.
    /// </summary>
    public void ApplyPeriodicGains(int ticks, bool announce)
    {
        if (ticks >= 10)
        {
            int multiplier = ticks / 10;
            if (announce)
            {
                this.RecalculateRatings();
            }
            int gainA = this.GetGrowthA() * multiplier;
            int gainB = this.GetGrowthB() * multiplier;
            int gainC = this.GetGrowthC() * multiplier;
            int gainD = this.GetGrowthD() * multiplier;
            // Only positive gains are applied. After adding, a stat at or over the capacity
            // checked for it turns that gain into -1, and the announcement then shows a fixed text
            // in place of the number. Zero or negative gains are shown as their value.
            if (gainA > 0)
            {
                this.game.GetSession().AddStamina(gainA, false);
                if (this.game.GetSession().GetSecondaryStat() >= this.game.GetSession().GetSwCapacity())
                {
                    gainA = -1;
                }
            }
            if (gainB > 0)
            {
                this.game.GetSession().AddPrimaryStat(gainB, false);
                if (this.game.GetSession().GetPrimaryStat() >= this.game.GetSession().GetYlCapacity())
                {
                    gainB = -1;
                }
            }
            if (gainC > 0)
            {
                this.game.GetSession().AddTertiaryStat(gainC, false);
                if (this.game.GetSession().GetTertiaryStat() >= this.game.GetSession().GetMcCapacity())
                {
                    gainC = -1;
                }
            }
            if (gainD > 0)
            {
                this.game.GetSession().AddQuaternaryStat(gainD, false);
                if (this.game.GetSession().GetQuaternaryStat() >= this.game.GetSession().GetYcCapacity())
                {
                    gainD = -1;
                }
            }
            if (announce)
            {
                this.game.Dialog.ShowDialog(string.Format(StringDecoder.nnc(""), new object[]
                {
                    (gainA >= 0) ? gainA.ToString() : StringDecoder.nnc("Lbey5ruh"), (gainB >= 0) ? gainB.ToString() : StringDecoder.nnc("Lbey5ruh"), (gainC >= 0) ? gainC.ToString() : StringDecoder.nnc("Lbey5ruh"), (gainD >= 0) ? gainD.ToString() : StringDecoder.nnc("Lbey5ruh")
                }), true);
            }
        }
    }

    /// <summary>
    /// Always returns 1, so the growth getters only remove the offset, and the float cast and
    /// truncation leave whole values unchanged.
    /// </summary>
    private float GetGrowthMultiplier()
    {
        return 1f;
    }

    /// <summary>
    /// Returns the stored value minus the same offset that was added when it was set.
    /// </summary>
    public int GetGrowthA()
    {
        return (int) ((float) (this.growth[0] - GameUtils.SignedOffsets[0]) * this.GetGrowthMultiplier());
    }

    public int GetGrowthB()
    {
        return (int) ((float) (this.growth[1] - GameUtils.SignedOffsets[1]) * this.GetGrowthMultiplier());
    }

    public int GetGrowthC()
    {
        return (int) ((float) (this.growth[2] - GameUtils.SignedOffsets[2]) * this.GetGrowthMultiplier());
    }

    public int GetGrowthD()
    {
        return (int) ((float) (this.growth[3] - GameUtils.SignedOffsets[3]) * this.GetGrowthMultiplier());
    }

    /// <summary>
    /// Searches only the active-task map, matching on the Id suffix; list tasks are not checked.
    /// </summary>
    public bool HasTaskEndingWith(string suffix)
    {
        foreach (DictionaryEntry dictionaryEntry in this.AutoTasks())
        {
            if (((SaveData) dictionaryEntry.Value).Id.EndsWith(suffix))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sums the flags of each active task. A flag is split on '+'; its first piece selects one of
    /// four totals and its last piece is parsed as the amount, so a flag with no '+' uses the same
    /// piece for both. Flags whose first piece matches none of the four are ignored. Example: flags
    /// adding 3 to A and 2 to B, with city pro level 1, give growth A 5, B 4, and C and D 2 each
    /// from the level bonus alone.
    /// </summary>
    public void RecalculateRatings()
    {
        int totalA = 0;
        int totalB = 0;
        int totalC = 0;
        int totalD = 0;
        foreach (DictionaryEntry dictionaryEntry in this.AutoTasks())
        {
            foreach (string flag in ((SaveData) dictionaryEntry.Value).Flags)
            {
                string[] parts = flag.Split(new char[]
                {
                    '+'
                });
                int value = GameUtils.ParseIntOrDefault(parts[parts.Length - 1]);
                string kind = parts[0];
                if (kind == StringDecoder.nnd("bKOf54mp"))
                {
                    totalA += value;
                }
                else if (kind == StringDecoder.nnd("bJO25Lik"))
                {
                    totalB += value;
                }
                else if (kind == StringDecoder.nnd("e"+"包"+"含"+"回"+"血"))
                {
                    totalC += value;
                }
                else if (kind == StringDecoder.nnd("e"+"包"+"含"+"攻"+"击"))
                {
                    totalD += value;
                }
            }
        }
        // With no current city the level bonus is 0. Otherwise it is the pro level plus one, and
        // it goes into all four growth values.
        int levelBonus = (this.game.GetCurrentCity() != null) ? (this.game.GetCurrentCity().GetProLevel() + 1) : 0;
        this.growth[0] = totalA + GameUtils.SignedOffsets[0] + levelBonus;
        this.growth[1] = totalB + GameUtils.SignedOffsets[1] + levelBonus;
        this.growth[2] = totalC + GameUtils.SignedOffsets[2] + levelBonus;
        this.growth[3] = totalD + GameUtils.SignedOffsets[3] + levelBonus;
    }

    /// <summary>
    /// Works like RecalculateRatings but for three bonus totals and with no level bonus. For each
    /// matching flag, a card is created from the second '-'-separated piece of the task Id, so
    /// every active task with such a flag needs an Id containing '-'. A card at full vigor doubles
    /// the flag's value, so value 4 counts as 8; otherwise it counts as 4.
    /// </summary>
    public void RecalculateBonuses()
    {
        int totalA = 0;
        int totalB = 0;
        int totalC = 0;
        foreach (DictionaryEntry dictionaryEntry in this.AutoTasks())
        {
            SaveData task = (SaveData)dictionaryEntry.Value;
            Combatant combatant = null;
            int factor = 1;
            foreach (string flag in task.Flags)
            {
                string[] parts = flag.Split(new char[]
                {
                    '+'
                });
                int value = GameUtils.ParseIntOrDefault(parts[parts.Length - 1]);
                string kind = parts[0];
                if (kind == StringDecoder.nne("攻"))
                {
                    combatant = CardFactory.GetInstance().CreateCard(task.Id.Split(new char[]
                    {
                        '-'
                    })[1], 0, -1, false, 1f);
                    factor = ((combatant.GetVigor() == combatant.GetVigorCap()) ? 2 : 1);
                    totalA += value * factor;
                }
                else if (kind == StringDecoder.nne("比"))
                {
                    combatant = CardFactory.GetInstance().CreateCard(task.Id.Split(new char[]
                    {
                        '-'
                    })[1], 0, -1, false, 1f);
                    factor = ((combatant.GetVigor() == combatant.GetVigorCap()) ? 2 : 1);
                    totalB += value * factor;
                }
                else if (kind == StringDecoder.nne("血"))
                {
                    combatant = CardFactory.GetInstance().CreateCard(task.Id.Split(new char[]
                    {
                        '-'
                    })[1], 0, -1, false, 1f);
                    factor = ((combatant.GetVigor() == combatant.GetVigorCap()) ? 2 : 1);
                    totalC += value * factor;
                }
            }
        }
        this.bonuses[0] = totalA + GameUtils.SignedOffsets[0];
        this.bonuses[1] = totalB + GameUtils.SignedOffsets[1];
        this.bonuses[2] = totalC + GameUtils.SignedOffsets[2];
    }

    /// <summary>
    /// Returns the effective bonus with the storage offset removed. It stays 0 until
    /// RecalculateBonuses has counted a matching flag.
    /// </summary>
    public int GetBonusA()
    {
        return this.bonuses[0] - GameUtils.SignedOffsets[0];
    }

    public int GetBonusB()
    {
        return this.bonuses[1] - GameUtils.SignedOffsets[1];
    }

    public int GetBonusC()
    {
        return this.bonuses[2] - GameUtils.SignedOffsets[2];
    }

    /// <summary>
    /// Searches the list tasks linearly by exact Id and returns the first match or null; the active
    /// map is not searched.
    /// </summary>
    public SaveData FindTaskByName(string id)
    {
        foreach (SaveData task in this.ActiveTasks())
        {
            string taskId = task.Id;
            if (id == taskId)
            {
                return task;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the cached task when one is set. Otherwise, while task names remain, it scans the
    /// list tasks for the first Id ending with the marker suffix and caches it. If none matches, it
    /// returns null and scans again on the next call.
    /// </summary>
    public SaveData GetPendingTask()
    {
        if (this.currentTask == null)
        {
            if (this.game.GetSession().taskIndex > this.taskNames.Count)
            {
                return null;
            }
            using (List<SaveData>.Enumerator enumerator = this.ActiveTasks().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SaveData task = enumerator.Current;
                    if (task.Id.EndsWith(StringDecoder.nnf("2emXqOa0vg==")))
                    {
                        this.currentTask = task;
                        break;
                    }
                }
            }
        }
        return this.currentTask;
    }

    /// <summary>
    /// The second GetPendingTask call returns the task that the first call cached.
    /// </summary>
    public void RunPendingTask()
    {
        if (this.GetPendingTask() != null)
        {
            this.GetPendingTask().OnEnter(this.game);
        }
    }

    /// <summary>
    /// Matches on LocationName, not Id, and looks only at the list tasks.
    /// </summary>
    public bool HasTaskNamed(string location)
    {
        foreach (SaveData task in this.ActiveTasks())
        {
            if (location == task.LocationName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks both stores: the list by Id equality, then the active map by key.
    /// </summary>
    public bool HasTaskOrAuto(string id)
    {
        using (List<SaveData>.Enumerator enumerator = this.game.GetSession().Tasks.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Id == id)
                {
                    return true;
                }
            }
        }
        return this.game.GetSession().autoTaskMap.ContainsKey(id);
    }

    /// <summary>
    /// Active tasks go into the map keyed by Id. A duplicate Id is ignored and dispatches no event,
    /// but ratings and bonuses are recomputed either way. Inactive tasks are appended to the list.
    /// The exception is when the last task's Id ends with the marker suffix: the new task is then
    /// inserted before it, so that task stays last. Every inactive add dispatches the event, and
    /// duplicates are not checked.
    /// </summary>
    public void AddTask(SaveData task)
    {
        if (task.Active)
        {
            if (!this.game.GetSession().autoTaskMap.ContainsKey(task.Id))
            {
                this.game.GetSession().autoTaskMap.Add(task.Id, task);
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code19, task);
            }
            this.RecalculateRatings();
            this.RecalculateBonuses();
            return;
        }
        if (this.game.GetSession().Tasks.Count == 0)
        {
            this.game.GetSession().Tasks.Add(task);
        }
        else if (this.game.GetSession().Tasks[this.game.GetSession().Tasks.Count - 1].Id.EndsWith(StringDecoder.nng("+OmXqOa0vg==")))
        {
            this.game.GetSession().Tasks.Insert(this.game.GetSession().Tasks.Count - 1, task);
        }
        else
        {
            this.game.GetSession().Tasks.Add(task);
        }
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code19, task);
    }

    /// <summary>
    /// Calls OnExit on each list task; tasks in the active map are not visited.
    /// </summary>
    public void RefreshTasks()
    {
        foreach (SaveData task in this.ActiveTasks())
        {
            task.OnExit(this.game);
        }
    }

    /// <summary>
    /// Clears the pending cache first so that GetPendingTask can pick a new task. Active tasks are
    /// removed from the map by Id, which triggers a recompute; list tasks are removed from the
    /// list. No event is dispatched.
    /// </summary>
    public void RemoveTask(SaveData task)
    {
        if (this.currentTask == task)
        {
            this.currentTask = null;
        }
        if (task.Active)
        {
            this.game.GetSession().autoTaskMap.Remove(task.Id);
            this.RecalculateRatings();
            this.RecalculateBonuses();
            return;
        }
        this.game.GetSession().Tasks.Remove(task);
        return;
    }

    /// <summary>
    /// Despite its name, returns the session's Tasks list, which AddTask fills with tasks whose
    /// Active flag is false.
    /// </summary>
    public List<SaveData> ActiveTasks()
    {
        return this.game.GetSession().Tasks;
    }

    public Hashtable AutoTasks()
    {
        return this.game.GetSession().autoTaskMap;
    }

    public int TotalTaskCount()
    {
        return this.ActiveTasks().Count + this.AutoTasks().Count;
    }

    /// <summary>
    /// Offers the count to list tasks from last to first. A null location matches every task, and a
    /// task with a null LocationName matches any location. Each matching task's ConsumeItem returns
    /// what is left. With count 3, a task taking 2 leaves 1; if the next task takes that, the
    /// method stops and returns 0. Otherwise it returns the remainder.
    /// </summary>
    public int TriggerTasks(string location, Combatant target, int count = 1)
    {
        for (int i = this.ActiveTasks().Count - 1; i >= 0; i--)
        {
            SaveData task = this.ActiveTasks()[i];
            if (location == null || task.LocationName == null || task.LocationName == location)
            {
                count = task.ConsumeItem(this.game, target, count);
                if (count <= 0)
                {
                    return 0;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Runs the same chain through ConsumeStat, except that a null location matches only tasks
    /// whose LocationName is also null.
    /// </summary>
    public int TriggerTasksByName(string location, string stat, int count = 1)
    {
        for (int i = this.ActiveTasks().Count - 1; i >= 0; i--)
        {
            SaveData task = this.ActiveTasks()[i];
            if (task.LocationName == null || task.LocationName == location)
            {
                count = task.ConsumeStat(this.game, stat, count);
                if (count <= 0)
                {
                    return 0;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Builds a weighted list from the list tasks at the given level. Each Stats key is added as
    /// many times as its integer value, so a value of 3 adds three copies and 0 or less adds none.
    /// The list is then passed to GameUtils.ShuffleAndReturnStrings.
    /// </summary>
    public List<string> BuildTaskPool(int level)
    {
        List<string> list = new List<string>();
        foreach (SaveData task in this.ActiveTasks())
        {
            if (task.Level == level)
            {
                foreach (DictionaryEntry dictionaryEntry in task.Stats)
                {
                    for (int i = (int) dictionaryEntry.Value; i > 0; i--)
                    {
                        list.Add((string) dictionaryEntry.Key);
                    }
                }
            }
        }
        GameUtils.ShuffleAndReturnStrings(list);
        return list;
    }

    /// <summary>
    /// For each list task at the current stage key that has tags, counts pairs of a tag and an
    /// empty menu group whose primaryName equals that tag. When the count reaches the number of
    /// tags, it calls CheckComplete with the view's profile. The count is per group, so two empty
    /// groups sharing one tag's name add 2.
    /// </summary>
    public void CompleteReadyTasks(BattleView view)
    {
        for (int i = this.ActiveTasks().Count - 1; i >= 0; i--)
        {
            SaveData task = this.ActiveTasks()[i];
            if (task.LocationName == view.CurrentStage.GetKey())
            {
                List<string> tags = task.Tags;
                if (tags != null && tags.Count > 0)
                {
                    int matched = 0;
                    using (List<string>.Enumerator enumerator = tags.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            string tag = enumerator.Current;
                            foreach (TileGroup group in view.Menus)
                            {
                                if (tag == group.primaryName && group.IsEmpty(false))
                                {
                                    matched++;
                                }
                            }
                        }
                    }
                    if (matched >= tags.Count)
                    {
                        task.CheckComplete(view.Profile);
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each list task whose LocationName equals the card key, adds one group per tag to the
    /// card, built from that tag by TimedMessageController.BuildLines.
    /// </summary>
    public void GrantTaskRewards(Card card)
    {
        using (List<SaveData>.Enumerator enumerator = this.ActiveTasks().GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                SaveData task = enumerator.Current;
                if (task.LocationName == card.GetKey())
                {
                    List<string> tags = task.Tags;
                    if (tags != null && tags.Count > 0)
                    {
                        using (List<string>.Enumerator enumerator2 = tags.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                string tag = enumerator2.Current;
                                card.AddGroup(TimedMessageController.Instance().BuildLines(tag, false, 0));
                            }
                        }
                    }
                }
            }
        }
    }
}
