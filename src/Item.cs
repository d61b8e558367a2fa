/*
 * Models game items: a base item keeps its numeric stats in offset-shifted fields behind Get/Set
 * pairs, and the derived items read those stats. Consumables apply one effect to a battle unit,
 * picked by the first set field in a fixed order. Gear adds its own offset-stored bonuses to
 * per-slot bonuses from an owner save given through SetOwner. It scales attack and block by the
 * session's word level and, from tier 4, by quantity. Scaled items multiply an interval by their
 * level, and each type builds display text by appending segments to a base text.
 */
using System;

/// <summary>
/// Item whose total is an interval scaled by Level, with display text built from a prefix at
/// construction.
/// </summary>
public class ScaledItem : ItemBase
{
    /// <summary>
    /// Only the parameterised constructor sets this, so an item made with the parameterless
    /// constructor computes a total of 0.
    /// </summary>
    private int _interval;
    public int Level;
    public string Prefix;

    public ScaledItem()
    {
    }

    /// <summary>
    /// Stores level and interval and unhides the item, which ItemBase hides by default. Prefix and
    /// DisplayText are set only when rawData passes the suffix test; otherwise both stay null. A
    /// null rawData throws on EndsWith.
    /// </summary>
    public ScaledItem(int index, string rawData, string fxBg, int interval = 3000)
    {
        this.Level = index;
        this._interval = interval;
        this.IsHidden = false;
        bool flag = rawData.EndsWith(StringDecoder.nqx(""));
        if (flag)
        {
            this.Prefix = fxBg;
            this.DisplayText = this.Prefix + string.Format(StringDecoder.nqx(""), this.Level);
        }
    }

    /// <summary>
    /// Returns _interval unchanged when name ends with a fixed suffix, else _interval times Level;
    /// for example, interval 3000 and Level 4 give 12000. name must be assigned first, because the
    /// constructor leaves it unset.
    /// </summary>
    public int ComputeTotal()
    {
        bool flag = this.name.EndsWith(StringDecoder.nqy("GumDqOS7tg=="));
        int result;
        if (flag)
        {
            result = this._interval;
        }
        else
        {
            result = this._interval * this.Level;
        }
        return result;
    }

    /// <summary>
    /// Cuts the last three characters from name and puts DisplayText back to the bare Prefix,
    /// dropping the level text the constructor appended. A name shorter than three characters
    /// throws ArgumentOutOfRangeException, and each call cuts three more.
    /// </summary>
    public void RemoveSuffix()
    {
        this.name = this.name.Substring(0, this.name.Length - 3);
        this.DisplayText = this.Prefix;
    }

    /// <summary>
    /// Duration is stored with an offset and reads 0 by default, so the segment appears only after
    /// SetDuration has been given a positive value.
    /// </summary>
    public override string GetDisplayText()
    {
        string text = this.DisplayText;
        bool flag = this.GetDuration() > 0;
        if (flag)
        {
            text = text + StringDecoder.nqz("8wrmoLzmjKEg") + this.GetDuration() + StringDecoder.nqz("8++8iOS8pOWus+WFiOWHj+WOu+agvOaMoe+8jOWGjei/m+ihjOmYsuW+oeS8pOWus+WHj+WFjei/kOeul++8iQ==");
        }
        return text;
    }

    /// <summary>
    /// Uses the same factor as GearItem.getBaseOnTeamNum: levels above 1 become (level+1)/2, so 3
    /// gives 2.0 and 4 gives 2.5, while 1, 0 and negative levels pass through unchanged.
    /// </summary>
    private float getExpBonus()
    {
        int num = UnitCatalog.GetInstance().GetContext().GetSession().GetWordLevel();
        bool flag = num > 1;
        float result;
        if (flag)
        {
            result = (float)((num + 1) * 0.5);
        }
        else
        {
            result = (float)num;
        }
        return result;
    }
}

/// <summary>
/// Gear item with an extra float rating; all stat logic comes from GearItem.
/// </summary>
public class RatedItem : GearItem
{
    public float Rating;
}

/// <summary>
/// The private int stats are stored shifted by a fixed offset and only make sense through their
/// Get/Set pairs; each int default reads back as 0.
/// </summary>
public class ItemBase
{
    public string name;
    public float OffsetX;
    public float OffsetY;
    public bool IsLocked;
    public bool IsUsable;
    public string DisplayText;
    public string ClassName;
    public bool IsEquipped;
    public ItemOwner Owner;
    public UnityEngine.UI.Image IconImage;
    public string CustomName;
    public string Tooltip;
    public bool IsSelected;
    public string Category;
    public int SexCode;
    public string Tag;
    public SkillSchool Kind;

    /// <summary>
    /// Quantity is kept as text holding the value plus 5; GetQuantity parses it and subtracts 5.
    /// </summary>
    private string quantity = StringDecoder.nra("Tg==");

    /// <summary>
    /// Offsets: weight +6, duration and maxDuration +8, power and priority -4, rarity -5. Each
    /// initial value below therefore reads as 0 through its getter.
    /// </summary>
    private int weight = 6;

    private int duration = 8;

    private int maxDuration = 8;

    private int power = -4;

    private int priority = -4;

    private int rarity = -5;

    public bool CanStack = true;

    /// <summary>
    /// Items start hidden; the ScaledItem and TemplateItem constructors clear this flag.
    /// </summary>
    public bool IsHidden = true;

    public string EmptyLabel = StringDecoder.nra("nbi46KeB");

    public int SlotIndex = -1;

    /// <summary>
    /// Base items have no effect and report false; ConsumableItem returns true when one of its
    /// effects ran.
    /// </summary>
    public virtual bool ApplyEffect(BoardUnit target)
    {
        return false;
    }

    public virtual string GetDisplayText()
    {
        return this.DisplayText;
    }

    /// <summary>
    /// CustomName is used whenever it is non-null, even when it is empty; otherwise the internal
    /// name is shown.
    /// </summary>
    public string GetDisplayName()
    {
        bool flag = this.CustomName == null;
        string result;
        if (flag)
        {
            result = this.name;
        }
        else
        {
            result = this.CustomName;
        }
        return result;
    }

    /// <summary>
    /// Round trip: SetQuantity(3) stores "8", and reading subtracts the same 5 to return 3,
    /// provided the stored text parses.
    /// </summary>
    public int GetQuantity()
    {
        return GameUtils.ParseIntOrDefault(this.quantity, 5) - 5;
    }

    public void SetQuantity(int value)
    {
        this.quantity = (value + 5).ToString();
    }

    /// <summary>
    /// Works as read-modify-write through the text form; nothing clamps the result, so a negative
    /// value can take the count below 0.
    /// </summary>
    public void AddQuantity(int value)
    {
        this.SetQuantity(this.GetQuantity() + value);
    }

    public int GetWeight()
    {
        return this.weight - 6;
    }

    public void SetWeight(int value)
    {
        this.weight = value + 6;
    }

    /// <summary>
    /// Virtual so subclasses can change how duration is reported; ScaledItem.GetDisplayText and
    /// ConsumableItem read it through this method.
    /// </summary>
    public virtual int GetDuration()
    {
        return this.duration - 8;
    }

    public int GetMaxDuration()
    {
        return this.maxDuration - 8;
    }

    public void SetDuration(int value)
    {
        this.duration = value + 8;
    }

    public void SetMaxDuration(int value)
    {
        this.maxDuration = value + 8;
    }

    public int GetPower()
    {
        return this.power + 4;
    }

    public void SetPower(int value)
    {
        this.power = value - 4;
    }

    public int GetPriority()
    {
        return this.priority + 4;
    }

    public void SetPriority(int value)
    {
        this.priority = value - 4;
    }

    public int GetRarity()
    {
        return this.rarity + 5;
    }

    public void SetRarity(int value)
    {
        this.rarity = value - 5;
    }
}

/// <summary>
/// At most one effect runs per use. Fields are tested in the order FixedHeal, PercentHeal,
/// RandomRange, HpBonus, StaminaBonus, ManaBonus, SpiritBonus, and the first positive or non-null
/// one wins.
/// </summary>
public class ConsumableItem : ItemBase
{
    public int PercentHeal;
    public int StaminaBonus;
    public int ManaBonus;
    public int HpBonus;
    public int SpiritBonus;
    /// <summary>
    /// Four '_'-separated integers forming two inclusive ranges for the attack roll, for example
    /// "2_5_8_10".
    /// </summary>
    public string RandomRange;
    public int FixedHeal;

    public override bool ApplyEffect(BoardUnit target)
    {
        bool result = false;
        BattleUnit unit = target;
        if (this.FixedHeal > 0)
        {
            target.ChangeHealth(this.FixedHeal, null, null, true, HitType.Normal, false, false);
            result = true;
        }
        else if (this.PercentHeal > 0)
        {
            // Heals a share of missing HP: max 200, current 120 and PercentHeal 25 give
            // (200-120)*0.25 = 20, truncated toward zero.
            int amount = (int)((unit.GetStats(false).GetMaxHp() - unit.GetStats(false).GetHp()) * (this.PercentHeal / 100f));
            unit.jumper.Jump(Palette.Green, 1f, this.name);
            target.ChangeHealth(amount, null, null, true, HitType.Normal, false, false);
            result = true;
        }
        else if (this.RandomRange != null)
        {
            // Needs at least four integer parts; fewer parts throw IndexOutOfRangeException, and
            // non-numeric text throws FormatException.
            string[] parts = this.RandomRange.Split(new char[] { '_' });
            result = true;
            // Integer Random.Range(0,100) yields 0..99, so the first range is used for 51..99
            // (49%) and the second otherwise (51%). The +1 makes each upper bound inclusive,
            // because the integer overload excludes its maximum.
            if (UnityEngine.Random.Range(0, 100) > 50)
            {
                unit.AddAttack(UnityEngine.Random.Range(int.Parse(parts[0]), int.Parse(parts[1]) + 1));
            }
            else
            {
                unit.AddAttack(UnityEngine.Random.Range(int.Parse(parts[2]), int.Parse(parts[3]) + 1));
            }
        }
        else if (this.HpBonus > 0)
        {
            unit.jumper.Jump(Palette.Red, 1f, this.name);
            result = true;
            // The Guard module gets HpBonus as its duration and this item's GetDuration value as
            // stacks.
            unit.aura.GetModule(ModuleManager.ModuleKind.Guard).ApplyDuration(this.HpBonus);
            unit.aura.GetModule(ModuleManager.ModuleKind.Guard).AddStacks(this.GetDuration());
        }
        else if (this.StaminaBonus > 0)
        {
            unit.jumper.Jump(Palette.Green, 1f, StringDecoder.nrb("aKej6Zmk"));
            result = true;
            // Each remaining bonus branch applies its amount as the duration of one module and
            // resets the other listed modules.
            unit.aura.GetModule(ModuleManager.ModuleKind.Journal).ApplyDuration(this.StaminaBonus);
            unit.aura.GetModule(ModuleManager.ModuleKind.Ranged).Reset();
        }
        else if (this.ManaBonus > 0)
        {
            unit.jumper.Jump(Palette.Green, 1f, StringDecoder.nrb("aKej6Zmk"));
            result = true;
            unit.aura.GetModule(ModuleManager.ModuleKind.Reserve).ApplyDuration(this.ManaBonus);
            unit.aura.GetModule(ModuleManager.ModuleKind.Fire).Reset();
            unit.aura.GetModule(ModuleManager.ModuleKind.Archer).Reset();
        }
        else if (this.SpiritBonus > 0)
        {
            unit.jumper.Jump(Palette.Green, 1f, StringDecoder.nrb("aKej6Zmk"));
            result = true;
            unit.aura.GetModule(ModuleManager.ModuleKind.Hand).ApplyDuration(this.SpiritBonus);
            unit.aura.GetModule(ModuleManager.ModuleKind.Mage).Reset();
            unit.aura.GetModule(ModuleManager.ModuleKind.Rogue).Reset();
        }
        return result;
    }
}

/// <summary>
/// Gear stats add offset-stored own bonuses to per-slot bonuses from the owner save; attack and
/// block are also scaled by word level and tier.
/// </summary>
public class GearItem : ItemBase
{
    /// <summary>
    /// Each bonus field holds the value minus its SignedOffsets entry, and each getter adds that
    /// entry back.
    /// </summary>
    private int atkBonus;

    private int mAtkBonus;

    private int pDefBonus;

    private int mDefBonus;

    private int pRedBonus;

    private int mRedBonus;

    private int hitBonus;

    private int avoidBonus;

    private int criBonus;

    /// <summary>
    /// Owner save set by SetOwner; while it is null, the getters add no slot bonus.
    /// </summary>
    private PlayerSave pets;

    /// <summary>
    /// Cached slot index: -999 means not yet computed, and -888 means the Kind has no slot.
    /// </summary>
    private int type = -999;

    public int Tier = 1;

    public static bool IsReady;

    /// <summary>
    /// Sets each field to minus its offset, so each getter's own part starts at 0. pRedBonus and
    /// mRedBonus share offset 5.
    /// </summary>
    public GearItem()
    {
        this.atkBonus = -GameUtils.SignedOffsets[2];
        this.mAtkBonus = -GameUtils.SignedOffsets[1];
        this.pDefBonus = -GameUtils.SignedOffsets[3];
        this.mDefBonus = -GameUtils.SignedOffsets[4];
        this.pRedBonus = -GameUtils.SignedOffsets[5];
        this.mRedBonus = -GameUtils.SignedOffsets[5];
    }

    public void SetOwner(PlayerSave pm)
    {
        this.pets = pm;
    }

    /// <summary>
    /// Maps Sword 0, Blade 1, Spear 2, Staff 3, Firearm 4 and Ranged 5, and caches the result in
    /// type. Kind is read only on the first call, so changing it later does not move the slot.
    /// </summary>
    private int getPosition()
    {
        bool flag = this.type == -999;
        if (flag)
        {
            switch (this.Kind)
            {
                case SkillSchool.Sword:
                    this.type = 0;
                    break;
                case SkillSchool.Firearm:
                    this.type = 4;
                    break;
                case SkillSchool.Staff:
                    this.type = 3;
                    break;
                case SkillSchool.Blade:
                    this.type = 1;
                    break;
                case SkillSchool.Spear:
                    this.type = 2;
                    break;
                case SkillSchool.Ranged:
                    this.type = 5;
                    break;
                default:
                    this.type = -888;
                    break;
            }
        }
        return this.type;
    }

    public int GetAttack()
    {
        int num = 0;
        int position = this.getPosition();
        bool flag = this.pets != null && position != -888;
        if (flag)
        {
            // The slot bonus is added after scaling, so word level and tier never multiply it.
            // SectSlots needs an entry at each index from 0 to 5.
            num = this.pets.SectSlots[position].GetAttackBonus();
        }
        // Example: own attack 10 at word level 3 gives factor 2 and 20; at Tier 4 with quantity 2
        // this becomes (int)(20*1.1) = 22, and then the slot bonus is added.
        return this.countByBattleCount((int)(((float)this.atkBonus + (float)GameUtils.SignedOffsets[2]) * this.getBaseOnTeamNum())) + num;
    }

    public void SetAttack(int atkBonus)
    {
        this.atkBonus = atkBonus - GameUtils.SignedOffsets[2];
    }

    public int GetMaxHp()
    {
        int num = 0;
        int position = this.getPosition();
        bool flag = this.pets != null && position != -888;
        if (flag)
        {
            num = this.pets.SectSlots[position].GetMagicBonus();
        }
        // Unlike attack and block, this own bonus is not scaled.
        return this.mAtkBonus + GameUtils.SignedOffsets[1] + num;
    }

    public void SetMaxHp(int mAtkBonus)
    {
        this.mAtkBonus = mAtkBonus - GameUtils.SignedOffsets[1];
    }

    public int GetSpeed()
    {
        int num = 0;
        int position = this.getPosition();
        bool flag = this.pets != null && position != -888;
        if (flag)
        {
            num = this.pets.SectSlots[position].GetDefenseBonus();
        }
        return this.pDefBonus + GameUtils.SignedOffsets[3] + num;
    }

    public void SetSpeed(int pDefBonus)
    {
        this.pDefBonus = pDefBonus - GameUtils.SignedOffsets[3];
    }

    public int GetCritChance()
    {
        int num = 0;
        int position = this.getPosition();
        bool flag = this.pets != null && position != -888;
        if (flag)
        {
            num = this.pets.SectSlots[position].GetSpeedBonus();
        }
        return this.mDefBonus + GameUtils.SignedOffsets[4] + num;
    }

    public void SetCritChance(int mDefBonus)
    {
        this.mDefBonus = mDefBonus - GameUtils.SignedOffsets[4];
    }

    /// <summary>
    /// Reads mRedBonus with no slot bonus and no scaling.
    /// </summary>
    public int GetEvade()
    {
        return this.mRedBonus + GameUtils.SignedOffsets[5];
    }

    public int GetBlock()
    {
        int num = 0;
        int position = this.getPosition();
        bool flag = this.pets != null && position != -888;
        if (flag)
        {
            num = this.pets.SectSlots[position].GetLuckBonus();
        }
        // Follows the same scaling path as GetAttack, applied to pRedBonus and adding the slot's
        // luck bonus.
        return this.countByBattleCount((int)(((float)this.pRedBonus + (float)GameUtils.SignedOffsets[5]) * this.getBaseOnTeamNum())) + num;
    }

    public void SetEvade(int mRedBonus)
    {
        this.mRedBonus = mRedBonus - GameUtils.SignedOffsets[5];
    }

    public void SetBlock(int pRedBonus)
    {
        this.pRedBonus = pRedBonus - GameUtils.SignedOffsets[5];
    }

    /// <summary>
    /// Below Tier 4 the bonus is returned unchanged. From Tier 4 it is multiplied by 1 plus 5% per
    /// quantity unit and truncated, so 15 with quantity 3 gives (int)17.25 = 17; a negative
    /// quantity shrinks it.
    /// </summary>
    private int countByBattleCount(int bonus)
    {
        bool flag = this.Tier >= 4;
        int result;
        if (flag)
        {
            result = (int)((float)bonus * (1f + (float)this.GetQuantity() * 0.05f));
        }
        else
        {
            result = bonus;
        }
        return result;
    }

    /// <summary>
    /// Converts percent to a fraction: 25 becomes 0.25.
    /// </summary>
    public float GetCritChanceRatio()
    {
        return (float)this.GetCritChance() / 100f;
    }

    public float GetEvadeRatio()
    {
        return (float)this.GetEvade() / 100f;
    }

    /// <summary>
    /// Levels above 1 map to (level+1)/2, so 3 gives 2.0 and 4 gives 2.5. A level of 1 passes
    /// through, and 0 zeroes the own bonus in GetAttack and GetBlock.
    /// </summary>
    private float getBaseOnTeamNum()
    {
        int teamNum = UnitCatalog.GetInstance().GetContext().GetSession().GetWordLevel();
        bool flag = teamNum > 1;
        float result;
        if (flag)
        {
            result = (float)((teamNum + 1) * 0.5);
        }
        else
        {
            result = (float)teamNum;
        }
        return result;
    }

    public void OnHit()
    {
    }

    public void OnKill()
    {
    }

    public void OnTurnStart()
    {
    }

    public void OnTurnEnd()
    {
    }

    public void OnDeath()
    {
    }

    /// <summary>
    /// Appends one segment per positive stat in a fixed order. Each getter runs twice, so the
    /// printed value matches the tested one only while the owner save, word level and quantity stay
    /// unchanged between the calls.
    /// </summary>
    public override string GetDisplayText()
    {
        string text = this.DisplayText;
        if (this.GetAttack() > 0)
        {
            text = text + StringDecoder.nrg("") + this.GetAttack();
        }
        if (this.GetCritChance() > 0)
        {
            text = text + StringDecoder.nrg("ZuWQuOihgCs=") + this.GetCritChance() + StringDecoder.nrg("SQ==");
        }
        if (this.GetEvade() > 0)
        {
            text = text + StringDecoder.nrg("Zuepv+mAj+avlCs=") + this.GetEvade() + StringDecoder.nrg("SQ==");
        }
        if (this.GetBlock() > 0)
        {
            text = text + StringDecoder.nrg("Zuepv+mAjys=") + this.GetBlock();
        }
        if (this.GetMaxHp() > 0)
        {
            text = text + StringDecoder.nrg("ZuWRveS4rSs=") + this.GetMaxHp();
        }
        if (this.GetSpeed() > 0)
        {
            text = text + StringDecoder.nrg("ZuaatOWHu+eOhys=") + this.GetSpeed() + StringDecoder.nrg("SQ==");
        }
        if (this.Tier >= 4)
        {
            text += StringDecoder.nrg("");
        }
        text += StringDecoder.nrg("");
        return text;
    }
}
