/*
 * Lets the player choose the followers of the current city, editing the session's suicongs list in
 * place. A Code50 event binds followerNames to that list, sets maxFollowers from the city's pro
 * level and rebuilds the toggles. Two counters add or remove generic followers whose names are
 * built from the city's menPai, and each toggle adds or removes a named unit from GetBetterUnits.
 * Every add is refused once the list holds maxFollowers names. Start wires the buttons, which use
 * followerNames, so a Code50 event has to arrive before any click.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

public class SuiconPanel :PanelBase
{
	public Transform mainCounter;
	public Transform secondaryCounter;
	public Transform spareRoot;
	public Transform ToggleListRoot;
	public Toggle SuiconToggle;
	/// <summary>
	/// The same List object as the session's suicongs, so edits here change the session directly.
	/// </summary>
	List<string> followerNames;
	/// <summary>
	/// Two per pro level for levels 1 to 6 and 14 for levels 7 and 8; other levels leave the
	/// previous value, and zero keeps the panel closed.
	/// </summary>
	int maxFollowers;
	/// <summary>
	/// Count of followers at pro level 0 and at pro level 1 in followerNames, recomputed by
	/// RebuildSuiconToggles.
	/// </summary>
	int mainCount;
	int secondaryCount;
    void Start()
    {
        // The first listener on each counter decrements it and removes one generic name;
        // List.Remove drops only the first match.
        mainCounter.Find(StringDecoder.opq("")).GetComponent<Button>().onClick.AddListener(() =>
        {
            if (mainCount > 0)
            {
                mainCount--;
                followerNames.Remove(StringDecoder.opt("1F8=") + context.GetCurrentCity().menPai + StringDecoder.opt(""));
                mainCounter.Find(StringDecoder.opt("")).GetComponent<Text>().text = string.Empty + mainCount;
            }
        });
        mainCounter.Find(StringDecoder.opq("")).GetComponent<Button>().onClick.AddListener(() =>
        {
            if (followerNames.Count >= maxFollowers)
            {
                context.Dialog.ShowDialog("你一个人不可能教超过" + maxFollowers + StringDecoder.opu("tLiq6ZqP5LuO"), true);
            }
            else
            {
                mainCount++;
                followerNames.Add(StringDecoder.opu("Pl8=") + context.GetCurrentCity().menPai + StringDecoder.opu("tbyf5a2Q"));
                mainCounter.Find(StringDecoder.opu("BGV4dA==")).GetComponent<Text>().text = string.Empty + mainCount;
            }
        });
        secondaryCounter.Find(StringDecoder.opq("")).GetComponent<Button>().onClick.AddListener(() =>
        {
            if (secondaryCount > 0)
            {
                secondaryCount--;
                followerNames.Remove(StringDecoder.opv("kl8=") + context.GetCurrentCity().menPai + StringDecoder.opv("FaKG6Zif"));
                secondaryCounter.Find(StringDecoder.opv("qGV4dA==")).GetComponent<Text>().text = string.Empty + secondaryCount;
            }
        });
        // Secondary followers also need the city's pro level above 1, checked after the capacity
        // limit.
        secondaryCounter.Find(StringDecoder.opq("")).GetComponent<Button>().onClick.AddListener(() =>
        {
            if (followerNames.Count >= maxFollowers)
            {
                context.Dialog.ShowDialog("你一个人不可能教超过" + maxFollowers + StringDecoder.opw("rriq6ZqP5LuO"), true);
            }
            else if (context.GetCurrentCity().GetProLevel() <= 1)
            {
                context.Dialog.ShowDialog("一个人只有在二转或者二转以上的阶段，才能教女徒弟。", true);
            }
            else
            {
                secondaryCount++;
                followerNames.Add(StringDecoder.opw("JF8=") + context.GetCurrentCity().menPai + StringDecoder.opw("o6KG6Zif"));
                secondaryCounter.Find(StringDecoder.opw("")).GetComponent<Text>().text = string.Empty + secondaryCount;
            }
        });
        // The toggle starts from the session's hasSuicong flag, and every change is written back
        // to it.
        this.SuiconToggle.isOn = context.GetSession().hasSuicong;
        SuiconToggle.onValueChanged.AddListener(delegate (bool vl)
        {
            this.context.GetSession().hasSuicong = vl;
        });
    }

    public override void OnPanelEvent(EventBus.EventKind kind, object data)
    {
        if (kind == EventBus.EventKind.Code50)
        {
            this.followerNames = context.GetSession().suicongs;
            Combatant pc = context.GetCurrentCity();
            // Pro level sets the follower cap, for example level 3 allows 6 and level 8 allows 14.
            switch (pc.GetProLevel())
            {
                case 1:
                    this.maxFollowers = 2;
                    break;
                case 2:
                    this.maxFollowers = 4;
                    break;
                case 3:
                    this.maxFollowers = 6;
                    break;
                case 4:
                    this.maxFollowers = 8;
                    break;
                case 5:
                    this.maxFollowers = 10;
                    break;
                case 6:
                    this.maxFollowers = 12;
                    break;
                case 7:
                case 8:
                    this.maxFollowers = 14;
                    break;
            }
            if (this.maxFollowers == 0)
            {
                context.Dialog.ShowDialog(StringDecoder.opr(""), true);
                return;
            }
            gameObject.SetActive(true);
            RebuildSuiconToggles();
        }
    }

    void Update()
    {
	}

    /// <summary>
    /// Recounts the counters from the current follower list, then makes one toggle for each unit
    /// from GetBetterUnits. Each toggle starts on when its unit's name is already a follower, so
    /// saved picks show as selected.
    /// </summary>
    public void RebuildSuiconToggles()
    {
        GameUtils.DestroyAllChildren(this.ToggleListRoot);
        this.mainCount = 0;
        this.secondaryCount = 0;
        List<string> list = UnitCatalog.GetInstance().GetBetterUnits(context.GetCurrentCity());
        for (int i = 0; i < this.followerNames.Count; i++)
        {
            // Builds a Combatant for each follower name only to read its pro level; levels above 1
            // count toward neither counter but still count toward maxFollowers.
            Combatant pc = CardFactory.GetInstance().CreateCard(this.followerNames[i], 0, -1, false, 1f);
            int proLevel = pc.GetProLevel();
            if (proLevel != 0)
            {
                if (proLevel == 1)
                {
                    this.secondaryCount++;
                }
            }
            else
            {
                this.mainCount++;
            }
            this.mainCounter.Find(StringDecoder.ops("")).GetComponent<Text>().text = string.Empty + this.mainCount;
            this.secondaryCounter.Find(StringDecoder.ops("")).GetComponent<Text>().text = string.Empty + this.secondaryCount;
        }
        for (int j = 0; j < list.Count; j++)
        {
            Combatant character = CardFactory.GetInstance().CreateCard(list[j], 0, -1, false, 1f);
            GameObject gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.ops(""));
			Toggle toggle=gameObject.GetComponent<Toggle>();

            gameObject.transform.SetParent(this.ToggleListRoot);
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.Find(StringDecoder.ops("")).GetComponent<Text>().text = character.name;
            // Set before the listener is added, so the initial state does not add a name.
            toggle.isOn = this.followerNames.Contains(character.name);
            toggle.onValueChanged.AddListener(delegate (bool vl)
            {
                if (vl)
                {
                    if (this.followerNames.Count >= this.maxFollowers)
                    {
                        this.context.Dialog.ShowDialog("你一个人不可能教超过" + this.maxFollowers + StringDecoder.opp("WLiq6ZqP5LuO"), true);
                        // Turning the toggle back off fires this listener again with false, which
                        // runs Remove for the name.
                        toggle.isOn = false;
                    }
                    else
                    {
                        this.followerNames.Add(character.name);
                    }
                }
                else
                {
                    this.followerNames.Remove(character.name);
                }
            });
            // The detail button opens HelpPanel for the Combatant built for this row.
            toggle.transform.Find(StringDecoder.ops("")).Find(StringDecoder.ops("")).GetComponent<Button>().onClick.AddListener(() =>
            {
                context.HelpPanel.ShowDetail(character, false);
            });
        }
    }
}
