/*
 * Shows a list of items as buttons, one per entry. BuildItemButtons clears ItemContainer, spawns a
 * button prefab for each item, fills in its name and a fixed quantity label, and wires its click
 * to play a cue and open the game dialog with that item's display text. Tapping the panel itself
 * plays a cue and hides it. Awake fills ItemTypes with eleven labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//通用背包
public class MenuPanel : PanelBase
{
    public Transform ItemContainer;

    /// <summary>
    /// Builds the ItemTypes list in a fixed order: four literal labels, then seven decoded ones.
    /// </summary>
    private void Awake()
    {
        ItemTypes.Add("白");
        ItemTypes.Add("绿");
        ItemTypes.Add("蓝");
        ItemTypes.Add("神器");
        ItemTypes.Add(StringDecoder.Decode10(""));
        ItemTypes.Add(StringDecoder.Decode10(""));
        ItemTypes.Add(StringDecoder.Decode10(""));
        ItemTypes.Add(StringDecoder.Decode10(""));
        ItemTypes.Add(StringDecoder.Decode10(""));
        ItemTypes.Add(StringDecoder.Decode10(""));
        ItemTypes.Add(StringDecoder.Decode10(""));
    }

    public void BuildItemButtons(List<ItemBase> items)
    {
        // Clears rows from any earlier call, so the container only ever holds the current list.
        GameUtils.DestroyAllChildren(ItemContainer);

        for (int i = 0; i < items.Count; i++)
        {
            // Declared inside the loop so each click closure keeps its own item rather than the
            // last one in the list.
            ItemBase itemData = items[i];
            string itemname = itemData.name;
            GameObject g = ResourceCache.GetInstance().SpawnPrefab("UiShopTable_Button.prefab");
            g.transform.SetParent(ItemContainer);
            g.transform.localScale = Vector3.one;
            g.transform.Find("Name").GetComponent<Text>().text = itemname;
            // The quantity number is never appended; every row shows only the label.
            g.transform.Find("Description").GetComponentInChildren<Text>().text = "数量: ";
            g.GetComponent<Button>().onClick.AddListener(() =>
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.Decode9(""), null);
                game.DialogPanel.ShowDialog(itemData.GetDisplayText(), true);
            });
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// A tap anywhere on the panel closes it; it stays inactive until something activates it again.
    /// </summary>
    public override void OnTap(TouchPointInfo gesture)
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.Decode12(""), null);
        gameObject.SetActive(false);
    }


    private List<string> ItemTypes = new List<string>();
}
