/*
 * Keeps one shared catalog that maps sect names (menPai) to ordered lists of unit names held on
 * the session, and picks units, sects and labels from those lists for the current city. Initialize
 * must run first because almost every method reads the session and current city through the stored
 * GameScreen; it seeds labels, map names, unit lists and the kts list once per instance.
 * ResolveNames builds each name's card through CardFactory and reorders a list by ascending
 * GetSkillPower, and the pickers then walk those lists from the strong end. MoveToMenu and
 * TryEscapeMenu shift units between sect lists and record them in mpRenMap through SaveName.
 * PickUnits, SelectUnits and GetBetterUnits all return the same shared results list, so each call
 * overwrites what an earlier call returned.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class UnitCatalog
{
    /// <summary>
    /// Created on the first GetInstance call and reused after that.
    /// </summary>
    private static UnitCatalog instance;

    /// <summary>
    /// Assigned by Initialize; every session and city lookup goes through it, so Initialize must
    /// run before those methods are called.
    /// </summary>
    private GameScreen screen;

    /// <summary>
    /// Reset and recounted by each PickEligible call, so it holds the candidate count from the
    /// latest call only.
    /// </summary>
    public int EligibleCount = 0;

    /// <summary>
    /// Guards the one-time seeding in Initialize; later calls only rebind the screen, fill mpZmMap
    /// if it is empty and refresh progress.
    /// </summary>
    private bool initialized = false;

    /// <summary>
    /// Six entries added by Initialize; SaveName stores a unit's position in this list, using 0
    /// when its menPai is absent.
    /// </summary>
    public List<string> Labels = new List<string>();
    /// <summary>
    /// Keyed by the first argument of AddGroup, each value a list of the remaining arguments; a
    /// repeated key replaces the earlier list.
    /// </summary>
    public Hashtable Groups = new Hashtable();
    /// <summary>
    /// One two-way table per AddPairs call, in call order; ResolveEntry chooses a table by the
    /// session's gxIndex.
    /// </summary>
    private List<Hashtable> pairMaps = new List<Hashtable>();

    /// <summary>
    /// Holds the lists that EnsureUnitMaps builds when called with template true; GetSortedUnits
    /// reads it, and its count decides whether EnsureUnitMaps builds anything.
    /// </summary>
    private Hashtable templateMap = new Hashtable();

    /// <summary>
    /// Fixed sect names that serve as the default MapNames and as the candidate pool for
    /// ResolveEntry and PickRandomSlot.
    /// </summary>
    public string[] Slots = new string[] {
        "聚气弟子",
        "炼体弟子",
        "筑基弟子",
        "七杀门弟子",
        "破山弟子",
        "佛门弟子",
        };

    /// <summary>
    /// Shared output buffer that several pickers clear and refill.
    /// </summary>
    private List<string> results = new List<string>();

    /// <summary>
    /// Rebuilt by each TryEscapeMenu call to count the city sect's low-vigor units.
    /// </summary>
    private List<Combatant> weakUnits = new List<Combatant>();

    public enum ViewMode
    {
        Standard,
        Extended,
    }

    /// <summary>
    /// Private, so instances come only from GetInstance. The order of the AddPairs calls fixes
    /// which gxIndex each pair table answers to.
    /// </summary>
    private UnitCatalog()
    {
       
        AddGroup(
            StringDecoder.ngn("")
            , StringDecoder.ngn("")
            , StringDecoder.ngn("")
            , StringDecoder.ngn("")
            , StringDecoder.ngn("")
            , StringDecoder.ngn("6LKJ56OQ")
            , StringDecoder.ngn("")

            );

        AddGroup(
            StringDecoder.ngn("")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("5ouP6Iul5qe/")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("")
          );

        AddGroup(
          StringDecoder.ngn("")
          , StringDecoder.ngn("6YeV5peL")
          , StringDecoder.ngn("6YeV5769")
          , StringDecoder.ngn("6YeV6Iq3")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("")
          );

        AddGroup(
          StringDecoder.ngn("")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("662k5pif")
          , StringDecoder.ngn("6LWB5YWJ")
          , StringDecoder.ngn("6ril5pyU")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("")
          );

        AddGroup(
          StringDecoder.ngn("")
          , StringDecoder.ngn("5ouP5aaN")
          , StringDecoder.ngn("66ec5LqR")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("56OO5Yed")
          , StringDecoder.ngn("64eM57yo")
          );

        AddGroup(
          StringDecoder.ngn("")
          , StringDecoder.ngn("6aem6Z+z")
          , StringDecoder.ngn("6LKJ6aao5YS/")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("")
          , StringDecoder.ngn("666L6YGl")
          , StringDecoder.ngn("6ric5pa55byI")
          );
        AddPairs(
            StringDecoder.ngn("")
            , StringDecoder.ngn("")
            , StringDecoder.ngn("")
            );

        AddPairs(
            StringDecoder.ngn("")
            , StringDecoder.ngn("")
            , StringDecoder.ngn("5pyA6YGT5YmR6ZeofOeHleWtkOmXqA==")
            );

        AddPairs(
            StringDecoder.ngn("")
            , StringDecoder.ngn("")
            , StringDecoder.ngn("")
            );

    }

    /// <summary>
    /// Finds a's partner in the pair table selected by gxIndex and returns that sect's stats with
    /// its name set. When the partner is the player's own city sect, it instead scans Slots for the
    /// sect with the most coins, skipping a and the city sect. The very low starting value lets the
    /// first qualifying slot win. Example: coins 120, 300 and 50 give the 300 sect. If no slot
    /// qualifies, the city sect's stats are returned.
    /// </summary>
    public PlayerStats ResolveEntry(string a)
    {
        string marenpai = (string)pairMaps[screen.GetSession().gxIndex][a];
        PlayerStats kf = screen.GetSession().GetSect(marenpai);
        kf.name = marenpai;
        if (marenpai == screen.GetCurrentCity().menPai)
        {
            int best = -999999999;
            foreach (string item in Slots)
            {
                PlayerStats stats = screen.GetSession().GetSect(item);
                if (item != a && item != screen.GetCurrentCity().menPai && stats.GetCoinsEarned() > best)
                {
                    best = stats.GetCoinsEarned();
                    kf = stats;
                    kf.name = item;

                }
            }
        }

        return kf;
    }

    /// <summary>
    /// Copies the params into a fresh list, so later changes to the caller's array do not reach the
    /// stored group.
    /// </summary>
    public void AddGroup(string key, params string[] names)
    {
        List<string> itemq = new List<string>();
        foreach (string s in names)
        {
            itemq.Add(s);
        }
        Groups[key] = itemq;
    }

    /// <summary>
    /// Splits each entry on '|' and links its first and last parts in both directions. Example:
    /// "A|B|C" stores A→C and C→A and drops B. An entry without '|' maps to itself.
    /// </summary>
    public void AddPairs(params string[] names)
    {
        Hashtable itemq = new Hashtable();
        foreach (string s in names)
        {
            string[] split = s.Split('|');
            itemq[split[0]] = split[split.Length - 1];
            itemq[split[split.Length - 1]] = split[0];
        }
        pairMaps.Add(itemq);
    }

    public Combatant GetCurrentItem()
    {
        return screen.GetSession().GetTeam();
    }

    /// <summary>
    /// Exact, case-sensitive match against the fixed Slots names.
    /// </summary>
    public bool IsSlot(string a)
    {
        foreach (string item in Slots)
        {
            if (item == a)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tests a against decoded constants in order, and the first match wins; returns null when
    /// nothing matches.
    /// </summary>
    public string MapKeyToLabel(string a)
    {
        if (a == StringDecoder.ngo("ab6Z5ZW45bSW"))
        {
            return StringDecoder.ngo("");
        }
        if (a == StringDecoder.ngo("aJyA6YGT5YmR6Zeo"))
        {
            return StringDecoder.ngo("82RqbWRpemk=");
        }
        if (a == StringDecoder.ngo(""))
        {
            return StringDecoder.ngo("6HlzemRpemk=");
        }
        if (a == StringDecoder.ngo(""))
        {
            return StringDecoder.ngo("");
        }
        if (a == StringDecoder.ngo(""))
        {
            return StringDecoder.ngo("");
        }
        if (a == StringDecoder.ngo(""))
        {
            return StringDecoder.ngo("");
        }
        return null;
    }

    /// <summary>
    /// Maps the team's menPai through three two-way comparisons; str stays null when no pair
    /// matches.
    /// </summary>
    public string GetCategory()
    {
        string str = null;
        string itemq = screen.GetSession().GetTeam().menPai;
        if (itemq == StringDecoder.ngp("") || itemq == StringDecoder.ngp("DJyA6YGT5YmR6Zeo"))
        {
            str = StringDecoder.ngp("");
        }
        else if (itemq == StringDecoder.ngp("") || itemq == StringDecoder.ngp(""))
        {
            str = StringDecoder.ngp("");
        }
        else if (itemq == StringDecoder.ngp("") || itemq == StringDecoder.ngp("DKGA5b2x5pWZ"))
        {
            str = StringDecoder.ngp("");
        }
        return str;
    }

    /// <summary>
    /// Compares the team's menPai in order; the fallback decodes the same input as the second
    /// branch, so an unmatched sect gets that branch's label.
    /// </summary>
    public string GetLabel()
    {
        string itemq = screen.GetSession().GetTeam().menPai;
        if (itemq == StringDecoder.ngq(""))
        {
            return StringDecoder.ngq("");
        }
        if (itemq == StringDecoder.ngq("vJyA6YGT5YmR6Zeo"))
        {
            return StringDecoder.ngq("vaOO5rSb5YmR");
        }
        if (itemq == StringDecoder.ngq(""))
        {
            return StringDecoder.ngq("");
        }
        if (itemq == StringDecoder.ngq(""))
        {
            return StringDecoder.ngq("");
        }
        if (itemq == StringDecoder.ngq(""))
        {
            return StringDecoder.ngq("");
        }
        if (itemq == StringDecoder.ngq(""))
        {
            return StringDecoder.ngq("");
        }

        return StringDecoder.ngq("vaOO5rSb5YmR");
    }

    /// <summary>
    /// First matching constant wins; unmatched input yields an empty string rather than null.
    /// </summary>
    public string MapCode(string a)
    {
        if (a == StringDecoder.ngr(""))
        {
            return StringDecoder.ngr("");
        }
        if (a == StringDecoder.ngr(""))
        {
            return StringDecoder.ngr("");
        }
        if (a == StringDecoder.ngr(""))
        {
            return StringDecoder.ngr("");
        }
        if (a == StringDecoder.ngr(""))
        {
            return StringDecoder.ngr("");
        }
        if (a == StringDecoder.ngr(""))
        {
            return StringDecoder.ngr("");
        }
        if (a == StringDecoder.ngr(""))
        {
            return StringDecoder.ngr("");
        }

        return "";
    }

    /// <summary>
    /// Keeps the map names that do not occur as a substring of a, so a can hold several names
    /// joined together. It then removes random entries until at most b remain. Example: six names,
    /// two found in a and b = 3 give four candidates, then one is dropped at random.
    /// </summary>
    public List<string> PickExcluding(string a, int b)
    {
        List<string> itemq = screen.GetSession().MapNames;
        List<string> itemw = new List<string>();
        for (int i = 0; i < itemq.Count; i++)
        {

            if (!a.Contains(itemq[i]))
            {
                itemw.Add(itemq[i]);
            }
        }

        while (itemw.Count > b)
        {
            itemw.RemoveAt(UnityEngine.Random.Range(0, itemw.Count));
        }

        return itemw;
    }
    /// <summary>
    /// Uniform pick among names other than a; UnityEngine.Random.Range with ints excludes the upper
    /// bound, so every index is valid. At least one other name must exist.
    /// </summary>
    public string PickRandomOther(string a)
    {
        List<string> itemq = screen.GetSession().MapNames;
        List<string> itemw = new List<string>();
        for (int i = 0; i < itemq.Count; i++)
        {

            if (itemq[i] != a)
            {
                itemw.Add(itemq[i]);
            }
        }
        return itemw[UnityEngine.Random.Range(0, itemw.Count)];
    }

    /// <summary>
    /// Builds two lists in one pass: sects under 400 coins, which may include the city's own sect,
    /// and every sect except the city's own as a fallback. Example: three low sects with b = 1
    /// leave one chosen at random; zero low sects return one random non-city sect instead.
    /// </summary>
    public List<string> PickLowLevel(string a, int b)
    {
        List<string> itemq = new List<string>();
        List<string> itemw = new List<string>();
        foreach (string name in screen.GetSession().MapNames)
        {
            if (((PlayerStats)(screen.GetSession().menpaiMap[name])).GetCoinsEarned() < 400)
            {
                itemq.Add(name);
            }

            if (name != screen.GetCurrentCity().menPai)
            {
                itemw.Add(name);
            }

        }
        while (itemq.Count > b)
        {
            itemq.RemoveAt(UnityEngine.Random.Range(0, itemq.Count));
        }

        if (itemq.Count == 0)
        {
            itemq.Add(itemw[UnityEngine.Random.Range(0, itemw.Count)]);
        }

        return itemq;
    }
    /// <summary>
    /// A candidate needs Score 0, fewer than 400 coins and must not be the city sect. If the map
    /// lookup gives null, i?.Score is null and the comparison is false, so GetCoinsEarned is not
    /// called on it. Returns null when no candidate exists.
    /// </summary>
    public string PickEligible()
    {
        EligibleCount = 0;
        List<string> itemq = new List<string>();
        foreach (string name in screen.GetSession().MapNames)
        {
            PlayerStats i = (PlayerStats)(screen.GetSession().menpaiMap[name]);
            if (i?.Score == 0 && i.GetCoinsEarned() < 400 && name != screen.GetCurrentCity().menPai)
            {
                itemq.Add(name);
                EligibleCount++;
            }
        }

        if (itemq.Count == 0)
        {
            return null;
        }
        return itemq[UnityEngine.Random.Range(0, itemq.Count)];
    }
    public string PickRandomSlot()
    {
        // Integer Range excludes the upper bound, so this is uniform over all Slots entries.
        return Slots[UnityEngine.Random.Range(0, Slots.Length)];

    }
    public Card CreateQuery()
    {
        // Builds a Hidden card for the team's current menPai.
        return Card.Create(screen, screen.GetSession().GetTeam().menPai, Card.CardKind.Hidden);
    }

    public GameScreen GetContext()
    {
        return screen;
    }

    /// <summary>
    /// The screen is rebound on every call, so the catalog follows the latest GameScreen even after
    /// the one-time seeding is done.
    /// </summary>
    public void Initialize(GameScreen a)
    {
        screen = a;
        if (!initialized)
        {
            initialized = true;
            Labels.Add(StringDecoder.ngs(""));
            Labels.Add(StringDecoder.ngs(""));
            Labels.Add(StringDecoder.ngs(""));
            Labels.Add(StringDecoder.ngs(""));
            Labels.Add(StringDecoder.ngs(""));
            Labels.Add(StringDecoder.ngs(""));
            // Default map names come from Slots only when the session list is empty.
            if (screen.GetSession().MapNames == null || screen.GetSession().MapNames.Count == 0)
            {
                foreach (string item in Slots)
                {
                    screen.GetSession().MapNames.Add(item);
                }
            }

            // With template false, EnsureUnitMaps writes the unit lists straight into the
            // session's mpUnitMap.
            if (screen.GetSession().mpUnitMap.Count == 0)
            {
                EnsureUnitMaps(false);
            }
            // Samples every sect list, sorts the combined sample by skill power and stores it as
            // kts. The suffix loop below edits the same list object, so the stored kts gets the
            // suffixes too.
            if (screen.GetSession().kts.Count == 0)
            {
                List<string> itemw = new List<string>();
                foreach (DictionaryEntry entry in screen.GetSession().mpUnitMap)
                {
                    itemw.AddRange(PickSample((List<string>)entry.Value));
                }
                ResolveNames(itemw);
                screen.GetSession().kts = itemw;

                // Entries get a tier number appended after the decoded separator. It starts at 5
                // and drops by one after every y = Count/5 entries, never below 1, and the last
                // entry gets 0. Example with 12 entries (y = 2): 5,5,4,4,3,3,2,2,1,1,1,0. With
                // fewer than 5 entries y is 0, so all but the last get 5.
                int y = screen.GetSession().kts.Count / 5;
                int ix = 5;
                int ie = 1;
                for (int i = 0; i < itemw.Count; i++)
                {
                    if (i == itemw.Count - 1)
                    {
                        itemw[i] += StringDecoder.ngs("") + 0;
                        break;
                    }
                    itemw[i] += StringDecoder.ngs("") + ix;
                    if (i == y * ie - 1)
                    {
                        ie += 1;
                        ix -= 1;
                        if (ix <= 0)
                        {
                            ix = 1;
                        }
                    }


                }
            }

        }

        // Runs outside the initialized guard, so an emptied mpZmMap is refilled on any later
        // Initialize. Add works here only because the map was just found empty.
        if (screen.GetSession().mpZmMap.Count == 0)
        {

            screen.GetSession().mpZmMap.Add(StringDecoder.ngs(""), StringDecoder.ngs(""));
            screen.GetSession().mpZmMap[StringDecoder.ngs("")] = StringDecoder.ngs("");
            screen.GetSession().mpZmMap[StringDecoder.ngs("")] = StringDecoder.ngs("");
            screen.GetSession().mpZmMap[StringDecoder.ngs("")] = StringDecoder.ngs("");
            screen.GetSession().mpZmMap[StringDecoder.ngs("")] = StringDecoder.ngs("");
            screen.GetSession().mpZmMap[StringDecoder.ngs("")] = StringDecoder.ngs("");

        }
        // Called on every Initialize so a city already at full progress is recorded at once.
        RefreshProgress();

    }

    /// <summary>
    /// Builds all six sect lists only while templateMap is empty. With template false the lists go
    /// to the session and templateMap stays empty, so the next call builds them again.
    /// </summary>
    public void EnsureUnitMaps(bool template)
    {
        if (templateMap.Count == 0)
        {



            AddUnitGroup(
            template,
                StringDecoder.ngt("ML6Z5ZW45bSW"),
                StringDecoder.ngt("MZme5q2m")
                , StringDecoder.ngt("MYuP5rOJ")
                , StringDecoder.ngt("")
                , StringDecoder.ngt("PIav5Y+z5Liw")
                , StringDecoder.ngt("MZCn56a+")
                , StringDecoder.ngt("MaKB5Yia")
                , StringDecoder.ngt("")
                , StringDecoder.ngt("")
                , StringDecoder.ngt("P52o6LaK")
                , StringDecoder.ngt("")
                , StringDecoder.ngt("P7KJ56OQ")
                , StringDecoder.ngt("")
                , StringDecoder.ngt("")
            );

            AddUnitGroup(
            template,
                StringDecoder.ngt("PoeV5a2Q6Zeo"),
                StringDecoder.ngt("PoeV5peL")
                , StringDecoder.ngt("PoeV5769")
                , StringDecoder.ngt("PoeV6Iq3")
                , StringDecoder.ngt("PoeV5piK5LqR")
                , StringDecoder.ngt("PoeV6aOe6LSk")
                , StringDecoder.ngt("")
                , StringDecoder.ngt("PoeV6YCN54S2")
                , StringDecoder.ngt("PoeV5aSp57+U")
            );
            AddUnitGroup(
            template,
                StringDecoder.ngt("")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("MYqx6Ze06JG1")
            , StringDecoder.ngt("MJ+p5Z2k")
            , StringDecoder.ngt("MaO05pa55oCd")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("MYuP6Iul5qe/")
            , StringDecoder.ngt("MZab6L+96aOO")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("MaO05raJ")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("")
                );


            AddUnitGroup(
            template,
                StringDecoder.ngt("MaGA5b2x5pWZ")
            , StringDecoder.ngt("MYGC5qKm")
            , StringDecoder.ngt("MYGC6a2F")
            , StringDecoder.ngt("MK2P6KW/6aOO")
            , StringDecoder.ngt("PK2k5pif")
            , StringDecoder.ngt("P7WB5YWJ")
            , StringDecoder.ngt("MbW15Lic5LqR")
            , StringDecoder.ngt("MKOe5b2x")
            , StringDecoder.ngt("MZC95pyI")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("Pbil5pyU")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("PIa354OI")
            );

            AddUnitGroup(
            template,
                StringDecoder.ngt("")
            , StringDecoder.ngt("MYuP5aaN")
            , StringDecoder.ngt("MJmI5pet")
            , StringDecoder.ngt("PKec5LqR")
            , StringDecoder.ngt("PJSQ54eD")
            , StringDecoder.ngt("PKea55G2")
            , StringDecoder.ngt("Pqem5rWF")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("MJyN6LaF")
            , StringDecoder.ngt("")
            , StringDecoder.ngt("MKOO5Yed")
            , StringDecoder.ngt("MaKB56yZ")
            , StringDecoder.ngt("PIeM57yo")
            , StringDecoder.ngt("")
            );

            AddUnitGroup(
           template,
               StringDecoder.ngt("MZyA6YGT5YmR6Zeo")
            , StringDecoder.ngt("")
           , StringDecoder.ngt("")
           , StringDecoder.ngt("Pqem6Z+z")
           , StringDecoder.ngt("MbS+6YGT5oms")
           , StringDecoder.ngt("")
           , StringDecoder.ngt("P7KJ6aao5YS/")
           , StringDecoder.ngt("")
           , StringDecoder.ngt("")
           , StringDecoder.ngt("")
           , StringDecoder.ngt("")
           , StringDecoder.ngt("")
           , StringDecoder.ngt("PIWs5Ya25qGT")
           , StringDecoder.ngt("PJSQ57ur5aKo")
           , StringDecoder.ngt("PK6L6YGl")
           , StringDecoder.ngt("")
           , StringDecoder.ngt("Pbic5pa55byI")
           , StringDecoder.ngt("Pous5a2k6KeJ")

               );
        }
    }
    /// <summary>
    /// Caps b at 18 and copies the template list for key itemq, or an empty one. It then trims at
    /// random with the caller's System.Random, so the same seed gives the same subset. Next it
    /// bubble-sorts by descending skill power and pads with placeholder names built from itemq
    /// until exactly b entries. Example: b = 20 becomes 18, and a 13-name template gives 13 sorted
    /// names plus 5 placeholders.
    /// </summary>
    public List<string> GetSortedUnits(System.Random a, int b, string itemq)
    {
        if (b > 18)
        {
            b = 18;
        }
        EnsureUnitMaps(true);
        List<string> itemw = (List<string>)templateMap[itemq] ?? new List<string>();
        List<string> itemr = new List<string>();
        foreach (string s in itemw)
        {
            itemr.Add(s);
        }
        while (itemr.Count > b)
        {
            itemr.RemoveAt(a.Next(0, itemr.Count));
        }
        for (int i = 0; i < itemr.Count; i++)
        {
            for (int j = 0; j < itemr.Count - i - 1; j++)
            {
                // Each comparison builds two fresh cards, so the cost grows with the square of the
                // list length.
                if (CardFactory.GetInstance().CreateCard(itemr[j], 0, -1, false, 1.0f).GetSkillPower() < CardFactory.GetInstance().CreateCard(itemr[j + 1], 0, -1, false, 1.0f).GetSkillPower())
                {
                    string itemq2 = itemr[j];
                    itemr[j] = itemr[j + 1];
                    itemr[j + 1] = itemq2;
                }
            }
        }

        while (itemr.Count < b)
        {
            itemr.Add(StringDecoder.ngu("0V8=") + itemq + StringDecoder.ngu("Wryf5a2Q"));
        }
        return itemr;
    }

    /// <summary>
    /// Starts at a random index 0–2 and steps a random 1–3. Because the loop stops before the final
    /// index, the list's last name is never sampled. From those samples it keeps the odd positions
    /// plus the last one. Example: five samples keep positions 1, 3 and 4.
    /// </summary>
    private List<string> PickSample(List<string> a)
    {
        List<string> e = new List<string>();
        for (int i = UnityEngine.Random.Range(0, 3); i < a.Count - 1; i += UnityEngine.Random.Range(1, 4))
        {
            e.Add(a[i] + StringDecoder.ngv("tTA="));
        }
        List<string> e2 = new List<string>();
        for (int i = 0; i < e.Count; i++)
        {
            if (i % 2 != 0 || i == e.Count - 1)
            {
                e2.Add(e[i]);
            }
        }

        return e2;
    }
    /// <summary>
    /// Once the city's proLv reaches GameTuning.DeckSize, the city name is stored under its menPai
    /// in mpZmMap, replacing any earlier value.
    /// </summary>
    public void RefreshProgress()
    {
        if (screen.GetCurrentCity() != null && screen.GetCurrentCity().proLv >= GameTuning.DeckSize)
        {
            screen.GetSession().mpZmMap[screen.GetCurrentCity().menPai] = screen.GetCurrentCity().name;
        }
    }
    // 判断某门派是否是玩家门派
    public bool IsCurrentMenu(string a)
    {
        if (screen.GetCurrentCity().menPai == a)
        {
            return true;
        }
        return false;
    }
    public void MoveToMenu(Combatant combatant, string targetMenpai)//门派调动
    {
        // GetUnits returns the stored list itself, so Remove and Insert here change the session's
        // data directly.
        List<string> equipNames = GetUnits(combatant.menPai);
        combatant.menPai = targetMenpai;
        equipNames.Remove(combatant.name);//原门派移除自己的门客
        equipNames = GetUnits(targetMenpai);
        if (equipNames.Count == 0)
        {
            equipNames.Add(combatant.name);
        }
        else
        {
            // Inserts the unit ahead of the first entry whose skill power is higher, which keeps
            // the ascending order. Example: powers 10, 20, 30 and a unit of 15 place it at index
            // 1.
            for (int i = 0; i < equipNames.Count; i++)
            {
                if (i == equipNames.Count - 1)
                {
                    equipNames.Insert(i, combatant.name);
                    break;
                }
                else if (combatant.GetSkillPower() < CardFactory.GetInstance().CreateCard(equipNames[i], 0, -1, false, 1.0f).GetSkillPower())
                {
                    equipNames.Insert(i, combatant.name);
                    break;
                }

            }
        }

        // Records the unit's vigor and sect index under its name after the move.
        SaveName(combatant);
    }
    /// <summary>
    /// Candidates are the mpUnitMap keys other than the city's own sect; at least one must exist.
    /// </summary>
    public void MoveToRandomMenu(Combatant combatant)
    {
        List<string> itemw = new List<string>();
        foreach (string name in screen.GetSession().mpUnitMap.Keys)
        {
            if (screen.GetCurrentCity().menPai != name)
            {
                itemw.Add(name);
            }
        }
        MoveToMenu(combatant, itemw[UnityEngine.Random.Range(0, itemw.Count)]);
      
    }
    public static UnitCatalog GetInstance()
    {
        if (instance == null)
        {
            instance = new UnitCatalog();
        }

        return instance;
    }
    /// <summary>
    /// Returns the stored list by reference; a sect with no entry gets a fresh empty list that is
    /// not saved to the session.
    /// </summary>
    public List<string> GetUnits(string a)
    {
        return (List<string>)screen.GetSession().mpUnitMap[a] ?? new List<string>();
    }

    /// <summary>
    /// Re-sorts the stored list in place by ascending skill power through ResolveNames; it does not
    /// randomize.
    /// </summary>
    public List<string> GetUnitsShuffled(string a)
    {
        List<string> e = (List<string>)screen.GetSession().mpUnitMap[a] ?? new List<string>();
        ResolveNames(e);
        return e;
    }

    /// <summary>
    /// Returns null for a name SaveName never recorded; otherwise the value is vigor, the decoded
    /// separator and the Labels index.
    /// </summary>
    public string GetRenamed(string a)
    {
        return (string)screen.GetSession().mpRenMap[a];
    }

    /// <summary>
    /// Copies and sorts the names by ascending skill power; a chooses templateMap or the session's
    /// mpUnitMap as the destination.
    /// </summary>
    public void AddUnitGroup(bool a, string b, params string[] arr)
    {
        List<string> list = new List<string>();
        foreach (string item2 in arr)
        {

            list.Add(item2);
        }

        ResolveNames(list);
        if (a)
        {
            templateMap[b] = list;
        }
        else
        {
            screen.GetSession().mpUnitMap[b] = list;

        }
    }

    public void SaveName(Combatant a)
    {
        // Stays 0 when menPai is not in Labels, which looks the same as a match on the first
        // label.
        int itemw = 0;
        for (int i = 0; i < Labels.Count; i++)
        {
            if (Labels[i] == a.menPai)
            {
                itemw = i;
                break;
            }
        }
        string itemq = a.GetVigor() + StringDecoder.ngw("GA==") + itemw;
        // Adds a new entry or overwrites the existing one, so each unit name keeps one record.
        if (!screen.GetSession().mpRenMap.Contains(a.name))
        {
            screen.GetSession().mpRenMap.Add(a.name, itemq);
        }
        else
        {
            screen.GetSession().mpRenMap[a.name] = itemq;
        }
    }

    /// <summary>
    /// Ascending bubble sort by pro level; it swaps only on strictly greater values, so equal
    /// levels keep their order.
    /// </summary>
    private void SortByProLevel(List<Combatant> units)
    {
        for (int i = 0; i < units.Count; ++i)
        {
            for (int j = 0; j < units.Count - i - 1; ++j)
            {
                if (units[j].GetProLevel() > units[j + 1].GetProLevel())
                {
                    Combatant unit = units[j];
                    units[j] = units[j + 1];
                    units[j + 1] = unit;
                }
            }
        }
    }
    /// <summary>
    /// Splits entries containing the decoded marker on '|' and keeps the name plus at most three
    /// extra parts, rejoined with the marker as the label. Example: "X|a|b|c|d" keeps a, b and c.
    /// It then builds each card, sorts by ascending skill power and rewrites the caller's list in
    /// place as card name plus label.
    /// </summary>
    public void ResolveNames(List<string> names)
    {
        List<Combatant> itemw = new List<Combatant>();
        foreach (string itemq in names)
        {
            string itemq2 = itemq;
            string bn = "";
            if (itemq.Contains(StringDecoder.ngx("6Q==")))
            {
                string[] split = itemq.Split('|');
                itemq2 = split[0];
                bn = StringDecoder.ngx("6Q==") + split[1];
                if (split.Length > 2)
                {
                    bn += StringDecoder.ngx("6Q==") + split[2];
                }
                if (split.Length > 3)
                {
                    bn += StringDecoder.ngx("6Q==") + split[3];
                }
            }

            Combatant unit = CardFactory.GetInstance().CreateCard(itemq2, 0, -1, false, 1f);

            unit.label = bn;
            itemw.Add(unit);
        }

        SortByCost(itemw);
        names.Clear();
        foreach (Combatant item2 in itemw)
        {
            names.Add(item2.name + item2.label);
        }

    }

    /// <summary>
    /// Orders by GetSkillPower ascending with a bubble sort, swapping only on strictly greater
    /// values.
    /// </summary>
    public void SortByCost(List<Combatant> units)
    {
        for (int i = 0; i < units.Count; ++i)
        {
            for (int j = 0; j < units.Count - i - 1; ++j)
            {
                if (units[j].GetSkillPower() > units[j + 1].GetSkillPower())
                {
                    Combatant unit = units[j];
                    units[j] = units[j + 1];
                    units[j + 1] = unit;
                }
            }
        }
    }

    /// <summary>
    /// a is the sect, b the pro-level cap and c a mode flag. When both are 1, it keeps list order,
    /// adds names at level 1 or below, uses a placeholder if there are none, and hands the result
    /// to the shuffle helper.
    /// </summary>
    public List<string> PickUnits(string a, int b, int c)
    {
        results.Clear();
        List<string> d = GetUnits(a);
        if (c == 1 && b == 1)
        {
            for (int ij = 0; ij < d.Count; ij++)
            {
                Combatant unit = CardFactory.GetInstance().CreateCard(d[ij], 0, -1, false, 1.0f);
                if (unit.GetProLevel() <= b)
                {
                    results.Add(unit.name);

                }

            }

            if (results.Count == 0)
            {
                results.Add(StringDecoder.ngy("Kl8=") + a + StringDecoder.ngy("obyf5a2Q"));
            }

            GameUtils.ShuffleStringListIfMany(results);
            return results;
        }

        List<Combatant> array = new List<Combatant>();
        for (int ij = 0; ij < d.Count; ij++)
        {
            array.Add(CardFactory.GetInstance().CreateCard(d[ij], 0, -1, false, 1.0f));
        }
        // Sorting ascending and walking from the end returns qualifying names from highest pro
        // level down.
        SortByProLevel(array);
        int matchNum = 0;
        for (int ij = array.Count - 1; ij >= 0; ij--)
        {
            Combatant unit = array[ij];
            if (unit.GetProLevel() <= b)
            {
                results.Add(unit.name);
                matchNum++;
            }

        }

        if (c == 1)
        {
            if (results.Count == 0)
            {
                results.Add(StringDecoder.ngy("Kl8=") + a + StringDecoder.ngy("obyf5a2Q"));
            }
            else if (results.Count > 1)
            {
                // The first slot is overwritten with an entry drawn from indices 0 to Count−2, so
                // the list length is unchanged.
                results[0] = results[UnityEngine.Random.Range(0, results.Count - 1)];
            }
        }

        return results;
    }

    public List<string> SelectUnits(string pai, int grade, int count, bool allowFollowers)
    {

        results.Clear();
        // When pai differs from the decoded constant and the city is below experience level 6, the
        // result is only count placeholders.
        if (pai != StringDecoder.ngz("") && screen.GetCurrentCity().GetExperienceLevel() < 6)
        {
            while (results.Count < count)
            {
                results.Add(StringDecoder.ngz("U18=") + pai + StringDecoder.ngz(""));
            }
            return results;
        }

        // ResolveNames re-sorts the chosen list in place, so the session's stored list is
        // reordered as a side effect.
        List<string> e = pai == StringDecoder.ngz("") ? screen.GetSession().kts : GetUnits(pai);
        ResolveNames(e);
        Combatant f = null;
        int id = screen.GetCurrentCity() == null ? 1 : screen.GetCurrentCity().GetSkillPower();
        float ie = screen.GetCurrentCity() == null ? 1f : screen.GetCurrentCity().GetExperienceLevel();
        // Walks from the strongest entry down and takes the first units within the grade limit.
        for (int i = e.Count - 1; i >= 0; i--)
        {

            string itemw = e[i];
            if (itemw.Contains(StringDecoder.ngz("QQ==")))
            {
                string[] split = itemw.Split('|');
                // A split entry keeps its extras only when its second part equals the decoded
                // constant; otherwise just the name is used.
                if (split[1] != StringDecoder.ngz("Dw=="))
                {
                    itemw = split[0];
                }
            }

            Combatant g = CardFactory.GetInstance().CreateCard(itemw, 0, -1, false, 1f);

            bool ready = true;
            if (!allowFollowers && screen.GetSession().suicongs.Contains(g.name))
            {
                ready = false;
            }

            if (ready)
            {
                // A unit qualifies when its skill power is at most grade and its experience is
                // under 1.2 times the city's. Below city level 16 the loop stops after the first
                // match.
                if (g.GetSkillPower() <= grade && g.GetExperienceLevel() / ie < 1.2f)
                {
                    results.Add(g.name);
                    if (screen.GetCurrentCity().GetExperienceLevel() < 16)
                    {

                        break;
                    }

                }
                else
                {
                    if (pai != StringDecoder.ngz(""))
                    {
                        // Keeps the last rejected unit seen, which is the weakest rejected one
                        // because the walk runs downward.
                        f = g;
                    }

                }

                if (results.Count >= count)
                {
                    break;
                }
            }
        }

        if (f != null)
        {
            // The rejected unit is added at the front only if its power is under 1.2 times the
            // city's. Example: city power 100 lets 115 in (1.15) but not 125. If this makes the
            // list longer than count, the last entry is trimmed.
            if ((float)f.GetSkillPower() / (float)id < 1.2f && f.GetExperienceLevel() / ie < 1.2f)
            {
                results.Insert(0, f.name);
                if (results.Count > count)
                {
                    results.RemoveAt(results.Count - 1);
                }
            }
        }

        // The kts case is never padded, so it can return fewer than count names.
        while (results.Count < count)
        {
            if (pai == StringDecoder.ngz(""))
            {
                break;
            }
            results.Add(StringDecoder.ngz("U18=") + pai + StringDecoder.ngz(""));
        }

        return results;
    }

    /// <summary>
    /// Blocks the move and shows a dialog when at least half the city sect's units have a vigor
    /// ratio below 0.7. Example: 3 weak out of 6 gives 0.5 and blocks. With no units, 0/0 is NaN,
    /// the test is false, and the move goes ahead.
    /// </summary>
    public bool TryEscapeMenu()
    {
        weakUnits.Clear();
        List<string> equipNames = GetUnits(screen.GetCurrentCity().menPai);
        // Read before the overwrite below, so leader is the unit recorded earlier, not the city
        // name.
        string maren = (string)(screen.GetSession().mpZmMap[screen.GetCurrentCity().menPai]);
        Combatant leader = null;
        for (int i = equipNames.Count - 1; i >= 0; i--)
        {
            string itemw = equipNames[i];
            Combatant unit = CardFactory.GetInstance().CreateCard(itemw, 0, -1, false, 1f);
            if (unit.GetVigorRatio() < 0.7f)
            {
                weakUnits.Add(unit);
            }
            if (maren == unit.name)
            {
                leader = unit;
            }


        }

        if ((float)weakUnits.Count / (float)equipNames.Count >= 0.5f)
        {
            screen.Dialog.ShowDialog(StringDecoder.nha(""), true);
            return false;
        }


        List<string> itemw2 = new List<string>();
        foreach (string item in screen.GetSession().MapNames)
        {
            if (screen.GetCurrentCity().menPai != item)
            {
                itemw2.Add(item);
            }
        }
        screen.GetSession().mpZmMap[screen.GetCurrentCity().menPai] = screen.GetCurrentCity().name;
        if (leader != null)
        {
            // Sends the previously recorded unit to a random map name other than the city's sect.
            MoveToMenu(leader, itemw2[UnityEngine.Random.Range(0, itemw2.Count)]);
        }
        return true;
    }
    /// <summary>
    /// Returns units from the combatant's own sect with both a lower pro level and a lower skill
    /// power, in reverse list order.
    /// </summary>
    public List<string> GetBetterUnits(Combatant combatant)
    {
        results.Clear();
        List<string> equipNames = GetUnits(combatant.menPai);
        int quality = combatant.GetSkillPower();
        for (int i = equipNames.Count - 1; i >= 0; i--)
        {

            string itemw = equipNames[i];
            Combatant other = CardFactory.GetInstance().CreateCard(itemw, 0, -1, false, 1f);
            if (other.GetProLevel() < combatant.GetProLevel() && other.GetSkillPower() < quality)
            {
                results.Add(other.name);
            }
        }

        return results;
    }

    /// <summary>
    /// Sends grade to one of seven label lookups, chosen by comparing menPai with decoded
    /// constants; returns an empty string when none matches.
    /// </summary>
    public string ResolveCode(string menPai, int grade)
    {
        if (menPai == StringDecoder.nhb("ELKn5ri65bKb"))
        {
            return GradeProfile.LookupTierLabel(grade);
        }
        if (menPai == StringDecoder.nhb(""))
        {
            return ShopProfile.LookupShopLabel(grade);
        }
        if (menPai == StringDecoder.nhb(""))
        {
            return EnemyCardDeck.GetNameForLevel(grade);
        }
        if (menPai == StringDecoder.nhb(""))
        {
            return PlayerCardDeck.GetNameForLevel(grade);
        }
        if (menPai == StringDecoder.nhb(""))
        {
            return RankPanel.RankNameOf(grade);
        }
        if (menPai == StringDecoder.nhb(""))
        {
            return MissionProfile.LookupMissionLabel(grade);
        }
        if (menPai == StringDecoder.nhb("HpyA6YGT5YmR6Zeo"))
        {
            return RaidProfile.LookupRaidLabel(grade);
        }
        return "";
    }
}
