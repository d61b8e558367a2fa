/*
 * Fills a combatant's Backpack with generated item names the first time PopulateBag sees that
 * combatant. ActiveState turns proficiency, experience and level into a tier. GetName and
 * GetMenPai use that tier to index fixed name tables, and random rolls choose between paired
 * entries and add extra items. The lazily created singleton also keeps Groups and Categories, two
 * Hashtable maps from a name to a string list, which InitNameList and InitNicknameList fill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 人名库
public class NameGenerator
{
    private static NameGenerator instance;

    /// <summary>
    /// Values are List&lt;string&gt;. A missing key gives null from the Hashtable indexer, and
    /// GetGroup and GetCategory pass that null through after the cast.
    /// </summary>
    public Hashtable Groups = new Hashtable();
    public Hashtable Categories = new Hashtable();
    public List<string> ExtraNames = new List<string>();

    #region 姓
    /// <summary>
    /// GetName indexes each eight-entry table with 2×tier or 2×tier+1, so tiers 0 to 3 cover
    /// indices 0 to 7.
    /// </summary>
    private string[] firstName = new string[]
    {
        StringDecoder.nfv(""), StringDecoder.nfv("hpiU5YmR"), StringDecoder.nfv("hqOO5rSb5YmR"), StringDecoder.nfv(""),
        StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv("iJu05pqu5YmR"), StringDecoder.nfv("")
    };

    private string[] lastName = new string[]
    {
        StringDecoder.nfv("hpOB5YiA"), StringDecoder.nfv("iryv5YiA"), StringDecoder.nfv(""), StringDecoder.nfv("hpuq6Iie5YiA"),
        StringDecoder.nfv("iKC05qOY5YiA"), StringDecoder.nfv("iaKF55eV5YiA"), StringDecoder.nfv("ipCr57ud5YiA"), StringDecoder.nfv("iZeg5b+D5YiA")
    };
    #endregion

    #region 名
    private string[] sexAName = new string[]
    {
        StringDecoder.nfv("hpOB5p6q"), StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv(""),
        StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv("")
    };

    private string[] sexBName = new string[]
    {
        StringDecoder.nfv("iriD5omL5aWX"), StringDecoder.nfv("iLqx5omL5aWX"), StringDecoder.nfv(""), StringDecoder.nfv(""),
        StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv("iqSp6ZSB5omL5aWX")
    };

    private string[] sexCName = new string[]
    {
        StringDecoder.nfv("hpOB5ouz5aWX"), StringDecoder.nfv("iJqu5ouz5aWX"), StringDecoder.nfv("iLK+6ZKi5ouz5aWX"), StringDecoder.nfv("iJuY6JuH5ouz5aWX"),
        StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv("")
    };

    private string[] sexDName = new string[]
    {
        StringDecoder.nfv(""), StringDecoder.nfv("iryv5byT"), StringDecoder.nfv(""), StringDecoder.nfv(""),
        StringDecoder.nfv("ibWB5pyo5byT"), StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv("hpy457ud5byT")
    };

    /// <summary>
    /// GetMenPai indexes these four-entry tables directly by the tier, 0 to 3.
    /// </summary>
    private string[] manSexAName = new string[]
    {
        StringDecoder.nfv("iriD6KGj"), StringDecoder.nfv("h7276KGM6KGj"), StringDecoder.nfv(""), StringDecoder.nfv("")
    };

    private string[] manSexCName = new string[]
    {
        StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv(""), StringDecoder.nfv("")
    };

    private string[] manSexDName = new string[]
    {
        StringDecoder.nfv("hpOB5oiY6ZOg"), StringDecoder.nfv("iqKo6aOO5oiY6ZOg"), StringDecoder.nfv(""), StringDecoder.nfv("")
    };

    /// <summary>
    /// Every school here has its own case in GetName, so the recursive call from the default branch
    /// returns on its next step.
    /// </summary>
    private SkillSchool[] stList = new SkillSchool[]
    {
        SkillSchool.Sword, SkillSchool.Blade, SkillSchool.Spear, SkillSchool.Staff, SkillSchool.Firearm, SkillSchool.Ranged
    };
    #endregion

    private NameGenerator()
    {
        ExtraNames.Add(StringDecoder.nfv(""));
        ExtraNames.Add(StringDecoder.nfv(""));
        ExtraNames.Add(StringDecoder.nfv("iZiO55uu5Li5"));
    }

    /// <summary>
    /// Returns -1 to 3. With ProLevel 0 the tier depends on experience alone: 30 or more gives 1,
    /// under 10 gives -1, and anything else gives 0. For example, ProLevel 2, level 4 and
    /// experience 50 fail the first test below (level under 6) and get 2 from the second.
    /// </summary>
    private int ActiveState(Combatant player)
    {
        int state = 0;
        if (player.GetProLevel() == 0)
        {
            if (player.GetExperienceLevel() >= 30)
                return 1;
            else if (player.GetExperienceLevel() < 10)
                return -1;
            else
                return 0;
        }
        // The checks run from the highest tier down, so the first match wins: experience 80 at
        // level 7 gives 3, even though it also meets the lower thresholds.
        if (player.GetLevel() >= 6 && player.GetExperienceLevel() >= 75)
            state = 3;
        else if (player.GetProLevel() > 0 && player.GetExperienceLevel() >= 45)
            state = 2;
        else if (player.GetExperienceLevel() >= 20)
            state = 1;
        return state;
    }

    /// <summary>
    /// Picks the table by school and the entry by tier plus a random parity. Hidden instead rolls a
    /// separate ten-way draw.
    /// </summary>
    public string GetName(SkillSchool sType, Combatant player)
    {
        int activeState = ActiveState(player);
        // A tier of -1 would become index -2 or -1 in InseartPlayerStateRandom, so it is folded
        // into tier 0.
        if (activeState == -1)
            activeState = 0;
        int playerStateRandom = InseartPlayerStateRandom(activeState);
        switch (sType)
        {
            case SkillSchool.Sword:
                return firstName[playerStateRandom];
            case SkillSchool.Blade:
                return lastName[playerStateRandom];
            case SkillSchool.Spear:
                return sexAName[playerStateRandom];
            case SkillSchool.Staff:
                return sexBName[playerStateRandom];
            case SkillSchool.Firearm:
                return sexCName[playerStateRandom];
            case SkillSchool.Ranged:
                return sexDName[playerStateRandom];
            case SkillSchool.Hidden:
                string title=null;
                // The key is 0 to 9, but only 0 to 4 set a title, so about half of these calls
                // return null.
                int key = UnityEngine.Random.Range(0, 10);
                switch (key)
                {
				case 0:
					title = StringDecoder.nfw("apy56Zuz5by5");
                        break;
                    case 1:
					title = StringDecoder.nfw("");
                        break;
                    case 2:
					title = StringDecoder.nfw("Za+S6KKW6ZKI");
                        break;
                    case 3:
					title = StringDecoder.nfw("aqOe6ZWW");
                        break;
                    case 4:
					title = StringDecoder.nfw("apOB56CC57KJ");
                        break;
                }
                return title;
			default:
                return GetName(stList[UnityEngine.Random.Range(0, stList.Length - 1)], player);
        }
    }

    /// <summary>
    /// Returns null for tier -1 or for a menPai that matches no branch. Otherwise the tier, 0 to 3,
    /// indexes a four-entry table.
    /// </summary>
    private string GetMenPai(Combatant player)
    {
        int activeState = ActiveState(player);
        if (activeState == -1)
            return null;
        string menPai = player.menPai;
		if (menPai == StringDecoder.nfx(""))
            return manSexCName[activeState];
		else if (menPai == StringDecoder.nfx(""))
            return manSexAName[activeState];
		else if (menPai == StringDecoder.nfx(""))
            return manSexAName[activeState];
		else if (menPai == StringDecoder.nfx(""))
            return manSexCName[activeState];
		else if (menPai == StringDecoder.nfx(""))
            return manSexDName[activeState];
		else if (menPai == StringDecoder.nfx(""))
            return manSexDName[activeState];
        return null;
    }

    /// <summary>
    /// The int overload of Range(0, 10) yields 0 to 9. Values 6 to 9 (four in ten) give the even
    /// index 2a, and 0 to 5 give 2a+1, so tier 3 maps to index 6 or 7.
    /// </summary>
    private int InseartPlayerStateRandom(int a)
    {
        if (UnityEngine.Random.Range(0, 10) > 5)
            return a * 2;
        else
            return a * 2 + 1;
    }

    /// <summary>
    /// Runs once per combatant: a non-null records means the bag was already filled. The Backpack
    /// is created before the Roam check, so roaming combatants keep an empty bag and are not filled
    /// later.
    /// </summary>
    public void PopulateBag(Combatant player)
    {
        if (player.records != null) return;
        player.records = new Backpack();
        if (player.GetMode() == AiMode.Roam) return;
        List<Building> sTypeList = player.GetPrimaryLinks();
        string menpai = GetMenPai(player);
        if (menpai != null)
            player.records.AddItem(menpai, 1);
        if (sTypeList.Count > 0)
        {
            // Repeats for BoardSize - 2 rounds, adding one generated name per linked building in
            // each round. With three links and a board size of 6, that makes 12 AddItem calls.
            // Buildings owned by Hidden add 1000 units per call.
            for (int i = 0; i < GameTuning.BoardSize - 2; i++)
            {
                foreach (var t in sTypeList)
                {
                    if (t.Owner == SkillSchool.Hidden)
                        player.records.AddItem(GetName(t.Owner, player), 1000);
                    else
                        player.records.AddItem(GetName(t.Owner, player), 1);
                }
            }
        }
        else
        {
			player.records.AddItem(StringDecoder.nfy("9ZOB5YiA"), 1);
        }
        // Rolls 4 to 9 out of 0 to 9 give a six-in-ten chance of an ExtraNames entry with 1 to 4
        // units, because the int upper bound is exclusive. Otherwise a fixed item is added with 1
        // to 3 units.
        if (UnityEngine.Random.Range(0, 10) > 3)
        {
            player.records.AddItem(ExtraNames[UnityEngine.Random.Range(0, ExtraNames.Count)],
                UnityEngine.Random.Range(1, 5));
        }
        else
        {
            player.records.AddItem(StringDecoder.nfy(""),
                (UnityEngine.Random.Range(1, 4)));
        }
        // Always adds one more ExtraNames entry, which may repeat the one just added.
        player.records.AddItem(ExtraNames[UnityEngine.Random.Range(0, ExtraNames.Count)],
            UnityEngine.Random.Range(1, 5));
    }

    public List<string> GetGroup(string name)
    {
        if (name == null) return null;
        return (List<string>)Groups[name];
    }

    public List<string> GetCategory(string name)
    {
        if (name == null) return null;
        return (List<string>)Categories[name];
    }

    /// <summary>
    /// Hashtable.Add throws ArgumentException if the name is already a key, so each group name can
    /// be registered only once.
    /// </summary>
    private void InitNameList(string name, params string[] items)
    {
        List<string> newNameList = new List<string>();
        foreach (var i in items)
        {
            newNameList.Add(i);
        }
        Groups.Add(name, newNameList);
    }

    /// <summary>
    /// Works the same way as InitNameList but writes to Categories.
    /// </summary>
    private void InitNicknameList(string name, params string[] names)
    {
        List<string> newNickList = new List<string>();
        foreach (var i in names)
        {
            newNickList.Add(i);
        }
        Categories.Add(name, newNickList);
    }

    public static NameGenerator GetInstance()
    {
        if (instance == null)
            instance = new NameGenerator();
        return instance;
    }

    public void Refresh()
    {
    }

    #region 队伍
    /// <summary>
    /// Builds a named team from the given names. Each card is created, added to the active members
    /// and then locked.
    /// </summary>
    private Core.Utils.Team InitBottomTeam(string teamName, params string[] nams)
    {
        Core.Utils.Team team = new Core.Utils.Team();
        team.name = teamName;
		foreach (var na in nams) {
			Combatant newPlayer = CardFactory.GetInstance().CreateCard(na, 0, -1, false, 1f);
			team.GetActiveMembers().Add(newPlayer);
			newPlayer.isLocked = true;
		}

        return team;
    }
    #endregion
}
