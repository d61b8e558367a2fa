/*
 * Runs a city visit dialog. The constructor builds the greeting and three option sets from the
 * button's city id. Localize appends a per-city suffix to some option labels, and OnTextChosen
 * reacts to the label the player picks. Most OnTextChosen branches post messages and then attach a
 * handler to a choice node's OptionSelected event, so the gold, stamina, gem, item and panel
 * effects run later, when the player answers, not when the branch itself runs. Prices, wages and
 * list shapes depend on the city id, several rewards are drawn from random ranges, and the
 * inherited host, speaker, stats, view and delay members are shared by every handler.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// All behaviour keys off a city id. The constructor reads it from the button, while the other
/// methods read it through speaker or GetSpeaker(), so price, label and greeting logic each take it
/// from their own source.
/// </summary>
public class CityVisit : DialogFlow
{
    /// <summary>
    /// The base constructor runs first, so the inherited state is ready before HandleAction and
    /// AddOptionSet are called below. The greeting is posted before any option set is registered.
    /// </summary>
    public CityVisit(MainScreen screen, ShopItemButton button, DialogFlow parent = null)
        : base(screen, button, parent)
    {
        // Suffix appended to the greeting. It stays the empty literal when no city branch below
        // matches, so the greeting is then only the decoded prefix followed by the city id.
        string str2 = "";
        // Read once and reused by the whole if/else chain, so every decoded comparison is made
        // against the same value. The first branch that matches wins and the rest are skipped.
        string cityId = button.GetCityId();
        // The == here is ordinal string equality in C#, so the city id must match the decoded text
        // exactly, including case.
        if (cityId == StringDecoder.DecodeIntro(""))
        {
            str2 = StringDecoder.DecodeIntro("eLacs");
        }
        else if (cityId == StringDecoder.DecodeIntro("ermQ5Z+O") || cityId == StringDecoder.DecodeIntro(""))
        {
            str2 = StringDecoder.DecodeIntro("e4Sh6K275Y6F");
        }
        else if (cityId == StringDecoder.DecodeIntro("eLSb5bee") || cityId == StringDecoder.DecodeIntro(""))
        {
            str2 = StringDecoder.DecodeIntro("eLyc572R6YOo6YWS6aaG");
        }
        else if (cityId == StringDecoder.DecodeIntro("e4eJ5bee"))
        {
            str2 = StringDecoder.DecodeIntro("");
        }
        else if (cityId == StringDecoder.DecodeIntro("e4W05bee") || cityId == StringDecoder.DecodeIntro(""))
        {
            str2 = StringDecoder.DecodeIntro("");
        }
        // The greeting is three parts concatenated in this order: the decoded prefix, the raw city
        // id from the button, and the suffix chosen above.
        HandleAction(StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("eJ2l5Yiw") + button.GetCityId() + str2);
        // One city gets its own three option sets. Each matches the matching default set entry for
        // entry but carries two extra trailing entries. The early return stops the default sets
        // below from being added after these.
        if (button.GetCityId() == StringDecoder.DecodeIntro(""))
        {
            AddOptionSet(new string[]{StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("e66i5qCI"), StringDecoder.DecodeIntro("d5uG5biC"), StringDecoder.DecodeIntro("LZOGx8O8"), StringDecoder.DecodeIntro("dqGZ6Zeo"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d5iy5YW36ZO6"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d4WS6aaG"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("")});
            // This set is the only one of the three that holds this label.
            AddOptionSet(new string[]{StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("/3RrX+aBtumcuCgyKQ=="), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("e66i5qCI"), StringDecoder.DecodeIntro("d5uG5biC"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("dqGZ6Zeo"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d5iy5YW36ZO6"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d4WS6aaG"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("")});
            AddOptionSet(new string[]{StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("e66i5qCI"), StringDecoder.DecodeIntro("d5uG5biC"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("dqGZ6Zeo"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d5iy5YW36ZO6"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d4WS6aaG"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("")});
            return;
        }
        // Default sets for every other city. Each is the special set above with its final two
        // entries dropped: 17, 20 and 18 entries against 19, 22 and 20.
        AddOptionSet(new string[]{StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("e66i5qCI"), StringDecoder.DecodeIntro("d5uG5biC"), StringDecoder.DecodeIntro("LZOGx8O8"), StringDecoder.DecodeIntro("dqGZ6Zeo"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d5iy5YW36ZO6"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d4WS6aaG"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("")});
        AddOptionSet(new string[]{StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("/3RrX+aBtumcuCgyKQ=="), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("e66i5qCI"), StringDecoder.DecodeIntro("d5uG5biC"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("dqGZ6Zeo"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d5iy5YW36ZO6"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d4WS6aaG"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("")});
        AddOptionSet(new string[]{StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("e66i5qCI"), StringDecoder.DecodeIntro("d5uG5biC"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("dqGZ6Zeo"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d5iy5YW36ZO6"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("d4WS6aaG"), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro(""), StringDecoder.DecodeIntro("")});
    }

    /// <summary>
    /// Appends one of three decoded suffixes to a label when it matches one of three decoded names
    /// for the current city. The city blocks give their own suffix for each name, so the same label
    /// can end differently in different cities. A label that matches none of the names comes back
    /// unchanged.
    /// </summary>
    protected override string Localize(string _str)
    {
        // Read from speaker on every call, so the result follows whatever city the speaker reports
        // at that moment.
        string cityId = speaker.GetCityId();
        // City blocks are tested in order and the first match wins. The final else supplies the
        // suffixes for any city not listed.
        if (cityId == StringDecoder.DecodeLabel(""))
        {
            if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYz");
            else if (_str == StringDecoder.DecodeLabel("iJiy5YW36ZO6"))
                _str += StringDecoder.DecodeLabel("LXYz");
            else if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYy");
        }
        else if (cityId == StringDecoder.DecodeLabel("h7Sb5bee") || cityId == StringDecoder.DecodeLabel("hK6B5bee"))
        {
            // In this block, shared by two cities, all three names receive the same suffix.
            if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYy");
            else if (_str == StringDecoder.DecodeLabel("iJiy5YW36ZO6"))
                _str += StringDecoder.DecodeLabel("LXYy");
            else if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYy");
        }
        else if (cityId == StringDecoder.DecodeLabel("hIeJ5bee"))
        {
            // This block and the two after it mix suffixes, so the name decides which suffix is
            // used.
            if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYx");
            else if (_str == StringDecoder.DecodeLabel("iJiy5YW36ZO6"))
                _str += StringDecoder.DecodeLabel("LXYx");
            else if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYz");
        }
        else if (cityId == StringDecoder.DecodeLabel(""))
        {
            if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYx");
            else if (_str == StringDecoder.DecodeLabel("iJiy5YW36ZO6"))
                _str += StringDecoder.DecodeLabel("LXYy");
            else if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYx");
        }
        else if (cityId == StringDecoder.DecodeLabel("hIW05bee"))
        {
            if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYy");
            else if (_str == StringDecoder.DecodeLabel("iJiy5YW36ZO6"))
                _str += StringDecoder.DecodeLabel("LXYx");
            else if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYx");
        }
        else
        {
            // Fallback for unlisted cities: all three names receive the same suffix.
            if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYx");
            else if (_str == StringDecoder.DecodeLabel("iJiy5YW36ZO6"))
                _str += StringDecoder.DecodeLabel("LXYx");
            else if (_str == StringDecoder.DecodeLabel(""))
                _str += StringDecoder.DecodeLabel("LXYx");
        }
        // _str is a by-value parameter holding an immutable string, so appending never changes the
        // caller's variable. The caller sees the suffix only through this return value.
        return _str;
    }

    /// <summary>
    /// Pays the team a wage scaled by charisma: a base of 150, or 220 in two cities, times Charisma
    /// / 100 capped at 2, then truncated by the int cast. Charisma 135 in a base city gives 150 *
    /// 1.35 = 202.5, paid as 202. Charisma 250 is capped at a factor of 2, giving 300 or 440.
    /// </summary>
    private void WorkForWage()
    {
        int wage = 150;
        float rate;
        string cityId = GetSpeaker().GetCityId();
        if (cityId == StringDecoder.DecodeWage("Lq6B5bee") || cityId == StringDecoder.DecodeWage("LbSb5bee"))
        {
            wage = 220;
        }
        // Only the upper bound is clamped. Charisma below 100 pays less than the base, and
        // charisma 0 pays nothing.
        rate = host.GetCurrentTeam().Charisma / 100f;
        rate = rate > 2f ? 2f : rate;
        wage = (int)(wage * rate);
        // The message is posted before the gold is added. It formats the same wage value that is
        // paid, so the text and the payment always agree.
        AddMessage(StringDecoder.DecodeWage("p3VyZW4y"), string.Format(StringDecoder.DecodeWage(""), wage), null);
        host.GetCurrentTeam().AddGold(wage);
    }

    /// <summary>
    /// Reacts to the picked label. The label is tested against decoded names in order, the first
    /// match wins, and a label that matches nothing does nothing. _optionIndex serves as a quantity
    /// in the two purchase branches and is also passed on to ShowTeamPanel.
    /// </summary>
    public override void OnTextChosen(string _str, int _optionIndex = 0)
    {
        if (_str == StringDecoder.DecodeOption(""))
        {
            // The stage is switched before the map opens, so any code run by Open that reads
            // AppConfig.CurrentStage already sees WorldMap.
            AppConfig.CurrentStage = GameStage.WorldMap;
            host.MapView.Open(true);
        }
        else if (_str == StringDecoder.DecodeOption("FrCP5re35re3"))
        {
            // The cost is 20 per unit of _optionIndex, so an index of 3 costs 60. The handler
            // below captures this value, which fixes the charge at the moment the offer is made.
            int gold = _optionIndex * 20;
            AddMessage(StringDecoder.DecodeOption(""), string.Format(StringDecoder.DecodeOption(""), _optionIndex, gold), null);
            // The first answer's label shows the price, and index 0 buys while index 1 declines.
            // The handler attached here runs only when the player answers.
            AddChoice(new string[]{StringDecoder.DecodeOption("FLuZ") + gold + StringDecoder.DecodeOption("F7ik"), StringDecoder.DecodeOption("FY+N5LuW")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                switch (_index)
                {
                    case 0:
                        // The purchase needs at least the price in gold. On success, return skips
                        // the team panel. A shortfall shows a dialog and then the same team panel
                        // that declining opens.
                        if (host.GetCurrentTeam().GetGold() >= gold)
                        {
                            host.GetCurrentTeam().AddGold(-gold);
                            AddMessage(StringDecoder.DecodeGoldPurchase(""), StringDecoder.DecodeGoldPurchase(""), null);
                            return;
                        }
                        host.DialogPanel.ShowDialog(StringDecoder.DecodeGoldPurchase(""), true);
                        ShowTeamPanel(_optionIndex, new string[]{StringDecoder.DecodeGoldPurchase("")});
                        break;
                    case 1:
                        ShowTeamPanel(_optionIndex, new string[]{StringDecoder.DecodeGoldPurchase("")});
                        break;
                }
            };
        }
        else if (_str == StringDecoder.DecodeOption("FYG26Zy4"))
        {
            // Same flow as the branch above at 60 per unit, so an index of 3 costs 180. The gold
            // check, the success return and the fallback panel behave the same way.
            int gold = _optionIndex * 60;
            AddMessage(StringDecoder.DecodeOption(""), string.Format(StringDecoder.DecodeOption(""), _optionIndex, gold), null);
            AddChoice(new string[]{StringDecoder.DecodeOption("FLuZ") + gold + StringDecoder.DecodeOption("F7ik"), StringDecoder.DecodeOption("FY+N5LuW")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                switch (_index)
                {
                    case 0:
                        // Equal gold is enough here, and the cost is captured, so a later change
                        // to _optionIndex cannot alter it.
                        if (host.GetCurrentTeam().GetGold() >= gold)
                        {
                            host.GetCurrentTeam().AddGold(-gold);
                            AddMessage(StringDecoder.DecodeGemPurchase(""), StringDecoder.DecodeGemPurchase(""), null);
                            return;
                        }
                        host.DialogPanel.ShowDialog(StringDecoder.DecodeGemPurchase(""), true);
                        ShowTeamPanel(_optionIndex, new string[]{StringDecoder.DecodeGemPurchase("")});
                        break;
                    case 1:
                        ShowTeamPanel(_optionIndex, new string[]{StringDecoder.DecodeGemPurchase("")});
                        break;
                }
            };
        }
        else if (_str == StringDecoder.DecodeOption("FrCP5Zyw5Li7"))
        {
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), null);
            // The two answers lead to different follow-ups. Only the second changes team stats.
            AddChoice(new string[]{StringDecoder.DecodeOption(""), StringDecoder.DecodeOption("")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                switch (_index)
                {
                    case 0:
                        AddMessage(StringDecoder.DecodeIntroDialog(""), StringDecoder.DecodeIntroDialog(""), null);
                        break;
                    case 1:
                        AddMessage(StringDecoder.DecodeIntroDialog(""), StringDecoder.DecodeIntroDialog(""), null);
                        // Stamina +4 is applied before the follow-up message. That message's
                        // callback opens the team panel with 3 and three decoded entries, so the
                        // panel is tied to the message and is not opened directly here.
                        host.GetCurrentTeam().AddStamina(4);
                        AddMessage(StringDecoder.DecodeIntroDialog(""), StringDecoder.DecodeIntroDialog(""), () => ShowTeamPanel(3, new string[]{StringDecoder.DecodeFollowUp(""), StringDecoder.DecodeFollowUp(""), StringDecoder.DecodeFollowUp("")}));
                        break;
                }
            };
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), null);
            AddChoice(new string[]{StringDecoder.DecodeOption("Friu5aW5"), StringDecoder.DecodeOption("Friu5LuW")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                switch (_index)
                {
                    case 0:
                        // The first answer gives 5 gems and 2 stamina. The second gives 70 gold at
                        // a cost of 4 stamina.
                        host.GetCurrentTeam().AddGems(5);
                        host.GetCurrentTeam().AddStamina(2);
                        AddMessage(StringDecoder.DecodeStatBoost(""), StringDecoder.DecodeStatBoost(""), null);
                        break;
                    case 1:
                        host.GetCurrentTeam().AddGold(70);
                        host.GetCurrentTeam().AddStamina(-4);
                        AddMessage(StringDecoder.DecodeStatBoost(""), StringDecoder.DecodeStatBoost(""), null);
                        break;
                }
            };
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), null);
            AddChoice(new string[]{StringDecoder.DecodeOption("Friu5LuW"), StringDecoder.DecodeOption("FYqi6LWw")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                switch (_index)
                {
                    case 0:
                        // The first answer gives 3 gems. The second adds one unit of a decoded
                        // item to stats and costs 3 stamina.
                        host.GetCurrentTeam().AddGems(3);
                        AddMessage(StringDecoder.DecodeTraining(""), StringDecoder.DecodeTraining(""), null);
                        break;
                    case 1:
                        AddMessage(StringDecoder.DecodeTraining(""), StringDecoder.DecodeTraining(""), null);
                        stats.AddItem(StringDecoder.DecodeTraining(""), 1);
                        host.GetCurrentTeam().AddStamina(-3);
                        break;
                }
            };
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            // The Code22 dispatch is handed to AddMessage as a callback instead of being sent
            // here, so it is tied to that message rather than fired when the branch runs.
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), () => EventBus.GetInstance().Dispatch(EventBus.EventKind.Code22, null));
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), null);
            AddChoice(new string[]{StringDecoder.DecodeOption("FKa75byA"), StringDecoder.DecodeOption("")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                switch (_index)
                {
                    case 0:
                        AddMessage(StringDecoder.DecodeMainMenu(""), StringDecoder.DecodeMainMenu(""), null);
                        break;
                    case 1:
                        // Only the second answer dispatches Code23. The first answer just posts a
                        // message.
                        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code23, null);
                        break;
                }
            };
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            // The price is 40, or 60 in the two decoded city ids that the healing and reward
            // branches below also test. The handler captures this price.
            int price = 40;
            string cityId = speaker.GetCityId();
            if (cityId == StringDecoder.DecodeOption("Fq6B5bee") || cityId == StringDecoder.DecodeOption("FbSb5bee"))
            {
                price = 60;
            }
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), string.Format(StringDecoder.DecodeOption(""), price), null);
            // Five answers: index 0 declines, and indexes 1 to 4 run the same steps. Each charges
            // the price and opens an offer with 20 and two decoded texts, or shows a prompt when
            // gold is short.
            AddChoice(new string[]{StringDecoder.DecodeOption("FKa75byA"), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption("")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                switch (_index)
                {
                    case 0:
                        AddMessage(StringDecoder.DecodeSlotPurchase(""), StringDecoder.DecodeSlotPurchase(""), null);
                        break;
                    case 1:
                        // Owning exactly the price is enough. On success, return leaves the
                        // handler so the shortfall prompt below is not also shown.
                        if (host.GetCurrentTeam().GetGold() >= price)
                        {
                            host.GetCurrentTeam().AddGold(-price);
                            host.RankingPanel.OpenOffer(20, StringDecoder.DecodeSlotPurchase(""), StringDecoder.DecodeSlotPurchase(""), null);
                            return;
                        }
                        host.DialogPanel.ShowPrompt(null, StringDecoder.DecodeSlotPurchase(""), true);
                        break;
                    case 2:
                        if (host.GetCurrentTeam().GetGold() >= price)
                        {
                            host.GetCurrentTeam().AddGold(-price);
                            host.RankingPanel.OpenOffer(20, StringDecoder.DecodeSlotPurchase(""), StringDecoder.DecodeSlotPurchase(""), null);
                            return;
                        }
                        host.DialogPanel.ShowPrompt(null, StringDecoder.DecodeSlotPurchase(""), true);
                        break;
                    case 3:
                        if (host.GetCurrentTeam().GetGold() >= price)
                        {
                            host.GetCurrentTeam().AddGold(-price);
                            host.RankingPanel.OpenOffer(20, StringDecoder.DecodeSlotPurchase(""), StringDecoder.DecodeSlotPurchase(""), null);
                            return;
                        }
                        host.DialogPanel.ShowPrompt(null, StringDecoder.DecodeSlotPurchase(""), true);
                        break;
                    case 4:
                        if (host.GetCurrentTeam().GetGold() >= price)
                        {
                            host.GetCurrentTeam().AddGold(-price);
                            host.RankingPanel.OpenOffer(20, StringDecoder.DecodeSlotPurchase(""), StringDecoder.DecodeSlotPurchase(""), null);
                            return;
                        }
                        host.DialogPanel.ShowPrompt(null, StringDecoder.DecodeSlotPurchase(""), true);
                        break;
                }
            };
        }
        else if (_str == StringDecoder.DecodeOption("Fq6i5qCI"))
        {
            // unitCost is 80 in two cities and 50 elsewhere. The second message shows this
            // per-unit price before the choice is built.
            int unitCost;
            string cityId = speaker.GetCityId();
            if (cityId == StringDecoder.DecodeOption("Fq6B5bee") || cityId == StringDecoder.DecodeOption("FbSb5bee"))
            {
                unitCost = 80;
            }
            else
            {
                unitCost = 50;
            }
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), null);
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), string.Format(StringDecoder.DecodeOption(""), unitCost), null);
            // For example, 4 members at 50 cost 200. The count is taken when this branch runs and
            // captured by the handler, so members joining or leaving before the answer do not
            // change the charge, and a team with no members costs 0.
            int totalCost = host.GetCurrentTeam().GetMembers().Count * unitCost;
            // Read again so the list shape below follows the same city rule as the price.
            cityId = speaker.GetCityId();
            ChoiceNode choice;
            // These two cities get a six-entry list and the others five. Case 5 in the handler can
            // therefore be reached only from the six-entry list.
            if (cityId == StringDecoder.DecodeOption("Fq6B5bee") || cityId == StringDecoder.DecodeOption("FbSb5bee"))
            {
                choice = AddChoice(new string[]{StringDecoder.DecodeOption("FK6X5LqG"), string.Format(StringDecoder.DecodeOption(""), totalCost), StringDecoder.DecodeOption("FYmT5bel"), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption("")});
            }
            else
            {
                choice = AddChoice(new string[]{StringDecoder.DecodeOption("FK6X5LqG"), string.Format(StringDecoder.DecodeOption(""), totalCost), StringDecoder.DecodeOption("FYmT5bel"), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption("")});
            }
            choice.OptionSelected += (int _index, List<Button> _buttons) =>
            {
                switch (_index)
                {
                    case 0:
                        AddMessage(StringDecoder.DecodeUpgrade(""), StringDecoder.DecodeUpgrade(""), null);
                        break;
                    case 1:
                        // Uses <=, so holding exactly the total is enough. On success the whole
                        // team is healed with 1f and false, and a prompt is shown whether the
                        // payment succeeds or not, with different decoded texts.
                        if (totalCost <= host.GetCurrentTeam().GetGold())
                        {
                            host.GetCurrentTeam().AddGold(-totalCost);
                            host.GetCurrentTeam().HealAll(1f, false);
                            host.DialogPanel.ShowPrompt(null, StringDecoder.DecodeUpgrade(""), true);
                            return;
                        }
                        host.DialogPanel.ShowPrompt(null, StringDecoder.DecodeUpgrade(""), true);
                        break;
                    case 2:
                        // Working is handed to WorkForWage, which reads the city through
                        // GetSpeaker() and pays its own charisma-scaled wage.
                        WorkForWage();
                        break;
                    case 3:
                        // Cases 3 to 5 each open an offer with 20 and their own pair of decoded
                        // texts, with no gold check.
                        host.RankingPanel.OpenOffer(20, StringDecoder.DecodeUpgrade(""), StringDecoder.DecodeUpgrade(""), null);
                        break;
                    case 4:
                        host.RankingPanel.OpenOffer(20, StringDecoder.DecodeUpgrade(""), StringDecoder.DecodeUpgrade(""), null);
                        break;
                    case 5:
                        host.RankingPanel.OpenOffer(20, StringDecoder.DecodeUpgrade(""), StringDecoder.DecodeUpgrade(""), null);
                        break;
                }
            };
        }
        else if (_str == StringDecoder.DecodeOption("GoWS6aaG"))
        {
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), null);
            string cityId = speaker.GetCityId();
            ChoiceNode choice;
            // Five answers in these two cities and four elsewhere, so case 4 is reachable only
            // from the five-answer list.
            if (cityId == StringDecoder.DecodeOption("Fq6B5bee") || cityId == StringDecoder.DecodeOption("FbSb5bee"))
            {
                choice = AddChoice(new string[]{StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption("")});
            }
            else
            {
                choice = AddChoice(new string[]{StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), StringDecoder.DecodeOption("")});
            }
            choice.OptionSelected += (int _index, List<Button> _buttons) =>
            {
                switch (_index)
                {
                    case 0:
                        // Unity's integer Range excludes the upper bound, so the roll is 0 to 99.
                        // The first outcome needs 51 to 99, which is 49 chances in 100.
                        if (UnityEngine.Random.Range(0, 100) > 50)
                        {
                            AddMessage(StringDecoder.DecodeRandomReward(""), StringDecoder.DecodeRandomReward(""), null);
                            // A nested choice whose handler runs after a second answer. It names
                            // its parameters _index2 and _buttons2 so they stay distinct from the
                            // outer handler's _index and _buttons.
                            AddChoice(new string[]{StringDecoder.DecodeRandomReward(""), StringDecoder.DecodeRandomReward("")}).OptionSelected += (int _index2, List<Button> _buttons2) =>
                            {
                                switch (_index2)
                                {
                                    case 0:
                                        // The first sub-answer gives 2 units of a decoded item and
                                        // 2 stamina. The second costs 3 stamina for 60 gold.
                                        stats.AddItem(StringDecoder.DecodeSupplies(""), 2);
                                        AddMessage(StringDecoder.DecodeSupplies(""), StringDecoder.DecodeSupplies(""), null);
                                        host.GetCurrentTeam().AddStamina(2);
                                        break;
                                    case 1:
                                        host.GetCurrentTeam().AddStamina(-3);
                                        host.GetCurrentTeam().AddGold(60);
                                        AddMessage(StringDecoder.DecodeSupplies(""), StringDecoder.DecodeSupplies(""), null);
                                        break;
                                }
                            };
                            // return ends the outer handler so the other roll outcome is not also
                            // set up for the same pick.
                            return;
                        }
                        AddMessage(StringDecoder.DecodeRandomReward(""), StringDecoder.DecodeRandomReward(""), null);
                        // The lower roll offers a different pair of sub-answers. The first gives 2
                        // stamina and 5 gems, the second costs 4 stamina for 3 units of a decoded
                        // item.
                        AddChoice(new string[]{StringDecoder.DecodeRandomReward("nbiu5aSn5am2"), StringDecoder.DecodeRandomReward("nbiu5aSn5Y+U")}).OptionSelected += (int _index2, List<Button> _buttons2) =>
                        {
                            switch (_index2)
                            {
                                case 0:
                                    AddMessage(StringDecoder.DecodeBonusSupplies(""), StringDecoder.DecodeBonusSupplies(""), null);
                                    host.GetCurrentTeam().AddStamina(2);
                                    host.GetCurrentTeam().AddGems(5);
                                    break;
                                case 1:
                                    host.GetCurrentTeam().AddStamina(-4);
                                    stats.AddItem(StringDecoder.DecodeBonusSupplies(""), 3);
                                    AddMessage(StringDecoder.DecodeBonusSupplies(""), StringDecoder.DecodeBonusSupplies(""), null);
                                    break;
                            }
                        };
                        break;
                    case 1:
                        // This offer passes 50, while the other offers in this list pass 20.
                        host.RankingPanel.OpenOffer(50, StringDecoder.DecodeRandomReward("kYWS"), StringDecoder.DecodeRandomReward("kZO25LikXzYw"), null);
                        break;
                    case 2:
                        host.RankingPanel.OpenOffer(20, StringDecoder.DecodeRandomReward(""), StringDecoder.DecodeRandomReward(""), null);
                        break;
                    case 3:
                        host.RankingPanel.OpenOffer(20, StringDecoder.DecodeRandomReward("kJuH6IOG6YWS"), StringDecoder.DecodeRandomReward(""), null);
                        break;
                    case 4:
                        host.RankingPanel.OpenOffer(20, StringDecoder.DecodeRandomReward("n4aK6IOG6YWS"), StringDecoder.DecodeRandomReward(""), null);
                        break;
                }
            };
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            // This branch and the eight after it each set labels for one upgrade kind at level 1,
            // 2 or 3. The call sits in the message callback rather than being made at once.
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), () => LabelProvider.GetInstance().SetLabels(UpgradeKind.Uc, 1));
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), () => LabelProvider.GetInstance().SetLabels(UpgradeKind.Uc, 2));
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), () => LabelProvider.GetInstance().SetLabels(UpgradeKind.Uc, 3));
        }
        else if (_str == StringDecoder.DecodeOption("Gpiy5YW36ZO6THYx"))
        {
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), () => LabelProvider.GetInstance().SetLabels(UpgradeKind.Ud, 1));
        }
        else if (_str == StringDecoder.DecodeOption("Gpiy5YW36ZO6THYy"))
        {
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), () => LabelProvider.GetInstance().SetLabels(UpgradeKind.Ud, 2));
        }
        else if (_str == StringDecoder.DecodeOption("Gpiy5YW36ZO6THYz"))
        {
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), () => LabelProvider.GetInstance().SetLabels(UpgradeKind.Ud, 3));
        }
        else if (_str == StringDecoder.DecodeOption("FZqX5Zmo6ZO6THYx"))
        {
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), () => LabelProvider.GetInstance().SetLabels(UpgradeKind.Ug, 1));
        }
        else if (_str == StringDecoder.DecodeOption("FZqX5Zmo6ZO6THYy"))
        {
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), () => LabelProvider.GetInstance().SetLabels(UpgradeKind.Ug, 2));
        }
        else if (_str == StringDecoder.DecodeOption("FZqX5Zmo6ZO6THYz"))
        {
            AddMessage(StringDecoder.DecodeOption("n3VyZW4y"), StringDecoder.DecodeOption(""), () => LabelProvider.GetInstance().SetLabels(UpgradeKind.Ug, 3));
        }
        else if (_str == StringDecoder.DecodeOption("G6GZ6Zeo"))
        {
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), null);
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), null);
            AddChoice(new string[]{StringDecoder.DecodeOption("FK6X5LqG"), StringDecoder.DecodeOption("")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                // Index 0 declines with a message. Any other index tries to trade in the held
                // item.
                if (_index == 0)
                {
                    AddMessage(StringDecoder.DecodeCollection(""), StringDecoder.DecodeCollection(""), null);
                    return;
                }
                // FindAny is called with a count of 1. A null result means no match was found, and
                // the handler stops after a message.
                ItemBase item = stats.FindAny(StringDecoder.DecodeCollection("JrGx6LS8"), 1);
                if (item == null)
                {
                    AddMessage(StringDecoder.DecodeCollection(""), StringDecoder.DecodeCollection(""), null);
                    return;
                }
                // All held units are traded at once for 45 gold and 2 stamina each, so 3 units
                // give 135 gold and 6 stamina. The message formats the same two products.
                int count = item.GetQuantity();
                stats.RemoveAny(StringDecoder.DecodeCollection("JrGx6LS8"), count);
                host.GetCurrentTeam().AddGold(45 * count);
                host.GetCurrentTeam().AddStamina(2 * count);
                AddMessage(StringDecoder.DecodeCollection(""), string.Format(StringDecoder.DecodeCollection(""), 45 * count, 2 * count), null);
            };
        }
        else if (_str == StringDecoder.DecodeOption("GpuG5biC"))
        {
            // Code26 is dispatched from the message callback, the same way the other EventBus
            // branches work.
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), () => EventBus.GetInstance().Dispatch(EventBus.EventKind.Code26, null));
        }
        else if (_str == StringDecoder.DecodeOption("GpiB5qW8"))
        {
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), null);
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), null);
            AddChoice(new string[]{StringDecoder.DecodeOption("Foqd5LuW"), StringDecoder.DecodeOption("G7i55LuW")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                // Index 0 gives 3 stamina and 20 gold. Any other index costs 5 stamina for 80
                // gold.
                if (_index == 0)
                {
                    AddMessage(StringDecoder.DecodeDiscount(""), StringDecoder.DecodeDiscount(""), null);
                    host.GetCurrentTeam().AddStamina(3);
                    host.GetCurrentTeam().AddGold(20);
                    return;
                }
                AddMessage(StringDecoder.DecodeDiscount(""), StringDecoder.DecodeDiscount(""), null);
                host.GetCurrentTeam().AddStamina(-5);
                host.GetCurrentTeam().AddGold(80);
            };
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption(""), null);
            AddChoice(new string[]{StringDecoder.DecodeOption(""), StringDecoder.DecodeOption("")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                // Index 0 only posts a message. Any other index leads to the random outcome below.
                if (_index == 0)
                {
                    AddMessage(StringDecoder.DecodeMysteryGift("a2h1anVl"), StringDecoder.DecodeMysteryGift(""), null);
                    return;
                }
                // Unity's float Range can return either bound, so above 0.5 is about even odds.
                // The higher roll costs 100 gold, and the lower roll gives 3 stamina and 150 gold.
                if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
                {
                    AddMessage(StringDecoder.DecodeMysteryGift("YnlzdGVt"), StringDecoder.DecodeMysteryGift("9b2g5b+r5q2l6LWw5Y675om26LW35LqG6ICB5Lq677yM5oCO55+l6KKr6ICB5Lq65LiA5oqK5omL5ouJ5L2P77yM5aSn5ZaK5YiwOuKAnOWTjuWRpuWlveeWvOWViu+8jOS9oOaSnuWIsOaIkei/meS4quiAgeS6uuWutuS6huKAnOOAguS5oeS6suS7rOe6t+e6t+WbtOS6hui/h+adpe+8jOS9oOino+mHiuayoeeUqOWPquWlveWTkeW3tOWQg+m7hOi/nui1lOS6hjEwMOmTtuS4pO+8iOmTtuS4pC0xMDDvvIk="), null);
                    host.GetCurrentTeam().AddGold(-100);
                    return;
                }
                AddMessage(StringDecoder.DecodeMysteryGift("YnlzdGVt"), StringDecoder.DecodeMysteryGift(""), null);
                host.GetCurrentTeam().AddStamina(3);
                host.GetCurrentTeam().AddGold(150);
            };
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            // The upper bound 51 is exclusive, so the gift is 10 to 50 gold. The amount is shown
            // in the message before it is added.
            int gold = UnityEngine.Random.Range(10, 51);
            AddMessage(StringDecoder.DecodeOption(""), string.Format(StringDecoder.DecodeOption(""), gold), null);
            AddMessage(StringDecoder.DecodeOption(""), StringDecoder.DecodeOption("FJyf5bm46L+Q"), null);
            host.GetCurrentTeam().AddGold(gold);
        }
        else if (_str == StringDecoder.DecodeOption(""))
        {
            // cash is 10 to 35 and food is 2 to 7, both drawn before the message, so the text
            // matches the gold and gems that are added.
            int cash = UnityEngine.Random.Range(10, 36);
            int food = UnityEngine.Random.Range(2, 8);
            AddMessage(StringDecoder.DecodeOption(""), string.Format(StringDecoder.DecodeOption("Fayi6L+O5p2lNDM5Oea4uOaIj+ebkueOqea4uOaIj++8jOi/meaYr+aJk+i1j+S9oOeahO+8iOmTtuS4pCt7MH0g6aOf54mpK3sxfe+8iQ=="), cash, food), null);
            host.GetCurrentTeam().AddGold(cash);
            host.GetCurrentTeam().AddGems(food);
        }
        else if (_str == StringDecoder.DecodeOption("G7Si5Li7"))
        {
            // The bounds come from parsed decoded text. int.Parse throws if that text is not an
            // integer, and this integer Range excludes its upper bound. The amount is drawn once
            // here and captured by the handler, so the announced and granted amounts match.
            int rewardAmount = UnityEngine.Random.Range(int.Parse(StringDecoder.DecodeOption("wDA=")), int.Parse(StringDecoder.DecodeOption("wjUx")));
            AddMessage(StringDecoder.DecodeOption("kGFpemh1"), string.Format(StringDecoder.DecodeOption("FJyL5YiZ5bm/5ZGK5Lya5aWW5YqxezB95a6d55+z5ZaUfu+8iOavj+asoeWlluWKseaVsOmHj+mDveWPr+iDveS4jeWQjOeahO+8iQ=="), rewardAmount), null);
            AddChoice(new string[]{StringDecoder.DecodeOption(""), StringDecoder.DecodeOption("")}).OptionSelected += (int _index, List<Button> _buttons) =>
            {
                switch (_index)
                {
                    case 0:
                        AddMessage(StringDecoder.DecodeRefresh("32h1anVl"), StringDecoder.DecodeRefresh(""), null);
                        break;
                    case 1:
                        host.DialogPanel.ShowDialog(StringDecoder.DecodeRefresh(""), true);
                        // delay is an inherited field stamped before PlayCue. The callback grants
                        // the reward only if more than 3000 ms have passed since that stamp, and
                        // then stamps it again, so a second callback within 3000 ms grants
                        // nothing.
                        delay = GameUtils.CurrentMilliseconds();
                        NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeRefresh(""), () =>
                        {
                            if (GameUtils.CurrentMilliseconds() - delay > 3000d)
                            {
                                host.DialogPanel.ShowDialog(StringDecoder.DecodeRefreshTimer("") + rewardAmount, true);
                                // The coins go to SaveManager2, not to the team gold that the
                                // other branches change.
                                SaveManager2.GetInstance().AddCoins(rewardAmount);
                            }
                            delay = GameUtils.CurrentMilliseconds();
                            // view is refreshed on every callback, whether or not the reward was
                            // granted.
                            view.Refresh();
                        });
                        break;
                }
            };
        }
    }
}
