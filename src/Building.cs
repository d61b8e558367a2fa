/*
 * Models a levelled building whose level comes from an experience total divided by a per-level
 * cost, then capped, lowered by a pending attack on its board location, and floored at one.
 * Initialize derives the rate, capacity, level cost and progress ceiling from a multiplier and the
 * category, so Category must be set before it runs. AddExperience grows exp, raises a level-up
 * event and passes the level difference to ApplyLevelGain, which adds the encoded settings in
 * Values to the current city's stats for General buildings; ApplyUpgradeCost subtracts them scaled
 * by the full level. Output and display values come from delegates that are bound when first
 * supplied and reused afterwards.
 */
using System.Collections;
using UnityEngine;

public class Building
{
    public string name;
    public int MaxLevel;
    public int BaseCapacity;
    public int ResourceA;
    public int ResourceB;
    public int BonusPercent;
    public int Stock;
    public BuildingExtras Extras;
    public SkillSchool Owner;
    public BuildingCategory Category;
    public SkillKind Visuals;
    public bool IsReady;
    public string Label;
    /// <summary>
    /// Raw experience total; GetLevel divides it by GetLevelCost, so one level's worth is exactly
    /// GetLevelCost points.
    /// </summary>
    public int exp;
    /// <summary>
    /// Energy gathered by AddProgress; GetProgressPercent measures it against MaxAccumulated, and
    /// ClearAccumulated and MarkReady set it back to zero.
    /// </summary>
    private float accumulated;
    /// <summary>
    /// Cache filled on the first GetShortName call; a later change to name does not refresh it.
    /// </summary>
    private string shortName;
    public bool IsActive;
    /// <summary>
    /// Setting values keyed by string, each stored with the SignedOffsets[2] offset added by
    /// Encode; readers must pass the entry through Decode, DecodeRatio or FormatValue.
    /// </summary>
    public Hashtable Values;
    public int Index;
    /// <summary>
    /// When set, its battle's PendingAttack can scale down AddProgress and lower GetLevel, but only
    /// while the attack's LevelName differs from Location.Side.
    /// </summary>
    public BoardUnit Location;
    /// <summary>
    /// When false, AddProgress halves every energy amount before it is added.
    /// </summary>
    public bool IsFullRate;
    /// <summary>
    /// Each output source is bound by the first call to its GetOutput method that passes a non-null
    /// delegate, and that binding is kept for every later call.
    /// </summary>
    private IntSource outputASource;
    private IntSource outputBSource;
    private IntSource outputCSource;
    private IntSource outputDSource;
    private IntSource outputESource;
    private IntSource outputFSource;
    private IntSource outputGSource;
    private IntSource outputHSource;
    private IntSource outputISource;
    private IntSource outputJSource;
    /// <summary>
    /// Bound the same way as the output sources; GetDisplayText ignores it for General buildings.
    /// </summary>
    private TextSource displayTextSource;

    public Building()
    {
    }

    /// <summary>
    /// Category must already hold its final value, because the level cost is chosen from it. With
    /// multiplier 1.5: BaseRate = 10000 + 10000 = 20000, BaseCapacity = 12500, MaxAccumulated =
    /// 1300, and LevelCost = 1333 for General or 2000 otherwise.
    /// </summary>
    public void Initialize(string buildingName, float multiplier, int level, int experience, int maxLevel = 12)
    {
        name = buildingName;
        // The cap gets the raw argument, so a maxLevel of 0 is recorded here as 0 even though
        // MaxLevel is raised to 1 below.
        SetLevelCap(maxLevel);
        Multiplier = multiplier;
        // Grows by 20000 per whole unit of multiplier above 1; a multiplier of 1 gives exactly
        // 10000.
        BaseRate = 10000 + (int) ((multiplier - 1) * 20000);
        if (maxLevel == 0)
        {
            maxLevel = 1;
        }

        BaseCapacity = 10000 + (int) ((multiplier - 1) * 5000);
        if (Category == BuildingCategory.General)
        {
            // General buildings get a smaller divisor's result per level; with BaseRate 10000 this
            // is 666 (General) against 1000, so GetLevelCost is 703 against 1037.
            LevelCost = BaseRate / 15;
        }
        else
        {
            LevelCost = BaseRate / 10;
        }

        MaxAccumulated = 1000 + (int) ((multiplier - 1) * 600);
        MaxLevel = maxLevel;
        exp = experience;
        // A stored experience total below one level's cost is replaced by level times cost.
        // Example: experience 0, level 3, cost 703 gives exp 2109, which GetLevel reads back as 3.
        // A total of at least one cost is kept as given, and level is then ignored.
        if (exp < GetLevelCost() && level > 0)
        {
            exp = level * GetLevelCost();
        }
    }
    /// <summary>
    /// counter returns to InitialCounter (6), not zero, while the three resource fields are zeroed.
    /// </summary>
    public void ResetCounters()
    {
        ResourceA = 0;
        ResourceB = 0;
        BonusPercent = 0;
        counter = InitialCounter;
    }

    /// <summary>
    /// Creates the table lazily; BuildSettingsText, ApplyUpgradeCost and ApplyLevelGain read Values
    /// directly and do not create it.
    /// </summary>
    public Hashtable GetSettings()
    {
        if (Values == null)
        {
            Values = new Hashtable();
        }

        return Values;
    }

    /// <summary>
    /// Stores the value encoded and returns this so calls can be chained. Hashtable.Add throws
    /// ArgumentException if the key is already present, so each key can be added once.
    /// </summary>
    public Building AddSetting(string key, int value)
    {
        GetSettings()
            .Add(key, Encode(value));
        return this;
    }

    public void ClearAccumulated()
    {
        accumulated = 0;
    }
    /// <summary>
    /// name must hold at least two characters, otherwise Substring throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public string GetShortName()
    {
        if (shortName == null)
        {
            shortName = name.Substring(0, 2);
        }

        return shortName;
    }

    /// <summary>
    /// Every level threshold and the percentage in GetLevelProgressText use this value, which is
    /// LevelCost plus a fixed 37; with the field default of 300 and no Initialize call it is 337.
    /// </summary>
    public int GetLevelCost()
    {
        return LevelCost + 37;
    }

    /// <summary>
    /// Uses the adjusted level from GetLevel, so a pending attack lowers income. Example: level 3
    /// and Multiplier 1.5 give 500 + 1350 = 1850.
    /// </summary>
    public int ComputeIncome()
    {
        int level = GetLevel();
        return (int) (500 + level * 300 * Multiplier);
    }
    /// <summary>
    /// Stores the cap shifted by SignedOffsets[2]; GetLevelCap subtracts the same offset, so the
    /// pair round-trips any value that does not overflow int.
    /// </summary>
    public void SetLevelCap(int level)
    {
        encodedLevelCap = level + GameUtils.SignedOffsets[2];
    }

    public int GetLevelCap()
    {
        return encodedLevelCap - GameUtils.SignedOffsets[2];
    }

    /// <summary>
    /// Puts exp exactly at the start of the given level, with zero progress inside it.
    /// </summary>
    public void SetExperience(int level)
    {
        exp = level * GetLevelCost();
    }

    /// <summary>
    /// Set by Initialize; scales the derived rates there and the per-level part of ComputeIncome.
    /// </summary>
    public float Multiplier;
    /// <summary>
    /// Example: energy 10 with IsFullRate false becomes 5, and a pending attack with SpawnRate 0.2
    /// on another side turns that into 4. Both reductions are multiplicative, so their order does
    /// not change the result.
    /// </summary>
    public void AddProgress(float energy)
    {
        if (!IsFullRate)
        {
            energy /= 2;
        }

        if (Location != null && Location.battle.PendingAttack != null && Location.Side != Location.battle.PendingAttack.LevelName)
        {
            energy *= (1 - Location.battle.PendingAttack.SpawnRate);
        }

        accumulated += energy;
    }

    /// <summary>
    /// Rounds up, so any energy above zero shows at least 1. Example: 501 of a ceiling of 1000 is
    /// 50.1, shown as 51. Values above 100 are clamped to 100; there is no lower clamp.
    /// </summary>
    public int GetProgressPercent()
    {
        int mPetEnergy = Mathf.CeilToInt(accumulated / MaxAccumulated * 100);
        if (mPetEnergy <= 100)
        {
            return mPetEnergy;
        }

        return 100;
    }

    public string GetLevelProgressText()
    {
        // Experience past the start of the current level. Because GetLevel applies the cap, attack
        // losses and the floor of 1, this can fall outside 0 to GetLevelCost, for example at level
        // 1 with exp below one cost it is negative.
        float progress = exp - GetLevel() * GetLevelCost();
        return (progress / GetLevelCost() * 100).ToString(StringDecoder.nxt("cjE="));
    }

    public void MarkReady()
    {
        accumulated = 0;
        IsReady = true;
    }

    /// <summary>
    /// Returns at once for non-General buildings already at level 8 or above; the level used is the
    /// attack-adjusted one.
    /// </summary>
    public void AddExperience(int amount)
    {
        int previousLevel = GetLevel();
        if (Category != BuildingCategory.General && previousLevel >= 8)
        {
            return;
        }

        // The amount is split into whole level costs and a remainder; each piece is divided by a
        // level count, so higher levels gain less from the same amount, and each piece adds at
        // least 1.
        int remainder = amount % GetLevelCost();
        int steps = amount / GetLevelCost();
        // previousLevel is at least 1 because GetLevel floors at 1, so this division never divides
        // by zero.
        int gain = (int) (remainder / (float) previousLevel);
        if (gain < 1)
        {
            gain = 1;
        }

        exp += gain;
        if (steps > 0)
        {
            // GetLevel is read again on each pass, so a level reached part way through lowers the
            // gain of later steps. Example: cost 1037, level 2, amount 2500: remainder 426 adds
            // 213, then each of the 2 steps adds 1037 / 2 = 518 until the level rises, after which
            // the divisor grows.
            for (int i = 0; i < steps; i++)
            {
                gain = (int) (GetLevelCost() / (float) GetLevel());
                if (gain < 1)
                {
                    gain = 1;
                }

                exp += gain;
            }
        }

        // Non-General buildings stop at 8 levels' worth of experience; General ones stop at
        // MaxLevel levels' worth.
        if (Category != BuildingCategory.General)
        {
            if (exp > 8 * GetLevelCost())
            {
                exp = 8 * GetLevelCost();
            }
        }
        else if (exp > MaxLevel * GetLevelCost())
        {
            exp = MaxLevel * GetLevelCost();
        }

        // The event is dispatched once however many levels were gained in this call.
        if (GetLevel() > previousLevel)
        {
            EventBus.GetInstance()
                .Dispatch(EventBus.EventKind.Code14, name);
        }

        // Called on every pass, even with a difference of zero or below; ApplyLevelGain only acts
        // for General buildings with a positive difference.
        ApplyLevelGain(UnitCatalog.GetInstance()
            .GetContext(), GetLevel() - previousLevel);
    }
    /// <summary>
    /// Example: exp 5000 with cost 703 gives 7, kept under MaxLevel 12; a pending Primary loss of 2
    /// against this side makes it 5. A loss that drives the value below 1 still returns 1.
    /// </summary>
    public int GetLevel()
    {
        int rawLevel = exp / GetLevelCost();
        int level = rawLevel > MaxLevel ? MaxLevel : rawLevel;

        if (Location != null && Location.battle.PendingAttack != null && Location.Side != Location.battle.PendingAttack.LevelName)
        {
            // Only Primary and Secondary buildings lose levels to an attack; other categories keep
            // the capped value.
            switch (Category)
            {
                case BuildingCategory.Primary:
                    level -= Location.battle.PendingAttack.PrimaryLevelLoss;
                    break;
                case BuildingCategory.Secondary:
                    level -= Location.battle.PendingAttack.SecondaryLevelLoss;
                    break;
            }
        }

        if (level >= 1)
        {
            return level;
        }

        return 1;
    }
    /// <summary>
    /// Treats the integer output as a percentage: 25 becomes 0.25.
    /// </summary>
    public float GetOutputARatio(IntSource source = null)
    {
        return GetOutputA(source) / (float) 100;
    }

    /// <summary>
    /// Returns 0 until a source has been supplied; once one is bound, any later source argument is
    /// ignored and the bound delegate is invoked each time.
    /// </summary>
    public int GetOutputA(IntSource source = null)
    {
        if (outputASource != null)
        {
            return outputASource();
        }

        if (source == null)
        {
            return 0;
        }

        outputASource = source;
        return source();
    }

    public float GetOutputBRatio(IntSource source = null)
    {
        return GetOutputB(source) / (float) 100;
    }

    public int GetOutputB(IntSource source = null)
    {
        if (outputBSource != null)
        {
            return outputBSource();
        }

        if (source == null)
        {
            return 0;
        }

        outputBSource = source;
        return source();
    }

    public float GetOutputCRatio(IntSource source = null)
    {
        return GetOutputC(source) / (float) 100;
    }

    public int GetOutputC(IntSource source = null)
    {
        if (outputCSource != null)
        {
            return outputCSource();
        }

        if (source == null)
        {
            return 0;
        }

        outputCSource = source;
        return source();
    }

    public int GetOutputD(IntSource source = null)
    {
        if (outputDSource != null)
        {
            return outputDSource();
        }

        if (source == null)
        {
            return 0;
        }

        outputDSource = source;
        return outputDSource.Invoke();
    }

    public int GetOutputE(IntSource source = null)
    {
        if (outputESource != null)
        {
            return outputESource();
        }

        if (source == null)
        {
            return 0;
        }

        outputESource = source;
        return outputESource.Invoke();
    }

    public int GetOutputF(IntSource source = null)
    {
        if (outputFSource != null)
        {
            return outputFSource();
        }

        if (source == null)
        {
            return 0;
        }

        outputFSource = source;
        return outputFSource.Invoke();
    }

    public int GetOutputG(IntSource source = null)
    {
        if (outputGSource != null)
        {
            return outputGSource();
        }

        if (source == null)
        {
            return 0;
        }

        outputGSource = source;
        return outputGSource.Invoke();
    }

    public int GetOutputH(IntSource source = null)
    {
        if (outputHSource != null)
        {
            return outputHSource();
        }

        if (source == null)
        {
            return 0;
        }

        outputHSource = source;
        return outputHSource.Invoke();
    }

    public int GetOutputI(IntSource source = null)
    {
        if (outputISource != null)
        {
            return outputISource();
        }

        if (source == null)
        {
            return 0;
        }

        outputISource = source;
        return outputISource.Invoke();
    }

    public int GetOutputJ(IntSource source = null)
    {
        if (outputJSource != null)
        {
            return outputJSource();
        }

        if (source == null)
        {
            return 0;
        }

        outputJSource = source;
        return outputJSource.Invoke();
    }

    /// <summary>
    /// General buildings always describe themselves from their settings and never bind a text
    /// source. For others, a positive GetOutputJ value is appended between two fixed text pieces;
    /// GetOutputJ is called with no source, so it adds nothing unless output J was bound earlier.
    /// </summary>
    public string GetDisplayText(TextSource source = null)
    {
        if (Category == BuildingCategory.General)
        {
            return BuildSettingsText();
        }

        if (displayTextSource != null)
        {
            int jadd = GetOutputJ();
            if (jadd > 0)
            {
                return displayTextSource() + StringDecoder.nxu("jFWwu+aAkOWKoCs=") + jadd + StringDecoder.nxu("VZG95Lit");
            }

            return displayTextSource();
        }

        // With no bound delegate and no argument the text is empty, and the argument is not
        // stored.
        if (source == null)
        {
            return "";
        }

        displayTextSource = source;
        int jadd2 = GetOutputJ();
        if (jadd2 > 0)
        {
            return displayTextSource() + StringDecoder.nxu("jFWwu+aAkOWKoCs=") + jadd2 + StringDecoder.nxu("VZG95Lit");
        }

        return displayTextSource();
    }

    public float GetBonusRatio()
    {
        return BonusPercent / (float) 100;
    }

    /// <summary>
    /// When the display text starts with a fixed prefix, everything after the first occurrence of a
    /// separator is returned. If the separator is absent IndexOf yields -1, so Substring(0) returns
    /// the whole text.
    /// </summary>
    public string GetDisplayName()
    {
        string result = GetDisplayText();
        if (result.StartsWith(StringDecoder.nxv("C+acgOmrmOetiee6pw==")))
        {
            return result.Substring(result.IndexOf(StringDecoder.nxv("Cg==")) + 1);
        }

        return result;
    }

    /// <summary>
    /// Walks thirteen fixed slots in order, so the text order does not depend on Hashtable
    /// enumeration; missing keys are skipped. Slots 0 to 4 show decoded integers and slots 5 to 12
    /// show FormatValue with factor 1. Values must not be null here.
    /// </summary>
    private string BuildSettingsText()
    {
        string result = StringDecoder.nxw("");
        for (int i = 0; i < 13; i++)
        {
            switch (i)
            {
                case 0:
                    if (Values.Contains(StringDecoder.nxw("b5Sf")))
                    {
                        result += StringDecoder.nxw("") + Decode((int) Values[StringDecoder.nxw("b5Sf")]);
                    }

                    break;
                case 1:
                    if (Values.Contains(StringDecoder.nxw("bpS7")))
                    {
                        result = result + StringDecoder.nxw("guWfuuehgOaUu+WHuys=") + Decode((int) Values[StringDecoder.nxw("bpS7")]);
                    }

                    break;
                case 2:
                    if (Values.Contains(StringDecoder.nxw("YZiy")))
                    {
                        result = result + StringDecoder.nxw("guWfuuehgOmYsuW+oSs=") + Decode((int) Values[StringDecoder.nxw("YZiy")]);
                    }

                    break;
                case 3:
                    if (Values.Contains(StringDecoder.nxw("YYCf")))
                    {
                        result = result + StringDecoder.nxw("guWfuuehgOmAn+W6pis=") + Decode((int) Values[StringDecoder.nxw("YYCf")]);
                    }

                    break;
                case 4:
                    if (Values.Contains(StringDecoder.nxw("bYaF")))
                    {
                        result = result + StringDecoder.nxw("guWfuuehgOWGheWKmys=") + Decode((int) Values[StringDecoder.nxw("bYaF")]);
                    }

                    break;
                case 5:
                    if (Values.Contains(StringDecoder.nxw("bYWo")))
                    {
                        result = result + StringDecoder.nxw("") + FormatValue((int) Values[StringDecoder.nxw("bYWo")], 1);
                    }

                    break;
                case 6:
                    if (Values.Contains(StringDecoder.nxw("bYmR")))
                    {
                        result = result + StringDecoder.nxw("guWJkeWkqei1iys=") + FormatValue((int) Values[StringDecoder.nxw("bYmR")], 1);
                    }

                    break;
                case 7:
                    if (Values.Contains(StringDecoder.nxw("bYiA")))
                    {
                        result = result + StringDecoder.nxw("guWIgOWkqei1iys=") + FormatValue((int) Values[StringDecoder.nxw("bYiA")], 1);
                    }

                    break;
                case 8:
                    if (Values.Contains(StringDecoder.nxw("bp6q")))
                    {
                        result = result + StringDecoder.nxw("guaequWkqei1iys=") + FormatValue((int) Values[StringDecoder.nxw("bp6q")], 1);
                    }

                    break;
                case 9:
                    if (Values.Contains(StringDecoder.nxw("bouz")))
                    {
                        result = result + StringDecoder.nxw("guaLs+Wll+Wkqei1iys=") + FormatValue((int) Values[StringDecoder.nxw("bouz")], 1);
                    }

                    break;
                case 10:
                    if (Values.Contains(StringDecoder.nxw("bomL")))
                    {
                        result = result + StringDecoder.nxw("guaJi+Wll+Wkqei1iys=") + FormatValue((int) Values[StringDecoder.nxw("bomL")], 1);
                    }

                    break;
                case 11:
                    if (Values.Contains(StringDecoder.nxw("bbyT")))
                    {
                        result = result + StringDecoder.nxw("guW8k+Wkqei1iys=") + FormatValue((int) Values[StringDecoder.nxw("bbyT")], 1);
                    }

                    break;
                case 12:
                    if (Values.Contains(StringDecoder.nxw("bpqX")))
                    {
                        result = result + StringDecoder.nxw("guaal+WZqOWkqei1iys=") + FormatValue((int) Values[StringDecoder.nxw("bpqX")], 1);
                    }

                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Shifts a value by the shared SignedOffsets[2] offset; Decode undoes it, and DecodeRatio and
    /// FormatValue undo it before scaling.
    /// </summary>
    public static int Encode(int value)
    {
        return value + GameUtils.SignedOffsets[2];
    }

    public static int Decode(int value)
    {
        return value - GameUtils.SignedOffsets[2];
    }

    /// <summary>
    /// Treats the decoded value as ten-thousandths: a decoded 250 becomes 0.025.
    /// </summary>
    public static float DecodeRatio(int value)
    {
        return (value - GameUtils.SignedOffsets[2]) / 10000f;
    }

    /// <summary>
    /// Treats the decoded value as hundredths and multiplies it by factor, so a decoded 250 with
    /// factor 3 prints from 7.5, followed by a fixed suffix. ApplyUpgradeCost and ApplyLevelGain
    /// pass a level count as the factor.
    /// </summary>
    public static string FormatValue(int value, int factor)
    {
        return ((value - GameUtils.SignedOffsets[2]) / 100f * factor).ToString(StringDecoder.nxx("HjE=")) + StringDecoder.nxx("XQ==");
    }

    /// <summary>
    /// For General buildings only, removes from the current city everything the settings grant at
    /// the current level, so unlike ApplyLevelGain it scales by the full GetLevel rather than by a
    /// difference. It always ends by showing the built text in a dialog, even when no setting
    /// matched.
    /// </summary>
    public void ApplyUpgradeCost(GameScreen screen)
    {
        if (Category == BuildingCategory.General)
        {
            string str = "";
            int add;
            for (int i = 0; i < 13; i++)
            {
                switch (i)
                {
                    case 0:
                        if (Values.Contains(StringDecoder.nxy("W5Sf")))
                        {
                            // Flat stats subtract the decoded value times the level, and each
                            // change is followed by a Code72 event. Example: decoded 5 at level 4
                            // subtracts 20.
                            add = Decode((int) Values[StringDecoder.nxy("W5Sf")]) * GetLevel();
                            str += StringDecoder.nxy("") + add;
                            screen.GetCurrentCity()
                                .HealMaxHp(-add, false);
                            EventBus.GetInstance()
                                .Dispatch(EventBus.EventKind.Code72, null);
                        }

                        break;
                    case 1:
                        if (Values.Contains(StringDecoder.nxy("WpS7")))
                        {
                            add = Decode((int) Values[StringDecoder.nxy("WpS7")]) * GetLevel();
                            str = str + StringDecoder.nxy("tuWfuuehgOaUu+WHuy0=") + add;
                            screen.GetCurrentCity()
                                .AddAtk(-add);
                            EventBus.GetInstance()
                                .Dispatch(EventBus.EventKind.Code72, null);
                        }

                        break;
                    case 2:
                        if (Values.Contains(StringDecoder.nxy("VZiy")))
                        {
                            add = Decode((int) Values[StringDecoder.nxy("VZiy")]) * GetLevel();
                            str = str + StringDecoder.nxy("tuWfuuehgOmYsuW+oS0=") + add;
                            screen.GetCurrentCity()
                                .AddDef(-add);
                            EventBus.GetInstance()
                                .Dispatch(EventBus.EventKind.Code72, null);
                        }

                        break;
                    case 3:
                        if (Values.Contains(StringDecoder.nxy("VYCf")))
                        {
                            add = Decode((int) Values[StringDecoder.nxy("VYCf")]) * GetLevel();
                            str = str + StringDecoder.nxy("tuWfuuehgOmAn+W6pi0=") + add;
                            screen.GetCurrentCity()
                                .AddSpd(-add);
                            EventBus.GetInstance()
                                .Dispatch(EventBus.EventKind.Code72, null);
                        }

                        break;
                    case 4:
                        if (Values.Contains(StringDecoder.nxy("WYaF")))
                        {
                            add = Decode((int) Values[StringDecoder.nxy("WYaF")]) * GetLevel();
                            str = str + StringDecoder.nxy("tuWfuuehgOWGheWKmy0=") + add;
                            screen.GetCurrentCity()
                                .AddNl(-add);
                            EventBus.GetInstance()
                                .Dispatch(EventBus.EventKind.Code72, null);
                        }

                        break;
                    case 5:
                        if (Values.Contains(StringDecoder.nxy("WYWo")))
                        {
                            // Ratio slots multiply the decoded ratio by the level and the city's
                            // stat cap, then truncate toward zero. Example: ratio 0.025 at level 4
                            // with a cap of 1000 subtracts 100. This slot applies the same amount
                            // to all seven masteries and raises no event.
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxy("WYWo")]) * GetLevel() * screen.GetCurrentCity()
                                                                                .GetStatCap());
                            str += StringDecoder.nxy("5oiY5aOr5LiO5aW95Y+L5aKe5aSnK0E=") + FormatValue((int) Values[StringDecoder.nxy("WYWo")], GetLevel());
                            screen.GetCurrentCity()
                                .AddSwordMastery(-add, false);
                            screen.GetCurrentCity()
                                .AddBladeMastery(-add, false);
                            screen.GetCurrentCity()
                                .AddSpearMastery(-add, false);
                            screen.GetCurrentCity()
                                .AddStaffMastery(-add, false);
                            screen.GetCurrentCity()
                                .AddFireMastery(-add, false);
                            screen.GetCurrentCity()
                                .AddBowMastery(-add, false);
                            screen.GetCurrentCity()
                                .AddWaterMastery(-add, false);
                        }

                        break;
                    case 6:
                        if (Values.Contains(StringDecoder.nxy("WYmR")))
                        {
                            // Each slot from 6 to 12 applies its ratio to one mastery only.
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxy("WYmR")]) * GetLevel() * screen.GetCurrentCity()
                                                                                .GetStatCap());
                            str = str + StringDecoder.nxy("tuWJkeWkqei1iy0=") + FormatValue((int) Values[StringDecoder.nxy("WYmR")], GetLevel());
                            screen.GetCurrentCity()
                                .AddSwordMastery(-add, false);
                        }

                        break;
                    case 7:
                        if (Values.Contains(StringDecoder.nxy("WYiA")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxy("WYiA")]) * GetLevel() * screen.GetCurrentCity()
                                                                                .GetStatCap());
                            str = str + StringDecoder.nxy("tuWIgOWkqei1iy0=") + FormatValue((int) Values[StringDecoder.nxy("WYiA")], GetLevel());
                            screen.GetCurrentCity()
                                .AddBladeMastery(-add, false);
                        }

                        break;
                    case 8:
                        if (Values.Contains(StringDecoder.nxy("Wp6q")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxy("Wp6q")]) * GetLevel() * screen.GetCurrentCity()
                                                                                .GetStatCap());
                            str = str + StringDecoder.nxy("tuaequWkqei1iy0=") + FormatValue((int) Values[StringDecoder.nxy("Wp6q")], GetLevel());
                            screen.GetCurrentCity()
                                .AddSpearMastery(-add, false);
                        }

                        break;
                    case 9:
                        if (Values.Contains(StringDecoder.nxy("Wouz")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxy("Wouz")]) * GetLevel() * screen.GetCurrentCity()
                                                                                .GetStatCap());
                            str = str + StringDecoder.nxy("tuaLs+Wll+Wkqei1iy0=") + FormatValue((int) Values[StringDecoder.nxy("Wouz")], GetLevel());
                            screen.GetCurrentCity()
                                .AddFireMastery(-add, false);
                        }

                        break;
                    case 10:
                        if (Values.Contains(StringDecoder.nxy("WomL")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxy("WomL")]) * GetLevel() * screen.GetCurrentCity()
                                                                                .GetStatCap());
                            str = str + StringDecoder.nxy("tuaJi+Wll+Wkqei1iy0=") + FormatValue((int) Values[StringDecoder.nxy("WomL")], GetLevel());
                            screen.GetCurrentCity()
                                .AddStaffMastery(-add, false);
                        }

                        break;
                    case 11:
                        if (Values.Contains(StringDecoder.nxy("WbyT")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxy("WbyT")]) * GetLevel() * screen.GetCurrentCity()
                                                                                .GetStatCap());
                            str += StringDecoder.nxy("5oiY5ZC45bSO5aOr5aKe5aSnK0E=") + FormatValue((int) Values[StringDecoder.nxy("WbyT")], GetLevel());
                            screen.GetCurrentCity()
                                .AddBowMastery(-add, false);
                        }

                        break;
                    case 12:
                        if (Values.Contains(StringDecoder.nxy("WpqX")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxy("WpqX")]) * GetLevel() * screen.GetCurrentCity()
                                                                                .GetStatCap());
                            str = str + StringDecoder.nxy("tuaal+WZqOWkqei1iy0=") + FormatValue((int) Values[StringDecoder.nxy("WpqX")], GetLevel());
                            screen.GetCurrentCity()
                                .AddWaterMastery(-add, false);
                        }

                        break;
                }
            }

            screen.Dialog.ShowDialog(str, true);
        }
    }

    /// <summary>
    /// Adds the settings' gains for a number of levels just gained; AddExperience passes the
    /// difference between new and old level. Nothing happens for non-General buildings or when
    /// levels is zero or below.
    /// </summary>
    public void ApplyLevelGain(GameScreen screen, int levels)
    {
        if (Category == BuildingCategory.General && levels > 0)
        {
            // At level 1 the message starts empty; otherwise it starts with the number of levels
            // gained followed by a fixed suffix.
            string msg = GetLevel() == 1 ? "" : StringDecoder.nxz("") + levels + StringDecoder.nxz("2A==");
            int add;
            for (int i = 0; i < 13; i++)
            {
                add = 0;
                switch (i)
                {
                    case 0:
                        if (Values.Contains(StringDecoder.nxz("NZSf")))
                        {
                            // Flat gain is the decoded value times the levels gained. Example:
                            // decoded 5 with 2 levels adds 10 to the stat.
                            add = Decode((int) Values[StringDecoder.nxz("NZSf")]) * levels;
                            msg += StringDecoder.nxz("") + add;
                            screen.GetCurrentCity()
                                .HealMaxHp(add, false);
                            EventBus.GetInstance()
                                .Dispatch(EventBus.EventKind.Code72, null);
                        }

                        break;
                    case 1:
                        if (Values.Contains(StringDecoder.nxz("NJS7")))
                        {
                            add = Decode((int) Values[StringDecoder.nxz("NJS7")]) * levels;
                            msg = msg + StringDecoder.nxz("2OWfuuehgOaUu+WHuys=") + add;
                            screen.GetCurrentCity()
                                .AddAtk(add);
                            EventBus.GetInstance()
                                .Dispatch(EventBus.EventKind.Code72, null);
                        }

                        break;
                    case 2:
                        if (Values.Contains(StringDecoder.nxz("O5iy")))
                        {
                            add = Decode((int) Values[StringDecoder.nxz("O5iy")]) * levels;
                            msg = msg + StringDecoder.nxz("2OWfuuehgOmYsuW+oSs=") + add;
                            screen.GetCurrentCity()
                                .AddDef(add);
                            EventBus.GetInstance()
                                .Dispatch(EventBus.EventKind.Code72, null);
                        }

                        break;
                    case 3:
                        if (Values.Contains(StringDecoder.nxz("O4Cf")))
                        {
                            add = Decode((int) Values[StringDecoder.nxz("O4Cf")]) * levels;
                            msg = msg + StringDecoder.nxz("2OWfuuehgOmAn+W6pis=") + add;
                            screen.GetCurrentCity()
                                .AddSpd(add);
                            EventBus.GetInstance()
                                .Dispatch(EventBus.EventKind.Code72, null);
                        }

                        break;
                    case 4:
                        if (Values.Contains(StringDecoder.nxz("N4aF")))
                        {
                            add = Decode((int) Values[StringDecoder.nxz("N4aF")]) * levels;
                            msg = msg + StringDecoder.nxz("2OWfuuehgOWGheWKmys=") + add;
                            screen.GetCurrentCity()
                                .AddNl(add);
                            EventBus.GetInstance()
                                .Dispatch(EventBus.EventKind.Code72, null);
                        }

                        break;
                    case 5:
                        if (Values.Contains(StringDecoder.nxz("N4Wo")))
                        {
                            // Ratio gain is the ratio times the levels gained times the city's
                            // stat cap, truncated; as in ApplyUpgradeCost, slot 5 feeds all seven
                            // masteries.
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxz("N4Wo")]) * levels * screen.GetCurrentCity()
                                                                                 .GetStatCap());
                            msg += StringDecoder.nxz("2OWFqOatpuWZqOWkqei1iys=") + FormatValue((int) Values[StringDecoder.nxz("N4Wo")], levels);
                            screen.GetCurrentCity()
                                .AddSwordMastery(add, false);
                            screen.GetCurrentCity()
                                .AddBladeMastery(add, false);
                            screen.GetCurrentCity()
                                .AddSpearMastery(add, false);
                            screen.GetCurrentCity()
                                .AddStaffMastery(add, false);
                            screen.GetCurrentCity()
                                .AddFireMastery(add, false);
                            screen.GetCurrentCity()
                                .AddBowMastery(add, false);
                            screen.GetCurrentCity()
                                .AddWaterMastery(add, false);
                        }

                        break;
                    case 6:
                        if (Values.Contains(StringDecoder.nxz("N4mR")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxz("N4mR")]) * levels * screen.GetCurrentCity()
                                                                                 .GetStatCap());
                            msg = msg + StringDecoder.nxz("2OWJkeWkqei1iys=") + FormatValue((int) Values[StringDecoder.nxz("N4mR")], levels);
                            screen.GetCurrentCity()
                                .AddSwordMastery(add, false);
                        }

                        break;
                    case 7:
                        if (Values.Contains(StringDecoder.nxz("N4iA")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxz("N4iA")]) * levels * screen.GetCurrentCity()
                                                                                 .GetStatCap());
                            msg = msg + StringDecoder.nxz("2OWIgOWkqei1iys=") + FormatValue((int) Values[StringDecoder.nxz("N4iA")], levels);
                            screen.GetCurrentCity()
                                .AddBladeMastery(add, false);
                        }

                        break;
                    case 8:
                        if (Values.Contains(StringDecoder.nxz("NJ6q")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxz("NJ6q")]) * levels * screen.GetCurrentCity()
                                                                                 .GetStatCap());
                            msg = msg + StringDecoder.nxz("2OaequWkqei1iys=") + FormatValue((int) Values[StringDecoder.nxz("NJ6q")], levels);
                            screen.GetCurrentCity()
                                .AddSpearMastery(add, false);
                        }

                        break;
                    case 9:
                        if (Values.Contains(StringDecoder.nxz("NIuz")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxz("NIuz")]) * levels * screen.GetCurrentCity()
                                                                                 .GetStatCap());
                            msg = msg + StringDecoder.nxz("2OaLs+Wll+Wkqei1iys=") + FormatValue((int) Values[StringDecoder.nxz("NIuz")], levels);
                            screen.GetCurrentCity()
                                .AddFireMastery(add, false);
                        }

                        break;
                    case 10:
                        if (Values.Contains(StringDecoder.nxz("NImL")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxz("NImL")]) * levels * screen.GetCurrentCity()
                                                                                 .GetStatCap());
                            msg = msg + StringDecoder.nxz("2OaJi+Wll+Wkqei1iys=") + FormatValue((int) Values[StringDecoder.nxz("NImL")], levels);
                            screen.GetCurrentCity()
                                .AddStaffMastery(add, false);
                        }

                        break;
                    case 11:
                        if (Values.Contains(StringDecoder.nxz("N7yT")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxz("N7yT")]) * levels * screen.GetCurrentCity()
                                                                                 .GetStatCap());
                            msg += StringDecoder.nxz("2OW8k+Wkqei1iys=") + FormatValue((int) Values[StringDecoder.nxz("N7yT")], levels);
                            screen.GetCurrentCity()
                                .AddBowMastery(add, false);
                        }

                        break;
                    case 12:
                        if (Values.Contains(StringDecoder.nxz("NJqX")))
                        {
                            add = (int) (DecodeRatio((int) Values[StringDecoder.nxz("NJqX")]) * levels * screen.GetCurrentCity()
                                                                                 .GetStatCap());
                            msg = msg + StringDecoder.nxz("2Oaal+WZqOWkqei1iys=") + FormatValue((int) Values[StringDecoder.nxz("NJqX")], levels);
                            screen.GetCurrentCity()
                                .AddWaterMastery(add, false);
                        }

                        break;
                }
            }

            // The dialog is shown whenever this branch runs, even if no setting matched and msg
            // holds only its opening.
            screen.Dialog.ShowDialog(msg, true);
        }
    }

    /// <summary>
    /// Defaults used only until Initialize overwrites BaseRate, LevelCost and MaxAccumulated.
    /// </summary>
    public int BaseRate = 3000;
    /// <summary>
    /// Starting and reset value of counter, used both by the field initializer and by
    /// ResetCounters.
    /// </summary>
    private static readonly int InitialCounter = 6;
    public int LevelCost = 300;
    private int counter = InitialCounter;
    public float MaxAccumulated = 100f;

    /// <summary>
    /// Starts at the bare offset, so GetLevelCap returns 0 before SetLevelCap is called.
    /// </summary>
    private int encodedLevelCap = GameUtils.SignedOffsets[2];
}
