/*
 * Runs a random-event dialog for a shop button and turns the player's picks into random rewards,
 * penalties, yes/no follow-ups and a timed coin payout. The constructor picks one of four branches
 * by the button's city id, posts one action and registers three option sets. OnTextChosen matches
 * the chosen option text against fixed strings. Each call creates a fresh EventChoices holding the
 * owner and amount, wrapped in a TimedPrompt. Handlers are passed as delegates bound to those
 * objects, so their state lives on until the dialog invokes them later. Every roll uses
 * UnityEngine.Random.Range(int, int), whose upper bound is exclusive.
 */
using System.Collections.Generic;
using System;
/// <summary>
/// DialogFlow subclass that relies on inherited members: host, stats, delay, view, AddMessage,
/// AddChoice, ShowTeamPanel, HandleAction and AddOptionSet.
/// </summary>
public class RandomEventPanel : DialogFlow
{
    /// <summary>
    /// The base constructor runs first with screen, button and parent, so inherited state is ready
    /// before the body posts actions. The option-set arrays differ in length (8, 10, 13, 12 or 9
    /// entries), so AddOptionSet has to accept arrays of any length.
    /// </summary>
    public RandomEventPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        // The city id is read once for the comparisons; the HandleAction calls below call
        // GetCityId again.
        string cityId = button.GetCityId();
        // string == compares by value, and the first matching branch wins. If the compared values
        // are equal, later branches with the same value are never reached.
        if(cityId == StringDecoder.oim(""))
        {
            // The city id is placed between a prefix and a suffix; the fallback branch appends the
            // id with no suffix.
            this.HandleAction(StringDecoder.oim(""), StringDecoder.oim("") + button.GetCityId() + StringDecoder.oim(""));
            // Each branch registers exactly three option sets, always in the same order of calls.
            this.AddOptionSet(new string[] {StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("OXRrX+W3qOavkuifkigxKQ=="), StringDecoder.oim("OXRrX+W3qOavkuifkigxKQ=="), StringDecoder.oim("OXRrX+W3qOavkuifkigyKQ=="), StringDecoder.oim("")});
            this.AddOptionSet(new string[] {StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("OXRrX+W3qOavkuifkigyKQ=="), StringDecoder.oim("OXRrX+W3qOavkuifkigyKQ=="), StringDecoder.oim("OXRrX+W3qOavkuifkigyKQ=="), StringDecoder.oim("")});
            this.AddOptionSet(new string[] {StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("OXRrX+W3qOavkuifkigzKQ=="), StringDecoder.oim("OXRrX+W3qOavkuifkigzKQ=="), StringDecoder.oim("OXRrX+W3qOavkuifkigzKQ=="), StringDecoder.oim("")});
        }
        else if(cityId == StringDecoder.oim(""))
        {
            this.HandleAction(StringDecoder.oim(""), StringDecoder.oim("") + button.GetCityId() + StringDecoder.oim(""));
            // This branch's first two sets have 10 entries each; the third reorders the same kinds
            // of entries.
            this.AddOptionSet(new string[] {StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("OXRrX+iAgeiZjigxKQ=="), StringDecoder.oim(""), StringDecoder.oim("OXRrX+iAgeiZjigyKQ=="), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("")});
            this.AddOptionSet(new string[] {StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("OXRrX+iAgeiZjigzKQ=="), StringDecoder.oim("OXRrX+iAgeiZjigzKQ=="), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("")});
            this.AddOptionSet(new string[] {StringDecoder.oim("OXRrX+iAgeiZjigzKQ=="), StringDecoder.oim("OXRrX+iAgeiZjigzKQ=="), StringDecoder.oim(""), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("")});
        }
        else if(cityId == StringDecoder.oim(""))
        {
            this.HandleAction(StringDecoder.oim(""), StringDecoder.oim("") + button.GetCityId() + StringDecoder.oim(""));
            // This branch's first two sets have 13 and 12 entries, and the fallback branch repeats
            // them exactly.
            this.AddOptionSet(new string[] {StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim(""), StringDecoder.oim("OXRrX+avkuibhygxKQ=="), StringDecoder.oim(""), StringDecoder.oim("OXRrX+avkuibhygxKQ=="), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("")});
            this.AddOptionSet(new string[] {StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim("OXRrX+avkuibhygyKQ=="), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("OXRrX+avkuibhygyKQ=="), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("")});
            this.AddOptionSet(new string[] {StringDecoder.oim("OXRrX+m7keixueeOiygxKQ=="), StringDecoder.oim("OXRrX+m7keixueeOiygyKQ=="), StringDecoder.oim("OXRrX+m7keixueeOiygzKQ=="), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("")});
        }
        else
        {
            // Fallback for any other id. Because string == returns false for null and
            // concatenating null adds nothing, a null id also lands here and posts just the
            // prefix.
            this.HandleAction(StringDecoder.oim(""), StringDecoder.oim("") + button.GetCityId());
            this.AddOptionSet(new string[] {StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim(""), StringDecoder.oim("OXRrX+avkuibhygxKQ=="), StringDecoder.oim(""), StringDecoder.oim("OXRrX+avkuibhygxKQ=="), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("")});
            this.AddOptionSet(new string[] {StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim("OXRrX+avkuibhygyKQ=="), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("OXRrX+avkuibhygyKQ=="), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("")});
            // Only this third set differs from the third branch's third set.
            this.AddOptionSet(new string[] {StringDecoder.oim("OXRrX+avkuibhygzKQ=="), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("sI2J5Lib"), StringDecoder.oim("vp2+5qCR"), StringDecoder.oim("v4GM5pyo5Lib"), StringDecoder.oim(""), StringDecoder.oim(""), StringDecoder.oim("")});
        }
    }

    /// <summary>
    /// amount defaults to 1 and is carried into EventChoices.Amount, which is used in messages and
    /// ShowTeamPanel calls. If no branch matches, nothing is posted and the two per-call objects
    /// are simply dropped.
    /// </summary>
    public override void OnTextChosen(string text, int amount = 1)
    {
        // A new EventChoices per call means each pending callback keeps its own owner and amount,
        // even if several events are open.
        RandomEventPanel.EventChoices choices = new RandomEventPanel.EventChoices(); choices.Owner = this; choices.Amount = amount;
        // TimedPrompt reaches the owner through Context. Its Slot is set only by the last branch.
        RandomEventPanel.TimedPrompt prompt = new RandomEventPanel.TimedPrompt(); prompt.Context = choices;
        if(text == StringDecoder.oin(""))
        {
            // Switches the global stage to GameStage.Hard first, then opens the map view with
            // true.
            AppConfig.CurrentStage = GameStage.Hard;
            this.host.MapView.Open(true);
        }
        else if(text == StringDecoder.oin(""))
        {
            // The callback is bound to this call's EventChoices. The random roll in
            // ApplyRandomDraw happens only when the dialog invokes it after the message, not now.
            this.AddMessage(StringDecoder.oin(""), StringDecoder.oin(""), new DialogueCallback(prompt.Context.ApplyRandomDraw));
        }
        else if(text == StringDecoder.oin("0YGM5pyo5Lib"))
        {
            // Same deferred pattern; the roll happens in ApplyRandomSupply.
            this.AddMessage(StringDecoder.oin(""), StringDecoder.oin(""), new DialogueCallback(prompt.Context.ApplyRandomSupply));
        }
        else if(text == StringDecoder.oin(""))
        {
            // Deferred to ApplyMoraleCost, which may lower the leader's health.
            this.AddMessage(StringDecoder.oin(""), StringDecoder.oin(""), new DialogueCallback(prompt.Context.ApplyMoraleCost));
        }
        else if(text == StringDecoder.oin(""))
        {
            // Deferred to ApplyStaffChange, which may subtract gold.
            this.AddMessage(StringDecoder.oin(""), StringDecoder.oin(""), new DialogueCallback(prompt.Context.ApplyStaffChange));
        }
        else if(text == StringDecoder.oin("0Yu8"))
        {
            // string.Concat(object, object) prefixes the message with Amount. The AddChoice result
            // exposes OptionSelected, which reports the index of the picked option: 0 for the
            // first string and 1 for the second.
            this.AddMessage(StringDecoder.oin(""), string.Concat(prompt.Context.Amount, StringDecoder.oin("")), null);
            this.AddChoice(new string[] {StringDecoder.oin("3rqy6YG/"), StringDecoder.oin("")}).OptionSelected += new OptionSelectedHandler(prompt.Context.HandleFirstChoice);
        }
        else if(text == StringDecoder.oin(""))
        {
            // Same message-plus-choice shape, with HandleSecondChoice bound; the next four
            // branches differ only in the handler they bind.
            this.AddMessage(StringDecoder.oin(""), string.Concat(prompt.Context.Amount, StringDecoder.oin("")), null);
            this.AddChoice(new string[] {StringDecoder.oin("3rqy6YG/"), StringDecoder.oin("")}).OptionSelected += new OptionSelectedHandler(prompt.Context.HandleSecondChoice);
        }
        else if(text == StringDecoder.oin("0K+S6JuH"))
        {
            this.AddMessage(StringDecoder.oin(""), string.Concat(prompt.Context.Amount, StringDecoder.oin("")), null);
            this.AddChoice(new string[] {StringDecoder.oin("3rqy6YG/"), StringDecoder.oin("")}).OptionSelected += new OptionSelectedHandler(prompt.Context.HandleThirdChoice);
        }
        else if(text == StringDecoder.oin(""))
        {
            this.AddMessage(StringDecoder.oin(""), string.Concat(prompt.Context.Amount, StringDecoder.oin("")), null);
            this.AddChoice(new string[] {StringDecoder.oin("3rqy6YG/"), StringDecoder.oin("")}).OptionSelected += new OptionSelectedHandler(prompt.Context.HandleFourthChoice);
        }
        else if(text == StringDecoder.oin(""))
        {
            this.AddMessage(StringDecoder.oin(""), string.Concat(prompt.Context.Amount, StringDecoder.oin("")), null);
            this.AddChoice(new string[] {StringDecoder.oin("3rqy6YG/"), StringDecoder.oin("")}).OptionSelected += new OptionSelectedHandler(prompt.Context.HandleFifthChoice);
        }
        else if(text == StringDecoder.oin("3oCB6JmO"))
        {
            this.AddMessage(StringDecoder.oin(""), string.Concat(prompt.Context.Amount, StringDecoder.oin("")), null);
            this.AddChoice(new string[] {StringDecoder.oin("3rqy6YG/"), StringDecoder.oin("")}).OptionSelected += new OptionSelectedHandler(prompt.Context.HandleSixthChoice);
        }
        else if(text == StringDecoder.oin(""))
        {
            // A single static delegate is built on first use and then reused by every panel. It
            // always targets the shared BonusHandlers.Instance.
            this.AddMessage(StringDecoder.oin("WnVyZW4y"), StringDecoder.oin(""), RandomEventPanel.BonusHandlers.CachedGrantBonus ?? (RandomEventPanel.BonusHandlers.CachedGrantBonus = new DialogueCallback(RandomEventPanel.BonusHandlers.Instance.GrantBonus)));
        }
        else if(text == StringDecoder.oin(""))
        {
            // Max is exclusive, so coins fall in 10..35 and food in 2..7; for example, rolls 17
            // and 4 are passed as format arguments 0 and 1.
            int coins = UnityEngine.Random.Range(10, 36);
            int food = UnityEngine.Random.Range(2, 8);
            this.AddMessage(StringDecoder.oin("UHVqaWFnb25nemk="), string.Format(StringDecoder.oin("0Kyi6L+O5p2lNDM5Oea4uOaIj+ebkueOqea4uOaIj++8jOi/meaYr+aJk+i1j+S9oOeahO+8iOmTtuS4pCt7MH0g6aOf54mpK3sxfe+8iQ=="), coins, food), null);
            // GetCurrentTeam is called once per grant. The coins roll goes to AddGold and the food
            // roll goes to AddGems.
            this.host.GetCurrentTeam().AddGold(coins);
            this.host.GetCurrentTeam().AddGems(food);
        }
        else if(text == StringDecoder.oin("3rSi5Li7"))
        {
            // Both bounds come from parsing strings with int.Parse, which throws FormatException
            // on non-numeric text. The upper bound is excluded from the roll.
            prompt.Slot = UnityEngine.Random.Range(int.Parse(StringDecoder.oin("BTA=")), int.Parse(StringDecoder.oin("BzUx")));
            this.AddMessage(StringDecoder.oin("VWFpemh1"), string.Format(StringDecoder.oin("0ZyL5YiZ5bm/5ZGK5Lya5aWW5YqxezB95a6d55+z5ZaUfu+8iOavj+asoeWlluWKseaVsOmHj+mDveWPr+iDveS4jeWQjOeahO+8iQ=="), prompt.Slot), null);
            // The rolled Slot stays on this prompt until a button is pressed, and
            // HandleStageButton reads it later through TickStage.
            this.AddChoice(new string[] {StringDecoder.oin("0riN55yL"), StringDecoder.oin("WGNsX+ingueciw==")}).OptionSelected += new OptionSelectedHandler(prompt.HandleStageButton);
        }
    }

    /// <summary>
    /// Holds the state for one OnTextChosen call. The Cached*Resolver fields are filled lazily, so
    /// repeated success paths on the same object reuse one delegate for each kind.
    /// </summary>
    private sealed class EventChoices
    {
        public RandomEventPanel Owner;
        public int Amount;
        public DialogueCallback CachedFirstResolver;
        public DialogueCallback CachedSecondResolver;
        public DialogueCallback CachedThirdResolver;
        public DialogueCallback CachedFourthResolver;
        public DialogueCallback CachedFifthResolver;
        public DialogueCallback CachedSixthResolver;
        public EventChoices()
        {
        }

        /// <summary>
        /// Range(0, 100) yields 0..99, and &gt; 55 holds for 56..99, which is 44 values. So 44% of
        /// draws give 1..3 items. Otherwise a 0..3 roll gives one item for 1, 2 or 3 and only a
        /// message for 0. Example: a first roll of 70 takes the bulk path; a first roll of 30
        /// followed by 0 gives nothing.
        /// </summary>
        internal void ApplyRandomDraw()
        {
            if(UnityEngine.Random.Range(0, 100) > 55)
            {
                int count = UnityEngine.Random.Range(1, 4);
                // The count is shown in the message before stats.AddItem applies it.
                this.Owner.AddMessage(StringDecoder.ohu(""), string.Concat(StringDecoder.ohu(""), count), null);
                this.Owner.stats.AddItem(StringDecoder.ohu(""), count);
                this.Owner.AddMessage(StringDecoder.ohu(""), StringDecoder.ohu(""), null);
                return;
            }

            // Roll 0 has no case and falls to default.
            switch(UnityEngine.Random.Range(0, 4))
            {
                case 1:
                {
                    this.Owner.AddMessage(StringDecoder.ohu(""), string.Concat(StringDecoder.ohu(""), 1), null);
                    this.Owner.stats.AddItem(StringDecoder.ohu(""), 1);
                    this.Owner.AddMessage(StringDecoder.ohu(""), StringDecoder.ohu(""), null);
                    return;
                }

                case 2:
                {
                    this.Owner.AddMessage(StringDecoder.ohu(""), string.Concat(StringDecoder.ohu(""), 1), null);
                    this.Owner.stats.AddItem(StringDecoder.ohu(""), 1);
                    this.Owner.AddMessage(StringDecoder.ohu(""), StringDecoder.ohu(""), null);
                    return;
                }

                case 3:
                {
                    this.Owner.AddMessage(StringDecoder.ohu(""), string.Concat(StringDecoder.ohu(""), 1), null);
                    this.Owner.stats.AddItem(StringDecoder.ohu(""), 1);
                    this.Owner.AddMessage(StringDecoder.ohu(""), StringDecoder.ohu(""), null);
                    return;
                }

                default:
                {
                    this.Owner.AddMessage(StringDecoder.ohu(""), StringDecoder.ohu(""), null);
                    return;
                }
            }
        }

        /// <summary>
        /// &gt; 50 holds for 51..99, which is 49 of 100 values. That path gives 1..2 items because
        /// Range(1, 3) excludes 3.
        /// </summary>
        internal void ApplyRandomSupply()
        {
            if(UnityEngine.Random.Range(0, 100) > 50)
            {
                int count = UnityEngine.Random.Range(1, 3);
                this.Owner.AddMessage(StringDecoder.ohv(""), string.Concat(StringDecoder.ohv(""), count), null);
                this.Owner.stats.AddItem(StringDecoder.ohv(""), count);
                this.Owner.AddMessage(StringDecoder.ohv(""), StringDecoder.ohv(""), null);
                return;
            }

            // The roll is kept in a local only for the switch; 0 falls to default.
            int roll = UnityEngine.Random.Range(0, 4);
            switch(roll)
            {
                case 1:
                {
                    this.Owner.AddMessage(StringDecoder.ohv(""), string.Concat(StringDecoder.ohv(""), 1), null);
                    this.Owner.stats.AddItem(StringDecoder.ohv(""), 1);
                    this.Owner.AddMessage(StringDecoder.ohv(""), StringDecoder.ohv(""), null);
                    return;
                }

                // Cases 2 and 3 share one body, so this outcome is twice as likely as case 1: 2 in
                // 4 versus 1 in 4 on this path.
                case 2:
                case 3:
                {
                    this.Owner.AddMessage(StringDecoder.ohv(""), string.Concat(StringDecoder.ohv(""), 1), null);
                    this.Owner.stats.AddItem(StringDecoder.ohv(""), 1);
                    this.Owner.AddMessage(StringDecoder.ohv(""), StringDecoder.ohv(""), null);
                    return;
                }

                default:
                {
                    this.Owner.AddMessage(StringDecoder.ohv(""), StringDecoder.ohv(""), null);
                    return;
                }
            }
        }

        /// <summary>
        /// 49% chance (51..99) of passing -20 to HealLeader. Otherwise 1..2 items are added.
        /// </summary>
        internal void ApplyMoraleCost()
        {
            if(UnityEngine.Random.Range(0, 100) > 50)
            {
                // The health change is applied before the two messages are queued.
                this.Owner.host.GetCurrentTeam().HealLeader(-20);
                this.Owner.AddMessage(StringDecoder.ohw(""), StringDecoder.ohw(""), null);
                this.Owner.AddMessage(StringDecoder.ohw(""), StringDecoder.ohw(""), null);
                return;
            }

            // Range(1, 3) yields 1 or 2.
            int count = UnityEngine.Random.Range(1, 3);
            this.Owner.AddMessage(StringDecoder.ohw(""), string.Concat(StringDecoder.ohw(""), count), null);
            this.Owner.stats.AddItem(StringDecoder.ohw(""), count);
            this.Owner.AddMessage(StringDecoder.ohw(""), StringDecoder.ohw(""), null);
        }

        /// <summary>
        /// 49% chance of losing 20 gold after two messages. Otherwise 5 gems are granted after two
        /// messages.
        /// </summary>
        internal void ApplyStaffChange()
        {
            if(UnityEngine.Random.Range(0, 100) > 50)
            {
                this.Owner.AddMessage(StringDecoder.ohx(""), StringDecoder.ohx(""), null);
                this.Owner.AddMessage(StringDecoder.ohx("Amh1anVl"), StringDecoder.ohx("nZWK77yB77yB"), null);
                // Whether gold can go below zero is decided inside AddGold; this code does not
                // check the balance.
                this.Owner.host.GetCurrentTeam().AddGold(-20);
                return;
            }

            this.Owner.AddMessage(StringDecoder.ohx(""), StringDecoder.ohx(""), null);
            this.Owner.AddMessage(StringDecoder.ohx("Amh1anVl"), StringDecoder.ohx(""), null);
            this.Owner.host.GetCurrentTeam().AddGems(5);
        }

        /// <summary>
        /// index 0 is a 40% gamble: Range(0, 10) &gt; 5 holds for 6..9. On success the team panel
        /// opens only from the message callback. index 1 opens the panel at once. Any other index
        /// does nothing, and buttons is not read.
        /// </summary>
        internal void HandleFirstChoice(int index, List<UnityEngine.UI.Button> buttons)
        {
            switch(index)
            {
                case 0:
                {
                    if(UnityEngine.Random.Range(0, 10) > 5)
                    {
                        // The resolver delegate is cached on this EventChoices. A later success on
                        // the same object reuses it, but a new OnTextChosen call starts with an
                        // empty cache.
                        this.Owner.AddMessage(StringDecoder.ohy(""), StringDecoder.ohy(""), this.CachedFirstResolver ?? (this.CachedFirstResolver = new DialogueCallback(this.ResolveFirstChoice)));
                        return;
                    }

                    this.Owner.AddMessage(StringDecoder.ohy(""), StringDecoder.ohy("sYiQ5Yqf6YG/5byA"), null);
                    return;
                }

                case 1:
                {
                    // ShowTeamPanel gets Amount and a one-element string array.
                    this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.ohy("OV/ni7w=")});
                    return;
                }
            }
        }

        /// <summary>
        /// Reached only through the success message's callback. It passes a string from
        /// StringDecoder.ohz, not the ohy string used for index 1.
        /// </summary>
        internal void ResolveFirstChoice()
        {
            this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.ohz("JV/ni7w=")});
        }

        /// <summary>
        /// Same 40% gamble and index handling as HandleFirstChoice, with its own cache field and
        /// resolver.
        /// </summary>
        internal void HandleSecondChoice(int index, List<UnityEngine.UI.Button> buttons)
        {
            switch(index)
            {
                case 0:
                {
                    if(UnityEngine.Random.Range(0, 10) > 5)
                    {
                        this.Owner.AddMessage(StringDecoder.oia(""), StringDecoder.oia(""), this.CachedSecondResolver ?? (this.CachedSecondResolver = new DialogueCallback(this.ResolveSecondChoice)));
                        return;
                    }

                    this.Owner.AddMessage(StringDecoder.oia(""), StringDecoder.oia(""), null);
                    return;
                }

                case 1:
                {
                    this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.oia("")});
                    return;
                }
            }
        }

        /// <summary>
        /// Runs after the second success message and shows the team panel with Amount.
        /// </summary>
        internal void ResolveSecondChoice()
        {
            this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.oib("")});
        }

        /// <summary>
        /// Same structure as the handlers above; the success path goes through ResolveThirdChoice.
        /// </summary>
        internal void HandleThirdChoice(int index, List<UnityEngine.UI.Button> buttons)
        {
            switch(index)
            {
                case 0:
                {
                    if(UnityEngine.Random.Range(0, 10) > 5)
                    {
                        this.Owner.AddMessage(StringDecoder.oic(""), StringDecoder.oic(""), this.CachedThirdResolver ?? (this.CachedThirdResolver = new DialogueCallback(this.ResolveThirdChoice)));
                        return;
                    }

                    this.Owner.AddMessage(StringDecoder.oic(""), StringDecoder.oic("oYiQ5Yqf6YG/5byA"), null);
                    return;
                }

                case 1:
                {
                    this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.oic("KV/mr5Lom4c=")});
                    return;
                }
            }
        }

        /// <summary>
        /// Passes a string from StringDecoder.oid, which differs from the oic string used for index
        /// 1.
        /// </summary>
        internal void ResolveThirdChoice()
        {
            this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.oid("vV/mr5Lom4c=")});
        }

        /// <summary>
        /// Same gamble and index handling; the success path defers to ResolveFourthChoice.
        /// </summary>
        internal void HandleFourthChoice(int index, List<UnityEngine.UI.Button> buttons)
        {
            switch(index)
            {
                case 0:
                {
                    if(UnityEngine.Random.Range(0, 10) > 5)
                    {
                        this.Owner.AddMessage(StringDecoder.oie(""), StringDecoder.oie(""), this.CachedFourthResolver ?? (this.CachedFourthResolver = new DialogueCallback(this.ResolveFourthChoice)));
                        return;
                    }

                    this.Owner.AddMessage(StringDecoder.oie(""), StringDecoder.oie(""), null);
                    return;
                }

                case 1:
                {
                    this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.oie("")});
                    return;
                }
            }
        }

        internal void ResolveFourthChoice()
        {
            this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.oif("")});
        }

        /// <summary>
        /// Same gamble and index handling; the success path defers to ResolveFifthChoice.
        /// </summary>
        internal void HandleFifthChoice(int index, List<UnityEngine.UI.Button> buttons)
        {
            switch(index)
            {
                case 0:
                {
                    if(UnityEngine.Random.Range(0, 10) > 5)
                    {
                        this.Owner.AddMessage(StringDecoder.oig(""), StringDecoder.oig(""), this.CachedFifthResolver ?? (this.CachedFifthResolver = new DialogueCallback(this.ResolveFifthChoice)));
                        return;
                    }

                    this.Owner.AddMessage(StringDecoder.oig(""), StringDecoder.oig(""), null);
                    return;
                }

                case 1:
                {
                    this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.oig("")});
                    return;
                }
            }
        }

        internal void ResolveFifthChoice()
        {
            this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.oih("0V/ni67lrZA=")});
        }

        /// <summary>
        /// Same gamble and index handling; the success path defers to ResolveSixthChoice.
        /// </summary>
        internal void HandleSixthChoice(int index, List<UnityEngine.UI.Button> buttons)
        {
            switch(index)
            {
                case 0:
                {
                    if(UnityEngine.Random.Range(0, 10) > 5)
                    {
                        this.Owner.AddMessage(StringDecoder.oii(""), StringDecoder.oii(""), this.CachedSixthResolver ?? (this.CachedSixthResolver = new DialogueCallback(this.ResolveSixthChoice)));
                        return;
                    }

                    this.Owner.AddMessage(StringDecoder.oii(""), StringDecoder.oii(""), null);
                    return;
                }

                case 1:
                {
                    this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.oii("")});
                    return;
                }
            }
        }

        /// <summary>
        /// Reached only after the sixth success message; it passes Amount and a string from
        /// StringDecoder.oij.
        /// </summary>
        internal void ResolveSixthChoice()
        {
            this.Owner.ShowTeamPanel(this.Amount, new string[] {StringDecoder.oij("fF/ogIHomY4=")});
        }
    }

    /// <summary>
    /// Holds the coin amount rolled in OnTextChosen and a link to EventChoices for reaching the
    /// owner. Its tick delegate is cached so the audio cue always gets the same instance from this
    /// prompt.
    /// </summary>
    private sealed class TimedPrompt
    {
        public int Slot;
        public RandomEventPanel.EventChoices Context;
        public ActionCallback CachedTickCallback;
        public TimedPrompt()
        {
        }

        /// <summary>
        /// index 0 only posts a message. index 1 shows a dialog, stamps the start time and plays a
        /// cue that calls back into TickStage. Other indexes are ignored.
        /// </summary>
        internal void HandleStageButton(int index, List<UnityEngine.UI.Button> buttons)
        {
            switch(index)
            {
                case 0:
                {
                    this.Context.Owner.AddMessage(StringDecoder.oik("y2h1anVl"), StringDecoder.oik(""), null);
                    return;
                }

                case 1:
                {
                    this.Context.Owner.host.DialogPanel.ShowDialog(StringDecoder.oik(""), true);
                    // The stamp must be set before the cue starts, because TickStage measures
                    // elapsed time from Owner.delay.
                    this.Context.Owner.delay = GameUtils.CurrentMilliseconds();
                    // The callback is created once per prompt and reused if the button is pressed
                    // again.
                    NativeAudio.GetInstance().PlayCue(StringDecoder.oik("xm9jYW8="), this.CachedTickCallback ?? (this.CachedTickCallback = new ActionCallback(this.TickStage)));
                    return;
                }
            }
        }

        /// <summary>
        /// Pays Slot coins only when more than 3000 ms have passed since the last stamp, then
        /// always restamps. A payout therefore needs a gap longer than 3 s between consecutive
        /// calls. Example: a stamp at 1000 and a tick at 4500 gives 3500 and pays; a tick at 3900
        /// gives 2900, does not pay and moves the stamp to 3900. Exactly 3000 does not pay.
        /// </summary>
        internal void TickStage()
        {
            if(GameUtils.CurrentMilliseconds() - this.Context.Owner.delay > 3000d)
            {
                this.Context.Owner.host.DialogPanel.ShowDialog(string.Concat(StringDecoder.oil(""), this.Slot), true);
                // Coins go through the SaveManager2 singleton, not through the current team's
                // AddGold.
                SaveManager2.GetInstance().AddCoins(this.Slot);
            }

            // The stamp is reset on every tick, whether or not a payout happened.
            this.Context.Owner.delay = GameUtils.CurrentMilliseconds();
            // The view is refreshed after every tick.
            this.Context.Owner.view.Refresh();
        }
    }

    /// <summary>
    /// Instance is created once when the type initializes and is shared by all panels, as is the
    /// lazily set CachedGrantBonus delegate.
    /// </summary>
    [System.Serializable]
    private sealed class BonusHandlers
    {
        public static DialogueCallback CachedGrantBonus;
        public static readonly RandomEventPanel.BonusHandlers Instance = new RandomEventPanel.BonusHandlers();
        public BonusHandlers()
        {
        }

        /// <summary>
        /// Passes UpgradeKind.Uh and 1 to the LabelProvider singleton each time the bonus message's
        /// callback runs.
        /// </summary>
        internal void GrantBonus()
        {
            LabelProvider.GetInstance().SetLabels(UpgradeKind.Uh, 1);
        }
    }
}
