/*
 * Lists a fixed set of entries that cost training points and have a limited number of uses, which
 * reset when the local date changes. The constructor fills mallList. Show activates the panel and
 * calls BuildItemList, which first runs InitLocalData to reset counts and then rebuilds one row
 * per entry. Each row's ItemEntry checks the remaining count and price, applies one effect, and
 * updates the row and the points total. Any use sets canSave, which OnDisable turns into a single
 * scheduled refresh.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResourceListPanel : PanelBase
{

    public Transform ContentRoot;

    public Text CountText;

    string[] mallList;

    /// <summary>
    /// Set by any successful use and consumed in OnDisable.
    /// </summary>
    bool canSave = false;

    void Start()
    {

    }

    public void Show()
    {
        gameObject.SetActive(true);
        BuildItemList();
    }

    void Update()
    {

    }

    private void InitServerData()
    {

    }

    private void InitLocalData()
    {
        // A zero stamp means no reset was ever recorded. The current time is stored and the counts
        // are left as they are.
        if (context.GetSession().TimeStampA == 0L)
        {
            context.GetSession().TimeStampA = context.pendingSeconds;
        }
        else
        {
            string p1 = GameUtils.UnixToLocalDate(context.GetSession().TimeStampA);
            if (context.pendingSeconds > 0L)
            {
                string p2 = GameUtils.UnixToLocalDate(context.pendingSeconds);
                // A reset happens when the local dates of the stored stamp and the current time
                // differ. Each entry already tracked in StatMap is set back to its limit, part 2.
                // Untracked entries are skipped, because they start at the limit when first used.
                if (p1 == null || p2 != p1)
                {
                    Hashtable p = context.GetSession().StatMap;
                    for (int i = 0; i < mallList.Length; i++)
                    {
                        string[] mall = (mallList[i] + "___").Split('_');
                        if (p.Contains(mall[0]))
                        {
                            p[mall[0]] = GameUtils.ParseIntOrDefault(mall[2]);
                        }
                    }
                    // The stamp moves forward only when a reset happened.
                    context.GetSession().TimeStampA = context.pendingSeconds;
                }
            }
            else
            {
                // When pendingSeconds is not positive, no reset check is made and only a notice
                // shows.
                context.Dialog.ShowDialog(StringDecoder.paz("1MHilYvo6Ix0"), true);
            }
        }
    }

    public void BuildItemList()
    {
        CountText.text = StringDecoder.pba("") + context.GetSession().GetTrainingPoints();
        // Resets run before the rows are built, so the counts shown are already current.
        InitLocalData();
        GameUtils.DestroyAllChildren(ContentRoot);
        for (int i = 0; i < mallList.Length; i++)
        {
            ItemEntry mallItem = new ItemEntry();
            mallItem.owner = this;
            mallItem.itemTransform = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.pba("")).transform;
            mallItem.itemTransform.SetParent(ContentRoot);
            // SetParent keeps the world scale by default, so the local scale is set back to one.
            mallItem.itemTransform.localScale = Vector3.one;
            // Each entry is "name_amount_limit_price" in hidden form, where no '_' shows: the missing parts are blank and read as 0.
            mallItem.parts = (mallList[i] + "___").Split('_');
            string key = mallItem.parts[0];
            // Five keys use one separator between name and amount, and all other keys use another;
            // only the label text differs.
            if (key == StringDecoder.pba("d5O25Lik") || key == StringDecoder.pba("d6Of54mp") || key == StringDecoder.pba("eJyo5p2Q") || key == StringDecoder.pba("x6+r5pud") || key == StringDecoder.pba("er+u5Li6"))
            {
                mallItem.itemTransform.Find(StringDecoder.pba("ymV4dA==")).GetComponent<Text>().text = mallItem.parts[0] + StringDecoder.pba("g6Ko=") + mallItem.parts[1];
            }
            else
            {
                mallItem.itemTransform.Find(StringDecoder.pba("ymV4dA==")).GetComponent<Text>().text = mallItem.parts[0] + StringDecoder.pba("lCs=") + mallItem.parts[1];
            }
            mallItem.counts = context.GetSession().StatMap;
            // An untracked entry shows its full limit, part 2, until it is first used.
            if (mallItem.counts.Contains(mallItem.parts[0]))
            {
                mallItem.itemTransform.Find(StringDecoder.pba("0ZmdibGw=")).GetComponent<Text>().text = StringDecoder.pba("wDHRlbA==") + mallItem.counts[mallItem.parts[0]];
            }
            else
            {
                mallItem.itemTransform.Find(StringDecoder.pba("0ZmdibGw=")).GetComponent<Text>().text = StringDecoder.pba("wDHRlbA==") + mallItem.parts[2];
            }
            mallItem.itemTransform.Find(StringDecoder.pba("1YbOoav9")).GetComponentInChildren<Text>().text = StringDecoder.pba("nKmQop7C") + mallItem.parts[3];
            mallItem.itemTransform.Find(StringDecoder.pba("1YbOoav9")).GetComponent<Button>().onClick.AddListener(mallItem.OnUseClicked);
        }
    }

    protected new void OnDisable()
    {
        base.OnDisable();
        // A refresh is requested only when something was used and Board is not showing. canSave is
        // cleared first, so each batch of uses triggers one refresh.
        if (!context.Board.gameObject.activeSelf && canSave)
        {
            canSave = false;
            context.ScheduleRefresh();
        }
    }

    public ResourceListPanel()
    {
        // Twelve entries, each an underscore-joined record that BuildItemList and InitLocalData
        // read.
        mallList = new string[]
        {
            StringDecoder.pbb("OQ=="), StringDecoder.pbb("xI++oFxmXA=="), StringDecoder.pbb("PQ=="), StringDecoder.pbb("P6Gd"), StringDecoder.pbb("xa+Nz4ye"), StringDecoder.pbb("RQ=="), StringDecoder.pbb("z5Gg"), StringDecoder.pbb("xa+I1ZGtz4ye"),
            StringDecoder.pbb("xa+I15mx0JeK2aeH"), StringDecoder.pbb("xa+Iy6aTyZeK2aeH"), StringDecoder.pbb("xa+I2Zqn2p2a0p2R"), StringDecoder.pbb("xa+IQz8x")
        };
    }

    private sealed class ItemEntry
    {
        public string[] parts;

        public Hashtable counts;

        public Transform itemTransform;

        public ResourceListPanel owner;

        /// <summary>
        /// The checks run in order, and each one stops with a notice: a morale cap for one entry,
        /// no remaining uses, then too few training points. Only after all of them pass is one
        /// effect applied and the count and points reduced.
        /// </summary>
        internal void OnUseClicked()
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pay("pHV0dG9u"), null);
            var session = owner.context.GetSession();
            if (parts[0] == StringDecoder.pay("") && session.GetTeam().GetMorale() >= int.Parse(StringDecoder.pay("9zAwMA==")))
            {
                owner.context.Dialog.ShowDialog(StringDecoder.pay(""), true);
                return;
            }
            if (!counts.Contains(parts[0]))
            {
                // An entry gets its count the first time it is used, starting at its limit, part
                // 2.
                counts.Add(parts[0], GameUtils.ParseIntOrDefault(parts[2]));
            }
            if ((int)counts[parts[0]] <= 0)
            {
                owner.context.Dialog.ShowDialog(StringDecoder.pay(""), true);
                return;
            }
            if (session.GetTrainingPoints() < int.Parse(parts[3]))
            {
                owner.context.Dialog.ShowDialog(StringDecoder.pay(""), true);
                return;
            }

            string key = parts[0];
            int amount = int.Parse(parts[1]);
            // The else-if chain applies at most one effect per click, chosen by the entry name.
            // The amount comes from part 1.
            if (key == StringDecoder.pay("L5O25Lik"))
            {
                session.AddPrimaryStat(amount, true);
            }
            else if (key == StringDecoder.pay("L6Of54mp"))
            {
                session.AddStamina(amount, true);
            }
            else if (key == StringDecoder.pay("IJyo5p2Q"))
            {
                session.AddTertiaryStat(amount, true);
            }
            else if (key == StringDecoder.pay(""))
            {
                session.AddQuaternaryStat(amount, true);
            }
            else if (key == StringDecoder.pay("Ir+u5Li6"))
            {
                session.AddGold(amount, true);
            }
            else if (key == StringDecoder.pay(""))
            {
                session.GetTeam().records.AddItem(StringDecoder.pay(""), amount);
            }
            else if (key == StringDecoder.pay(""))
            {
                session.GetTeam().records.AddItem(StringDecoder.pay(""), amount);
            }
            else if (key == StringDecoder.pay(""))
            {
                session.GetTeam().AddMorale(amount);
            }
            else if (key == StringDecoder.pay(""))
            {
                session.GainExperience(amount);
            }
            else if (key == StringDecoder.pay(""))
            {
                // Mastery entries ignore amount and give 2% of the team's stat cap, truncated. A
                // cap of 1234 gives 24.68, so each listed mastery gets 24.
                owner.context.GetCurrentCity().AddFireMastery((int)(session.GetTeam().GetStatCap() * 0.02f), false);
                owner.context.GetCurrentCity().AddStaffMastery((int)(session.GetTeam().GetStatCap() * 0.02f), false);
            }
            else if (key == StringDecoder.pay(""))
            {
                owner.context.GetCurrentCity().AddBowMastery((int)(session.GetTeam().GetStatCap() * 0.02f), false);
                owner.context.GetCurrentCity().AddWaterMastery((int)(session.GetTeam().GetStatCap() * 0.02f), false);
            }
            else if (key == StringDecoder.pay(""))
            {
                owner.context.GetCurrentCity().AddBladeMastery((int)(session.GetTeam().GetStatCap() * 0.02f), false);
                owner.context.GetCurrentCity().AddSwordMastery((int)(session.GetTeam().GetStatCap() * 0.02f), false);
                owner.context.GetCurrentCity().AddSpearMastery((int)(session.GetTeam().GetStatCap() * 0.02f), false);
            }

            // The count drops by one and the price, part 3, is subtracted as a negative addition.
            // canSave makes OnDisable schedule a refresh once the panel closes.
            owner.canSave = true;
            counts[parts[0]] = (int)counts[parts[0]] - 1;
            session.AddTrainingPoints(-int.Parse(parts[3]));
            owner.context.Dialog.ShowDialog(parts[0] + StringDecoder.pay("7Q==") + parts[1], true);
            itemTransform.Find(StringDecoder.pay("")).GetComponent<Text>().text = StringDecoder.pay("") + counts[parts[0]];
            owner.CountText.text = StringDecoder.pay("") + session.GetTrainingPoints();
        }
    }

}
