/*
 * Assigns one entry from a list of types to each companion. Show clears both lists, rebuilds types
 * from a fixed first entry plus the session's suicongs, and draws one row per companion. Pressing
 * a row's inner button opens OptionsPanel with one row per type, and choosing a type calls
 * ApplySelection, which swaps assignments and redraws the rows. Rows are spawned only when their
 * parent is empty and are otherwise reused by index, so the child count must match the list being
 * drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlotPickerPanel : PanelBase
{
    public Transform ListRoot, SlotRoot;
    public GameObject OptionsPanel;
    private List<string> types = new List<string>();
    private int indexType = 0;
    void Awake()
    {
    }
    void Update()
    {
    }
    public void Show()
    {
        gameObject.SetActive(true);

        GameUtils.DestroyAllChildren(ListRoot);
        GameUtils.DestroyAllChildren(SlotRoot);
        types.Clear();
        types.Add(StringDecoder.oww("WLi76KeS"));
        types.AddRange(context.GetSession().suicongs);
        RefreshChapters();
    }

    public void RefreshChapters()
    {
        List<CharacterStats> skillbjs = context.GetSession().GetCompanions();
        // Rows are spawned only on the first draw after Show. Later redraws reuse child i, so they
        // rely on the companion count not growing in between.
        bool needCreat = ListRoot.childCount == 0;
        for (int i = 0; i < skillbjs.Count; i++)
        {
            GameObject g;
            if (needCreat)
            {
                g = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.owx("FSCrhdxM17Ts1aXQ2LvAs7/Zut6k"));
                g.transform.SetParent(ListRoot);
                g.transform.localScale = Vector3.one;
            }
            else
            {
                g = ListRoot.GetChild(i).gameObject;//点击时
            }
            CharacterStats temp = skillbjs[i];
            // Row labels number companions from one. A null SavedText means no type is assigned
            // and selects the shorter format.
            if (skillbjs[i].SavedText == null)
            {
                g.transform.Find(StringDecoder.owx("ZGV4dA==")).GetComponent<Text>().text = string.Format(StringDecoder.owx("zeS3ueaKgOiDveubveWFheeUteacuUTmraZ8"), (i + 1));
            }
            else
            {
                g.transform.Find(StringDecoder.owx("ZGV4dA==")).GetComponent<Text>().text = string.Format(StringDecoder.owx("1LuZ5L2TezB9Cu+8iHsxfeW3suijheWkh++8iQ=="), (i + 1), skillbjs[i].SavedText );
            }
            // Copies of i and the current companion, so each listener captures its own row rather
            // than the loop's final value.
            int index = i;
            // Listeners are removed before adding because reused rows still carry their earlier
            // handlers.
            g.transform.Find(StringDecoder.owx("aW1hZGU=")).GetComponent<Button>().onClick.RemoveAllListeners();
            g.transform.Find(StringDecoder.owx("aW1hZGU=")).GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // Picking a type is blocked while context.Board is shown.
                if (context.Board.gameObject.activeSelf)//是否装备
                {
                    context.Dialog.ShowDialog(StringDecoder.ows("6L+Z5piv6KOF5aSH57uE77yM6K+35YWI56e76aSo77yb"), true);
                    return;
                }
                indexType = index;
                RefreshSlots(temp);
            });
            g.transform.GetComponent<Button>().onClick.RemoveAllListeners();
            g.transform.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.owt("XHV0dG9u"), null);
                context.Dialog.ShowDialog(temp.ToLocalizedText(), true);
            });
        }
    }

    public void RefreshSlots(CharacterStats temp)
    {
        OptionsPanel.SetActive(true);
        bool needCreat = SlotRoot.childCount == 0;
        for (int i = 0; i < types.Count; i++)
        {
            GameObject g;
            if (needCreat)
            {
                g = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.owy("RvS2kuS8onxxoryfr+S+ng=="));
                g.transform.SetParent(SlotRoot);
                g.transform.localScale = Vector3.one;
            }
            else
            {
                g = SlotRoot.GetChild(i).gameObject;
            }
            string name = types[i];
            g.transform.Find(StringDecoder.owy("3WV4dA==")).GetComponent<Text>().text = types[i];
            g.transform.Find(StringDecoder.owy("aW1hZGU=")).GetComponent<Button>().onClick.RemoveAllListeners();
            g.transform.Find(StringDecoder.owy("aW1hZGU=")).GetComponent<Button>().onClick.AddListener(delegate () { ApplySelection(temp, name); });
            int index = i;
            g.transform.GetComponent<Button>().onClick.RemoveAllListeners();
            g.transform.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.owv(""), null);
                // What the detail view shows depends on the type. The fixed entry compared here
                // shows the current city; any other type shows a card that CardFactory creates
                // from the type name.
                context.HelpPanel.ShowDetail(types[index] == StringDecoder.owv("abi76KeS") ? context.GetCurrentCity() : CardFactory.GetInstance().CreateCard(types[index], 0, -1, false, 1f), false);
            });
        }
    }

    private void ApplySelection(CharacterStats slot, string type)
    {
        // This is a swap: the companion already holding the chosen type takes this slot's old
        // value. For example, if A holds X and B holds Y, picking Y for A leaves A with Y and B
        // with X.
        CharacterStats temp = context.GetSession().FindCompanion(type);
        if (temp != null)
        {
            temp.SavedText = slot.SavedText;
            // Whenever a companion ends up with the value compared here, it becomes the current
            // city's gear; the check is made for both sides of the swap.
            if (temp.SavedText == StringDecoder.owu("8bi76KeS"))
            {
                context.GetCurrentCity().gear = temp;
            }
        }
        slot.SavedText = type;
        if (slot.SavedText == StringDecoder.owu("8bi76KeS"))
        {
            context.GetCurrentCity().gear = slot;
        }
        RefreshChapters();
        OptionsPanel.SetActive(false);
    }

    public override void OnTap(TouchPointInfo hit)
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.owz("MXV0dG9u"), null);
        // A tap first closes the type list if it is open. Only a tap while the list is closed
        // hides the whole panel.
        if (OptionsPanel.activeSelf)
        {
            OptionsPanel.SetActive(false);
            return;
        }
        gameObject.SetActive(false);
    }
}
