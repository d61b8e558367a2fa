/*
 * Lets the player pick which team member learns a skill item: an EventBus Code37 event shows the
 * panel and lists a button for every member who lacks the item's skill. Pressing a button adds the
 * skill at level 1, takes one of the item out of the backpack, refreshes the task panel, queues
 * that member for saving and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemLearnPanel : PanelBase
{
    public Transform itemContainer;
    public Image iconImage;
    private GameObject itemObject;
    private Combatant selectedHero;
    private HashSet<Combatant> learnedHeroes = new HashSet<Combatant>();
    // Use this for initialization
    void Start()
    {

    }

    public override void OnPanelEvent(EventBus.EventKind kind, object data)
    {
        if (kind == EventBus.EventKind.Code37)
        {
            this.gameObject.SetActive(true);
            // The event data must be a TemplateItem; any other type makes this cast throw.
            ShowItems((TemplateItem)data);
        }
    }

    void Update()
    {

    }

    public void ShowItems(TemplateItem item)
    {
        // Clears earlier entries so each opening lists only the current team; if every member
        // already has the skill, the list stays empty.
        GameUtils.DestroyAllChildren(itemContainer);
        List<Combatant> heroes = game.GetCurrentTeam().GetMembers();
        for (int i = 0; i < heroes.Count; i++)
        {
            // Declared inside the loop, so each button's handler captures its own member.
            Combatant hero = heroes[i];
            if (!hero.HasSkill(item.name))
            {
                GameObject entry = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.oqx("nHRlbUxlYXJu"));
                entry.transform.SetParent(itemContainer);
                entry.transform.localScale = Vector3.one;
                entry.transform.Find(StringDecoder.oqx("")).GetComponent<Image>().sprite = ResourceCache.GetInstance().GetSprite(hero.imgName);
                entry.transform.Find(StringDecoder.oqx("gWV4dE5hbWU=")).GetComponent<Text>().text = hero.name;
                entry.transform.Find(StringDecoder.oqx("")).GetComponent<Button>().onClick.AddListener(delegate
                {
                    NativeAudio.GetInstance().PlayCue(StringDecoder.oqw(""), null);
                    // The skill is built from the item's name at level 1, the same name HasSkill
                    // checked.
                    hero.AddSkill(ItemFactory.BuildSettingsByName(item.name, 1));
                    game.DialogPanel.ShowDialog(StringDecoder.oqw("") + item.name, true);
                    game.GetCurrentTeam().GetBackpack().RemoveTemplate(item.name, 1);
                    game.TaskPanel.RefreshContainers();
                    // Queues the member for saving after the skill, backpack and panel updates.
                    SaveManager2.GetInstance().pendingSaveItems.Add(hero);
                    this.gameObject.SetActive(false);
                }
                );
            }
        }
    }
}
