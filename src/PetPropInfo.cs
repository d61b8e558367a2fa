/// <summary>
/// Builds two kinds of item from names. TemplateItem looks up building settings by base name,
/// derives a level from category, multiplier or base rate, and formats display text with a source
/// label and a cost. UseItem consumes inventory items on a game screen: one name spends 72 units
/// for a fixed reward, and others open an amount picker. The picker's callback, a UseContext
/// holding the item and the screen, applies count times duration to stamina or city stats, consumes
/// the items and refreshes the view.
/// </summary>
public class TemplateItem : ItemBase
{
    public SkillKind ItemDefinition;
    public BuildingCategory skType;
    public int Level;
    public int Slot;
    public string BaseName;
    public string Prefix;
    public float Ratio;

    /// <summary>
    /// A name with the two-character suffix is looked up without it but keeps the suffix in name.
    /// The suffix selects the longer display format with the Level placeholder and lets ShrinkName
    /// strip it later.
    /// </summary>
    public TemplateItem(string rawName)
    {
        string text = rawName;
        bool flag = rawName.EndsWith(StringDecoder.nrc("Fa6L56ug"));
        if (flag)
        {
            text = rawName.Substring(0, rawName.Length - 2);
        }
        Building building = ItemFactory.BuildSettingsByName(text, 1);
        this.IsHidden = false;
        this.ItemDefinition = building.Visuals;
        bool flag2 = building.Category == BuildingCategory.General;
        if (flag2)
        {
            bool flag3 = text == StringDecoder.nrc("鸡毛掸子_云雀_技能_愤慨");
            if (flag3)
            {
                this.Level = 10;
            }
            else
            {
                // A Multiplier of 1.3 gives 10 + (int)6.5 = 16; one specific name is fixed at 10
                // instead.
                this.Level = 10 + (int)(building.Multiplier * 5f);
            }
        }
        else
        {
            // Integer division: a BaseRate of 2500 gives 2, and anything under 1000 gives 0.
            this.Level = building.BaseRate / 1000;
        }
        this.Ratio = building.Multiplier;
        this.skType = building.Category;
        this.BaseName = building.name;
        this.Slot = building.MaxLevel;
        // Prefix keeps the building text so that ShrinkName can rebuild DisplayText without
        // another lookup.
        this.Prefix = building.GetDisplayText(null);
        this.name = rawName;
        bool flag4 = rawName.EndsWith(StringDecoder.nrc("Fa6L56ug"));
        if (flag4)
        {
            this.DisplayText = building.GetDisplayText(null) + string.Format(StringDecoder.nrc("到达{0}时，可使用(强化):耗费{1}SP,{2}点回合冷却时间"), ItemFactory.GetSourceLabel(this.skType), this.GetBaseCost(), this.Level);
        }
        else
        {
            this.DisplayText = building.GetDisplayText(null) + string.Format(StringDecoder.nrc("到达{0}时，可使用:耗费{1}SP"), ItemFactory.GetSourceLabel(this.skType), this.GetBaseCost());
        }
    }

    /// <summary>
    /// Always 0, so each cost shown in DisplayText reads 0.
    /// </summary>
    public int GetBaseCost()
    {
        return 0;
    }

    /// <summary>
    /// Drops the last two characters, matching the suffix the constructor strips, and switches
    /// DisplayText to the two-placeholder format. A name shorter than two characters throws.
    /// </summary>
    public void ShrinkName()
    {
        this.name = this.name.Substring(0, this.name.Length - 2);
        this.DisplayText = this.Prefix + string.Format(StringDecoder.nrd("到达{0}时，可使用:耗费{1}SP"), ItemFactory.GetSourceLabel(this.skType), this.GetBaseCost());
    }
}

public class UseItem : ItemBase
{
    public UseItem()
    {
        this.IsUsable = true;
    }

    public void ApplyToTarget(GameScreen target)
    {
        // This name spends a fixed 72 units at once; with fewer than 72, only a message is shown
        // and nothing is consumed.
        bool flag = this.name == StringDecoder.nrf("");
        if (flag)
        {
            bool flag2 = this.GetQuantity() < 72;
            if (flag2)
            {
                target.Dialog.ShowDialog(StringDecoder.nrf(""), true);
            }
            else
            {
                target.Dialog.ShowDialog(StringDecoder.nrf(""), true);
                // Grants 190000 city and 9990 session experience, sets GameProgress to 2, removes
                // the 72 units and then refreshes the category view.
                target.GetCurrentCity().GainExperience(190000);
                target.GetSession().GainExperience(9990);
                target.GetSession().GameProgress = 2;
                target.GetCurrentCity().records.RemoveUsable(this.name, 72);
                target.EventHandler.ShowThirdCategory();
            }
        }
        else
        {
            int num = this.GetQuantity();
            string text = this.name;
            bool flag3 = text == StringDecoder.nrf("金角_核心_黄金")
                || text == StringDecoder.nrf("金角_核心_黄金")
                || text == StringDecoder.nrf("银角_核心_白银")
                || text == StringDecoder.nrf("灵角_核心_魔化")
                || text == StringDecoder.nrf("金角_核心_黄金")
                || text == StringDecoder.nrf("金角_核心_黄金")
                || text == StringDecoder.nrf("灵角_核心_魔化")
                || text == StringDecoder.nrf("金角_核心_黄金")
                || text == StringDecoder.nrf("银角_核心_白银")
                || text == StringDecoder.nrf("银角_核心_白银")
                || text == StringDecoder.nrf("");
            if (flag3)
            {
                // For these names the offered count is capped at the missing endurance; for
                // example, max 50 and current 45 cap a count of 10 to 5. When endurance is full, a
                // message is shown and the picker never opens.
                int num2 = target.GetSession().GetTeam().GetMaxEndurance() - target.GetSession().GetTeam().GetEndurance();
                if (num > num2)
                {
                    num = num2;
                }
                bool flag4 = target.GetSession().GetTeam().GetEndurance() >= target.GetSession().GetTeam().GetMaxEndurance();
                if (flag4)
                {
                    target.Dialog.ShowDialog(StringDecoder.nrf("消息_精力已满"), true);
                    return;
                }
            }
            UseContext context = new UseContext();
            context.Owner = this;
            context.Target = target;
            // The picker receives the possibly capped count; ApplyAmount runs later with the
            // chosen count through the captured context.
            target.MailPanel.OpenOffer(num, null, null, new AmountPickedHandler(context.ApplyAmount));
        }
    }

    /// <summary>
    /// Holds the item and the screen for the picker callback.
    /// </summary>
    private sealed class UseContext
    {
        public UseItem Owner;
        public GameScreen Target;

        internal void ApplyAmount(int count)
        {
            // The per-unit amount is the item's duration: 3 units with duration 5 give 15.
            int num = count * this.Owner.GetDuration();
            string text = this.Owner.name;
            bool flag = text == StringDecoder.nre("")
                || text == StringDecoder.nre("")
                || text == StringDecoder.nre("")
                || text == StringDecoder.nre("")
                || text == StringDecoder.nre("")
                || text == StringDecoder.nre("")
                || text == StringDecoder.nre("");
            // Names in this group add stamina and consume count units. They then return before the
            // endurance check, the endurance gain and the event dispatch below.
            if (flag)
            {
                this.Target.GetSession().AddStamina(num, true);
                this.Target.Dialog.ShowDialog(StringDecoder.nre("使用核心_加_") + num, true);
                this.Target.GetCurrentCity().records.RemoveUsable(this.Owner.name, count);
                this.Target.EventHandler.ShowThirdCategory();
                return;
            }
            // Endurance is checked again at callback time; when it is full, a message is shown and
            // nothing is consumed.
            bool flag2 = this.Target.GetSession().GetTeam().GetEndurance() >= this.Target.GetSession().GetTeam().GetMaxEndurance();
            if (flag2)
            {
                this.Target.Dialog.ShowDialog(StringDecoder.nre(""), true);
                return;
            }
            text = this.Owner.name;
            if (text == StringDecoder.nre("") || text == StringDecoder.nre(""))
            {
                this.Target.GetCurrentCity().HealMaxHp(num, false);
                this.Target.Dialog.ShowDialog(StringDecoder.nre("") + num, true);
            }
            else if (text == StringDecoder.nre("") || text == StringDecoder.nre(""))
            {
                this.Target.GetCurrentCity().AddAtk(num);
                this.Target.Dialog.ShowDialog(StringDecoder.nre("") + num, true);
            }
            else if (text == StringDecoder.nre("") || text == StringDecoder.nre(""))
            {
                this.Target.GetCurrentCity().AddDef(num);
                this.Target.Dialog.ShowDialog(StringDecoder.nre("") + num, true);
            }
            else if (text == StringDecoder.nre("") || text == StringDecoder.nre(""))
            {
                this.Target.GetCurrentCity().AddSpd(num);
                this.Target.Dialog.ShowDialog(StringDecoder.nre("") + num, true);
            }
            else if (text == StringDecoder.nre("") || text == StringDecoder.nre(""))
            {
                this.Target.GetCurrentCity().AddNl(num);
                this.Target.Dialog.ShowDialog(StringDecoder.nre("") + num, true);
            }
            else if (text == StringDecoder.nre(""))
            {
                // This combined item heals count times the max duration and adds num to four
                // stats.
                this.Target.GetCurrentCity().HealMaxHp(count * this.Owner.GetMaxDuration(), false);
                this.Target.GetCurrentCity().AddAtk(num);
                this.Target.GetCurrentCity().AddDef(num);
                this.Target.GetCurrentCity().AddSpd(num);
                this.Target.GetCurrentCity().AddNl(num);
                this.Target.Dialog.ShowDialog(string.Format(StringDecoder.nre(""), count * this.Owner.GetMaxDuration(), num, num, num, num), true);
            }
            // These steps run for every name that reaches this point, whichever branch matched:
            // endurance rises by count, count units are removed, the view refreshes and Code72 is
            // dispatched.
            this.Target.GetSession().GetTeam().AddEndurance(count);
            this.Target.GetCurrentCity().records.RemoveUsable(this.Owner.name, count);
            this.Target.EventHandler.ShowThirdCategory();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code72, null);
        }
    }
}
