/*
 * Runs a randomized encounter: Start seeds a generator from the stored count, fills four key pools
 * and wires the roll button, which builds a Card from a random pool, fills it by pool type,
 * generates twelve steps and dispatches the card as locked. The count, per-label values and stage
 * index are kept as delimited strings and re-parsed on every read. ShowCurrentStep then walks the
 * step list by stage index, one prompt per step, until the last step is confirmed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EncounterPanel : PanelBase
{
    public Button rollButton;
    public Text statusLabel;
    /// <summary>
    /// Created in Start, so the roll button and step generation depend on Start having run first.
    /// </summary>
    private System.Random random;
    /// <summary>
    /// Indexed 0 to 3 by the roll handler, with 13, 10, 8 and 6 keys; pool 3 also supplies unit
    /// keys for pool-1 cards.
    /// </summary>
    private List<string[]> encounterPools = new List<string[]>();
    /// <summary>
    /// Rebuilt on each roll; ShowCurrentStep indexes it by GetStageIndex, so the stage value must
    /// stay below its count.
    /// </summary>
    private List<string> steps = new List<string>();

    /// <summary>
    /// Parallel to stepNames: both hold 13 entries and share kindIndex when a step string is built.
    /// </summary>
    string[] stepKinds = {
        StringDecoder.ord("npSf"),
        StringDecoder.ord("n5S7"),
        StringDecoder.ord("kJiy"),
        StringDecoder.ord("kICf"),
         StringDecoder.ord("nIaF"),
        StringDecoder.ord("nIiA"),
        StringDecoder.ord("nImR"),
        StringDecoder.ord("n56q"),
        StringDecoder.ord("nLyT"),
        StringDecoder.ord("n46M"),
        StringDecoder.ord("n4uz"),
        StringDecoder.ord("n5q0"),
        StringDecoder.ord("kJuG") };
    string[] stepNames = {
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord(""),
        StringDecoder.ord("") };
    /// <summary>
    /// Read by GetCount, which parses only the part after the last '~'.
    /// </summary>
    string countState = StringDecoder.ord("BzE=");
    string valueState = StringDecoder.ord("");
    /// <summary>
    /// GetStageIndex parses the part after the first '_' as an integer.
    /// </summary>
    string stageState = StringDecoder.ord("JjA=");
    // Use this for initialization
    void Start()
    {
        // The seed moves with the count modulo 100, e.g. count 25 gives 7547 + 300 = 7847, so the
        // same count always yields the same rolls.
        random = new System.Random(7547 + 12 * (GetCount() % 100));
        encounterPools.Add(new string[] { StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy("") });
        encounterPools.Add(new string[] { StringDecoder.oqy(""), StringDecoder.oqy("no6E5bGx"), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy("nbi56Ziz5bGx"), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy("kJeu5YmR5bKt"), StringDecoder.oqy("") });
        encounterPools.Add(new string[] { StringDecoder.oqy("nbic6JC95Z+O"), StringDecoder.oqy(""), StringDecoder.oqy("nIeJ5bee"), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy("nIW05bee"), StringDecoder.oqy(""), StringDecoder.oqy("nK6B5bee") });
        encounterPools.Add(new string[] { StringDecoder.oqy(""), StringDecoder.oqy("noeV5a2Q6Zeo"), StringDecoder.oqy("kaGA5b2x5pWZ"), StringDecoder.oqy(""), StringDecoder.oqy(""), StringDecoder.oqy("kZyA6YGT5YmR6Zeo") });
        rollButton.onClick.AddListener(delegate
        {
            // Next(0, 4) returns 0 to 3, one per pool; the result is also stored as the card's
            // Weight.
            int poolIndex = random.Next(0, 4);
            Card card = new Card(context);
            card.Weight = poolIndex;
            this.gameObject.SetActive(false);
            // The key is drawn from the chosen pool, so its length bounds the second draw.
            card.Key = encounterPools[poolIndex][random.Next(0, encounterPools[poolIndex].Length)];
            card.Profile = new ProgressRecord(card.Key);
            // Pool 2 has no case, so such a card keeps only its key, weight and profile.
            switch (poolIndex)
            {
                case 0:
                    card.FillLinesFrom(random, 10, new string[] { StringDecoder.ore("sF/ni7w="), StringDecoder.ore("sF/mr5Lom4c="), StringDecoder.ore("sF/lpKnngavng4jpuJ8="), StringDecoder.ore("sF/nhoo="), StringDecoder.ore("sF/lt6jnhoo="), StringDecoder.ore("sF/pm4TpubA="), StringDecoder.ore(""), StringDecoder.ore(""), StringDecoder.ore("sF/ogIHomY4="), StringDecoder.ore("sF/ni67njos="), StringDecoder.ore("sF/ni67lrZA="), StringDecoder.ore("sF/pu5Hnjovom4c="), StringDecoder.ore(""), StringDecoder.ore(""), StringDecoder.ore(""), StringDecoder.ore("sF/onZnonaA="), StringDecoder.ore(""), StringDecoder.ore("") });
                    card.FillCardsFrom(random, 15, new string[] { StringDecoder.ore("OZyf5YWDK+aUuw=="), StringDecoder.ore("OZyf5YWDLeaUuw=="), StringDecoder.ore("OZyf5YWDK+mYsg=="), StringDecoder.ore("OZyf5YWDLemYsg=="), StringDecoder.ore("OZyf5YWDK+eUnw=="), StringDecoder.ore("OZyf5YWDLeeUnw==") });
                    card.AddRandomSuiconGroup(context.GetSession(), 1, null);
                    break;
                case 1:
                    string firstKey = encounterPools[3][random.Next(0, encounterPools[3].Length)];
                    string secondKey = null;
                    // Redraws until the second key differs from the first, which needs pool 3 to
                    // hold at least two different entries.
                    while (secondKey == null)
                    {
                        string candidate = encounterPools[3][random.Next(0, encounterPools[3].Length)];
                        if (candidate != firstKey)
                        {
                            secondKey = candidate;
                        }
                    }
                    card.FillCardsFrom(random, 15, new string[] { StringDecoder.ore("OZyf5YWDK+aUuw=="), StringDecoder.ore("OZyf5YWDLeaUuw=="), StringDecoder.ore("OZyf5YWDK+mYsg=="), StringDecoder.ore("OZyf5YWDLemYsg=="), StringDecoder.ore("OZyf5YWDK+eUnw=="), StringDecoder.ore("OZyf5YWDLeeUnw==") });
                    card.AddRandomSuiconGroup(context.GetSession(), 1, null);
                    card.AddGroup(UnitCatalog.GetInstance().GetSortedUnits(random, 6, firstKey));
                    card.AddGroup(UnitCatalog.GetInstance().GetSortedUnits(random, 6, secondKey));
                    break;
                case 3:
                    string key = card.Key;
                    card.AddRandomSuiconGroup(context.GetSession(), 3, random);
                    // The unit count grows by one per ten counts, e.g. count 25 gives 6 + 2 = 8
                    // units before the extra entry is put at the front.
                    List<string> units = UnitCatalog.GetInstance().GetSortedUnits(random, 6 + GetCount() / 10, key);
                    units.Insert(0, StringDecoder.ore("sF/lu7rnrZE="));
                    card.AddGroup(units);
                    break;
            }
            // Resets the stage string before the new step list is built, so ShowCurrentStep starts
            // from the index this value yields.
            stageState = StringDecoder.ore("gTA=");
            steps.Clear();
            for (int j = 0; j < 12; j++)
            {
                int kindIndex = random.Next(0, stepKinds.Length);
                // The range widens with j: j = 0 gives 1 to 4, j = 11 gives 6 to 15.
                int amount = random.Next(j / 2 + 1, j + 5);
                string stepKind = stepKinds[kindIndex];
                // Three kinds rescale the amount, e.g. 7 becomes 105 for the first and 1 + 7 / 3 =
                // 3 for the other two.
                if (stepKind == StringDecoder.ore("OZSf"))
                {
                    amount *= 15;
                }
                else if (stepKind == StringDecoder.ore("OJq0"))
                {
                    amount = 1 + amount / 3;
                }
                else if (stepKind == StringDecoder.ore("N4Cf"))
                {
                    amount = 1 + amount / 3;
                }
                // ShowCurrentStep splits each step on '_' and reads parts 1 and 2 as amount and
                // name, so the separator written here must give that split.
                string step = stepKinds[kindIndex] + StringDecoder.ore("gQ==") + amount + StringDecoder.ore("gQ==") + stepNames[kindIndex];
                steps.Add(step);
            }
            // The card is locked before dispatch, so handlers of Code62 receive it already in that
            // state.
            card.SetKind(Card.CardKind.Locked);
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, card);
        });
        statusLabel.text = StringDecoder.oqy("") + GetCount() + StringDecoder.oqy("kIeN");
    }

    /// <summary>
    /// Finds the label's position in the catalog's Labels list and adds delta to the matching part
    /// of valueState; an unknown label leaves the state unchanged.
    /// </summary>
    public void AddValue(string label, int delta)
    {
        List<string> labels = UnitCatalog.GetInstance().Labels;
        string previous = valueState;
        for (int i = 0; i < labels.Count; i++)
        {
            if (labels[i] == label)
            {
                valueState = "";
                string[] values = previous.Split('|');
                // Needs valueState to hold at least i + 1 numeric parts, or the index or int.Parse
                // throws.
                values[i] = (int.Parse(values[i]) + delta).ToString();
                // Rejoins every part with the separator, adding none after the last; e.g. "3|5|2"
                // with index 1 and delta 4 gives "3|9|2" when that separator is the '|' that Split
                // reads.
                for (int j = 0; j < values.Length; j++)
                {
                    if (j < values.Length - 1)
                    {
                        valueState = valueState + values[j] + StringDecoder.oqz("xQ==");
                    }
                    else
                    {
                        valueState = valueState + values[j];
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// Returns 0 for a label that is not in the catalog, and otherwise parses the part at the
    /// label's position.
    /// </summary>
    public int GetValue(string label)
    {
        List<string> labels = UnitCatalog.GetInstance().Labels;
        for (int i = 0; i < labels.Count; i++)
        {
            if (labels[i] == label)
            {
                return int.Parse(valueState.Split('|')[i]);
            }
        }
        return 0;
    }
    public int GetCount()
    {
        return GameUtils.ParseIntOrDefault(countState.Split('~')[^1]);
    }
    public void IncrementCount()
    {
        // Rewrites the whole count string with a fixed prefix and the new value, so only the last
        // '~' part matters to GetCount.
        countState = StringDecoder.ora("5Q==") + (GetCount() + 1);
        this.gameObject.SetActive(true);
        statusLabel.text = StringDecoder.ora("") + GetCount() + StringDecoder.ora("coeN");
    }
    public int GetStageIndex()
    {
        // Throws if the stage string has no part after a '_' or that part is not an integer.
        return int.Parse(stageState.Split('_')[1]);
    }
    public void AdvanceStage(int count)
    {
        // Adds count to the parsed index and writes it back with the same prefix.
        stageState = StringDecoder.orb("Yw==") + (GetStageIndex() + count);
    }
    /// <summary>
    /// Shows the current step as a two-option prompt; choosing option 0 advances one stage and
    /// shows the next, any other choice just returns.
    /// </summary>
    public void ShowCurrentStep()
    {
        this.gameObject.SetActive(true);
        string[] parts = steps[GetStageIndex()].Split('_');
        context.PromptPanel.ShowDialog(null, string.Format(StringDecoder.orc(""), parts[2], parts[1]), new string[] { StringDecoder.orc("BI2i5LiA5Liq"), StringDecoder.orc("") }, delegate (int choice)
        {
            if (choice != 0)
            {
                return;
            }
            // On the last step, confirming shows a closing dialog instead of advancing, so the
            // index never passes the list's end.
            if (GetStageIndex() + 1 >= steps.Count)
            {
                context.Dialog.ShowDialog(StringDecoder.orf("9Ley5ruhMTLmrKE="), true);
                return;
            }
            AdvanceStage(1);
            ShowCurrentStep();
        });
    }
}
