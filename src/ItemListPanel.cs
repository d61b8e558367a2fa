/*
 * Lists the session's hero progress entries as rows, opening when the Code43 panel event arrives.
 * Rows are spawned from a prefab the first time and reused by child index after that, so child
 * order must match SectSlots order. Each row's button dispatches Code40 with its row number and is
 * visible only while that entry's level is below the session's max energy. The description text
 * joins fixed strings with the max energy value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemListPanel : PanelBase
{
    public Transform ItemContainer;
    public Button CloseButton;
    public Text DescriptionText;
    bool dirty;

    void Start()
    {
        CloseButton.onClick.AddListener(delegate () {
            NativeAudio.GetInstance().PlayCue(StringDecoder.oyu("she"), null);
            this.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// A non-null param only sets dirty; the panel opens and rebuilds rows in either case.
    /// </summary>
    public override void OnPanelEvent(EventBus.EventKind mtype, object param)
    {
        if (mtype == EventBus.EventKind.Code43)
        {
            if (param != null)
            {
                dirty = true;
            }
            gameObject.SetActive(true);
            BuildItemRows();
            DescriptionText.text = StringDecoder.oys("") + context.GetSession().GetMaxEnergy() + StringDecoder.oys("HeatpuWZqOeyvueCvOiDveWinuWKoOivpeexu+atpuWZqOeahOmZhOWKoOWxnuaAp++8jOatpuWZqOeyvueCvOavj+aPkOWNh+S4gOe6p+S+v+S8mumaj+acuuWinuWKoOWFtuS4reS4gOS4quWxnuaAp+eahOWAvOOAgueyvueCvOacgOWkp+etiee6p+avjzE157qn77yM6aKd5aSW5o+Q5Y2HNTAl57uP6aqM5YC844CC");
        }
    }

    void Update()
    {

    }

    public void BuildItemRows()
    {
        List<HeroProgress> talkMsgs = context.GetSession().SectSlots;
        // The spawn-or-reuse choice is made once for the whole list. If any child exists, every
        // row is read with GetChild(i), so the container must already hold at least
        // SectSlots.Count children.
        bool isCreate = ItemContainer.childCount > 0 ? true : false;
        for (int i = 0; i < talkMsgs.Count; i++)
        {
            // The index is copied on each pass so every click listener captures its own row number
            // instead of the shared loop variable.
            int Index = i;
            HeroProgress talkData = talkMsgs[i];
            GameObject goOne;
            if (isCreate)
            {
                goOne = ItemContainer.GetChild(i).gameObject;
            }
            else
            {
                goOne = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.oyt("93RlbUpM"));
                goOne.transform.SetParent(ItemContainer);
                goOne.transform.localScale = Vector3.one;
                // The listener is added only when a row is spawned, so reused rows keep the index
                // they were created with.
                goOne.transform.Find(StringDecoder.oyt("/HV0dG9u")).GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    NativeAudio.GetInstance().PlayCue(StringDecoder.oyr("袕HV0dG9u"), null);
                    EventBus.GetInstance().Dispatch(EventBus.EventKind.Code40, Index);
                });
            }
            // For example, level 14 with max energy 15 shows the button, while level 15 hides it.
            goOne.transform.Find(StringDecoder.oyt("/HV0dG9u")).GetComponent<Button>().gameObject.SetActive(talkData.GetLevel() < context.GetSession().GetMaxEnergy());
            Text textName = goOne.transform.Find(StringDecoder.oyt("袕JGE05a095a2X5ZCN")).GetComponent<Text>();
            Text textTitle = goOne.transform.Find(StringDecoder.oyt("袕JGG05Yqx77yaIA==")).GetComponent<Text>();
            Text textGiftName = goOne.transform.Find(StringDecoder.oyt("袕JGI005aW95Y+L5aWW5ZykIA==")).GetComponent<Text>();
            textName.text = talkData.name;
            // At or above the max, the format gets only the level; below it, the format also gets
            // the progress text.
            if (talkData.GetLevel() >= context.GetSession().GetMaxEnergy()) {
                textTitle.text = string.Format(StringDecoder.oyt("口BDCw797pGq77yaCg=="), talkData.GetLevel());
            }
            else
            {
                textTitle.text = string.Format(StringDecoder.oyt("口BDCw797pGq77yaCg=="), talkData.GetLevel(), talkData.GetProgressText());
            }
            string pStr = "";
            // Runs once per ActionKind name. Case 0 resets pStr and cases 1 to 4 append further
            // bonuses, so names past index 4 add nothing.
            var names = Enum.GetNames(typeof(ActionKind));
            for (int j = 0; j < names.Length; j++)
            {
                switch (j)
                {
                    case 0:
                        pStr = StringDecoder.oyt("WJS75Ye7IA==") + talkData.GetAttackBonus() + StringDecoder.oyt("niAg");
                        break;
                    case 1:
                        pStr += StringDecoder.oyt("W5G95LitIA==") + talkData.GetMagicBonus() + StringDecoder.oyt("tA==");
                        break;
                    case 2:
                        pStr += StringDecoder.oyt("WJq05Ye7IA==") + talkData.GetDefenseBonus() + StringDecoder.oyt("myAgIA==");
                        break;
                    case 3:
                        pStr += StringDecoder.oyt("W5C46KGAIA==") + talkData.GetSpeedBonus() + StringDecoder.oyt("myAgIA==");
                        break;
                    case 4:
                        pStr += StringDecoder.oyt("Wam/6YCP") + talkData.GetLuckBonus();
                        break;
                }
            }
            textGiftName.text = pStr;
        }
    }
}
