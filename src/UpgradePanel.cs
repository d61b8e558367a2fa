/*
 * Shows nine daily reward rows whose amounts scale with the session's word level. Each entry value
 * is a pipe-separated string: a title, then kind_amount reward parts. RefreshRows pairs entries by
 * position with entryKeys and reads each key's TargetMap record, stored as state|date, to set the
 * claim button. A claim records the key with today's date through UpdateTargetRecord, then applies
 * each reward to the session or the current city. OnDisable schedules a context refresh after a
 * claim.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePanel : PanelBase
{
    public Transform ItemContainer;
    /// <summary>
    /// Read by position in RefreshRows and paired with entryKeys[i], so both must list the nine
    /// items in the same order.
    /// </summary>
    System.Collections.Specialized.OrderedDictionary entries = new System.Collections.Specialized.OrderedDictionary();
    /// <summary>
    /// Used for TargetMap lookups and claim records. The keys stored in entries are never read
    /// back; only their order matters.
    /// </summary>
    string[] entryKeys = { StringDecoder.oyz("MGIx"), StringDecoder.oyz("MGIy"), StringDecoder.oyz("MGIz")
    ,StringDecoder.oyz("JXcx"),StringDecoder.oyz("JXcy"),StringDecoder.oyz("JXcz")
    ,StringDecoder.oyz("K3Qx"),StringDecoder.oyz("K3Qy"),StringDecoder.oyz("K3Qz")};
    bool dirty;
    void Start()
    {
    }

    public void Show()
    {
        // A non-positive pendingSeconds shows a dialog and keeps the panel hidden. When positive,
        // it gives the local date used for claims.
        if (context.pendingSeconds <= 0)
        {
            context.Dialog.ShowDialog(StringDecoder.oyw("GheWKmCvOivt+OAgueCvOivt+WKoOivpOExuuehgOmAn+W6pg=="), true);
            return;
        }
        gameObject.SetActive(true);
        // Entries are built once per instance, so a word level change after the first Show does
        // not change the amounts.
        if (entries.Count == 0)
        {
            BuildEntries();
        }
        RefreshRows();

    }

    public void BuildEntries()
    {
        entries.Clear();
        int icont = context.GetSession().GetWordLevel();
        // Each group of three uses 30x+40, 40x+80 and 50x+100. At word level 2 that gives 100, 160
        // and 200.
        entries.Add(StringDecoder.oyx("EGIx"), string.Format(StringDecoder.oyx("uOiuo+yxg+eCvCoge++8jOmAn+W6piu"), (icont * 30 + 40)));
        entries.Add(StringDecoder.oyx("EGIy"), string.Format(StringDecoder.oyx("COiw++ivpOexuuehgCoge++8jOmAn+W6piu"), (icont * 40 + 80)));
        entries.Add(StringDecoder.oyx("EGIz"), string.Format(StringDecoder.oyx("COiw++ivpOexu+WKoOmAn+WKoOWKoA=="), (icont * 50 + 100)));
        entries.Add(StringDecoder.oyx("BXcx"), string.Format(StringDecoder.oyx("uOiuo+yxg+eCvCoge++8jOmAn+W6piu"), (icont * 30 + 40)));
        entries.Add(StringDecoder.oyx("BXcy"), string.Format(StringDecoder.oyx("COiw++ivpOexuuehgCoge++8jOmAn+W6piu"), (icont * 40 + 80)));
        entries.Add(StringDecoder.oyx("BXcz"), string.Format(StringDecoder.oyx("COiw++ivpOexu+WKoOmAn+WKoOWKoA=="), (icont * 50 + 100)));
        entries.Add(StringDecoder.oyx("C3Qx"), string.Format(StringDecoder.oyx("uOiuo+yxg+eCvCoge++8jOmAn+W6piu"), (icont * 30 + 40)));
        entries.Add(StringDecoder.oyx("C3Qy"), string.Format(StringDecoder.oyx("COiw++ivpOexuuehgCoge++8jOmAn+W6piu"), (icont * 40 + 80)));
        entries.Add(StringDecoder.oyx("C3Qz"), string.Format(StringDecoder.oyx("COiw++ivpOexu+WKoOmAn+WKoOWKoA=="), (icont * 50 + 100)));
    }

    void Update()
    {

    }

    public void RefreshRows()
    {
        // The choice is made once: an empty container gets nine new rows, otherwise existing
        // children are reused by index and at least nine must exist.
        bool isCreate = ItemContainer.childCount == 0 ? true : false;
        for (int i = 0; i < entryKeys.Length; i++)
        {
            Transform carianTra;
            if (isCreate)
            {
                carianTra = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.oyy("口CFDB5YWz5Y2h6aKEIA==")).transform;
                carianTra.SetParent(ItemContainer);
                carianTra.localScale = Vector3.one;
            }
            else
            {
                carianTra = ItemContainer.GetChild(i);
            }
            string Key = entryKeys[i];
            // Parts[0] is the row title; each later part is a kind_amount pair.
            string[] Parts = entries[i].ToString().Split('|');
            carianTra.Find(StringDecoder.oyy("袕JGI05ZCN56ew")).GetComponent<Text>().text = Parts[0];
            string desStr = StringDecoder.oyy("v6WW5Yqx77ya");
            // The kind is compared against fixed markers and the amount is appended to the
            // description. Unknown kinds add nothing.
            for (int j = 1; j < Parts.Length; j++)
            {
                string[] borerColor = Parts[j].Split('_');
                string kind = borerColor[0];
                if (kind == StringDecoder.oyy("Iw=="))
                {
                    desStr += StringDecoder.oyy("袕NQrCoge++8jOmhuuiJsuWMu+eWlyCg") + borerColor[1];
                }
                else if (kind == StringDecoder.oyy("Mg=="))
                {
                    desStr += StringDecoder.oyy("袕NQrCoge++8jOmhuuiJsuWMu+eWlyCg") + borerColor[1];
                }
                else if (kind == StringDecoder.oyy("Ow=="))
                {
                    desStr += StringDecoder.oyy("袕NQrCoge++8jOmhuuiJsuWMu+eWlyCg") + borerColor[1];
                }
                else if (kind == StringDecoder.oyy("PA=="))
                {
                    desStr += StringDecoder.oyy("袕NQrCoge++8jOmujin+i/hyIg") + borerColor[1];
                }
                else if (kind == StringDecoder.oyy("KQ=="))
                {
                    desStr += StringDecoder.oyy("UOWfuuehgOmAn+W6pis=") + borerColor[1];
                }
                else if (kind == StringDecoder.oyy("NA=="))
                {
                    desStr += StringDecoder.oyy("UOWfuuehgOWGheWKmys=") + borerColor[1];
                }
            }
            Button ActionButton = carianTra.Find(StringDecoder.oyy("GHV0dG9u")).GetComponent<Button>();
            Text getBtnCon = ActionButton.GetComponentInChildren<Text>();
            // Keys with no TargetMap record show a disabled button.
            if (context.GetSession().TargetMap.Contains(Key))
            {
                string[] isIsGet = context.GetSession().TargetMap[Key].ToString().Split('|');
                // If the record's date differs from the local date derived from pendingSeconds,
                // the state is replaced with the first marker, so the button shows disabled.
                if (isIsGet[1] != GameUtils.UnixToLocalDate(context.pendingSeconds))
                {
                    isIsGet[0] = StringDecoder.oyy("ag==");
                }
                string state = isIsGet[0];
                if (state == StringDecoder.oyy("ag=="))
                {
                    getBtnCon.text = StringDecoder.oyy("s6KG5Y+W");
                    ActionButton.interactable = false;
                }
                else if (state == StringDecoder.oyy("aw=="))
                {
                    getBtnCon.text = StringDecoder.oyy("s6KG5Y+W");
                    ActionButton.interactable = true;
                }
                else if (state == StringDecoder.oyy("aA=="))
                {
                    getBtnCon.text = StringDecoder.oyy("v7ey6aKG");
                    ActionButton.interactable = false;
                }
            }
            else
            {
                getBtnCon.text = StringDecoder.oyy("s6KG5Y+W");
                ActionButton.interactable = false;
            }
            carianTra.Find(StringDecoder.oyy("袕JGU05YaF5a65IA==")).GetComponent<Text>().text = desStr;
            // Clearing first stops repeated refreshes from stacking duplicate claim handlers on
            // reused rows.
            ActionButton.onClick.RemoveAllListeners();
            UnityEngine.Events.UnityEvent onClick = ActionButton.onClick;

            onClick.AddListener(() =>
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.oyv("HHV0dG9u"), null);
                dirty = true;
                //领取
                for (int n = 1; n < Parts.Length; n++)
                {
                    if (context.GetSession().UpdateTargetRecord(Key, StringDecoder.oyv("THw=") + GameUtils.UnixToLocalDate(context.pendingSeconds)))
                    {
                        string ginfoStr = "";
                        string[] reward = Parts[n].Split('_');
                        string kind = reward[0];
                        if (kind == StringDecoder.oyv("Bw=="))
                        {
                            ginfoStr = StringDecoder.oyv("袕TJZkqOmHkeW4gSA=") + reward[1];
                            // Amounts go through int.Parse, so a non-numeric amount throws a
                            // FormatException.
                            this.context.GetSession().AddTrainingPoints(int.Parse(reward[1]));
                        }
                        else if (kind == StringDecoder.oyv("Fg=="))
                        {
                            ginfoStr = StringDecoder.oyv("袕QHotmBk++8jOmaj+acuuihqOaDhSA=") + reward[1];
                            this.context.GetCurrentCity().HealMaxHp(int.Parse(reward[1]), true);
                        }
                        else if (kind == StringDecoder.oyv("Hw=="))
                        {
                            ginfoStr = StringDecoder.oyv("袕RiMgI4KAhOaIkOWKnyA=") + reward[1];
                            this.context.GetCurrentCity().AddAtk(int.Parse(reward[1]));
                        }
                        else if (kind == StringDecoder.oyv("GA=="))
                        {
                            ginfoStr = StringDecoder.oyv("袕RiMgI4KAhOWFszIA=") + reward[1];
                            this.context.GetCurrentCity().AddDef(int.Parse(reward[1]));
                        }
                        else if (kind == StringDecoder.oyv("DQ=="))
                        {
                            ginfoStr = StringDecoder.oyv("袕RiMgI4KAhOWFszog=") + reward[1];
                            this.context.GetCurrentCity().AddSpd(int.Parse(reward[1]));
                        }
                        else if (kind == StringDecoder.oyv("EA=="))
                        {
                            ginfoStr = StringDecoder.oyv("袕RiMgI4KAhOmcjeihqDog=") + reward[1];
                            this.context.GetCurrentCity().AddNl(int.Parse(reward[1]));
                        }
                        // The button is disabled and a dialog is shown for each part that is
                        // granted.
                        ActionButton.GetComponentInChildren<Text>().text = StringDecoder.oyv("m7ey6aKG");
                        ActionButton.interactable = false;
                        this.context.Dialog.ShowDialog(ginfoStr, true);
                    }
                }
            });
        }
    }

    /// <summary>
    /// Any claim click sets dirty. The refresh is scheduled only while the Board is inactive;
    /// otherwise dirty stays set until a later disable.
    /// </summary>
    protected void OnDisable()
    {
        base.OnDisable();
        if (!context.Board.gameObject.activeSelf && dirty)
        {
            dirty = false;
            context.ScheduleRefresh();
        }
    }
}
