/// <summary>
/// Builds equipment-kind items by name. Find hands the name to CreateTianfu, which checks it
/// against strings decoded with DecodeSecondary and, on the first match, creates either a
/// ConsumableItem or a plain ItemBase. A ConsumableItem carries stat bonuses, a heal percentage and
/// labels, while a plain ItemBase carries a signed OffsetX and display text. After the chain, any
/// matched item gets the lookup name and Kind set to SkillSchool.Equipment, so both kinds leave the
/// method marked the same way. GetInstance lazily creates one shared catalog with no other state,
/// and an unmatched name returns null.
/// </summary>
public class EquipmentCatalog
{
    /// <summary>
    /// Filled by the first GetInstance call and then kept for the life of the program.
    /// </summary>
    private static EquipmentCatalog _instance;

    public static EquipmentCatalog GetInstance()
    {
        if (_instance == null)
        {
            _instance = new EquipmentCatalog();
        }
        return _instance;
    }

    /// <summary>
    /// Every call constructs a new object, so repeated lookups of one name give separate instances
    /// that can be changed independently.
    /// </summary>
    public ItemBase Find(string name)
    {
        return CreateTianfu(name);
    }

    /// <summary>
    /// Conditions are evaluated top to bottom, decoding each literal on every call, and the first
    /// equal string wins; a name matching a later literal pays for decoding all earlier ones, and
    /// if two literals decode alike only the earlier branch is reached.
    /// </summary>
    private ItemBase CreateTianfu(string name)
    {
        // Declared as ItemBase so both branch kinds can be returned; each ConsumableItem is built
        // in its own local and assigned to c only after all its fields are set.
        ItemBase c = null;

        // The first five entries form a ladder in which HpBonus stays at 2 while duration and
        // rarity rise together: 1 with 60, 2 with 120, 3 with 180, 5 with 300 and 7 with 500. Only
        // this first entry sets no Category.
        if (name == StringDecoder.DecodeSecondary("eoWS"))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.DisplayText = StringDecoder.DecodeSecondary("dbe75YqgMeS4qumGieWNsOiusO+8jOaMgee7reS4pOWbnuWQiA==");
            consumable.SetRarity(60);
            consumable.HpBonus = 2;
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("dri46KeB");
            consumable.SetDuration(1);
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary(""))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.DisplayText = StringDecoder.DecodeSecondary("dbe75YqgMuS4qumGieWNsOiusO+8jOaMgee7reS4pOWbnuWQiA==");
            consumable.HpBonus = 2;
            consumable.Category = StringDecoder.DecodeSecondary("");
            consumable.SetRarity(120);
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("dri46KeB");
            consumable.SetDuration(2);
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary("e5uH6IOG6YWS"))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.DisplayText = StringDecoder.DecodeSecondary("dbe75YqgM+S4qumGieWNsOiusO+8jOaMgee7reS4pOWbnuWQiA==");
            consumable.HpBonus = 2;
            consumable.Category = StringDecoder.DecodeSecondary("");
            consumable.SetRarity(180);
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("dri46KeB");
            consumable.SetDuration(3);
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary("dIuu5b+D6YWS"))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.DisplayText = StringDecoder.DecodeSecondary("dbe75YqgNeS4qumGieWNsOiusO+8jOaMgee7reS4pOWbnuWQiA==");
            consumable.HpBonus = 2;
            consumable.Category = StringDecoder.DecodeSecondary("");
            consumable.SetRarity(300);
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            // This rung and the next each use an EmptyLabel different from the one shared by the
            // three rungs below, while ClassName stays the same across every ConsumableItem entry.
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("d7iA6Iis");
            consumable.SetDuration(5);
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary("dIaK6IOG6YWS"))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.DisplayText = StringDecoder.DecodeSecondary("dbe75YqgN+S4qumGieWNsOiusO+8jOaMgee7reS4pOWbnuWQiA==");
            consumable.HpBonus = 2;
            consumable.Category = StringDecoder.DecodeSecondary("");
            consumable.SetRarity(500);
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("drCR6KeB");
            consumable.SetDuration(7);
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary("da2i6KGA5Li5"))
        {
            // The next four entries each set one effect at rarity 120 with no duration:
            // PercentHeal 25, or a StaminaBonus, ManaBonus or SpiritBonus of 2.
            ConsumableItem consumable = new ConsumableItem();
            consumable.PercentHeal = 25;
            consumable.SetRarity(120);
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("dri46KeB");
            consumable.DisplayText = StringDecoder.DecodeSecondary("");
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary(""))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.SetRarity(120);
            consumable.StaminaBonus = 2;
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("dri46KeB");
            consumable.DisplayText = StringDecoder.DecodeSecondary("");
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary("dZiO55uu5Li5"))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.SetRarity(120);
            consumable.ManaBonus = 2;
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("dri46KeB");
            consumable.DisplayText = StringDecoder.DecodeSecondary("");
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary(""))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.SetRarity(120);
            consumable.SpiritBonus = 2;
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("dri46KeB");
            consumable.DisplayText = StringDecoder.DecodeSecondary("");
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary(""))
        {
            // A stronger set of the same four effects follows at rarity 300, each with a Category;
            // PercentHeal rises from 25 to 35 and each stat bonus from 2 to 5.
            ConsumableItem consumable = new ConsumableItem();
            consumable.PercentHeal = 35;
            consumable.SetRarity(300);
            consumable.Category = StringDecoder.DecodeSecondary("");
            consumable.DisplayText = StringDecoder.DecodeSecondary("");
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("d7iA6Iis");
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary(""))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.SetRarity(300);
            consumable.StaminaBonus = 5;
            consumable.Category = StringDecoder.DecodeSecondary("");
            consumable.DisplayText = StringDecoder.DecodeSecondary("");
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("d7iA6Iis");
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary(""))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.SetRarity(300);
            consumable.ManaBonus = 5;
            consumable.Category = StringDecoder.DecodeSecondary("");
            consumable.DisplayText = StringDecoder.DecodeSecondary("");
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("d7iA6Iis");
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary(""))
        {
            ConsumableItem consumable = new ConsumableItem();
            consumable.SetRarity(300);
            consumable.SpiritBonus = 5;
            consumable.Category = StringDecoder.DecodeSecondary("");
            consumable.DisplayText = StringDecoder.DecodeSecondary("");
            consumable.ClassName = StringDecoder.DecodeSecondary("e42v6YWS");
            consumable.EmptyLabel = StringDecoder.DecodeSecondary("d7iA6Iis");
            c = consumable;
        }
        else if (name == StringDecoder.DecodeSecondary("dJyf5YWDK+aUuw=="))
        {
            // From here the entries are plain ItemBase objects with no rarity or duration. They
            // come in pairs where the first sets a positive OffsetX and the second a negative one,
            // and all share one ClassName value.
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("");
            c.OffsetX = 0.3f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary("dJyf5YWDLeaUuw=="))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("");
            // The negative side is larger in size than the positive one: +0.3 against -0.5 in each
            // of the first four pairs.
            c.OffsetX = -0.5f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary("dJyf5YWDK+mYsg=="))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("");
            c.OffsetX = 0.3f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary("dJyf5YWDLemYsg=="))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("");
            c.OffsetX = -0.5f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary("dJyf5YWDK+mAnw=="))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("");
            c.OffsetX = 0.3f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary("dJyf5YWDLemAnw=="))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("");
            c.OffsetX = -0.5f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary(""))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("");
            c.OffsetX = 0.3f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary(""))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("doaF5Yqb5YeP5bCRNTAl");
            c.OffsetX = -0.5f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary("dJyf5YWDK+eUnw=="))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("");
            // The last two pairs use a narrower spread, +0.2 against -0.3.
            c.OffsetX = 0.2f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary("dJyf5YWDLeeUnw=="))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("");
            c.OffsetX = -0.3f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary("dJyf5YWDK+awlA=="))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("dYub5byP6ZuG5rCU5aKe5YqgMjAl");
            c.OffsetX = 0.2f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary("dJyf5YWDLeawlA=="))
        {
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("dYub5byP6ZuG5rCU5YeP5bCRMzAl");
            c.OffsetX = -0.3f;
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }
        else if (name == StringDecoder.DecodeSecondary(""))
        {
            // The final entry sets no OffsetX, so it keeps whatever value ItemBase gives it on
            // construction.
            c = new ItemBase();
            c.DisplayText = StringDecoder.DecodeSecondary("");
            c.ClassName = StringDecoder.DecodeSecondary("doWD");
        }

        // None of the branches assigns Kind, so this is the only place it is set, and it applies
        // to consumable and plain entries alike.
        if (c != null)
        {
            // Uses the caller's string, which equals the matched decoded text.
            c.name = name;
            c.Kind = SkillSchool.Equipment;
        }
        return c;
    }
}
