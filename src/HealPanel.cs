/*
 * Lists the current team's members with health bars and spends the team's gems to heal them, at
 * one gem per 10 missing HP rounded up. RebuildList recreates one entry per member and records it
 * in entries keyed by member, and the heal-all handler uses that map to update bars. Each entry's
 * button heals one member, while the heal-all button walks the members in order until the gems run
 * out.
 */
using System.Collections;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class HealPanel : PanelBase
{
    public Transform listContainer;
    public Button healButton;
    public Button closeButton;

    /// <summary>
    /// Maps each Combatant to its entry GameObject and is refilled by RebuildList. Hashtable.Add
    /// throws on a duplicate key, so each member must appear only once in the team list.
    /// </summary>
    Hashtable entries = new Hashtable();

    void Awake()
    {
        healButton.onClick.AddListener(OnHealAllClicked);
        closeButton.onClick.AddListener(Close);
    }

    public override void OnPanelEvent(EventBus.EventKind noticeType, object obj)
    {
        if (noticeType == EventBus.EventKind.Code53)
        {
            gameObject.SetActive(true);
            RebuildList();
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Clears old entries and the map together so that entries never points at destroyed objects.
    /// </summary>
    public void RebuildList()
    {
        GameUtils.DestroyAllChildren(listContainer);
        entries.Clear();
        Team team = game.GetCurrentTeam();
        for (int i = 0; i < team.GetMembers().Count; i++)
        {
            GameObject o = ResourceCache.GetInstance().SpawnPrefab("prefabs/common/items/btn_skillpoint");
            o.transform.SetParent(listContainer);

            BindEntry(o, team.GetMembers()[i]);
            Combatant member = team.GetMembers()[i];
            AddEntry(o, member);
        }
    }

    public void BindEntry(GameObject obj, Combatant member)
    {
        obj.transform.localScale = Vector3.one;

        obj.transform.Find("imgIcon").GetComponent<Image>().sprite = ResourceCache.GetInstance().GetSprite(member.imgName);

        obj.transform.Find("txtName").GetComponent<Text>().text = member.name;

        // The fill is HP over max HP as floats, so 45/60 gives 0.75. A max HP of zero gives a
        // non-finite value.
        obj.transform.Find(StringDecoder.osx("S1A=")).GetComponent<Slider>().value = (float)member.GetHp() / (float)member.GetMaxHp();
    }

    public void AddEntry(GameObject obj, Combatant member)
    {
        entries.Add(member, obj);

        Button btnUpgrade = obj.transform.Find("btnUpgrade").GetComponent<Button>();
        btnUpgrade.onClick.AddListener(delegate
        {
            int missing = member.GetMaxHp() - member.GetHp();
            if (missing > 0)
            {
                // Rounds up to whole gems: 25 missing gives 2 + 1 = 3, and 20 missing gives
                // exactly 2.
                int cost = missing / 10 + (missing % 10 > 0 ? 1 : 0);
                Team team = game.GetCurrentTeam();
                if (team.GetGems() <= 0)
                {
                    game.DialogPanel.ShowPrompt(null, "沒有藥品了", true);
                    return;
                }
                // With too few gems it spends all of them for a partial heal of 10 HP per gem, so
                // 2 gems heal 20.
                if (team.GetGems() < cost)
                    cost = team.GetGems();
                team.AddGems(-cost);
                // Heals cost times 10, which can exceed the missing amount by up to 9. For
                // example, 25 missing heals 30.
                member.Heal(cost * 10);
                game.DialogPanel.ShowPrompt(null, "使用了" + cost + StringDecoder.osv("1aOf54mpCigx6aOf54mp5oGi5aSNMTDkvZPlipsp"), true);
                obj.transform.Find(StringDecoder.osv("dFA=")).GetComponent<Slider>().value = (float)member.GetHp() / (float)member.GetMaxHp();
            }
        });
    }

    /// <summary>
    /// Members are healed in list order, so when gems are short, earlier members are fully healed
    /// before later ones get anything. The loop stops at zero gems, and the prompt reports the
    /// total used, which is 0 if nobody was hurt.
    /// </summary>
    void OnHealAllClicked()
    {
        NativeAudio.GetInstance().PlayCue("button", null);
        Team team = game.GetCurrentTeam();
        if (team.GetGems() <= 0)
        {
            game.DialogPanel.ShowPrompt(null, "沒有藥品了", true);
            return;
        }
        int used = 0;
        for (int i = 0; i < team.GetMembers().Count; i++)
        {
            Combatant member = team.GetMembers()[i];
            int missing = member.GetMaxHp() - member.GetHp();
            if (missing > 0)
            {
                int cost = missing / 10 + (missing % 10 > 0 ? 1 : 0);
                Team current = game.GetCurrentTeam();
                if (current.GetGems() <= 0)
                    break;
                if (current.GetGems() < cost)
                    cost = current.GetGems();
                // entries[member] must hold an entry from the last RebuildList, or the bar lookup
                // in the next statement fails.
                used += cost;
                current.AddGems(-cost);
                member.Heal(cost * 10);
                ((GameObject)entries[member]).transform.Find(StringDecoder.osz("qFA=")).GetComponent<Slider>().value = (float)member.GetHp() / (float)member.GetMaxHp();
            }
        }
        game.DialogPanel.ShowPrompt(null, "使用了" + used + StringDecoder.osz("CaOf54mpCigx6aOf54mp5oGi5aSNMTDkvZPlipsp"), true);
    }

    void Close()
    {
        gameObject.SetActive(false);
    }
}
