/*
 * Runs a dialog-driven stage encounter. Entering checks the saved progress level, then shows a
 * four-option menu whose reply handler leads to leaving, a paid fight, a paid run of team battles,
 * or a gift label. A team run walks the teams list through the 1-based currentTeamIndex.
 * BuildTeams fills that list lazily and can be overridden, and OnPhaseChanged moves to the next
 * team or ends the run on each battle event. OnTextChosen turns a chosen text into gold, gems,
 * medals, healing, an item, or a recruit prompt, with amounts scaled by stageLevel and the saved
 * total points.
 */
using Core.Utils;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleStageBase : DialogFlow
{
    protected int difficulty;
    /// <summary>
    /// The sign selects the check in onCubeTipReply case 1. A positive value is a minimum the
    /// team's sed must reach, and a negative value is a ceiling that sed must not exceed.
    /// </summary>
    protected int goldDelta;
    /// <summary>
    /// The fee paid in onFightTipReply, and the base of the team-run cost, which is 60% of it.
    /// </summary>
    protected int reward;
    protected string sceneTitle;
    protected string speakerName;
    protected string emptySlot;
    protected string footerText;
    protected string[] sourceNames;
    protected int requiredLevel;
    /// <summary>
    /// Read as pairs: its length halved is the count passed to the loading overlay, and element 1
    /// must hold text containing a '+' followed by an integer.
    /// </summary>
    protected string[] lastResults;
    /// <summary>
    /// Feeds ScaleByDifficulty and every reward formula in OnTextChosen.
    /// </summary>
    protected int stageLevel = 1;
    protected int giftAmount = 1;
    protected List<string> itemNames = new List<string>();
    protected List<Team> teams = new List<Team>();
    /// <summary>
    /// 1-based position of the team currently being fought, so teams[currentTeamIndex - 1] is the
    /// active one.
    /// </summary>
    protected int currentTeamIndex = 1;
    public BattleStageBase(MainScreen controller, ShopItemButton container, DialogFlow view = null) : base(controller, container, view)
    {
        this.retryLimit = 2;
    }
    protected void SetSourceNames(params string[] button)
    {
        // Copies into a new array, so later writes to the caller's params array do not reach
        // sourceNames.
        sourceNames = new string[button.Length];
        for (int i = 0; i < button.Length; ++i)
        {
            sourceNames[i] = button[i];
        }
    }

    /// <summary>
    /// Formats the id with a number. The first match gets a random 1 to 3, because Random.Range on
    /// ints excludes the upper bound, and the second match always gets 3. Any other id gets 1 half
    /// the time and a random 1 to 3 otherwise.
    /// </summary>
    protected string MakeEnemyName(string id)
    {
        if (id == StringDecoder.nzf(""))
        {
            return string.Format(StringDecoder.nzf(""), id, Random.Range(1, 4));
        }
        else if(id == StringDecoder.nzf(""))
        {
            return string.Format(StringDecoder.nzf(""), id,3);
        }
        return string.Format(StringDecoder.nzf(""), id, Random.Range(0, 2) == 0?1:Random.Range(1, 4));
    }

    protected void AddTeam(params string[] names)
    {
        // Each name already in the host's current team becomes emptySlot, so the enemy team never
        // repeats one of the player's members.
        for (int i = 0; i < names.Length; ++i)
        {
            if (host.GetCurrentTeam().HasMember(names[i]))
            {
                names[i] = emptySlot;
            }
        }
        Team team = NameGenerator2.GetInstance().CreateTeam(names.Length, names);
        teams.Add(team);
        // Names the team by its 1-based position in teams, for example "3" for the third team
        // added.
        team.name = "" + teams.Count;
    }

    public void TryEnterStage()
    {
        // isEnter stays 0 until onFightTipReply sets it to 1 after a paid fight, so a stage that
        // has been entered does not re-run its entry dialog.
        if (host.GetCurrentTeam().isEnter == 0)
        {
            this.EnterStage();
        }
    }

    public override void AddOptionSet(params string[] names)
    {
        // Eight fixed entries always come before the caller's names in every option set.
        List<string> list = new List<string>();
        list.Add(StringDecoder.nzg("s7Ww5buK"));
        list.Add(StringDecoder.nzg("vo6o5oi/"));
        list.Add(StringDecoder.nzg(""));
        list.Add(StringDecoder.nzg(""));
        list.Add(StringDecoder.nzg("s7Ww5buK"));
        list.Add(StringDecoder.nzg("vo6o5oi/"));
        list.Add(StringDecoder.nzg(""));
        list.Add(StringDecoder.nzg(""));
        foreach (string item in names)
        {
            bool flag = true;
            // An entry is dropped only when it starts with the first marker, contains the second
            // marker, and the text between index 4 and the second marker names a member of the
            // current team.
            if (item.StartsWith(StringDecoder.nzg("")) && item.Contains(StringDecoder.nzg("cw==")))
            {
                // Example: if the second marker is found at index 9, Substring(4, 5) takes
                // characters 4 through 8. The marker must sit at index 4 or later for the length
                // to be non-negative.
                string clothingID = item.Substring(4, item.IndexOf(StringDecoder.nzg("cw==")) - 4);
                if(host.GetCurrentTeam().HasMember(clothingID))
                {
                    flag = false;
                }
            }
            if (flag)
            {
                list.Add(item);
            }
        }
        optionSets.Add(list);
    }

    protected virtual void EnterStage()
    {
        AppConfig.IsSoundMuted = false;
        // Below requiredLevel the player only gets a message and navigation, and the menu is never
        // offered.
        if (SaveManager2.GetInstance().GetProgressLevelValue() < requiredLevel)
        {
            AddMessage(StringDecoder.nzh(""), StringDecoder.nzh(""), null);
            ((StageNavigator)(object)parent).OfferNavigation();
            return;
        }
        // The four options map to indexes 0 to 3, matching the cases in onCubeTipReply.
        AddChoice(new string[] { StringDecoder.nzh("Pqa75byA"), StringDecoder.nzh(""), StringDecoder.nzh("P4yR5oiY"), StringDecoder.nzh("") }).OptionSelected += new OptionSelectedHandler(this.onCubeTipReply);
    }

    protected float ScaleByDifficulty(float value)
    {
        // Uses float division. With stageLevel 3 the factor is 1 - 0.5, so 0.4 becomes 0.2. With
        // stageLevel 6 the result is 0.
        return value * (1 - stageLevel / 6f);
    }

    protected virtual void BuildTeams()
    {
    }

    protected virtual void ShowCurrentTeam()
    {
        // Teams are built on first use. refreshTeam clears the list so that the next call rebuilds
        // it.
        if (teams.Count == 0)
        {
            this.BuildTeams();
        }
        AppConfig.CurrentProfile = BattleKind.StageTeam;
        this.ShowTeam(teams[currentTeamIndex - 1]);
    }

    public override void OnTextChosen(string type, int clickNum = 1)
    {
        switch (type)
        {
            case "khân chữ T màu xanh dương":  
                // About an even chance of granting one random entry from itemNames to the
                // backpack.
                if (Random.Range(0, 1f) > 0.5f)
            {
                string item = itemNames[Random.Range(0, itemNames.Count)];
                AddMessage(StringDecoder.nzi(""), string.Format(StringDecoder.nzi(""), item), null);
                AddMessage(StringDecoder.nzi(""), StringDecoder.nzi(""), null);
                host.GetCurrentTeam().GetBackpack().AddItem(item, 1);
                return;
            }
            else
            {
                AddMessage(StringDecoder.nzi(""), StringDecoder.nzi(""), null);
            }
                return;
            case "mũ đỏ Mario": 
                AddMessage(speakerName, StringDecoder.nzi(""), new DialogueCallback(() =>
                {
                    // The label of the second option depends on clickNum. Only index 1 acts:
                    // clickNum 1 replaces the team, and any other value opens the team panel.
                    AddChoice(new string[] { StringDecoder.nzb(""), clickNum == 1 ? StringDecoder.nzb("sI2V5oyR") : StringDecoder.nzb("sIiH56OL") }).OptionSelected += new OptionSelectedHandler((index, buttons) =>
                    {
                        if (index == 1)
                        {
                            AppConfig.CurrentProfile = BattleKind.uw;
                            if (clickNum == 1)
                            {
                                ReplaceTeam(clickNum, new string[] { StringDecoder.nzc("hl8=") + speaker.GetCityId() + StringDecoder.nzc("Dbyf5a2Q") });
                                return;
                            }
                            ShowTeamPanel(clickNum, new string[] { StringDecoder.nzc("hl8=") + speaker.GetCityId() + StringDecoder.nzc("Dbyf5a2Q") });
                        }
                    });
                }));    
                return;
            case "gậy chéo Hoa Sen":
            {
                // Builds a card from the chosen text so that its image name and name can be used
                // in the prompt.
                Combatant offerItem = CardFactory.GetInstance().CreateCard(type, 0, -1, false, 1f);
                AddMessage(offerItem.imgName, StringDecoder.nzi(""), null);
                AddChoice(new string[] { StringDecoder.nzi(""), StringDecoder.nzi(""), StringDecoder.nzi("") }).OptionSelected += new OptionSelectedHandler((index, buttons) =>
                {
                    switch (index)
                    {
                        case 1:
                            AppConfig.CurrentProfile = BattleKind.uw;
                            ShowTeamPanel(clickNum, new string[] { offerItem.name, StringDecoder.nzd(""), StringDecoder.nzd("") });
                            return;
                        case 2:
                            // Option 2 hands the card to other listeners through a Code57 event
                            // instead of adding it to the team.
                            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code57, offerItem);
                            return;
                    }
                });
                 
                return;
            }
            case "tất xanh+ Luigi":
                // The roll succeeds when it beats the scaled threshold, so higher stages succeed
                // more often. With stageLevel 4 the threshold is 0.4 × (1 - 4/6) ≈ 0.133.
                if (Random.Range(0, 1f) > ScaleByDifficulty(0.4f))
                {
                    AddMessage(StringDecoder.nzi(""), StringDecoder.nzi(""), null);
                    // stageLevel / 2 is integer division. With stageLevel 3 and 2 total points,
                    // con is 6 + 4 + 2 × (1 + 1) = 14 gems.
                    int con = stageLevel * 2 + 4 + SaveManager2.GetInstance().GetTotalPoints() * (stageLevel / 2 + 1);
                    AddMessage(StringDecoder.nzi(""), string.Format(StringDecoder.nzi(""), con), null);
                    host.GetCurrentTeam().AddGems(con);
                }
                else
                {
                    AddMessage(StringDecoder.nzi(""), StringDecoder.nzi(""), null);
                }
                
                return;
            case "mũ thợ xây Nấm Vàng":    
            {
                // With stageLevel 2 and 1 total point, the value is 6 + 4 + 2 = 12, granted both
                // as medals and as tickets.
                int currentMushrom = stageLevel * 3 + 4 + SaveManager2.GetInstance().GetTotalPoints() * stageLevel;
                AddMessage(StringDecoder.nzi(""), string.Format(StringDecoder.nzi(""), currentMushrom), null);
                host.GetCurrentTeam().AddMedals(currentMushrom);
                host.GetCurrentTeam().AddTickets(currentMushrom);
                return;
            }
            case "cờ hoa sen":
            {
                // Heal fraction. With stageLevel 2 it is 0.38, and the message shows 38.
                float sTime = stageLevel * 0.04f + 0.3f;
                AddMessage(StringDecoder.nzi(""), string.Format(StringDecoder.nzi(""), sTime * 100), null);
                host.GetCurrentTeam().HealAll(sTime,false);
                return;
            }
            case "khân chữ T+ màu xanh dương":
                if (Random.Range(0, 1f) > ScaleByDifficulty(0.4f))
                {
                    int currentCoin = stageLevel * 7 + 10 + SaveManager2.GetInstance().GetTotalPoints() * stageLevel;
                    // The integer Random.Range excludes its upper bound. With stageLevel 1 and 0
                    // points, currentCoin is 17, so the gold is 17 to 33.
                    int listCoin = Random.Range(currentCoin, (int)(currentCoin * 2f));
                    AddMessage(StringDecoder.nzi(""), string.Format(StringDecoder.nzi(""), listCoin), null);
                    AddMessage(StringDecoder.nzi(""), StringDecoder.nzi(""), null);
                    host.GetCurrentTeam().AddGold(listCoin);
                }
                else
                {
                    AddMessage(StringDecoder.nzi(""), StringDecoder.nzi(""), null);
                }
                return;
            default:
            {
                Combatant selectedItem = CardFactory.GetInstance().CreateCard(type, 0, -1, false, 1f);
                string choiceText = clickNum == 1 ? StringDecoder.nzi("") : StringDecoder.nzi("");
                // Only these two texts get a recruit prompt. Every other text creates a card and
                // shows nothing.
                if (type == StringDecoder.nzi("") || type == StringDecoder.nzi(""))
                {
                    AddMessage(selectedItem.imgName, StringDecoder.nzi(""), null);
                    AddChoice(new string[] { StringDecoder.nzi(""), choiceText, StringDecoder.nzi("") }).OptionSelected += new OptionSelectedHandler((index, buttons) =>
                    {
                        switch (index)
                        {
                            case 1:
                                AppConfig.CurrentProfile = BattleKind.uw;
                                if (clickNum == 1)
                                {
                                    ReplaceTeam(clickNum, new string[] { selectedItem.name });
                                    return;
                                }
                                ShowTeamPanel(clickNum, new string[] { selectedItem.name, emptySlot, emptySlot });
                                return;
                            case 2:
                                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code57, selectedItem);
                                return;
                        }
                    });
                }
                break;
            }
        }
    }

    public override void OnPhaseChanged(EventBus.EventKind kind, object data)
    {
        base.OnPhaseChanged(kind, data);
        // Code78 marks the end of a team battle. Non-null data means the battle was won, and null
        // means the run ended.
        if (kind == EventBus.EventKind.Code78)
        {
            if (data != null)
            {
                // The cast throws InvalidCastException unless data is a TileGroup.
                _ = (TileGroup)data;
                currentTeamIndex++;
                // With five teams, winning the fifth moves the index to 6. That exceeds Count and
                // pays out the run through addNPCDialogueText.
                if (currentTeamIndex > teams.Count)
                {
                    AddMessage(StringDecoder.nzj(""), StringDecoder.nzj(""), new DialogueCallback(addNPCDialogueText));
                    EnterStage();
                }
                else
                {
                    // Between teams the callback shows the next team through getNPCDialogueText.
                    AddMessage(StringDecoder.nzj(""), StringDecoder.nzj("BKys") + currentTeamIndex + StringDecoder.nzj("BbOi"), new DialogueCallback(getNPCDialogueText));
                }
                view.Refresh();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code77, null);
                return;
            }
            // On a null result, resultIndex counts the teams already beaten. The overlay appears
            // only if at least one was.
            int resultIndex = currentTeamIndex - 1;
            AddMessage(StringDecoder.nzj(""), StringDecoder.nzj("") + resultIndex + StringDecoder.nzj("BbOi"), new DialogueCallback(() =>
            {
                if (resultIndex > 0)
                {
                    host.LoadingOverlay.Show(StringDecoder.nze("") + (lastResults.Length / 2) + StringDecoder.nze(""), lastResults.Length / 2, lastResults, null);
                }
            }));
            EnterStage();
            view.Refresh();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code77, null);
        }
    }

    private void onCubeTipReply(int aneventType, List<Button> buttons)
    {
        // While a pendingNode exists, any reply just advances sequenceIndex and offers navigation.
        if (pendingNode != null)
        {
            sequenceIndex++;
            ((StageNavigator)(object)parent).OfferNavigation();
            return;
        }
        switch (aneventType)
        {
            case 0:  ((StageNavigator)(object)parent).OfferNavigation();  break;
            case 1:
                if (goldDelta > 0)
                {
                    if (host.GetCurrentTeam().sed < goldDelta)
                    {
                        AddMessage(speakerName, string.Format(StringDecoder.nzk(""), goldDelta), null);
                        this.EnterStage();
                        return;
                    }
                }
                else if (host.GetCurrentTeam().sed > -goldDelta)
                {
                    AddMessage(speakerName, string.Format(StringDecoder.nzk(""), -goldDelta), null);
                    this.EnterStage();
                    return;
                }
                // Reached when the sed check passes. The message offers the fight at the reward
                // fee.
                AddMessage(speakerName, string.Format(StringDecoder.nzk(""), reward), null);
                AddMessage(speakerName, StringDecoder.nzk(""), null);
                AddChoice(new string[] { StringDecoder.nzk("trS/6LWC5LuW"), StringDecoder.nzk("ua6X5LqG") }).OptionSelected += new OptionSelectedHandler(onFightTipReply);
                break;
            case 2:
            {
                lastResults = null;
                // For example, a reward of 200 gives a team-run cost of 120. The int cast
                // truncates any fraction.
                int goldCost = (int)(reward * 0.6f);
                // A speaker whose city id is in the saved recent names cannot be fought again
                // until that list is cleared.
                if (SaveManager2.GetInstance().GetRecentNames().Contains(speaker.GetCityId()))
                {
                    AddMessage(speakerName, StringDecoder.nzk(""), null);
                    this.EnterStage();
                    return;
                }
                AddMessage(StringDecoder.nzk(""), StringDecoder.nzk(""), null);
                AddMessage(speakerName, string.Format(StringDecoder.nzk(""), goldCost), null);
                AddChoice(new string[] { StringDecoder.nzk("ubuZ") + goldCost + StringDecoder.nzk("urik"), StringDecoder.nzk("ua6X5LqG") }).OptionSelected += new OptionSelectedHandler((choice, choiceButtons) =>
                {
                    switch (choice)
                    {
                        case 0:
                            if (host.GetCurrentTeam().GetGold() >= goldCost)
                            {
                                // Paying restarts the run at team 1 and mutes sound. refreshTeam
                                // then rebuilds and shows the teams. EnterStage turns sound back
                                // on.
                                host.GetCurrentTeam().AddGold(-goldCost);
                                currentTeamIndex = 1;
                                AppConfig.IsSoundMuted = true;
                                AddMessage(StringDecoder.nza(""), StringDecoder.nza(""), new DialogueCallback(refreshTeam));
                                return;
                            }
                            host.DialogPanel.ShowDialog(StringDecoder.nza(""), true);
                            return;
                        case 1:
                            AddMessage(StringDecoder.nza(""), StringDecoder.nza(""), null);
                            return;
                    }
                });
                this.EnterStage();
                break;
            }
            case 3:
                // Option 3 sets the Ui labels to the stage's giftAmount.
                LabelProvider.GetInstance().SetLabels(UpgradeKind.Ui, giftAmount);
                break;
        }
    }

    private void onFightTipReply(int aneventType, List<Button> buttons)
    {
        switch (aneventType)
        {
            case 0:
                // Paying the reward fee marks the team as entered. Without enough gold an error
                // dialog appears and the menu is shown again.
                if (host.GetCurrentTeam().GetGold() >= reward)
                {
                    host.GetCurrentTeam().AddGold(-reward);
                    host.GetCurrentTeam().SetIsEnter(1);
                    return;
                }
                host.DialogPanel.ShowDialog(StringDecoder.nzl(""), true);
                this.EnterStage();
                return;
            case 1:
                AddMessage(StringDecoder.nzl(""), StringDecoder.nzl(""), null);
                this.EnterStage();
                return;
        }
    }


    private void refreshTeam()
    {
        // Clearing forces ShowCurrentTeam to call BuildTeams again, so AddTeam re-filters against
        // the current team.
        teams.Clear();
        ShowCurrentTeam();
    }

    private void addNPCDialogueText()
    {
        host.LoadingOverlay.Show(StringDecoder.nzm("") + (lastResults.Length / 2) + StringDecoder.nzm(""), lastResults.Length / 2, lastResults, null);
        // Takes the text after the first '+' in lastResults[1]. For example, "x+45" gives 45 / 10
        // + 1 = 5 coins. int.Parse throws if that piece is not an integer.
        int randomCoin = int.Parse(lastResults[1].Split(new char[] { '+' })[1]) / 10 + 1;
        SaveManager2.GetInstance().AddCoins(randomCoin);
        SaveManager2.GetInstance().AddRecentName(speaker.GetCityId());
        // Once the recent names reach the number of descriptors, the list resets, one total point
        // is added, and the bonus is 150 times the new total. With 2 points that is 300.
        if (SaveManager2.GetInstance().GetRecentNames().Count >= NameGenerator2.GetInstance().Descriptors.Count)
        {
            SaveManager2.GetInstance().ClearRecentNames();
            SaveManager2.GetInstance().AddTotalPoints(1);
            SaveManager2.GetInstance().AddCoins(150 * SaveManager2.GetInstance().GetTotalPoints());
            host.DialogPanel.ShowDialog(string.Format(StringDecoder.nzm(""), randomCoin, (150 * SaveManager2.GetInstance().GetTotalPoints())), true);
            return;
        }
        host.DialogPanel.ShowDialog(StringDecoder.nzm("IY635b6X") + randomCoin + StringDecoder.nzm("LK6d55+z"), true);
    }
    private void getNPCDialogueText()
    {
        // Invoked after the between-teams message, so the next team appears only once that message
        // is done.
        this.ShowCurrentTeam();

    }
}
