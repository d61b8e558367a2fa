/*
 * Keeps a queue of card names for one side of a BattleView and turns them into BoardUnit objects
 * on the board, one per spawn call. Each spawn builds a Combatant (from a preset, the profile's
 * current city, or CardFactory), instantiates a prefab, gives it a Side string and an ItemSlot,
 * then adds it to this group's items, to the board's shared Units list, and to DeadUnits until its
 * drop-in tween finishes. The query helpers scan board.Units across every group to pick units by
 * HP, distance or side. ReleaseItems and DestroyItem take units out of both lists and start their
 * fade, while ClearAll destroys what is left and empties the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class TileGroup
{
    /// <summary>
    /// Cleared on every spawn and in ClearAll, and exposed through GetRecentNames; nothing in this
    /// class adds to it.
    /// </summary>
    private List<string> recentNames = new List<string>();
    /// <summary>
    /// Units of this group now on the board; each one is also in board.Units, and its order decides
    /// GetFront, GetBack and the index ShuffleGroupIds picks.
    /// </summary>
    public List<BoardUnit> items = new List<BoardUnit>();
    /// <summary>
    /// A buffer reused by GetItemsSortedByDistance, which clears and refills it on each call, so a
    /// list a caller keeps from one call changes on the next.
    /// </summary>
    public List<BoardUnit> sortedItems = new List<BoardUnit>();
    /// <summary>
    /// Starts as the queue length at construction and drops by one for each defeated unit
    /// ReleaseItem takes out; AddName and AddNames do not raise it.
    /// </summary>
    public int initialCount;
    /// <summary>
    /// Index picked by the last ShuffleGroupIds call; -1 means no pick yet.
    /// </summary>
    private int lastLeaderIndex = -1;
    private List<string> usedNames = new List<string>();

    public UnitState state;

    public BattleView board;

    public bool isReady;

    public string currentKey;

    public string groupId;

    public string primaryName;

    public bool isSequenced;

    /// <summary>
    /// The highest GetSkillPower of any combatant spawned by TrySpawnItem or TrySpawnItemScaled; it
    /// only rises, and ClearAll leaves it as it is.
    /// </summary>
    public int maxDepth;

    /// <summary>
    /// The list passed to the constructor is stored as is, so names added or removed here show up
    /// in the caller's list too.
    /// </summary>
    private List<string> names;

    /// <summary>
    /// Goes up by one on every spawn and is never reset, so the Side suffix it builds for sequenced
    /// groups stays unique across ClearAll.
    /// </summary>
    private int spawnCounter;

    /// <summary>
    /// When set, a spawn without a given slot takes FindTaggedUnit's slot, overriding the
    /// empty-unit or labeled choice made just before it.
    /// </summary>
    public bool useAltSpawn;

    /// <summary>
    /// primaryName comes from a card built at level 0 from the first queued name; with an empty
    /// list it stays null.
    /// </summary>
    public TileGroup(BattleView board, List<string> names, string groupId)
    {
        this.names = names;
        this.groupId = groupId;
        this.board = board;
        if (names.Count > 0)
        {
            this.primaryName = CardFactory.GetInstance().CreateCard(names[0], 0, -1, false, 1f).menPai;
        }
        this.initialCount = names.Count;
    }

    public void AddNames(List<string> newNames)
    {
        this.names.AddRange(newNames);
    }

    public void AddName(string name)
    {
        this.names.Add(name);
    }

    public void PrependName(string name)
    {
        this.names.Insert(0, name);
    }

    public List<string> GetNames()
    {
        return this.names;
    }

    public void ClearAll()
    {
        // Walks backward because items.Remove shrinks the list. Each unit is taken out of its zone
        // and both lists before its GameObject is destroyed.
        for (int i = this.items.Count - 1; i >= 0; i--)
        {
            BoardUnit unit = this.items[i];
            unit.zone.ClearUnit();
            this.board.Units.Remove(unit);
            this.items.Remove(unit);
            UnityEngine.Object.Destroy(unit.gameObject);
        }
        // Only state, key and the three name lists are reset; maxDepth, spawnCounter and
        // initialCount keep their values.
        this.state = UnitState.Idle;
        this.currentKey = null;
        this.recentNames.Clear();
        this.usedNames.Clear();
        this.names.Clear();
    }

    public List<string> GetRecentNames()
    {
        return this.recentNames;
    }

    /// <summary>
    /// Candidates must have stats. The target itself qualifies only when includeTarget is set and
    /// source differs from target; any other unit qualifies when its Side differs from the target's
    /// and it is not the source. Example: source on side A, target on B, includeTarget false gives
    /// a random pick among units not on B other than the source. Returns null when nothing
    /// qualifies; target must not be null.
    /// </summary>
    public BoardUnit PickRandomOtherGroup(BoardUnit source, BoardUnit target, bool includeTarget = false)
    {
        List<BoardUnit> list = this.board.Units;
        List<BoardUnit> list2 = new List<BoardUnit>();
        foreach (BoardUnit unit in list)
        {
            if (unit.GetStats(false) != null)
            {
                if (includeTarget && unit == target && source != target)
                {
                    list2.Add(unit);
                }
                else if (unit.Side != target.Side && unit != source)
                {
                    list2.Add(unit);
                }
            }
        }
        if (list2.Count > 0)
        {
            return list2[UnityEngine.Random.Range(0, list2.Count)];
        }
        return null;
    }

    /// <summary>
    /// Counts every unit on another side, including units whose stats are null.
    /// </summary>
    public int CountOtherGroup(BoardUnit source)
    {
        int num = 0;
        foreach (BoardUnit unit in this.board.Units)
        {
            if (unit.Side != source.Side)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Keeps the first unit with the strictly lowest HP, so ties go to the earlier unit in
    /// board.Units; returns null if no unit has stats and HP below the starting bound.
    /// </summary>
    public BoardUnit FindLowestValueItem()
    {
        int num = 9999999;
        BoardUnit result = null;
        foreach (BoardUnit unit in this.board.Units)
        {
            if (unit.GetStats(false) != null && unit.GetStats(false).GetHp() < num)
            {
                result = unit;
                num = unit.GetStats(false).GetHp();
            }
        }
        return result;
    }

    /// <summary>
    /// Same scan as FindLowestValueItem, limited to units whose Side equals the given side.
    /// </summary>
    public BoardUnit FindLowestValueItemOf(string side)
    {
        int num = 9999999;
        BoardUnit result = null;
        foreach (BoardUnit unit in this.board.Units)
        {
            if (unit.GetStats(false) != null && unit.Side == side && unit.GetStats(false).GetHp() < num)
            {
                result = unit;
                num = unit.GetStats(false).GetHp();
            }
        }
        return result;
    }

    /// <summary>
    /// The running maximum starts at 0, so a unit is chosen only with HP above 0; with no such unit
    /// the result is null. Ties keep the earlier unit.
    /// </summary>
    public BoardUnit FindMaxValueItem()
    {
        BoardUnit result = null;
        int num = 0;
        foreach (BoardUnit unit in this.board.Units)
        {
            if (unit.GetStats(false) != null && unit.GetStats(false).GetHp() > num)
            {
                result = unit;
                num = unit.GetStats(false).GetHp();
            }
        }
        return result;
    }

    /// <summary>
    /// Same lowest-HP scan with a starting bound of 999999, so units at or above that HP are never
    /// chosen.
    /// </summary>
    public BoardUnit FindLowestValueItemAlt()
    {
        int num = 999999;
        BoardUnit result = null;
        foreach (BoardUnit unit in this.board.Units)
        {
            if (unit.GetStats(false) != null && unit.GetStats(false).GetHp() < num)
            {
                result = unit;
                num = unit.GetStats(false).GetHp();
            }
        }
        return result;
    }

    /// <summary>
    /// Collects every other unit on the board, then bubble-sorts them by distance from the source's
    /// home position, nearest first. Units swap only when strictly farther, so equal distances keep
    /// their board order.
    /// </summary>
    public List<BoardUnit> GetItemsSortedByDistance(BoardUnit source)
    {
        this.sortedItems.Clear();
        foreach (BoardUnit unit in this.board.Units)
        {
            if (unit != source)
            {
                this.sortedItems.Add(unit);
            }
        }
        for (int i = 0; i < this.sortedItems.Count; i++)
        {
            for (int j = 0; j < this.sortedItems.Count - i - 1; j++)
            {
                if (Vector2.Distance(this.sortedItems[j].GetHomePosition(), source.GetHomePosition()) > Vector2.Distance(this.sortedItems[j + 1].GetHomePosition(), source.GetHomePosition()))
                {
                    BoardUnit value = this.sortedItems[j];
                    this.sortedItems[j] = this.sortedItems[j + 1];
                    this.sortedItems[j + 1] = value;
                }
            }
        }
        return this.sortedItems;
    }

    /// <summary>
    /// Units on the source's side are skipped and stats are not checked; the first unit at the
    /// smallest distance wins, and null means no unit on another side.
    /// </summary>
    public BoardUnit FindNearestOtherGroup(BoardUnit source)
    {
        float num = 100000000f;
        BoardUnit result = null;
        foreach (BoardUnit unit in this.board.Units)
        {
            if (unit != source && unit.Side != source.Side)
            {
                float num2 = Vector2.Distance(unit.GetHomePosition(), source.GetHomePosition());
                if (num2 < num)
                {
                    num = num2;
                    result = unit;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// True while names are queued and fewer than GameTuning.MinPlayers units are out.
    /// </summary>
    public bool CanSpawnMore()
    {
        return this.names.Count > 0 && this.items.Count < GameTuning.MinPlayers;
    }

    public bool HasSpawnCapacity()
    {
        return this.names.Count > 0 && this.items.Count < GameTuning.MinPlayers;
    }

    public int GetNameCount()
    {
        return this.names.Count;
    }

    /// <summary>
    /// Returns false without changing anything when the queue is empty or the group is full.
    /// Sequenced groups and calls with checkCapacity false skip the size check; the group that is
    /// board.ActionMenu may hold one more unit than the others. Example: if MinPlayers were 3,
    /// ActionMenu spawns while holding 0 to 3 units and other groups while holding 0 to 2.
    /// </summary>
    public bool TrySpawnItem(bool animate = true, bool checkCapacity = true, ItemSlot slot = null, int level = 0, int grade = -1, Combatant preset = null)
    {
        if (this.names.Count <= 0)
        {
            return false;
        }
        if (checkCapacity && !this.isSequenced)
        {
            if (!(this == this.board.ActionMenu ? (this.items.Count < GameTuning.MinPlayers + 1) : (this.items.Count < GameTuning.MinPlayers)))
            {
                return false;
            }
        }
        // Spawning always uses the name at the front of the queue.
        int i = 0;
        Combatant combatant;
        if (preset != null)
        {
            combatant = preset;
            float num = 1f;
            // Grade maps to a stat multiplier: 0 gives 0.3, 1 gives 0.5, 2 gives 1, 3 and up give
            // 1.2, and a negative grade leaves 1. It is applied to the preset object itself.
            if (grade >= 0)
            {
                switch (grade)
                {
                case 0:
                    num = 0.3f;
                    break;
                case 1:
                    num = 0.5f;
                    break;
                case 2:
                    num = 1f;
                    break;
                default:
                    num = 1.2f;
                    break;
                }
            }
            combatant.BoostStats(num);
            combatant.ScaleAllMasteries(num);
            combatant.TrainSkills(0f, num);
        }
        else if (this.names[i] == StringDecoder.okm("uri76KeS"))
        {
            // One reserved name spawns the profile's current city and places it at the marked
            // slot, replacing any slot passed in.
            combatant = this.board.Profile.GetCurrentCity();
            slot = this.board.FindMarkedUnit();
        }
        else
        {
            combatant = CardFactory.GetInstance().CreateCard(this.names[i], level, grade, false, 1f);
        }
        this.recentNames.Clear();
        BoardUnit unit = ResourceCache.GetInstance().SpawnPrefab((combatant.name == StringDecoder.okm("")) ? StringDecoder.okm("") : StringDecoder.okm("")).GetComponent<BoardUnit>();
        // Every combatant except the current city gets keepObjects set.
        if (combatant != this.board.Profile.GetCurrentCity())
        {
            unit.keepObjects = true;
        }
        unit.transform.localScale = Vector2.one;
        unit.transform.SetParent(this.board.LeftSpawn);
        unit.tile = this;
        this.spawnCounter++;
        // In a sequenced group each unit gets its own Side, groupId plus a separator and the
        // counter, so its group mates count as other sides in every Side comparison in this class.
        unit.Side = this.groupId + (this.isSequenced ? (StringDecoder.okm("cw==") + this.spawnCounter) : "");
        unit.battle = this.board;
        // Without a given slot, the name check may choose an empty unit, useAltSpawn then
        // overrides that choice, and a random pick fills in when both leave it null.
        if (slot == null)
        {
            if (combatant.name == StringDecoder.okm(""))
            {
                slot = this.board.FindEmptyUnit();
            }
            if (this.useAltSpawn)
            {
                slot = this.board.FindTaggedUnit();
            }
            if (slot == null)
            {
                slot = this.board.PickRandomUnit(true);
            }
        }
        int num2 = combatant.GetSkillPower();
        if (num2 > this.maxDepth)
        {
            this.maxDepth = num2;
        }
        if (this.names[i] == StringDecoder.okm("uri76KeS"))
        {
            unit.root = this.board.TeamRoot;
        }
        // homePosition is read only after Initialize and AssignZone have run.
        unit.Initialize(combatant, this.primaryName == StringDecoder.okm(""));
        unit.AssignZone(slot);
        if (animate)
        {
            // The animated unit starts 2000 units above its home and drops into place below.
            unit.GetRectTransform().anchoredPosition = new Vector2(unit.homePosition.x, unit.homePosition.y + 2000f);
        }
        else
        {
            unit.GetRectTransform().anchoredPosition = new Vector2(unit.homePosition.x, unit.homePosition.y);
        }
        // Range(0, 10) gives 0 to 9, so values 6 to 9 pass and the facing flag is true four times
        // in ten.
        unit.SetFacing(UnityEngine.Random.Range(0, 10) > 5);
        if (this.names[i] == StringDecoder.okm("uri76KeS"))
        {
            this.board.HudController.PlaceAt(unit.zone);
        }
        this.board.RemoveSummonOf(unit);
        // The name leaves the queue only here, after the reserved-name checks above have read it
        // at index 0.
        this.names.RemoveAt(i);
        this.items.Add(unit);
        this.board.Units.Add(unit);
        // The unit stays in DeadUnits until the 0.5 second drop tween finishes, or leaves at once
        // when not animated.
        this.board.DeadUnits.Add(unit);
        if (animate)
        {
            if (combatant.GetMode() != AiMode.Roam)
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.okm(""), null);
                // A full spin runs in step with the drop and resets the rotation to zero at the
                // end; units in Roam mode skip both the sound and the spin.
                unit.transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 0.5f, RotateMode.WorldAxisAdd).onComplete += delegate()
                {
                    unit.transform.localEulerAngles = Vector2.zero;
                };
            }
            unit.GetRectTransform().DOAnchorPos3D(unit.homePosition, 0.5f, false).onComplete = delegate()
            {
                this.board.DeadUnits.Remove(unit);
            };
        }
        else
        {
            this.board.DeadUnits.Remove(unit);
        }
        this.board.ForwardUnitEvent(unit);
        return true;
    }

    /// <summary>
    /// Always animates and skips the capacity check. The card is built at level 0 with grade -1,
    /// and only the first matching name leaves the queue; when the name is not queued, the unit
    /// still spawns and the queue is unchanged.
    /// </summary>
    public BoardUnit SpawnNamedItem(string name, string side, Transform parent)
    {
        Combatant combatant = CardFactory.GetInstance().CreateCard(name, 0, -1, false, 1f);
        this.recentNames.Clear();
        BoardUnit unit = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.okn("")).GetComponent<BoardUnit>();
        unit.keepObjects = true;
        unit.transform.localScale = Vector2.one;
        unit.transform.SetParent(parent);
        unit.tile = this;
        this.spawnCounter++;
        // A given side always gets the separator and counter, whether or not the group is
        // sequenced; with no side the groupId rule from TrySpawnItem applies.
        if (side == null)
        {
            unit.Side = this.groupId + (this.isSequenced ? (StringDecoder.okn("7g==") + this.spawnCounter) : "");
        }
        else
        {
            unit.Side = side + StringDecoder.okn("7g==") + this.spawnCounter;
        }
        unit.battle = this.board;
        // The unit gets no slot here, so its zone comes only from what AssignZone does with null.
        unit.AssignZone(null);
        unit.GetRectTransform().anchoredPosition = new Vector2(unit.homePosition.x, unit.homePosition.y + 2000f);
        unit.SetFacing(UnityEngine.Random.Range(0, 10) > 5);
        unit.Initialize(combatant, this.primaryName == StringDecoder.okn("Joyh5aSp55uf"));
        this.names.Remove(name);
        this.items.Add(unit);
        this.board.Units.Add(unit);
        this.board.DeadUnits.Add(unit);
        if (combatant.GetMode() != AiMode.Roam)
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.okn(""), null);
            unit.transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 0.5f, RotateMode.WorldAxisAdd).onComplete += delegate()
            {
                unit.transform.localEulerAngles = Vector2.zero;
            };
        }
        unit.GetRectTransform().DOAnchorPos3D(unit.homePosition, 0.5f, false).onComplete = delegate()
        {
            this.board.DeadUnits.Remove(unit);
        };
        this.board.ForwardUnitEvent(unit);
        return unit;
    }

    /// <summary>
    /// Works like TrySpawnItem, but the float scale goes straight to the preset's stats, masteries
    /// and skills, or to CreateCard with grade -1 and the true flag, in place of the grade table.
    /// </summary>
    public bool TrySpawnItemScaled(bool animate = true, bool checkCapacity = true, ItemSlot slot = null, int level = 0, float scale = 1f, Combatant preset = null)
    {
        if (this.names.Count <= 0)
        {
            return false;
        }
        if (checkCapacity && !this.isSequenced)
        {
            if (!(this == this.board.ActionMenu ? (this.items.Count < GameTuning.MinPlayers + 1) : (this.items.Count < GameTuning.MinPlayers)))
            {
                return false;
            }
        }
        int i = 0;
        Combatant combatant;
        if (preset != null)
        {
            combatant = preset;
            combatant.BoostStats(scale);
            combatant.ScaleAllMasteries(scale);
            combatant.TrainSkills(0f, scale);
        }
        else if (this.names[i] == StringDecoder.oko("9ri76KeS"))
        {
            combatant = this.board.Profile.GetCurrentCity();
            slot = this.board.FindMarkedUnit();
        }
        else
        {
            combatant = CardFactory.GetInstance().CreateCard(this.names[i], level, -1, true, scale);
        }
        this.recentNames.Clear();
        BoardUnit unit = ResourceCache.GetInstance().SpawnPrefab((combatant.name == StringDecoder.oko("fF/lu7rnrZE=")) ? StringDecoder.oko("") : StringDecoder.oko("")).GetComponent<BoardUnit>();
        if (combatant != this.board.Profile.GetCurrentCity())
        {
            unit.keepObjects = true;
        }
        unit.transform.localScale = Vector2.one;
        unit.transform.SetParent(this.board.LeftSpawn);
        unit.tile = this;
        this.spawnCounter++;
        unit.Side = this.groupId + (this.isSequenced ? (StringDecoder.oko("Pw==") + this.spawnCounter) : "");
        unit.battle = this.board;
        // Slot choice runs in order: empty unit, labeled unit for one name, tagged unit under
        // useAltSpawn, then random, each later match replacing the earlier one.
        if (slot == null)
        {
            if (combatant.name == StringDecoder.oko(""))
            {
                slot = this.board.FindEmptyUnit();
            }
            if (combatant.name == StringDecoder.oko("fF/lu7rnrZE="))
            {
                slot = this.board.FindUnitWithLabel();
            }
            if (this.useAltSpawn)
            {
                slot = this.board.FindTaggedUnit();
            }
            if (slot == null)
            {
                slot = this.board.PickRandomUnit(true);
            }
        }
        int num = combatant.GetSkillPower();
        if (num > this.maxDepth)
        {
            this.maxDepth = num;
        }
        if (this.names[i] == StringDecoder.oko("9ri76KeS"))
        {
            unit.root = this.board.TeamRoot;
        }
        unit.Initialize(combatant, this.primaryName == StringDecoder.oko(""));
        unit.AssignZone(slot);
        if (animate)
        {
            unit.GetRectTransform().anchoredPosition = new Vector2(unit.homePosition.x, unit.homePosition.y + 2000f);
        }
        else
        {
            unit.GetRectTransform().anchoredPosition = new Vector2(unit.homePosition.x, unit.homePosition.y);
        }
        unit.SetFacing(UnityEngine.Random.Range(0, 10) > 5);
        if (this.names[i] == StringDecoder.oko("9ri76KeS"))
        {
            this.board.HudController.PlaceAt(unit.zone);
        }
        this.board.RemoveSummonOf(unit);
        this.names.RemoveAt(i);
        this.items.Add(unit);
        this.board.Units.Add(unit);
        this.board.DeadUnits.Add(unit);
        if (animate)
        {
            if (combatant.GetMode() != AiMode.Roam)
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.oko(""), null);
                unit.transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 0.5f, RotateMode.WorldAxisAdd).onComplete += delegate()
                {
                    unit.transform.localEulerAngles = Vector2.zero;
                };
            }
            unit.GetRectTransform().DOAnchorPos3D(unit.homePosition, 0.5f, false).onComplete = delegate()
            {
                this.board.DeadUnits.Remove(unit);
            };
        }
        else
        {
            this.board.DeadUnits.Remove(unit);
        }
        this.board.ForwardUnitEvent(unit);
        return true;
    }

    /// <summary>
    /// Picks one unit and rerolls once if it matches the last pick, so a repeat is still possible.
    /// Then, four times in ten, it forces index 0. Example: three units, last pick 1, roll 1,
    /// reroll 2, then a roll of 7 makes it 0. That unit gets one Side value and every other unit
    /// gets another.
    /// </summary>
    public void ShuffleGroupIds()
    {
        if (this.items.Count > 1)
        {
            int num = UnityEngine.Random.Range(0, this.items.Count);
            if (this.lastLeaderIndex == num)
            {
                num = UnityEngine.Random.Range(0, this.items.Count);
            }
            if (UnityEngine.Random.Range(0, 10) > 5)
            {
                num = 0;
            }
            this.lastLeaderIndex = num;
            this.items[num].Side = StringDecoder.okp("");
            for (int i = 0; i < this.items.Count; i++)
            {
                if (num != i)
                {
                    this.items[i].Side = StringDecoder.okp("");
                }
            }
        }
        // Colors are refreshed even when the group has one unit or none and no Side changed.
        foreach (BoardUnit unit in this.items)
        {
            unit.RefreshColor();
        }
    }

    /// <summary>
    /// With withinRange, only units on other sides closer to the source than its stats radius
    /// count, so the source must have stats. Otherwise every unit on another side with stats
    /// counts. A random candidate is returned, or null when there is none.
    /// </summary>
    public BoardUnit FindNearbyItem(BoardUnit source, bool withinRange = false)
    {
        List<BoardUnit> list = new List<BoardUnit>();
        foreach (BoardUnit unit in this.board.Units)
        {
            if (withinRange)
            {
                if (unit.GetStats(false) != null && unit.Side != source.Side && Vector2.Distance(unit.GetHomePosition(), source.GetHomePosition()) < source.GetStats(false).radius)
                {
                    list.Add(unit);
                }
            }
            else if (unit.GetStats(false) != null && unit.Side != source.Side)
            {
                list.Add(unit);
            }
        }
        if (list.Count == 0)
        {
            return null;
        }
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// When the player unit is in this group and defeated, only that unit is released and the rest
    /// wait for a later call; otherwise every unit is checked, last to first, since release shrinks
    /// items.
    /// </summary>
    public void ReleaseItems()
    {
        if (this.items.Contains(this.board.GetPlayerUnit()) && this.board.GetPlayerUnit().IsDefeated())
        {
            this.ReleaseItem(this.board.GetPlayerUnit());
            return;
        }
        for (int i = this.items.Count - 1; i >= 0; i--)
        {
            this.ReleaseItem(this.items[i]);
        }
    }

    /// <summary>
    /// IsCritical is cleared on every unit checked, defeated or not. A defeated unit leaves both
    /// lists and lowers initialCount, the board is told of the hit, and its health bar is hidden
    /// before it fades.
    /// </summary>
    private void ReleaseItem(BoardUnit unit)
    {
        unit.IsCritical = false;
        if (unit.IsDefeated())
        {
            this.board.Units.Remove(unit);
            this.items.Remove(unit);
            this.initialCount--;
            this.board.HandleUnitHit(unit);
            unit.healthSlider.gameObject.SetActive(false);
            // The zone is emptied only when its occupant is defeated, so a living unit now in that
            // zone stays put.
            if (unit.zone.GetUnit() != null && unit.zone.GetUnit().IsDefeated())
            {
                unit.zone.ClearUnit();
            }
            unit.zone = null;
            unit.BeginFade();
        }
    }

    /// <summary>
    /// Removes the unit whatever its state and starts its fade; the zone must be set, and
    /// initialCount is not changed.
    /// </summary>
    public void DestroyItem(BoardUnit unit)
    {
        this.board.Units.Remove(unit);
        this.items.Remove(unit);
        unit.zone.ClearUnit();
        unit.zone = null;
        unit.BeginFade();
    }

    public int GetItemCount()
    {
        return this.items.Count;
    }

    public int GetTotalCount()
    {
        // Units still queued plus units on the board.
        return this.names.Count + this.items.Count;
    }

    /// <summary>
    /// The argument is ignored; true only when nothing is queued and no unit is out.
    /// </summary>
    public bool IsEmpty(bool unused = false)
    {
        return this.names.Count == 0 && this.items.Count == 0;
    }

    // The group's first unit on the board, the one in front.
    public BoardUnit GetFront()
    {
        return this.items.Count > 0 ? this.items[0] : null;
    }

    // The group's last unit on the board.
    public BoardUnit GetBack()
    {
        return this.items.Count > 0 ? this.items[this.items.Count - 1] : null;
    }
}
