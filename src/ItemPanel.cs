/*
 * Manages an inventory window over the current city's Backpack with four tabs: tab 0 lists bag and
 * storage items side by side, and tabs 1 to 3 list material, template and usable items. Each Show
 * method toggles which list containers are visible. It rebuilds a list only while the Backpack's
 * matching dirty flag is set, clearing the flag first. ResetSlots raises those flags so the next
 * show rebuilds. BuildSlot reuses or spawns one slot per item and binds its buttons to learn,
 * sell, use or move actions. Learning and moving set changed, which OnDisable turns into a
 * scheduled context refresh when the board is hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using App.Utilities;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ItemPanel : PanelBase
{
    /// <summary>
    /// The capacity text shows bag count over GameTuning.BoardSize. It is set once here and
    /// afterwards only by the move handlers in BuildSlot. The tab bindings need CategoryButtons to
    /// hold at least four buttons.
    /// </summary>
    private void Start()
    {
        this.CloseButton.onClick.AddListener(new UnityAction(this.OnCloseClicked));
        this.CapacityText.text = StringDecoder.oru("") + base.context.GetCurrentCity().records.GetBagCount() + StringDecoder.oru("Pg==") + GameTuning.BoardSize;
        this.CategoryButtons[0].onClick.AddListener(new UnityAction(this.OnOwnedTabClicked));
        this.CategoryButtons[1].onClick.AddListener(new UnityAction(this.OnFirstTabClicked));
        this.CategoryButtons[2].onClick.AddListener(new UnityAction(this.OnSecondTabClicked));
        this.CategoryButtons[3].onClick.AddListener(new UnityAction(this.OnThirdTabClicked));
    }

    public override void OnPanelEvent(EventBus.EventKind kind, object obj)
    {
        // Code21 shows whichever tab is selected; Code22 shows it and then resets slot labels and
        // raises dirty flags through ResetSlots. Other kinds leave the panel's visibility
        // unchanged.
        switch (kind)
        {
            case EventBus.EventKind.Code21:
                base.gameObject.SetActive(true);
                this.SelectCategory(false);
                return;
            case EventBus.EventKind.Code22:
                base.gameObject.SetActive(true);
                this.ResetSlots();
                return;
            default:
                return;
        }
    }

    private void SelectCategory(bool bl)
    {
        // Tab clicks pass true, so clicking the tab already highlighted does nothing. Events pass
        // false and always re-show the tab, which also rebuilds any list whose dirty flag is set.
        if (bl && this.selectedButton == this.CategoryButtons[this.selectedCategory])
        {
            return;
        }
        NativeAudio.GetInstance().PlayCue(StringDecoder.orv(""), null);
        if (this.selectedButton != null)
        {
            this.selectedButton.GetComponent<Image>().color = Color.white;
        }
        this.selectedButton = this.CategoryButtons[this.selectedCategory];
        // The selected tab is tinted orange, about (255, 175, 95) in 8-bit channels, and the
        // previously selected one goes back to white.
        this.selectedButton.GetComponent<Image>().color = new Color(1f, 0.6862745f, 0.37254903f);
        // selectedCategory defaults to 0, so until a tab is clicked the bag and storage lists are
        // the ones shown.
        switch (this.selectedCategory)
        {
            case 0:
                this.ShowOwnedLists();
                break;
            case 1:
                this.ShowFirstCategory();
                break;
            case 2:
                this.ShowSecondCategory();
                break;
            case 3:
                this.ShowThirdCategory();
                break;
        }
    }

    private void Update()
    {
    }

    public void ResetSlots()
    {
        Backpack inventory = base.context.GetCurrentCity().records;
        // The current tab is shown first and rebuilds only if it is already dirty. The label
        // resets and flags raised below take effect on the next show, not this one. Tab 3 has no
        // case, so for it only the show runs.
        this.SelectCategory(false);
        switch (this.selectedCategory)
        {
            case 0:
            {
                for (int i = 0; i < this.OwnedListRoot.childCount; i++)
                {
                    // Each slot's child button is re-activated and its label text reset in place;
                    // no slot is removed.
                    Button component = this.OwnedListRoot.GetChild(i).Find(StringDecoder.orw("fXV0dG9u")).GetComponent<Button>();
                    component.gameObject.SetActive(true);
                    component.GetComponentInChildren<Text>().text = StringDecoder.orw("");
                }
                for (int i = 0; i < this.EquippedListRoot.childCount; i++)
                {
                    Button component2 = this.EquippedListRoot.GetChild(i).Find(StringDecoder.orw("fXV0dG9u")).GetComponent<Button>();
                    component2.gameObject.SetActive(true);
                    component2.GetComponentInChildren<Text>().text = StringDecoder.orw("");
                }
                // Both flags are raised because tab 0 draws from two lists.
                inventory.gearDirty = true;
                inventory.storageDirty = true;
                return;
            }
            case 2:
            {
                for (int i = 0; i < this.SecondCategoryRoot.childCount; i++)
                {
                    Button component3 = this.SecondCategoryRoot.GetChild(i).Find(StringDecoder.orw("fXV0dG9u")).GetComponent<Button>();
                    component3.gameObject.SetActive(true);
                    component3.GetComponentInChildren<Text>().text = StringDecoder.orw("");
                }
                inventory.templatesDirty = true;
                return;
            }
            case 1:
            {
                for (int i = 0; i < this.FirstCategoryRoot.childCount; i++)
                {
                    Button component4 = this.FirstCategoryRoot.GetChild(i).Find(StringDecoder.orw("fXV0dG9u")).GetComponent<Button>();
                    component4.gameObject.SetActive(true);
                    component4.GetComponentInChildren<Text>().text = StringDecoder.orw("");
                }
                inventory.materialsDirty = true;
                return;
            }
            default:
                return;
        }
    }

    private void SellItem(GameObject slotObject, ItemBase item)
    {
        // The quoted price is half the base cost for template items and half the rarity for
        // others, using integer division: a rarity of 7 shows 3.
        int one;
        if (item is TemplateItem)
        {
            one = ((TemplateItem)item).GetBaseCost();
        }
        else
        {
            one = item.GetRarity();
        }
        // The picker is capped at the held quantity. Its callback consumes the chosen count,
        // destroys the slot when none remain, and otherwise rewrites the slot's name and quantity
        // labels.
        base.context.MailPanel.ShowCountPicker(item.GetQuantity(), StringDecoder.orx("jpO25LikXw==") + (one / 2), delegate (int a)
        {
            base.context.GetCurrentCity().records.Consume(item, a);
            if (item != null && item.GetQuantity() <= 0)
            {
                UnityEngine.Object.Destroy(slotObject);
                return;
            }
            slotObject.transform.Find(StringDecoder.orm("")).GetComponent<Text>().text = item.GetDisplayName();
            slotObject.transform.Find(StringDecoder.orm("")).GetComponent<Text>().text = (StringDecoder.orm("cpWw6YeP77ya") + item.GetQuantity());
        });
    }

    public void ShowOwnedLists()
    {
        // Each list root sits two levels below its container, so the grandparent is what gets
        // shown or hidden; this tab shows the owned and equipped containers.
        this.FirstCategoryRoot.parent.parent.gameObject.SetActive(false);
        this.SecondCategoryRoot.parent.parent.gameObject.SetActive(false);
        this.ThirdCategoryRoot.parent.parent.gameObject.SetActive(false);
        this.OwnedListRoot.parent.parent.gameObject.SetActive(true);
        this.EquippedListRoot.parent.parent.gameObject.SetActive(true);
        Backpack inventory = base.context.GetCurrentCity().records;
        // The flag is cleared before building, so each raise causes one rebuild. Bag items fill
        // OwnedListRoot in list order, and storage items fill EquippedListRoot.
        if (inventory.gearDirty)
        {
            inventory.gearDirty = false;
            List<ItemBase> list = inventory.GetBagItems();
            for (int i = 0; i < list.Count; i++)
            {
                ItemBase item = list[i];
                this.BuildSlot(i, item, this.OwnedListRoot, StringDecoder.ory("s5a8"));
            }
            // Slots beyond the item count remain from earlier builds and are only deactivated.
            this.HideExtraSlots(list.Count, this.OwnedListRoot);
        }
        if (inventory.storageDirty)
        {
            inventory.storageDirty = false;
            List<ItemBase> list2 = inventory.GetStorageItems();
            for (int j = 0; j < list2.Count; j++)
            {
                ItemBase item2 = list2[j];
                this.BuildSlot(j, item2, this.EquippedListRoot, StringDecoder.ory("s5ay"));
            }
            this.HideExtraSlots(list2.Count, this.EquippedListRoot);
        }
    }

    public void ShowSecondCategory()
    {
        this.FirstCategoryRoot.parent.parent.gameObject.SetActive(false);
        this.SecondCategoryRoot.parent.parent.gameObject.SetActive(true);
        this.ThirdCategoryRoot.parent.parent.gameObject.SetActive(false);
        this.OwnedListRoot.parent.parent.gameObject.SetActive(false);
        this.EquippedListRoot.parent.parent.gameObject.SetActive(false);
        Backpack inventory = base.context.GetCurrentCity().records;
        if (inventory.templatesDirty)
        {
            inventory.templatesDirty = false;
            List<ItemBase> list = inventory.GetTemplateItems();
            // Templates are laid out in reverse because the slot index is list.Count - 1 - i: with
            // three items, list[2] goes to slot 0 and list[0] to slot 2.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                ItemBase item = list[i];
                this.BuildSlot(list.Count - 1 - i, item, this.SecondCategoryRoot, StringDecoder.orz(""));
            }
            this.HideExtraSlots(list.Count, this.SecondCategoryRoot);
        }
    }

    public void ShowFirstCategory()
    {
        this.FirstCategoryRoot.parent.parent.gameObject.SetActive(true);
        this.SecondCategoryRoot.parent.parent.gameObject.SetActive(false);
        this.ThirdCategoryRoot.parent.parent.gameObject.SetActive(false);
        this.OwnedListRoot.parent.parent.gameObject.SetActive(false);
        this.EquippedListRoot.parent.parent.gameObject.SetActive(false);
        Backpack inventory = base.context.GetCurrentCity().records;
        // Uses the same reversed layout as the template tab, driven by materialsDirty and
        // GetMaterialItems.
        if (inventory.materialsDirty)
        {
            inventory.materialsDirty = false;
            List<ItemBase> list = inventory.GetMaterialItems();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                ItemBase item = list[i];
                this.BuildSlot(list.Count - 1 - i, item, this.FirstCategoryRoot, StringDecoder.osa("a5ay"));
            }
            this.HideExtraSlots(list.Count, this.FirstCategoryRoot);
        }
    }

    public void ShowThirdCategory()
    {
        this.FirstCategoryRoot.parent.parent.gameObject.SetActive(false);
        this.SecondCategoryRoot.parent.parent.gameObject.SetActive(false);
        this.ThirdCategoryRoot.parent.parent.gameObject.SetActive(true);
        this.OwnedListRoot.parent.parent.gameObject.SetActive(false);
        this.EquippedListRoot.parent.parent.gameObject.SetActive(false);
        Backpack inventory = base.context.GetCurrentCity().records;
        // Usable items use the same reversed layout, gated by usablesDirty, which is not among the
        // flags ResetSlots raises.
        if (inventory.usablesDirty)
        {
            inventory.usablesDirty = false;
            List<ItemBase> list = inventory.GetUsableItems();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                ItemBase item = list[i];
                this.BuildSlot(list.Count - 1 - i, item, this.ThirdCategoryRoot, StringDecoder.osb("Wr2/55So"));
            }
            this.HideExtraSlots(list.Count, this.ThirdCategoryRoot);
        }
    }

    private void HideExtraSlots(int num, Transform list)
    {
        // Deactivates children from index num to the end: with 5 children and num 3, children 4
        // and 3 are hidden. A num at or above childCount hides none.
        int childCount = list.childCount;
        int num2 = childCount - num;
        if (num2 > 0)
        {
            for (int i = childCount - 1; i >= childCount - num2; i--)
            {
                list.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void UpdateSlotCount(GameObject gameObject, TemplateItem rs, int number = 1)
    {
        // Removes number copies by name from the Backpack. It then destroys the slot when the
        // quantity reaches 0 or below, and otherwise refreshes its name and quantity labels;
        // number defaults to 1.
        base.context.GetCurrentCity().records.RemoveTemplate(rs.name, number);
        if (rs != null && rs.GetQuantity() <= 0)
        {
            UnityEngine.Object.Destroy(gameObject);
            return;
        }
        gameObject.transform.Find(StringDecoder.osc("")).GetComponent<Text>().text = rs.name;
        gameObject.transform.Find(StringDecoder.osc("")).GetComponent<Text>().text = (StringDecoder.osc("rZWw6YeP77ya") + rs.GetQuantity());
    }

    private void BuildSlot(int i, ItemBase item, Transform parent, string text)
    {
        Backpack inventory = base.context.GetCurrentCity().records;
        // The slot at index i is reused when the parent already has that many children. Otherwise
        // a prefab is spawned according to item kind: template, hidden or usable, or any other.
        Transform transform = (parent.childCount > i) ? parent.GetChild(i) : null;
        if (transform == null)
        {
            if (item is TemplateItem)
            {
                transform = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.osd("")).transform;
            }
            else
            {
                if (item.IsHidden || item.IsUsable)
                {
                    transform = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.osd("")).transform;
                }
                else
                {
                    transform = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.osd("")).transform;
                }
            }
            transform.transform.SetParent(parent);
            // SetParent keeps the world transform by default, so localScale is forced back to one
            // afterwards.
            transform.transform.localScale = Vector3.one;
        }
        Button button = null;
        Button button2;
        // A slot that has the checked child holds two action buttons, button and button2;
        // otherwise it has one, and button2 stays null.
        if (transform.Find(StringDecoder.osd("")) != null)
        {
            button = transform.Find(StringDecoder.osd("")).Find(StringDecoder.osd("")).GetComponent<Button>();
            button2 = transform.Find(StringDecoder.osd("")).Find(StringDecoder.osd("")).GetComponent<Button>();
        }
        else
        {
            button = transform.Find(StringDecoder.osd("")).GetComponent<Button>();
            button2 = null;
        }
        // The slot's own root Button opens an info prompt, bound at the end of this method. text3,
        // the quantity label, is optional.
        Button component = transform.GetComponent<Button>();
        Text text2 = transform.Find(StringDecoder.osd("")).GetComponent<Text>();
        Text text3 = null;
        if (transform.Find(StringDecoder.osd("")) != null)
        {
            text3 = transform.Find(StringDecoder.osd("")).GetComponent<Text>();
        }
        transform.gameObject.SetActive(true);
        if (button != null)
        {
            // At first the action button shows only for hidden or usable items; the branches below
            // can change this.
            button.gameObject.SetActive(item.IsHidden || item.IsUsable);
        }
        text2.text = ((item.GetDisplayName() == null) ? "" : item.GetDisplayName());
        // Items whose display name equals this StringDecoder value get no action button, only a
        // quantity line.
        if (item.GetDisplayName() == StringDecoder.osd(""))
        {
            button.gameObject.SetActive(false);
            text3.text = (StringDecoder.osd("") + item.GetQuantity());
        }
        else if (item is TemplateItem)
        {
            text2.text = item.name;
            text3.text = (StringDecoder.osd("") + item.GetQuantity());
            // Template slots show the raw name, and their learn button is hidden when the name
            // ends with the given suffix.
            button.gameObject.SetActive(!item.name.EndsWith(StringDecoder.osd("")));
            // Listeners are removed before adding because reused slots keep the listeners of the
            // item they showed before.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate ()
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.orn(""), null);
                bool check = false;
                // Looks for an owned Building with the template's name and stops at the first
                // match.
                List<Building> hashList = base.context.GetCurrentCity().GetAllSkills();
                using (List<Building>.Enumerator enumerator = hashList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        Building building = enumerator.Current;
                        if (building.name == item.name)
                        {
                            check = true;
                            // An existing non-General Building at level 8 or more is refused with
                            // a dialog. Any other match gets a confirmation that adds one level's
                            // cost as experience and consumes one template.
                            if (building.Category != BuildingCategory.General && building.GetLevel() >= 8)
                            {
                                base.context.Dialog.ShowDialog(StringDecoder.orn("H4ub5byP5LiO57ud5oqA5Yiw6L6+OOe6p+WQju+8jOS4jeiDveWGjemAmui/h+atpOazleWinuWKoOe7j+mqjA=="), true);
                            }
                            else
                            {
                                base.context.Dialog.ShowChoiceWithHandlers(StringDecoder.orn(""), delegate ()
                                {
                                    this.changed = true;
                                    // The cost and the max-level check are read before
                                    // AddExperience, so the message reflects the level before this
                                    // gain.
                                    int num = building.GetLevelCost();
                                    base.context.Dialog.ShowDialog(building.name + StringDecoder.ors("") + ((building.GetLevel() >= building.MaxLevel) ? StringDecoder.ors("") : ""), true);
                                    building.AddExperience(num);
                                    this.UpdateSlotCount(transform.gameObject, (TemplateItem)item, 1);
                                    return false;
                                }, () => false, false);
                            }
                            break;
                        }
                    }
                }
                if (!check)
                {
                    // With no match, a level-1 Building is built only to read its category and
                    // cost.
                    Building reward = ItemFactory.BuildSettingsByName(item.name, 1);
                    if (reward.Category == BuildingCategory.General)
                    {
                        // General Buildings are capped: once CountSkills reaches the session's
                        // GetRecruitLimit, a prompt is shown and nothing is learned.
                        if (base.context.GetCurrentCity().CountSkills() >= base.context.GetSession().GetRecruitLimit())
                        {
                            base.context.Dialog.ShowPrompt(null, StringDecoder.orn(""), true);
                            return;
                        }
                        else
                        {
                            base.context.Dialog.ShowChoiceWithHandlers(string.Format(StringDecoder.orn(""), item.name), delegate ()
                            {
                                this.changed = true;
                                base.context.Dialog.ShowDialog(StringDecoder.oro("") + item.name, true);
                                base.context.GetCurrentCity().AddSkill(ItemFactory.BuildSettingsByName(item.name, 1));
                                this.UpdateSlotCount(transform.gameObject, (TemplateItem)item, 1);
                                return false;
                            }, () => false, false);
                        }
                    }
                    else
                    {
                        // Other Buildings cost a tenth of the level cost in gold, truncated: a
                        // level cost of 250 costs 25, and 9 costs 0.
                        int cost = reward.GetLevelCost() / 10;
                        base.context.Dialog.ShowChoiceWithHandlers(StringDecoder.orn("HK2m5Lmg") + item.name + StringDecoder.orn("EJyA6KaB5raI6ICX") + cost + StringDecoder.orn(""), delegate ()
                        {
                            // The limit, cost and gold are checked again when the choice is
                            // confirmed, so they reflect the state at that moment. Gold is
                            // deducted only after the skill is added and the template consumed.
                            if (base.context.GetCurrentCity().CountSkills() >= base.context.GetSession().GetRecruitLimit())
                            {
                                base.context.Dialog.ShowPrompt(null, StringDecoder.ort(""), true);
                                return false;
                            }
                            cost = reward.GetLevelCost() / 10;
                            if (base.context.GetSession().GetGold() >= cost)
                            {
                                this.changed = true;
                                base.context.GetCurrentCity().AddSkill(ItemFactory.BuildSettingsByName(item.name, 1));
                                base.context.Dialog.ShowDialog(StringDecoder.ort("") + item.name, true);
                                this.UpdateSlotCount(transform.gameObject, (TemplateItem)item, 1);
                                base.context.GetSession().AddGold(-cost, true);
                            }
                            else
                            {
                                base.context.Dialog.ShowDialog(StringDecoder.ort(""), true);
                            }
                            return false;
                        }, () => false, false);
                    }
                }
                hashList.Clear();
            });
            button2.onClick.RemoveAllListeners();
            button2.onClick.AddListener(delegate ()
            {
                // The sell price is 15 times (Ratio + 0.3), also multiplied by Level unless the
                // name ends with the given suffix, then truncated: Ratio 0.7 and Level 3 give 45,
                // and the suffix case gives 15.
                float ratio = ((TemplateItem)item).Ratio + 0.3f;
                int price = (int)((item.name.EndsWith(StringDecoder.orp("z66L56ug")) ? ratio : ((TemplateItem)item).Level * ratio) * 15f);
                base.context.MailPanel.ShowCountPicker(item.GetQuantity(), StringDecoder.orp("") + price, delegate (int a)
                {
                    // The picked count is removed from the Backpack through UpdateSlotCount.
                    this.UpdateSlotCount(transform.gameObject, (TemplateItem)item, a);
                });
            });
        }
        else
        {
            // Other items take the button label passed in by the caller, and that label later
            // decides what a click does.
            button.GetComponentInChildren<Text>().text = text;
            transform.transform.Find(StringDecoder.osd("")).GetComponent<Text>().text = (StringDecoder.osd("") + item.GetQuantity());
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate ()
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.orq("OXV0dG9u"), null);
                // The click is dispatched on the button's current label: one label sells, another
                // applies the item as a UseItem, and any other moves it between the two lists
                // according to its parent.
                if (button.GetComponentInChildren<Text>().text == StringDecoder.orq("vo2W5Ye6"))
                {
                    this.SellItem(transform.gameObject, item);
                    return;
                }
                if (button.GetComponentInChildren<Text>().text == StringDecoder.orq("v72/55So"))
                {
                    ((UseItem)item).ApplyToTarget(base.context);
                    return;
                }
                if (transform.transform.parent == this.OwnedListRoot)
                {
                    // Moving an item out of the bag is refused while the board is active on a
                    // Passive stage.
                    if (base.context.Board.gameObject.activeSelf && base.context.Board.CurrentStage.Kind == Card.CardKind.Passive)
                    {
                        base.context.Dialog.ShowDialog(StringDecoder.orq(""), true);
                        return;
                    }
                    // A plain GearItem, one that is not a RatedItem, cannot leave the bag while it
                    // is the only one there. The count covers every such bag item and stops at 2,
                    // so one such item blocks the move and two allow it.
                    if (item is GearItem && !(item is RatedItem))
                    {
                        int num = 0;
                        using (List<ItemBase>.Enumerator enumerator2 = inventory.GetBagItems().GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                if (enumerator2.Current is GearItem && !(enumerator2.Current is RatedItem))
                                {
                                    num++;
                                    if (num > 1)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        if (num == 1)
                        {
                            base.context.Dialog.ShowDialog(StringDecoder.orq(""), true);
                            return;
                        }
                    }
                    this.changed = true;
                    // The slot is reparented and relabeled by hand instead of rebuilt, and the
                    // capacity text is refreshed; no dirty flag is raised.
                    inventory.MoveToStorage(item);
                    transform.transform.parent = this.EquippedListRoot;
                    button.GetComponentInChildren<Text>().text = StringDecoder.orq("uZay");
                    this.CapacityText.text = StringDecoder.orq("") + base.context.GetCurrentCity().records.GetBagCount() + StringDecoder.orq("dA==") + GameTuning.BoardSize;
                    return;
                }
                // Moving an item into the bag needs the bag count to be below BoardSize, and a
                // ScaledItem is refused while the bag already holds one.
                if (base.context.GetCurrentCity().records.GetBagCount() < GameTuning.BoardSize)
                {
                    if (item is ScaledItem && base.context.GetCurrentCity().records.FindScaledItem() != null)
                    {
                        base.context.Dialog.ShowDialog(StringDecoder.orq(""), true);
                        return;
                    }
                    this.changed = true;
                    inventory.MoveToBag(item);
                    transform.transform.parent = this.OwnedListRoot;
                    button.GetComponentInChildren<Text>().text = StringDecoder.orq("uZa8");
                    this.CapacityText.text = StringDecoder.orq("") + base.context.GetCurrentCity().records.GetBagCount() + StringDecoder.orq("dA==") + GameTuning.BoardSize;
                    return;
                }
                else
                {
                    base.context.Dialog.ShowDialog(StringDecoder.orq(""), true);
                }
            });
        }

        component.onClick.RemoveAllListeners();
        // Clicking the slot itself shows the item's display name and text.
        component.onClick.AddListener(delegate ()
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.orr(""), null);
            base.context.Dialog.ShowPrompt(item.GetDisplayName(), item.GetDisplayText(), true);
        });
    }
    /// <summary>
    /// 物品栏关闭
    /// </summary>
    protected void OnDisable()
    {
        // With the board active, only the HUD selection is refreshed and changed is kept, so a
        // later close with the board hidden still schedules the refresh.
        if (context.Board.gameObject.activeSelf)
        {
            context.Board.HudController.RefreshSelection();
        }
        else
        {
            if (changed)
            {
                changed = false;
                context.ScheduleRefresh();
            }
        }
    }

    private void OnCloseClicked()
    {
        // Deactivating the panel runs OnDisable.
        NativeAudio.GetInstance().PlayCue(StringDecoder.ose("GXV0dG9u"), null);
        base.gameObject.SetActive(false);
    }

    private void OnOwnedTabClicked()
    {
        // Each tab handler stores its index before SelectCategory reads it.
        this.selectedCategory = 0;
        this.SelectCategory(true);
    }

    private void OnFirstTabClicked()
    {
        this.selectedCategory = 1;
        this.SelectCategory(true);
    }

    private void OnSecondTabClicked()
    {
        this.selectedCategory = 2;
        this.SelectCategory(true);
    }

    private void OnThirdTabClicked()
    {
        this.selectedCategory = 3;
        this.SelectCategory(true);
    }

    /// <summary>
    /// Content root for bag items; the Show methods toggle its grandparent container.
    /// </summary>
    public Transform OwnedListRoot;

    /// <summary>
    /// Content root for storage items; slots moved out of the bag are reparented here.
    /// </summary>
    public Transform EquippedListRoot;

    public Transform FirstCategoryRoot;

    public Transform SecondCategoryRoot;

    public Transform ThirdCategoryRoot;

    public Text CapacityText;

    public Button CloseButton;

    /// <summary>
    /// Indexed 0 to 3 by selectedCategory, so at least four entries are required.
    /// </summary>
    public Button[] CategoryButtons;

    private Button selectedButton;

    /// <summary>
    /// Index of the shown tab: 0 for bag and storage, 1 for materials, 2 for templates, 3 for
    /// usables.
    /// </summary>
    private int selectedCategory;

    /// <summary>
    /// Set by learning, buying and moving; OnDisable clears it when it schedules a refresh.
    /// </summary>
    private bool changed;
}
