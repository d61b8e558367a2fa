/*
 * Builds a branching event dialog for a button and reacts to the option the player picks. The
 * constructor reads the button's city id, chooses one of five branches, and registers a message
 * plus three option lists through the inherited HandleAction and AddOptionSet. OnTextChosen
 * compares the chosen text against decoded constants and runs one outcome. Outcomes show messages,
 * open follow-up choices whose OptionSelected handlers capture level and locals, roll Unity random
 * numbers, and change the current team's gold, gems, stamina, leader health and items. It relies
 * on inherited state (host, stats, speaker, delay, view), and some effects run only inside
 * callbacks handed to AddMessage.
 */
using UnityEngine;

/// <summary>
/// Dialog flow whose content is chosen once in the constructor and whose reactions all go through
/// the single OnTextChosen override.
/// </summary>
public class RandomEventHandler : DialogFlow
{
    /// <summary>
    /// The base constructor runs first, so host and the other inherited members are set before the
    /// branches below call HandleAction and AddOptionSet.
    /// </summary>
    public RandomEventHandler(MainScreen screen, ShopItemButton button, DialogFlow parent = null)
        : base(screen, button, parent)
    {
        // The id is read once for the comparisons, but each HandleAction call reads it again
        // through button.GetCityId() when it builds its text.
        string cityId = button.GetCityId();
        if (cityId == StringDecoder.ogx(""))
        {
            // Every matched branch follows the same pattern: one HandleAction call whose second
            // argument wraps the city id between two decoded pieces, then three AddOptionSet calls
            // in a fixed order.
            HandleAction(StringDecoder.ogx(""), StringDecoder.ogx("152l5Yiw") + button.GetCityId() + StringDecoder.ogx(""));
            // Each array is one option set, and the three calls give three sets per city. Many
            // entries recur across every branch, so changing a shared entry means editing every
            // array that holds it.
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
        }
        else if (cityId == StringDecoder.ogx(""))
        {
            // This branch differs from the first only in the length and layout of its option
            // arrays, since the comparisons are evaluated in order and the first match wins.
            HandleAction(StringDecoder.ogx(""), StringDecoder.ogx("152l5Yiw") + button.GetCityId() + StringDecoder.ogx(""));
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
        }
        else if (cityId == StringDecoder.ogx(""))
        {
            // The third option set of this branch carries three entries built from one decoded
            // stem with a trailing number; they are the only entries not shared with the other
            // branches.
            HandleAction(StringDecoder.ogx(""), StringDecoder.ogx("152l5Yiw") + button.GetCityId() + StringDecoder.ogx(""));
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
            AddOptionSet(new string[] { StringDecoder.ogx("UHRrX+eZveiZjigxKQ=="), StringDecoder.ogx("UHRrX+eZveiZjigyKQ=="), StringDecoder.ogx("UHRrX+eZveiZjigzKQ=="), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
        }
        else if (cityId == StringDecoder.ogx("") || cityId == StringDecoder.ogx(""))
        {
            // Either of two decoded ids leads into this branch because of the || test, so both
            // cities get identical options.
            HandleAction(StringDecoder.ogx(""), StringDecoder.ogx("152l5Yiw") + button.GetCityId() + StringDecoder.ogx(""));
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
            AddOptionSet(new string[] { StringDecoder.ogx("UHRrX+W3qOeGiigxKQ=="), StringDecoder.ogx("UHRrX+W3qOeGiigyKQ=="), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("UHRrX+W3qOeGiigzKQ=="), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
        }
        else
        {
            // Fallback for any other id, including one that none of the earlier comparisons
            // matched: the HandleAction text ends with the city id itself, with no trailing piece
            // appended.
            HandleAction(StringDecoder.ogx(""), StringDecoder.ogx("152l5Yiw") + button.GetCityId());
            AddOptionSet(new string[] { StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
            AddOptionSet(new string[] { StringDecoder.ogx("UHRrX+Wxsei0vCgyKQ=="), StringDecoder.ogx("UHRrX+Wxsei0vCgyKQ=="), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
            AddOptionSet(new string[] { StringDecoder.ogx("UHRrX+Wxsei0vCgyKQ=="), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("1oCR5biD"), StringDecoder.ogx("2Yqx5Lib"), StringDecoder.ogx("1pSw6YeO"), StringDecoder.ogx(""), StringDecoder.ogx(""), StringDecoder.ogx("2ZC955+z"), StringDecoder.ogx(""), StringDecoder.ogx("1p+z55+/") });
        }
    }

    /// <summary>
    /// Dispatches on the exact chosen text through an if/else chain, so at most one outcome runs
    /// per call. level is used as a multiplier or display value by several branches and is captured
    /// by their lambdas.
    /// </summary>
    public override void OnTextChosen(string text, int level = 0)
    {
        // This branch switches the global stage to GameStage.Hard before opening the map view, so
        // the map opens already in that stage.
        if (text == StringDecoder.ogy("Iams6L2m"))
        {
            AppConfig.CurrentStage = GameStage.Hard;
            host.MapView.Open(true);
        }
        else if (text == StringDecoder.ogy("LbGx6LS8"))
        {
            // The level value is turned into text and joined to a decoded suffix here; the price
            // shown in the next message is always 100 times level.
            AddMessage(StringDecoder.ogy(""), level + StringDecoder.ogy(""), null);
            AddMessage(StringDecoder.ogy(""), string.Format(StringDecoder.ogy(""), 100 * level), null);
            // The button label embeds the same price. For level 3 the cost is 300 both in the
            // label and in the gold check below.
            AddChoice(new string[] { StringDecoder.ogy("L7uZ") + 100 * level + StringDecoder.ogy("LLik"), StringDecoder.ogy("") }).OptionSelected += (index, buttons) =>
            {
                // Index 0 is the pay option; any other index skips payment and goes straight to
                // the team panel.
                if (index == 0)
                {
                    // The gold check uses >=, so a team holding exactly the price can pay. For
                    // level 2 with 200 gold, 200 is deducted and the handler returns before the
                    // team panel.
                    if (host.GetCurrentTeam().GetGold() >= 100 * level)
                    {
                        host.GetCurrentTeam().AddGold(-100 * level);
                        AddMessage(StringDecoder.ogi(""), StringDecoder.ogi(""), null);
                        AddMessage(StringDecoder.ogi(""), StringDecoder.ogi(""), null);
                        return;
                    }
                    // When gold is short, a dialog is shown first and then the team panel is
                    // opened with a one-entry array, the same call as the decline path.
                    host.DialogPanel.ShowDialog(StringDecoder.ogi(""), true);
                    ShowTeamPanel(level, new string[] { StringDecoder.ogi("") });
                    return;
                }
                // Decline path; level is passed through so the panel gets the same value that
                // priced the offer.
                ShowTeamPanel(level, new string[] { StringDecoder.ogi("") });
            };
        }
        else if (text == StringDecoder.ogy("L4aK"))
        {
            // The next three branches have the same shape: a message with level, a two-button
            // choice, then a 40 percent roll on the first button.
            AddMessage(StringDecoder.ogy(""), level + StringDecoder.ogy(""), null);
            AddChoice(new string[] { StringDecoder.ogy("ILqy6YG/"), StringDecoder.ogy("IL+O5Ye7") }).OptionSelected += (index, buttons) =>
            {
                switch (index)
                {
                    case 0:
                        // Unity's integer Random.Range excludes the upper bound, so values 0 to 9
                        // are drawn and only 6 to 9 pass, a 4 in 10 chance.
                        if (Random.Range(0, 10) > 5)
                        {
                            // On success the team panel is opened from AddMessage's callback, so
                            // it opens only when AddMessage invokes that callback, not during this
                            // handler.
                            AddMessage(StringDecoder.ogj(""), StringDecoder.ogj(""), () => ShowTeamPanel(level, new string[] { StringDecoder.ogk("mV/nhoo=") }));
                        }
                        else
                        {
                            AddMessage(StringDecoder.ogj(""), StringDecoder.ogj(""), null);
                        }
                        break;
                    case 1:
                        // The second button always opens the team panel, with no roll.
                        ShowTeamPanel(level, new string[] { StringDecoder.ogj("") });
                        break;
                }
            };
        }
        else if (text == StringDecoder.ogy("Lbeo54aK"))
        {
            // Same flow as the previous branch with different decoded texts. The success path
            // opens the panel from a callback, while the failure path shows only a message.
            AddMessage(StringDecoder.ogy(""), level + StringDecoder.ogy(""), null);
            AddChoice(new string[] { StringDecoder.ogy("ILqy6YG/"), StringDecoder.ogy("IL+O5Ye7") }).OptionSelected += (index, buttons) =>
            {
                switch (index)
                {
                    case 0:
                        // Same 4 in 10 chance as the other branches: only draws 6 to 9 out of 0 to
                        // 9 succeed.
                        if (Random.Range(0, 10) > 5)
                        {
                            AddMessage(StringDecoder.ogl(""), StringDecoder.ogl(""), () => ShowTeamPanel(level, new string[] { StringDecoder.ogm("Cl/lt6jnhoo=") }));
                        }
                        else
                        {
                            AddMessage(StringDecoder.ogl(""), StringDecoder.ogl("bIiQ5Yqf6YG/5byA"), null);
                        }
                        break;
                    case 1:
                        ShowTeamPanel(level, new string[] { StringDecoder.ogl("5F/lt6jnhoo=") });
                        break;
                }
            };
        }
        else if (text == StringDecoder.ogy(""))
        {
            // Third branch of the same shape. Its panel arguments are also decoded constants, so
            // the three branches differ only in text.
            AddMessage(StringDecoder.ogy(""), level + StringDecoder.ogy(""), null);
            AddChoice(new string[] { StringDecoder.ogy("ILqy6YG/"), StringDecoder.ogy("IL+O5Ye7") }).OptionSelected += (index, buttons) =>
            {
                switch (index)
                {
                    case 0:
                        if (Random.Range(0, 10) > 5)
                        {
                            AddMessage(StringDecoder.ogn(""), StringDecoder.ogn(""), () => ShowTeamPanel(level, new string[] { StringDecoder.ogo("") }));
                        }
                        else
                        {
                            AddMessage(StringDecoder.ogn(""), StringDecoder.ogn(""), null);
                        }
                        break;
                    case 1:
                        ShowTeamPanel(level, new string[] { StringDecoder.ogn("") });
                        break;
                }
            };
        }
        else if (text == StringDecoder.ogy("IYWS6ay86ICB6ICF"))
        {
            // Trade offer: one of four variants sets the item, the required material count and the
            // cost label shown in the offer message.
            string itemName = "";
            int requiredCount = 0;
            // variant is drawn from 0 to 3 and captured by the choice handler below, so the trade
            // that runs is the one that was shown.
            int variant = Random.Range(0, 4);
            string cost = "";
            switch (variant)
            {
                case 0:
                    itemName = StringDecoder.ogy("");
                    requiredCount = 4;
                    cost = StringDecoder.ogy("");
                    break;
                case 1:
                    itemName = StringDecoder.ogy("");
                    requiredCount = 4;
                    cost = StringDecoder.ogy("IJuH6IOG6YWS");
                    break;
                case 2:
                    itemName = StringDecoder.ogy("");
                    requiredCount = 4;
                    cost = StringDecoder.ogy("");
                    break;
                case 3:
                    itemName = StringDecoder.ogy("");
                    requiredCount = 4;
                    cost = StringDecoder.ogy("IJuH6IOG6YWS");
                    break;
            }
            // The format string receives item name, required count and cost label as arguments 0,
            // 1 and 2. requiredCount is 4 in every variant.
            AddMessage(StringDecoder.ogy("omdsYW96aGU="), string.Format(StringDecoder.ogy(""), itemName, requiredCount, cost), null);
            AddChoice(new string[] { StringDecoder.ogy(""), StringDecoder.ogy("L7uZ5LuW") }).OptionSelected += (index, buttons) =>
            {
                // Index 0 only shows a message. Only the other button attempts the trade.
                if (index == 0)
                {
                    AddMessage(StringDecoder.ogu(""), StringDecoder.ogu(""), null);
                    return;
                }
                // Variants 0 and 2 share one material check and variants 1 and 3 share another,
                // which matches the pairs of cost labels set above.
                switch (variant)
                {
                    case 0:
                    case 2:
                        // FindMaterial returning null is treated as not having enough, and the
                        // handler stops before removing anything.
                        if (stats.FindMaterial(StringDecoder.ogu(""), requiredCount) == null)
                        {
                            host.DialogPanel.ShowDialog(StringDecoder.ogu(""), true);
                            return;
                        }
                        // Materials are removed only after the check passes, then the item named
                        // by the variant is added to the backpack with count 1.
                        stats.RemoveMaterial(StringDecoder.ogu(""), requiredCount);
                        host.DialogPanel.ShowDialog(StringDecoder.ogu("PI635b6X") + itemName, true);
                        host.GetCurrentTeam().GetBackpack().AddItem(itemName, 1);
                        return;
                    case 1:
                    case 3:
                        // Same steps as the other pair of variants, against a different material;
                        // on failure nothing is removed and no item is added.
                        if (stats.FindMaterial(StringDecoder.ogu("PJuH6IOG6YWS"), requiredCount) == null)
                        {
                            host.DialogPanel.ShowDialog(StringDecoder.ogu("PJuH6IOG6YWS5LiN6Laz"), true);
                            return;
                        }
                        stats.RemoveMaterial(StringDecoder.ogu("PJuH6IOG6YWS"), requiredCount);
                        host.DialogPanel.ShowDialog(StringDecoder.ogu("PI635b6X") + itemName, true);
                        host.GetCurrentTeam().GetBackpack().AddItem(itemName, 1);
                        return;
                }
            };
        }
        else if (text == StringDecoder.ogy("L4CR5biD"))
        {
            // Outcome with a 7 in 10 chance of gaining one item and a 3 in 10 chance of leader
            // damage.
            AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), null);
            // Draws 0 to 9; values 3 to 9 (seven of ten) give the item.
            if (Random.Range(0, 10) > 2)
            {
                AddMessage(StringDecoder.ogy(""), StringDecoder.ogy("") + 1, null);
                stats.AddItem(StringDecoder.ogy(""), 1);
                AddMessage(StringDecoder.ogy(""), StringDecoder.ogy("LaW95Lic6KW/"), null);
            }
            else
            {
                AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), null);
                // Heal is called with a negative amount, which takes 20 from the leader's health
                // instead of restoring it.
                host.GetCurrentTeam().GetLeader().Heal(-20);
                AddMessage(StringDecoder.ogy(""), StringDecoder.ogy("L5yf5YCS6ZyJ"), null);
            }
        }
        else if (text == StringDecoder.ogy("L5+z55+/"))
        {
            AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), null);
            // count and item keep these defaults unless one of cases 0 to 4 below sets them; a
            // null item selects the penalty path.
            int count = 1;
            string item = null;
            // The roll range grows per speaker city, yet only results 0 to 4 give an item. The
            // chance of the penalty is 2/7 by default, 3/8 for two cities, and 4/9 for one.
            int range = 7;
            string speakerCity = speaker.GetCityId();
            if (speakerCity == StringDecoder.ogy(""))
            {
                range = 9;
            }
            else if (speakerCity == StringDecoder.ogy("LpiG5bGx") || speakerCity == StringDecoder.ogy(""))
            {
                range = 8;
            }
            // Each Random.Range(1, n) inside gives 1 to n-1, so cases 0, 3 and 4 give 1 or 2 items
            // and cases 1 and 2 give 1 to 4.
            switch (Random.Range(0, range))
            {
                case 0:
                    item = StringDecoder.ogy("IYeR5Yia55+z");
                    count = Random.Range(1, 3);
                    break;
                case 1:
                    item = StringDecoder.ogy("ILWk6ZOB55+z");
                    count = Random.Range(1, 5);
                    break;
                case 2:
                    item = StringDecoder.ogy("IbuR6ZOB");
                    count = Random.Range(1, 5);
                    break;
                case 3:
                    item = StringDecoder.ogy("");
                    count = Random.Range(1, 3);
                    break;
                case 4:
                    item = StringDecoder.ogy("");
                    count = Random.Range(1, 3);
                    break;
            }
            // A found item is stored in stats and reported with its count, and the return skips
            // the penalty.
            if (item != null)
            {
                stats.AddItem(item, count);
                AddMessage(StringDecoder.ogy(""), string.Format(StringDecoder.ogy(""), item, count), null);
                return;
            }
            // Penalty path, reached when the roll fell outside cases 0 to 4.
            AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), null);
            AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), null);
            // The loss is 1 percent of the current amount, truncated by the int cast. 250 gold
            // loses 2, and anything under 100 loses 0, so the guard only skips teams that already
            // hold none.
            if (host.GetCurrentTeam().GetGold() > 0)
            {
                // The negative amount goes through AddGold; gems on the next lines are reduced the
                // same way.
                host.GetCurrentTeam().AddGold(-(int)(host.GetCurrentTeam().GetGold() * 0.01f));
            }
            if (host.GetCurrentTeam().GetGems() > 0)
            {
                host.GetCurrentTeam().AddGems(-(int)(host.GetCurrentTeam().GetGems() * 0.01f));
            }
        }
        else if (text == StringDecoder.ogy("IIqx5Lib"))
        {
            AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), null);
            // Starts at 1 to 3 for the default flower; the later roll can replace both the flower
            // and the count.
            int flowerCount = Random.Range(1, 4);
            string flower = StringDecoder.ogy("IbKc6Iqx");
            // Roll 0 keeps the default flower and its random count, while rolls 1 and 2 switch to
            // another flower with exactly 1.
            switch (Random.Range(0, 3))
            {
                case 1:
                    flower = StringDecoder.ogy("");
                    flowerCount = 1;
                    break;
                case 2:
                    flower = StringDecoder.ogy("LbGx6Iy26Iqx");
                    flowerCount = 1;
                    break;
            }
            // The item goes to stats, not to the team backpack used by the trade branch.
            stats.AddItem(flower, flowerCount);
            AddMessage(StringDecoder.ogy(""), string.Format(StringDecoder.ogy(""), flower, flowerCount), null);
        }
        else if (text == StringDecoder.ogy("L5Sw6YeO"))
        {
            // Two messages, then a choice where only the second button changes the team.
            AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), null);
            AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), null);
            AddChoice(new string[] { StringDecoder.ogy(""), StringDecoder.ogy("") }).OptionSelected += (index, buttons) =>
            {
                // The first button only shows a message and leaves every value unchanged.
                if (index == 0)
                {
                    AddMessage(StringDecoder.ogp("Ymh1anVl"), StringDecoder.ogp(""), null);
                    return;
                }
                // The second button trades 4 stamina for 6 gems, both applied at once.
                host.GetCurrentTeam().AddGems(6);
                host.GetCurrentTeam().AddStamina(-4);
                AddMessage(StringDecoder.ogp("Ymh1anVl"), StringDecoder.ogp(""), null);
            };
        }
        else if (text == StringDecoder.ogy("LaSn5am2"))
        {
            AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), null);
            // Both buttons grant gems but differ in stamina and in when the change happens.
            AddChoice(new string[] { StringDecoder.ogy(""), StringDecoder.ogy("") }).OptionSelected += (index, buttons) =>
            {
                // First button: +3 gems and +2 stamina, applied immediately.
                if (index == 0)
                {
                    host.GetCurrentTeam().AddGems(3);
                    host.GetCurrentTeam().AddStamina(2);
                    AddMessage(StringDecoder.ogq(""), StringDecoder.ogq(""), null);
                    return;
                }
                AddMessage(StringDecoder.ogq(""), StringDecoder.ogq(""), null);
                // Second button: +8 gems and -5 stamina, applied only when AddMessage invokes this
                // callback.
                AddMessage(StringDecoder.ogq(""), StringDecoder.ogq(""), () =>
                {
                    host.GetCurrentTeam().AddGems(8);
                    host.GetCurrentTeam().AddStamina(-5);
                });
            };
        }
        else if (text == StringDecoder.ogy(""))
        {
            AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), null);
            // Both buttons change gold and stamina with opposite trade-offs.
            AddChoice(new string[] { StringDecoder.ogy("LpWR5LuW"), StringDecoder.ogy("") }).OptionSelected += (index, buttons) =>
            {
                if (index == 0)
                {
                    AddMessage(StringDecoder.ogr(""), StringDecoder.ogr(""), null);
                    // First button costs 20 gold and 20 percent of the leader's health ratio for
                    // +8 stamina, all deferred to the message callback.
                    AddMessage(StringDecoder.ogr(""), StringDecoder.ogr(""), () =>
                    {
                        host.GetCurrentTeam().AddGold(-20);
                        host.GetCurrentTeam().HealLeaderRatio(-0.2f);
                        host.GetCurrentTeam().AddStamina(8);
                    });
                    return;
                }
                // Second button gives +30 gold and +3 stamina at once, after its message.
                AddMessage(StringDecoder.ogr(""), StringDecoder.ogr(""), null);
                host.GetCurrentTeam().AddGold(30);
                host.GetCurrentTeam().AddStamina(3);
            };
        }
        else if (text == StringDecoder.ogy("IJC955+z"))
        {
            // The whole event, including the health check, runs inside the first message's
            // callback, so nothing happens until that callback is invoked.
            AddMessage(StringDecoder.ogy(""), StringDecoder.ogy(""), () =>
            {
                // A leader below 40 percent health gets only a message and no choice. At exactly
                // 0.4 the choice is offered.
                if (host.GetCurrentTeam().GetLeader().GetHpRatio() < 0.4f)
                {
                    AddMessage(StringDecoder.ogs(""), StringDecoder.ogs(""), null);
                    return;
                }
                AddMessage(StringDecoder.ogs(""), StringDecoder.ogs(""), null);
                // The choice is created only for a leader at or above the 40 percent threshold
                // checked above.
                AddChoice(new string[] { StringDecoder.ogs("AJWR5LuW"), StringDecoder.ogs("AriN5pWR5LuW") }).OptionSelected += (index, buttons) =>
                {
                    if (index == 0)
                    {
                        AddMessage(StringDecoder.ogt(""), StringDecoder.ogt(""), null);
                        // The first button costs 40 percent of the leader's health ratio and gives
                        // one item and +3 stamina, which the check above keeps from being offered
                        // under 0.4.
                        host.GetCurrentTeam().HealLeaderRatio(-0.4f);
                        host.GetCurrentTeam().backpack.AddItem(StringDecoder.ogt(""), 1);
                        host.GetCurrentTeam().AddStamina(3);
                        return;
                    }
                    AddMessage(StringDecoder.ogt(""), StringDecoder.ogt(""), null);
                };
            });
        }
        else if (text == StringDecoder.ogy(""))
        {
            // Upper bounds are exclusive: silver is 10 to 35 and food 2 to 7, formatted into the
            // message as arguments 0 and 1.
            int silver = Random.Range(10, 36);
            int food = Random.Range(2, 8);
            AddMessage(StringDecoder.ogy(""), string.Format(StringDecoder.ogy("Lqyi6L+O5p2lNDM5Oea4uOaIj+ebkueOqea4uOaIj++8jOi/meaYr+aJk+i1j+S9oOeahO+8iOmTtuS4pCt7MH0g6aOf54mpK3sxfe+8iQ=="), silver, food), null);
            host.GetCurrentTeam().AddGold(silver);
            // The rewards are applied at once with no choice: silver through AddGold and food
            // through AddGems.
            host.GetCurrentTeam().AddGems(food);
        }
        else if (text == StringDecoder.ogy("ILSi5Li7"))
        {
            // Both bounds are parsed from decoded strings, and the exclusive upper bound applies;
            // int.Parse throws if either decoded text is not an integer.
            int amount = Random.Range(int.Parse(StringDecoder.ogy("+zA=")), int.Parse(StringDecoder.ogy("+TUx")));
            AddMessage(StringDecoder.ogy("q2Fpemh1"), string.Format(StringDecoder.ogy(""), amount), null);
            // The rolled amount is captured by the handler and shown in the message before the
            // player chooses.
            AddChoice(new string[] { StringDecoder.ogy("LLiN55yL"), StringDecoder.ogy("") }).OptionSelected += (index, buttons) =>
            {
                switch (index)
                {
                    // The first button only shows a message.
                    case 0:
                        AddMessage(StringDecoder.ogv("o2h1anVl"), StringDecoder.ogv(""), null);
                        break;
                    case 1:
                        host.DialogPanel.ShowDialog(StringDecoder.ogv(""), true);
                        // delay records the time just before the cue starts, so the callback can
                        // measure how long the cue ran.
                        delay = GameUtils.CurrentMilliseconds();
                        // The reward depends on this cue's completion callback rather than on the
                        // button press itself.
                        NativeAudio.GetInstance().PlayCue(StringDecoder.ogv("rm9jYW8="), () =>
                        {
                            // Coins are added only if more than 3000 ms passed between starting
                            // the cue and its callback; a quicker callback gives nothing.
                            if (GameUtils.CurrentMilliseconds() - delay > 3000d)
                            {
                                host.DialogPanel.ShowDialog(StringDecoder.ogw("") + amount, true);
                                SaveManager2.GetInstance().AddCoins(amount);
                            }
                            // delay is reset and the view refreshed whether or not the reward was
                            // granted.
                            delay = GameUtils.CurrentMilliseconds();
                            view.Refresh();
                        });
                        break;
                }
            };
        }
    }
}
