/*
 * Shows the current team's backpack in three lists: bag items in TeamContainer, storage items in
 * ReserveContainer and template items in StorageContainer. The player can move items between bag
 * and storage, use them, or pass template items on through an event. The backpack's three dirty
 * flags decide which lists RefreshContainers rebuilds, and each rebuild clears its flag.
 * BindSkillItem creates every entry and wires its handlers, so moves add entries through it as
 * well. ResetSlots switches every entry's button to the use label and marks all lists dirty, so
 * the next refresh restores normal labels.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeployPanel : PanelBase
{
    public Transform TeamContainer;

    public Transform ReserveContainer;

    public Transform StorageContainer;

    public Text GoldText;

    public Button CloseButton;

    /// <summary>
    /// The entry and template item last sent out through Code37. UpdateSelectedInfo reads them to
    /// update or remove that entry, and they are null when nothing is pending.
    /// </summary>
    GameObject removeItem1;
    TemplateItem removeGt1;

    /// <summary>
    /// GoldText shows the bag count against GameTuning.BoardSize, which is the same limit the
    /// storage-to-bag move checks.
    /// </summary>
    void Start()
    {

        CloseButton.onClick.AddListener(btnCloseFunc);
        GoldText.text = "技能点:" + game.GetCurrentTeam().GetBackpack().GetBagCount() + StringDecoder.osj("pw==") + GameTuning.BoardSize;
    }

    /// <summary>
    /// Code21 rebuilds only the dirty lists. Code22 also relabels every entry's button for use.
    /// </summary>
    public override void OnPanelEvent(EventBus.EventKind noticeType, object obj)
    {
        switch (noticeType)
        {
            case EventBus.EventKind.Code21:
                gameObject.SetActive(true);
                RefreshContainers();
                break;

            case EventBus.EventKind.Code22:
                gameObject.SetActive(true);
                ResetSlots();
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Refreshes first when any flag is set, so the entries match the backpack before relabeling.
    /// The click handler compares a button's text with this label to choose UseSkillItem over
    /// moving. Setting all three flags afterwards forces the next RefreshContainers to rebuild
    /// every list with its move labels.
    /// </summary>
    public void ResetSlots()
    {
        if (game.GetCurrentTeam().GetBackpack().gearDirty || game.GetCurrentTeam().GetBackpack().storageDirty || game.GetCurrentTeam().GetBackpack().templatesDirty)
        {
            RefreshContainers();
        }

        for (int i = 0; i < TeamContainer.childCount; i++)
        {
            Button btnUpgrade = TeamContainer.GetChild(i).Find("btnUpgrade").GetComponent<Button>();
            btnUpgrade.gameObject.SetActive(true);
            btnUpgrade.GetComponentInChildren<Text>().text = StringDecoder.osk("HI2W5Ye6");
        }
        for (int i = 0; i < ReserveContainer.childCount; i++)
        {
            Button btnUpgrade = ReserveContainer.GetChild(i).Find("btnUpgrade").GetComponent<Button>();
            btnUpgrade.gameObject.SetActive(true);
            btnUpgrade.GetComponentInChildren<Text>().text = StringDecoder.osk("HI2W5Ye6");
        }
        for (int i = 0; i < StorageContainer.childCount; i++)
        {
            Button btnUpgrade = StorageContainer.GetChild(i).Find("btnUpgrade").GetComponent<Button>();
            btnUpgrade.gameObject.SetActive(true);
            btnUpgrade.GetComponentInChildren<Text>().text = StringDecoder.osk("HI2W5Ye6");
        }
        game.GetCurrentTeam().GetBackpack().gearDirty = true;
        game.GetCurrentTeam().GetBackpack().storageDirty = true;
        game.GetCurrentTeam().GetBackpack().templatesDirty = true;

    }

    /// <summary>
    /// The base value is a template's base cost, or the item's rarity otherwise, and the prompt
    /// shows half of it by integer division, so 7 shows 3. The picker is capped at the current
    /// quantity. Its callback consumes the chosen count, then destroys the entry if nothing
    /// remains, or otherwise rewrites the name text: bag entries get name and count, other entries
    /// get the count alone.
    /// </summary>
    void UseSkillItem(GameObject obj, ItemBase item)
    {
        int cost = item is TemplateItem ? ((TemplateItem)item).GetBaseCost() : item.GetRarity();
        game.RankingPanel.ShowCountPicker(item.GetQuantity(), StringDecoder.osl("iJO25LikXw==") + (cost / 2), delegate (int code)
        {
            game.GetCurrentTeam().GetBackpack().Consume(item, code);
            if (item != null && item.GetQuantity() <= 0)
            {
                
                UnityEngine.Object.Destroy(obj);
                return;
            }
            if (obj.transform.parent == TeamContainer)
            {
                obj.transform.Find("txtName").GetComponent<Text>().text = item.GetDisplayName() + StringDecoder.osg("vSA=") + item.GetQuantity();
                return;
            }
            obj.transform.Find("txtName").GetComponent<Text>().text = "" + item.GetQuantity();
        });
    }

    /// <summary>
    /// The prefab depends on the item: templates use btn_item, hidden items use btn_skillpoint, and
    /// the rest use btn_skillpoint_special. label becomes the action button's text. The button
    /// starts visible only for hidden items, and template items then override this so it is visible
    /// unless the name ends with a decoded suffix.
    /// </summary>
    void BindSkillItem(ItemBase item, Transform parent, string label)
    {
        Backpack backpack = game.GetCurrentTeam().GetBackpack();
        GameObject obj;
        if (item is TemplateItem)
        {
            obj = ResourceCache.GetInstance().SpawnPrefab("prefabs/common/items/btn_item");
        }
        else
        {
            if (item.IsHidden)
                obj = ResourceCache.GetInstance().SpawnPrefab("prefabs/common/items/btn_skillpoint");
            else
                obj = ResourceCache.GetInstance().SpawnPrefab("prefabs/common/items/btn_skillpoint_special");
        }
        obj.transform.SetParent(parent);
        obj.transform.localScale = Vector3.one;
        Button btnMain = obj.transform.Find("btnUpgrade").GetComponent<Button>();
        btnMain.gameObject.SetActive(item.IsHidden);

        if (item is TemplateItem)
        {

            obj.transform.Find("txtName").GetComponent<Text>().text = item.name + StringDecoder.oso("7iA=") + item.GetQuantity();
            btnMain.gameObject.SetActive(!item.name.EndsWith(StringDecoder.oso("KK6L56ug")));
        }
        else
        {
            if (item.IsHidden)
            {
                obj.transform.Find("txtName").GetComponent<Text>().text = item.GetDisplayName();

                // Hidden items show their quantity only in the reserve list and a fixed string in
                // the other lists.
                obj.transform.Find("txtDesc").GetComponent<Text>().text = parent == ReserveContainer ? item.GetQuantity() + "" : StringDecoder.oso("/w==");
                btnMain.GetComponentInChildren<Text>().text = label;
            }
            else
            {
                obj.transform.Find("txtName").GetComponent<Text>().text = item.GetDisplayName() ?? "";
                obj.transform.Find("txtDesc").GetComponent<Text>().text = item.GetQuantity() + "";
                btnMain.GetComponentInChildren<Text>().text = label;
            }
        }

        obj.GetComponent<Button>().onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("button", null);
            game.DialogPanel.ShowPrompt(item.GetDisplayName(), item.GetDisplayText(), true);
        });

        // Checks run in order: the use label, then template items, then bag-to-storage, then
        // storage-to-bag if there is room. When none applies, a team-full dialog is shown.
        btnMain.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("button", null);
            if (btnMain.GetComponentInChildren<Text>().text == StringDecoder.osk("HI2W5Ye6"))
            {
                UseSkillItem(obj, item);
                return;
            }
            if (item is TemplateItem)
            {
                removeItem1 = obj;
                removeGt1 = (TemplateItem)item;
                // Template items are not moved here. The entry and item are remembered for
                // UpdateSelectedInfo and passed on through Code37.
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code37, item);
                return;
            }
            if (parent == TeamContainer)
            {
                // The bag entry is destroyed. If the item has no Tooltip, a reserve entry whose
                // txtItemName matches the item name gets the new count. If no entry is updated, a
                // new reserve entry is bound to the item that MoveToStorage returned.
                ItemBase nitem = backpack.MoveToStorage(item);
                Destroy(obj);

                bool hasItem = false;
                for (int k = 0; k < ReserveContainer.childCount; k++)
                {
                    Transform trans = ReserveContainer.GetChild(k);
                    if (item.Tooltip == null && item.name == trans.Find("txtItemName").GetComponent<Text>().text)
                    {
                        trans.Find(StringDecoder.osi("PGV4dENvdW50")).GetComponent<Text>().text = "" + nitem.GetQuantity();
                        hasItem = true;
                        break;
                    }
                }
                if (!hasItem)
                    BindSkillItem(nitem, ReserveContainer, StringDecoder.osi("ipay"));
                GoldText.text = "技能点:" + game.GetCurrentTeam().GetBackpack().GetBagCount() + StringDecoder.osi("Rw==") + GameTuning.BoardSize;
                return;
            }
            // Allowed only while the bag count is below BoardSize. The source entry keeps its
            // remaining count, or is destroyed at zero, and a new bag entry is bound to the item
            // that MoveToBag returned.
            if (game.GetCurrentTeam().GetBackpack().GetBagCount() < GameTuning.BoardSize)
            {
                ItemBase moved = backpack.MoveToBag(item);
                if (item.GetQuantity() == 0)
                    Destroy(obj);
                else
                    obj.transform.Find(StringDecoder.osi("PGV4dENvdW50")).GetComponent<Text>().text = "" + item.GetQuantity();
                BindSkillItem(moved, TeamContainer, StringDecoder.osi("ipa8"));
                GoldText.text = "技能点:" + game.GetCurrentTeam().GetBackpack().GetBagCount() + StringDecoder.osi("Rw==") + GameTuning.BoardSize;
                return;
            }
            game.DialogPanel.ShowDialog("隊伍已滿", true);
        });
    }

    //移除物品
    public void UpdateSelectedInfo()
    {
        // Destroys the remembered entry and forgets both fields once the template's quantity is
        // zero or less. Otherwise it rewrites the entry's text with the current quantity. It does
        // nothing when no template is remembered.
        if (removeGt1 != null && removeGt1.GetQuantity() <= 0)
        {
            Destroy(removeItem1);
            removeItem1 = null;
            removeGt1 = null;
        }
        else if (removeGt1 != null)
        {
            removeItem1.transform.Find("txtItemName").GetComponent<Text>().text = removeGt1.name + StringDecoder.osn("LCA=") + removeGt1.GetQuantity();
        }
    }

    /// <summary>
    /// Each list is rebuilt only when its flag is set, and the flag is cleared before rebuilding.
    /// Bag entries get one label, while storage and template entries share another.
    /// </summary>
    public void RefreshContainers()
    {
        Backpack backpack = game.GetCurrentTeam().GetBackpack();
        if (game.GetCurrentTeam().GetBackpack().gearDirty)
        {
            game.GetCurrentTeam().GetBackpack().gearDirty = false;
            GameUtils.DestroyAllChildren(TeamContainer);
            List<ItemBase> items = backpack.GetBagItems();
            for (int i = 0; i < items.Count; i++)
            {
                ItemBase item = items[i];
                BindSkillItem(item, TeamContainer, StringDecoder.osm("yZa8"));
            }
        }
        if (game.GetCurrentTeam().GetBackpack().storageDirty)
        {
            game.GetCurrentTeam().GetBackpack().storageDirty = false;
            GameUtils.DestroyAllChildren(ReserveContainer);
            List<ItemBase> items = backpack.GetStorageItems();
            for (int i = 0; i < items.Count; i++)
            {
                ItemBase item = items[i];
                BindSkillItem(item, ReserveContainer, StringDecoder.osm("yZay"));
            }
        }
        if (game.GetCurrentTeam().GetBackpack().templatesDirty)
        {
            game.GetCurrentTeam().GetBackpack().templatesDirty = false;
            GameUtils.DestroyAllChildren(StorageContainer);
            List<ItemBase> items = backpack.GetTemplateItems();
            for (int i = 0; i < items.Count; i++)
            {
                ItemBase item = items[i];
                BindSkillItem(item, StorageContainer, StringDecoder.osm("yZay"));
            }
        }
    }


    /// <summary>
    /// Hides the panel and saves through SaveManager2, so bag and storage moves made here are saved
    /// on close.
    /// </summary>
    void btnCloseFunc()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.osp("uXV0dG9u"), null);
        gameObject.SetActive(false);
        SaveManager2.GetInstance().SaveAll();
    }
}
