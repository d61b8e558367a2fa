/*
 * Drives an item panel in two modes chosen by event: a sell list for a Combatant and a training
 * list for a hero slot. Both modes rebuild ItemContainer from the current city's material and
 * usable items and filter them by class. Each row's body shows a prompt; its button opens
 * MailPanel.OpenOffer with the row's quantity and hands a local callback the chosen count. The
 * sell callback turns the count into vigor for m_Param. The train callback turns it into
 * experience and random stat rises for the slot's hero. Both then consume the items and update or
 * remove the row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UiPanel : PanelBase
{
    public Transform ItemContainer;  //存储商品Prefab的容?
    /// <summary>
    /// The Combatant passed with the Code39 event. It is read by LoadUI's filter and its sell
    /// callback, so it must be set before LoadUI runs.
    /// </summary>
    private Combatant m_Param;
    void Start()
    {
        
    }

    /// <summary>
    /// Code39 carries a Combatant and opens the sell list; Code40 carries an int slot index and
    /// opens the training list. Any other event kind is ignored, and the casts throw if param has
    /// the wrong type.
    /// </summary>
    public override void OnPanelEvent(EventBus.EventKind state, object param)
    {
        if (state == EventBus.EventKind.Code39)
        {
            gameObject.SetActive(true);//激?对象，表示此对象已经可以显? 
            m_Param = (Combatant)param;
            LoadUI();//加载商品列表数据显示界面
        }
        else if (state == EventBus.EventKind.Code40)
        {
            gameObject.SetActive(true);
            LoadTrainUI((int)param);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Multiplier from three session values, each worth 2% per point on top of a base of 1.
    /// Example: values 10, 20 and 30 give 1 + 0.2 + 0.4 + 0.6 = 2.2.
    /// </summary>
    private float GetAttr()
    {
        float atk = context.GetSession().GetBwValue()*0.02f;
        float def = context.GetSession().GetLtValue()*0.02f;
        float hp = context.GetSession().GetWbValue()*0.02f;
        float all = 1 + atk + def + hp;
        return all;
    }
    private void LoadUI()
    {
        GameUtils.DestroyAllChildren(ItemContainer);
        // Material items are listed before usable items, so row order follows that split.
        Backpack inventory = context.GetCurrentCity().records;
        List<ItemBase> items = new List<ItemBase>();
        items.AddRange(inventory.GetMaterialItems());
        items.AddRange(inventory.GetUsableItems());
        for (int i = 0; i < items.Count; i++)
        {
            // Copies the index for the closures below; capturing i itself would leave every button
            // pointing past the end of the list.
            int order = i;
            if (items[i].ClassName != null)
            {
                // Only items whose class appears in the combatant's displayKey get a row; items
                // with no class are skipped.
                if (m_Param.displayKey.Contains(items[i].ClassName) == true)
                {
                    GameObject g = ResourceCache.GetInstance().SpawnPrefab("Reward_Shop_ItemUI.prefab");
                    g.transform.SetParent(ItemContainer);
                    g.transform.localScale = Vector3.one;
                    Button btn = g.transform.Find("Button").GetComponent<Button>();
                    g.transform.Find("Name").GetComponent<Text>().text = items[i].GetDisplayName() + StringDecoder.Decode7("pSAgICAgIA==") + items[i].EmptyLabel;
                    g.transform.Find("Number").GetComponent<Text>().text = items[i].GetQuantity().ToString();
                    btn.GetComponentInChildren<Text>().text = StringDecoder.Decode7("bICB5Ye6");
                    // The row body and its inner Button get separate listeners: the body only
                    // shows details, and the inner button starts the sale.
                    g.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        NativeAudio.GetInstance().PlayCue(StringDecoder.Decode1(""), null);
                        context.Dialog.ShowPrompt(items[order].GetDisplayName(), items[order].GetDisplayText(), true);
                    });
                    btn.onClick.AddListener(() =>
                    {
                        NativeAudio.GetInstance().PlayCue(StringDecoder.Decode2("gHV0dG9u"), null);
                        // OpenOffer gets the current quantity and calls LoadLog with the count the
                        // player picks. LoadLog works on items and g captured from this row.
                        context.MailPanel.OpenOffer(items[order].GetQuantity(), null, null, LoadLog);
                        void LoadLog(int item)
                        {
                            #region 结算获得物品数
                            // Items are handled in batches of up to ten. Example: 25 gives batches
                            // of 10, 10 and 5, and remaining reaches 0 after the last one.
                            int count = 0;
                            int remaining = item;
                            while (remaining > 0)
                            {
                                int num = remaining;                  
                                if (remaining > 10)
                                {
                                    num = 10;
                                    remaining = remaining - 10;
                                }
                                else
                                {
                                    remaining = 0;
                                }
                                // Share of capacity already filled. It does not change inside the
                                // loop, because GainVigor runs only after the loop, so every batch
                                // uses the same ratio.
                                float A = ((float)m_Param.GetVigor() / (float)m_Param.GetVigorCap());
                                string score = items[order].EmptyLabel;
                                // The grade label sets the base rate, and a fuller combatant gets
                                // less. Example: a base of 20 with A = 0.5 gives (int)10 + 1 = 11
                                // per item. A label that matches none of the four adds nothing.
                                if (score == StringDecoder.Decode3("ybi46KeB"))
                                {
                                    count = count + ((int)(20 * (1 - A)) + 1) * num;
                                }
                                else if (score == StringDecoder.Decode3("yLiA6Iis"))
                                {
                                    count = count + ((int)(60 * (1 - A)) + 1) * num;
                                }
                                else if (score == StringDecoder.Decode3("ybCR6KeB"))
                                {
                                    count = count + ((int)(120 * (1 - A)) + 1) * num;
                                }
                                else if (score == StringDecoder.Decode3("y72V6KeB"))
                                {
                                    count = count + ((int)(200 * (1 - A)) + 1) * num;
                                }
                            }
                            // Scales by GetAttr and halves. Example: count 275 with GetAttr 2.2
                            // gives 605 / 2 = 302.5, which becomes 302.
                            count = (int)(count * GetAttr() /2);
                            m_Param.GainVigor(context.GetCurrentCity().sex, count);
                            context.Dialog.ShowDialog("售出获得" + count + StringDecoder.Decode3("JuW9k+WJjeWPi+WlveW6puS4ug==") + m_Param.GetVigor() + string.Format(StringDecoder.Decode3(""), ((float)m_Param.GetVigor() / (float)m_Param.GetVigorCap() * 100).ToString(StringDecoder.Decode3("SjI="))) + StringDecoder.Decode3(""), true);
                          
                            // Material items go through ConsumeMaterial. If the item is not a
                            // material, or that call returns null, ConsumeUsable is tried instead.
                            if ((inventory.GetMaterialItems().Contains(items[order]) ? inventory.ConsumeMaterial(items[order], item) : null) == null)
                            {
                                inventory.ConsumeUsable(items[order], item);
                            }
                            // A row whose stack is used up is destroyed. Otherwise its number text
                            // is refreshed from the item's new quantity.
                            if (items[order].GetQuantity() == 0)
                            {
                                GameObject.Destroy(g.gameObject);
                                return;
                            }
                            else
                            {
                                g.transform.Find("Number").GetComponent<Text>().text = items[order].GetQuantity().ToString();
                            }
                            #endregion

                        }
                    });
                  
                }
            }
        }
    }
    /// <summary>
    /// Builds the training list for the hero in SectSlots[index]. The index also picks a class
    /// string: slots 0–2, 3–4 and 5 each get their own, and any other index leaves it as
    /// initialized.
    /// </summary>
    private void LoadTrainUI(int index)
    {
        HeroProgress hero = context.GetSession().SectSlots[index];
        string classes = "";
        switch (index)
        {
            case 0:
            case 1:
            case 2:
                classes = StringDecoder.Decode8("uJ+z44CB5pyo");
                break;
            case 3:
            case 4:
                classes = StringDecoder.Decode8("");
                break;
            case 5:
                classes = StringDecoder.Decode8("");
                break;
        }
        GameUtils.DestroyAllChildren(ItemContainer);
        Backpack inventory = context.GetCurrentCity().records;
        List<ItemBase> items = new List<ItemBase>();
        // Session training points are offered as a synthetic item, one unit per 20 points, capped
        // at 1000. Example: 2510 points give 125 units. Below 20 points the row is not added.
        if (context.GetSession().GetTrainingPoints() >= 20)
        {
            ItemBase points = new ItemBase();
            points.name = StringDecoder.Decode8("");
            int amount = context.GetSession().GetTrainingPoints() / 20;
            if (amount > 1000)
            {
                amount = 1000;
            }
            points.SetQuantity(amount);
            points.EmptyLabel = StringDecoder.Decode8("");
            items.Add(points);
        }
        items.AddRange(inventory.GetMaterialItems());
        items.AddRange(inventory.GetUsableItems());
        for (int i = 0; i < items.Count; i++)
        {
            int order = i;
            // A row is shown for the synthetic points item, matched by name, or for an unequipped
            // item whose class appears in the slot's class string.
            if (items[i].name == StringDecoder.Decode8("") || !items[i].IsEquipped && items[i].ClassName != null && classes.Contains(items[i].ClassName))
            {
                GameObject g = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.Decode8(""));
                g.transform.SetParent(ItemContainer);
                g.transform.localScale = Vector3.one;
                Button btn = g.transform.Find(StringDecoder.Decode8("HXV0dG9u")).GetComponent<Button>();
                g.transform.Find(StringDecoder.Decode8("")).GetComponent<Text>().text = items[i].GetDisplayName() + StringDecoder.Decode8("fyAgICAgIA==") + items[i].EmptyLabel;
                g.transform.Find(StringDecoder.Decode8("")).GetComponent<Text>().text = items[i].GetQuantity().ToString();
                btn.GetComponentInChildren<Text>().text = StringDecoder.Decode8("uLK+54K8");
                g.GetComponent<Button>().onClick.AddListener(() =>
                {
                    NativeAudio.GetInstance().PlayCue(StringDecoder.Decode4("rXV0dG9u"), null);
                    context.Dialog.ShowPrompt(items[order].GetDisplayName(), items[order].GetDisplayText(), true);
                });
                btn.onClick.AddListener(() =>
                {
                    NativeAudio.GetInstance().PlayCue(StringDecoder.Decode5(""), null);
                    // Train receives the count picked in the offer. items, g, hero and inventory
                    // are all captured from the enclosing call.
                    context.MailPanel.OpenOffer(items[order].GetQuantity(), null, null, Train);
                    void Train(int amount)
                    {
                        int gain = 0;
                        int left = amount;
                        int requested = amount;
                        // A count above the row's quantity writes a PlayerPrefs entry, quits the
                        // application and applies nothing.
                        if (amount > items[order].GetQuantity())
                        {
                            PlayerPrefs.SetString(StringDecoder.Decode6(""), StringDecoder.Decode6(""));
                            Application.Quit();
                            return;
                        }
                        // From here amount is reset and counts only the items actually used. The
                        // level cap can stop the loop early, so amount may end below requested.
                        int levelUps = 0;
                        amount = 0;
                        int total = 0;
                        // Gives experience in batches of up to ten items and recomputes the level
                        // ratio before each batch, so gains shrink as the hero levels within one
                        // call.
                        while (left > 0)
                        {
                            int num = left;
                            if (left > 10)
                            {
                                num = 10;
                                left = left - 10;
                                amount = amount + 10;
                            }
                            else
                            {
                                amount = amount + left;
                                left = 0;
                            }
                            // Level over 130, capped at 0.98, so every grade keeps some gain.
                            // Example: level 65 gives 0.5, and the first grade yields (int)(10 ×
                            // 0.75) = 7 per item, or 70 for a batch of ten.
                            float ratio = hero.GetLevel() / 130f;
                            if (ratio > 0.98f)
                            {
                                ratio = 0.98f;
                            }
                            string grade = items[order].EmptyLabel;
                            // Higher grades use larger bases with higher powers of the ratio, so
                            // their gains fall off more slowly. One grade gives a flat 20 per
                            // item.
                            if (grade == StringDecoder.Decode6("d7i46KeB"))
                            {
                                gain = (int)(10 * (1 - Mathf.Pow(ratio, 2))) * num;
                            }
                            else if (grade == StringDecoder.Decode6("driA6Iis"))
                            {
                                gain = (int)(20 * (1 - Mathf.Pow(ratio, 2))) * num;
                            }
                            else if (grade == StringDecoder.Decode6("d7CR6KeB"))
                            {
                                gain = (int)(40 * (1 - Mathf.Pow(ratio, 3))) * num;
                            }
                            else if (grade == StringDecoder.Decode6("db2V6KeB"))
                            {
                                gain = (int)(80 * (1 - Mathf.Pow(ratio, 4))) * num;
                            }
                            else if (grade == StringDecoder.Decode6(""))
                            {
                                gain = 20 * num;
                            }
                            // AddExperience returns how many levels the gain produced, and these
                            // are summed for the bonus step.
                            total = total + gain;
                            levelUps = levelUps + hero.AddExperience(gain);
                            // Stops once the hero reaches the session's maximum, leaving later
                            // batches unused.
                            if (hero.GetLevel() >= context.GetSession().GetMaxEnergy())
                            {
                                break;
                            }
                        }
                        // The shown figure adds 34 per item used to the experience total. Example:
                        // total 70 with 10 items used shows 410.
                        context.Dialog.ShowDialog(string.Format(StringDecoder.Decode6(""), hero.name, total + 34 * amount, hero.GetLevel(), hero.GetProgressText()), true);
                        if (levelUps > 0)
                        {
                            string bonus = "";
                            for (int r = 0; r < levelUps; r++)
                            {
                                // Each level-up rolls once over the count of ActionKind names,
                                // exclusive upper bound. Only rolls 0–4 change a stat. Defense and
                                // speed fall back to attack or magic once their bonus reaches 30,
                                // and luck falls back to magic at 6000.
                                int kinds = Enum.GetNames(typeof(ActionKind)).Length;
                                switch (UnityEngine.Random.Range(0, kinds))
                                {
                                    case 0:
                                        hero.AddAttack(5);
                                        bonus = bonus + StringDecoder.Decode6("dJS75Ye7Kw==") + 5 + StringDecoder.Decode6("mA==");
                                        break;
                                    case 1:
                                        hero.AddMagic(3);
                                        bonus = bonus + StringDecoder.Decode6("d5G95LitKw==") + 3 + StringDecoder.Decode6("mA==");
                                        break;
                                    case 2:
                                        if (hero.GetDefenseBonus() >= 30)
                                        {
                                            hero.AddAttack(5);
                                            bonus = bonus + StringDecoder.Decode6("dJS75Ye7Kw==") + 5 + StringDecoder.Decode6("mA==");
                                        }
                                        else
                                        {
                                            hero.AddDefense(1);
                                            bonus = bonus + StringDecoder.Decode6("dJq05Ye7Kw==") + 1 + StringDecoder.Decode6("two=");
                                        }
                                        break;
                                    case 3:
                                        if (hero.GetSpeedBonus() >= 30)
                                        {
                                            hero.AddMagic(3);
                                            bonus = bonus + StringDecoder.Decode6("d5G95LitKw==") + 3 + StringDecoder.Decode6("mA==");
                                        }
                                        else
                                        {
                                            hero.AddSpeed(1);
                                            bonus = bonus + StringDecoder.Decode6("d5C46KGAKw==") + 1 + StringDecoder.Decode6("two=");
                                        }
                                        break;
                                    case 4:
                                        if (hero.GetLuckBonus() >= 6000)
                                        {
                                            hero.AddMagic(3);
                                            bonus = bonus + StringDecoder.Decode6("d5G95LitKw==") + 3 + StringDecoder.Decode6("mA==");
                                        }
                                        else
                                        {
                                            hero.AddLuck(1);
                                            bonus = bonus + StringDecoder.Decode6("dam/6YCPKw==") + 15 + StringDecoder.Decode6("mA==");
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            context.Dialog.ShowDialog(StringDecoder.Decode6("") + levelUps + StringDecoder.Decode6("mA==") + bonus, true);
                        }
                        // The points row spends 20 session points per item used, then recomputes
                        // its quantity with the same division and 1000 cap. The row is destroyed
                        // when nothing is left.
                        if (items[order].name == StringDecoder.Decode6(""))
                        {
                            context.GetSession().AddTrainingPoints(-amount * 20);
                            int remaining = context.GetSession().GetTrainingPoints() / 20;
                            if (remaining > 1000)
                            {
                                remaining = 1000;
                            }
                            if (remaining == 0)
                            {
                                GameObject.Destroy(g.gameObject);
                            }
                            else
                            {
                                items[order].SetQuantity(remaining);
                                g.transform.Find(StringDecoder.Decode6("")).GetComponent<Text>().text = remaining.ToString();
                            }
                        }
                        else
                        {
                            // Same consumption order as the sell path: material first, then
                            // usable. Only the items actually used are taken.
                            if ((inventory.GetMaterialItems().Contains(items[order]) ? inventory.ConsumeMaterial(items[order], amount) : null) == null)
                            {
                                inventory.ConsumeUsable(items[order], amount);
                            }
                            if (items[order].GetQuantity() == 0)
                            {
                                GameObject.Destroy(g.gameObject);
                            }
                            else
                            {
                                g.transform.Find(StringDecoder.Decode6("")).GetComponent<Text>().text = items[order].GetQuantity().ToString();
                            }
                        }
                        // Items left over after the level cap stopped the loop are reported in a
                        // queued dialog.
                        if (requested > amount)
                        {
                            context.Dialog.QueueDialog(StringDecoder.Decode6("er+U6L+Y") + (requested - amount) + StringDecoder.Decode6(""), null);
                        }
                        // A maxed hero closes the panel. Code43 is then dispatched and a refresh
                        // is scheduled whether or not the panel closed.
                        if (hero.GetLevel() >= context.GetSession().GetMaxEnergy())
                        {
                            gameObject.SetActive(false);
                        }
                        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code43, true);
                        context.ScheduleRefresh();
                    }
                });
            }
        }
    }
}
