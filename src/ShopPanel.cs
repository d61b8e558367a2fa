/*
 * Opens on Code26 and fills ItemsRoot with twelve randomly drawn goods. PopulateItems clears the
 * old rows and draws names with replacement, so duplicates can appear. Names the catalog cannot
 * resolve are skipped, so fewer than twelve rows may show. Each row gets a random price derived
 * from the item's rarity. Its buy button checks the team's gold, deducts the price, stores a
 * freshly resolved item in the backpack and hides the row.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : PanelBase
{
    public Transform ItemsRoot;

    void Start()
    {

    }


    public override void OnPanelEvent(EventBus.EventKind kind, object data)
    {
        switch (kind)
        {
            case EventBus.EventKind.Code26:

                this.gameObject.SetActive(true);


                this.PopulateItems();

                break;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Built once on the first PopulateItems call. Two names appear twice each, so random draws
    /// pick them twice as often as the others.
    /// </summary>
    string[] itemNames;
    public void PopulateItems()
    {
        if (itemNames == null)
        {
            itemNames =
            new[]
            {

                StringDecoder.ozu("ZGhjj2ZtaWlky1puk2pqcWty"),
                StringDecoder.ozu("9LKc6Iqx"),
                StringDecoder.ozu("cGhmaoptaW92bA=="),
                StringDecoder.ozu("YWFn"),
                StringDecoder.ozu("+LGx6Iy26Iqx"),
                StringDecoder.ozu("YGlhY2g="),
                StringDecoder.ozu("YWxhaG8="),
                StringDecoder.ozu("YmNoZmxtSA=="),
                StringDecoder.ozu("YG1/am93YpZtimx8gA=="),
                StringDecoder.ozu("dG9bYg=="),
                StringDecoder.ozu("Yn2c"),
                StringDecoder.ozu("YWloaWNrOw=="),
                StringDecoder.ozu("YWRmamlqbA=="),
                StringDecoder.ozu("b2pobKYkjA=="),
                StringDecoder.ozu("9ZuH6IOG6YWS"),
                StringDecoder.ozu("+ru/6Iy2"),
                StringDecoder.ozu("9ZuH6IOG6YWS"),
                StringDecoder.ozu("+oaK6IOG6YWS"),
                StringDecoder.ozu("bm1rb0Vialspyw=="),
                StringDecoder.ozu("9Yqx6Iy2"),
                StringDecoder.ozu("+ru/6Iy2"),
                StringDecoder.ozu("+ouu54iq"),
                StringDecoder.ozu("9ZmO55qu"),
                StringDecoder.ozu("+oaK5o6M"),
                StringDecoder.ozu("+oaK6IOG"),
                StringDecoder.ozu("fmptaGpbjzptbw=="),
            };
        }

        // Removes the previous draw before new rows are spawned.
        GameUtils.DestroyAllChildren(ItemsRoot);
        var picks = new string[12];
        for (int n = 0; n < picks.Length; n++)
        {
            // Random.Range with int arguments excludes the maximum, so the index always falls
            // within the array.
            int index = UnityEngine.Random.Range(0, itemNames.Length);
            picks[n] = itemNames[index];
        }

        for (int i = 0; i < picks.Length; i++)
        {
            var item = ResourceResolver.GetInstance().ResolveByTypes(picks[i]);
            // A good whose hidden name no catalog knows isn't offered.
            if (item == null)
            {
                continue;
            }
            var uigo = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.ozu("VHRlbVNob3A="));
            uigo.transform.SetParent(ItemsRoot);
            uigo.transform.localScale = Vector3.one;
            uigo.transform.Find(StringDecoder.ozu("bWhiO2docGJha2xobA==")).GetComponent<Text>().text = item.name;
            // The int Random.Range excludes its upper bound, so the price lies between rarity and
            // four times rarity, inclusive; a rarity of 5 yields 5 to 20. A rarity of 0 always
            // stays 0.
            item.SetRarity(UnityEngine.Random.Range(item.GetRarity(), item.GetRarity() * 4 + 1));
            uigo.transform.Find(StringDecoder.ozu("YWh1altsaw==")).GetComponentInChildren<Text>().text = StringDecoder.ozu("9JO25Lik") + item.GetRarity();
            uigo.transform.Find(StringDecoder.ozu("YWh1altsaw==")).GetComponent<Button>().onClick.AddListener(() =>
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.ozs("CXV0dG9u"), null);

                // A price equal to the current gold is still affordable.
                if (item.GetRarity() <= game.GetCurrentTeam().GetGold())
                {
                    game.GetCurrentTeam().AddGold(-item.GetRarity());

                    // The backpack receives the result of resolving item.name again, not the item
                    // shown on the row.
                    var bought = ResourceResolver.GetInstance().ResolveByTypes(item.name);
                    game.GetCurrentTeam().GetBackpack().Store(bought, 1);
                    // Hiding the row limits each drawn row to one sale until PopulateItems runs
                    // again.
                    uigo.SetActive(false);
                    game.DialogPanel.ShowPrompt(null, StringDecoder.ozs("g4635b6XIA==") + item.name, true);
                }
                else
                {
                    game.DialogPanel.ShowPrompt(null, StringDecoder.ozs(""), true);
                }
            });
            // Clicking the row body shows the name and description without buying.
            uigo.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.ozt("tukFirt"), null);
                game.DialogPanel.ShowPrompt(item.name, item.DisplayText, true);
            });
        }
    }
}
