/*
 * Shows the player's coin total, an info line and a list of goods, and reacts to panel events.
 * Start wires the two buttons, and each shows the DisplayText of a fixed resolved item.
 * OnPanelEvent handles three kinds of event. Code45 shows the panel, writes the info text and
 * rebuilds the list. Code47 refreshes the coin text. Code46 grants a fixed package once, guarded
 * by the rebirth count, then refreshes both texts. RefreshList spawns a header row or an item row
 * for each entry. Each item row's price button opens an offer through game.RankingPanel, and its
 * callback grants resources and ends in SaveAndRefreshGold.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : PanelBase
{
    /// <summary>
    /// Parent of every spawned row; RefreshList destroys all of its children before it spawns new
    /// ones.
    /// </summary>
    public Transform ListRoot;
    /// <summary>
    /// Built on the first RefreshList call and reused afterwards, so the entry order stays fixed
    /// for the panel's lifetime.
    /// </summary>
    string[] entries;

    public Text GoldText;
    public Text InfoText;
    public Button StartButton;
    public Button LoadButton;
    public Text CoinText;
    public Text LevelText;
    // Start is called before the first frame update
    void Start()
    {
        // Start runs once per component, so each button gets exactly one listener.
        StartButton.onClick.AddListener(OnStartClicked);
        LoadButton.onClick.AddListener(OnLoadClicked);
        InfoText.gameObject.SetActive(true);



    }

    /// <summary>
    /// Only Code45, Code46 and Code47 are handled; every other kind is ignored.
    /// </summary>
    public override void OnPanelEvent(EventBus.EventKind kind, object data)
    {
        switch (kind)
        {
            case EventBus.EventKind.Code45:
                this.gameObject.SetActive(true);

                // A positive bonus shows the tier amount and the bonus joined by a separator;
                // otherwise the text depends on whether the rebirth count is exactly 1.
                var bonus = PurchaseShop.GetHighestTierBonus();
                if (bonus > 0)
                    InfoText.text = string.Format(StringDecoder.pab("6Y2d55qO5Ym s5pys"), PurchaseShop.GetHighestTierAmount()) + StringDecoder.pab("pg==") + string.Format(StringDecoder.pab("5bey6Kej6Zmk"), bonus);
                else
                    InfoText.text = SaveManager2.GetInstance().GetRebirthCount() == 1 ?
                        string.Format(StringDecoder.pab("5bey6Kej6Zmk"), PurchaseShop.GetHighestTierAmount())

                        : StringDecoder.pab("7Lac5bGVIA==");
                // The list is rebuilt on every Code45, discarding rows from the previous opening.
                RefreshList();
                break;
            case EventBus.EventKind.Code47:

                GoldText.text = StringDecoder.pab("Sa6d55+zIA==") + SaveManager2.GetInstance().GetCoinCount();
                break;
            case EventBus.EventKind.Code46:
                // Guards the one-time grant: after SetRebirthCount(1), a repeated Code46 skips
                // straight to the text refresh.
                if (SaveManager2.GetInstance().GetRebirthCount() != 1)
                {
                    SaveManager2.GetInstance().SetRebirthCount(1);
                    game.GetCurrentTeam().AddGold(10000);
                    game.GetCurrentTeam().AddGems(2000);
                    game.GetCurrentTeam().AddTickets(1000);
                    game.GetCurrentTeam().AddMedals(1000);

                    // The random label is resolved through the catalog first, and CreateLiteral is
                    // used only when ResolveByTypes returns null. The label becomes the item's
                    // custom name before it is registered and stored.
                    var label = LabelProvider.GetInstance().PickRandomLabel(true);
                    var item = ResourceResolver.GetInstance().ResolveByTypes(label) ?? ResourceResolver.GetInstance().CreateLiteral(label);
                    item.CustomName = label;
                    SaveManager2.GetInstance().RegisterItem(item);
                    game.GetCurrentTeam().GetBackpack().Store(item, 1);


                    // When data is present, it is cast to string for the dialog, so a non-string
                    // payload throws InvalidCastException.
                    if (data != null)
                    {
                        game.DialogPanel.ShowDialog(StringDecoder.pab("RLSt5Lmw5oiQ5YqfCuWuneefsys=") + (string)data + StringDecoder.pab("pummluWFheekvOWMheW3suiHquWKqOS9v+eUqA=="), true);

                    }
                    // Saving happens only inside the grant branch; the refresh below runs even
                    // when nothing was granted.
                    SaveAndRefreshGold();
                }

                // Same info-text rule as Code45, re-evaluated after the rebirth count may have
                // changed.
                var currentBonus = PurchaseShop.GetHighestTierBonus();
                if (currentBonus > 0)
                    InfoText.text = string.Format(StringDecoder.pab("6Y2d55qO5Ym s5pys"), PurchaseShop.GetHighestTierAmount()) + StringDecoder.pab("pg==") + string.Format(StringDecoder.pab("5bey6Kej6Zmk"), currentBonus);
                else
                    InfoText.text = SaveManager2.GetInstance().GetRebirthCount() == 1 ?
                         string.Format(StringDecoder.pab("5bey6Kej6Zmk"), PurchaseShop.GetHighestTierAmount())

                         : StringDecoder.pab("7Lac5bGVIA==");
                GoldText.text = StringDecoder.pab("Sa6d55+zIA==") + SaveManager2.GetInstance().GetCoinCount();





                break;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Updates the coin label only and does not save.
    /// </summary>
    public void RefreshGold()
    {
        GoldText.text = StringDecoder.pac("yq6d55+zIA==") + SaveManager2.GetInstance().GetCoinCount();
    }

    public void RefreshList()
    {
        // The coin label is refreshed together with the list.
        GoldText.text = StringDecoder.pad("La6d55+zIA==") + SaveManager2.GetInstance().GetCoinCount();
        if (entries == null)
        {
            entries =
            new[]
            {
                StringDecoder.pad("6ZK45bO25ZWW5bO25Y+r5pz65Y+t5oaM"),
                StringDecoder.pad("5byc55q+6K+r5pyt"),
                StringDecoder.pad("6Zey55u+IA=="),
                StringDecoder.pad("6LyV6KKt5p+T"),
                StringDecoder.pad("IZO25Lik"),
                StringDecoder.pad("IaOf54mp"),
                StringDecoder.pad("6ZmO6KyH"),
                StringDecoder.pad("6Z+780mp"),
                StringDecoder.pad("6Zik6LWe"),
                StringDecoder.pad("6Z2B6LWe"),
                StringDecoder.pad("6Leq6Zmv"),
                StringDecoder.pad("6YO79LWe"),
                StringDecoder.pad("L4eV5Zue6Zeq"),
                StringDecoder.pad("zpJrbWZs"),
                StringDecoder.pad("5bm46L+Q5ZWG5bO25Y+r5pON5o6n"),
                StringDecoder.pad("5Y+C6ZKp5bGA"),
                StringDecoder.pad("656X55uY"),
                StringDecoder.pad("IJqIt5kp"),
                StringDecoder.pad("Lres5q+S"),
                StringDecoder.pad("7al49q2O55qu6IKk"),
            };
        }

        // Iterating from the last child down keeps the remaining indexes valid. Unparenting first
        // matters because Destroy only takes effect at the end of the frame. Without it, the
        // doomed rows would still count as children next to the new ones.
        for (int i = ListRoot.childCount - 1; i >= 0; i--)
        {
            var tran = this.ListRoot.GetChild(i);
            tran.parent = null;
            GameObject.Destroy(tran.gameObject);
        }
        for (int i = 0; i < entries.Length; i++)
        {
            // Entries carrying this prefix become header labels instead of goods. The prefix is
            // cut off with Substring, and a marker string is put in front.
            if (entries[i].StartsWith(StringDecoder.pad("0LyV7533")))
            {
                var uigo = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.pad("7533"));
                uigo.GetComponent<Text>().text = StringDecoder.pad("6A==") + entries[i].Substring(StringDecoder.pad("0LyV").Length);
                uigo.transform.SetParent(ListRoot);
                uigo.transform.localScale = Vector3.one;
                // Headers never reach the catalog lookup below.
                continue;
            }


            var item = ResourceResolver.GetInstance().ResolveByTypes(entries[i]);
            // A good whose hidden name no catalog knows isn't offered.
            if (item == null)
            {
                continue;
            }
            // An item row has a name text child and a price button child (tf). Clicking the row
            // itself and clicking the button do different things.
            var uigo2 = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.pad("5ZWG5ZOB"));
            uigo2.transform.SetParent(ListRoot);
            uigo2.transform.localScale = Vector3.one;
            uigo2.transform.Find(StringDecoder.pad("dGV4dA==")).GetComponent<Text>().text = item.name;
            var tf = uigo2.transform.Find(StringDecoder.pad("inV0dG9u"));

            // One entry's price button is hidden once the rebirth count is 1. That matches the
            // one-time purchase branch further down, which sets the count to 1.
            if (entries[i] == StringDecoder.pad("b24=") && SaveManager2.GetInstance().GetRebirthCount() == 1)
            {
                tf.gameObject.SetActive(false);
            }

            // The button label shows item.GetRarity() after a prefix, and the same value goes into
            // each offer's label.
            tf.GetComponentInChildren<Text>().text = StringDecoder.pad("La6d55+z") + item.GetRarity();
            // item and tf are declared inside the loop body, so each row's lambda captures its own
            // item and button.
            tf.GetComponent<Button>().onClick.AddListener(() =>
            {



                NativeAudio.GetInstance().PlayCue(StringDecoder.ozv("CXV0dG9u"), null);
                var itemName = item.name;

                // The branch is chosen by comparing item.name with decoded names, in order. The
                // first OpenOffer argument differs per branch (1, 100, 1000 or 10), and each
                // callback receives a count.
                if (itemName == StringDecoder.ozv("ZkxT"))
                {
                    // Grants the same fixed package as Code46 and sets the rebirth count to 1. It
                    // also hides this button at once, and later list rebuilds keep it hidden.
                    game.RankingPanel.OpenOffer(1, null, StringDecoder.ozv("Uq6d55+zXw==") + item.GetRarity(), count =>
                    {
                        SaveManager2.GetInstance().SetRebirthCount(1);
                        game.GetCurrentTeam().AddGold(10000);
                        game.GetCurrentTeam().AddGems(2000);
                        game.GetCurrentTeam().AddTickets(1000);
                        game.GetCurrentTeam().AddMedals(1000);

                        tf.gameObject.SetActive(false);
                        game.DialogPanel.ShowDialog(item.DisplayText, true);
                        SaveAndRefreshGold();
                    });
                }
                else if (itemName == StringDecoder.ozv(""))
                {
                    game.RankingPanel.OpenOffer(100, null, StringDecoder.ozv("Uq6d55+zXw==") + item.GetRarity(), count =>
                    {
                        // Amounts scale with count; count 3 gives 3600 gold, 1800 gems, 2400
                        // tickets and 2400 medals, and the dialog is formatted with those four
                        // numbers.
                        game.GetCurrentTeam().AddGold(1200 * count);
                        game.GetCurrentTeam().AddGems(600 * count);
                        game.GetCurrentTeam().AddTickets(800 * count);
                        game.GetCurrentTeam().AddMedals(800 * count);
                        game.DialogPanel.ShowDialog(string.Format(StringDecoder.pah(""), 1200 * count, 600 * count, 800 * count, 800 * count), true);
                        SaveAndRefreshGold();
                    });
                }
                else if (itemName == StringDecoder.ozv(""))
                {
                    game.RankingPanel.OpenOffer(100, null, StringDecoder.ozv("Uq6d55+zXw==") + item.GetRarity(), count =>
                    {
                        game.GetCurrentTeam().GetBackpack().AddItem(StringDecoder.pai(""), count);
                        game.DialogPanel.ShowDialog(StringDecoder.pai("iI635b6X") + count + StringDecoder.pai(""), true);
                        SaveAndRefreshGold();
                    });
                }
                else if (itemName == StringDecoder.ozv(""))
                {
                    game.RankingPanel.OpenOffer(100, null, StringDecoder.ozv("Uq6d55+zXw==") + item.GetRarity(), count =>
                    {
                        // These gems go through SaveManager2 directly, not through the current
                        // team.
                        SaveManager2.GetInstance().AddGems(count);
                        game.DialogPanel.ShowDialog(StringDecoder.paj("") + count, true);
                        SaveAndRefreshGold();
                    });
                }
                else if (itemName == StringDecoder.ozv("ribbon"))
                {
                    game.RankingPanel.OpenOffer(1, null, StringDecoder.ozv("Uq6d55+zXw==") + item.GetRarity(), count =>
                    {
                        // Passes the negated difference between the team's sed and a parsed number
                        // to AddStamina.
                        game.GetCurrentTeam().AddStamina(-(game.GetCurrentTeam().sed - int.Parse(StringDecoder.pak("szA="))));
                        game.DialogPanel.ShowDialog(StringDecoder.pak("55+z6plk"), true);
                        SaveAndRefreshGold();
                    });
                }
                else if (itemName == StringDecoder.ozv("XpO25Lik"))
                {
                    game.RankingPanel.OpenOffer(1000, null, StringDecoder.ozv("Uq6d55+zXw==") + item.GetRarity(), count =>
                    {
                        // Grants item.GetDuration() times count; for example, a duration of 50
                        // bought 4 times adds 200 gold.
                        game.GetCurrentTeam().AddGold(item.GetDuration() * count);
                        game.DialogPanel.ShowDialog(string.Format(StringDecoder.ozw("6Kej6b6ZIA=="), item.GetDuration() * count), true);
                        SaveAndRefreshGold();
                    });
                }
                else if (itemName == StringDecoder.ozv("XqOf54mp"))
                {
                    game.RankingPanel.OpenOffer(1000, null, StringDecoder.ozv("Uq6d55+zXw==") + item.GetRarity(), count =>
                    {
                        game.GetCurrentTeam().AddGems(item.GetDuration() * count);
                        game.DialogPanel.ShowDialog(string.Format(StringDecoder.ozx("6Kej6Zeq"), item.GetDuration() * count), true);
                        SaveAndRefreshGold();
                    });
                }
                else if (itemName == StringDecoder.ozv("y7OQ"))
                {
                    game.RankingPanel.OpenOffer(1000, null, StringDecoder.ozv("Uq6d55+zXw==") + item.GetRarity(), count =>
                    {
                        game.GetCurrentTeam().AddMedals(item.GetDuration() * count);
                        game.DialogPanel.ShowDialog(string.Format(StringDecoder.ozy("64ig5pyv5Y+i"), item.GetDuration() * count), true);
                        SaveAndRefreshGold();
                    });
                }
                else if (itemName == StringDecoder.ozv("y7Kf"))
                {
                    game.RankingPanel.OpenOffer(1000, null, StringDecoder.ozv("Uq6d55+zXw==") + item.GetRarity(), count =>
                    {
                        game.GetCurrentTeam().AddTickets(item.GetDuration() * count);
                        game.DialogPanel.ShowDialog(string.Format(StringDecoder.ozz("5oiQ5ZCJ"), item.GetDuration() * count), true);
                        SaveAndRefreshGold();
                    });
                }
                else
                {
                    // The fallback passes item.name as the second argument, and its callback only
                    // saves and refreshes the coin text.
                    game.RankingPanel.OpenOffer(10, item.name, StringDecoder.ozv("Uq6d55+zXw==") + item.GetRarity(), count =>
                    {
                        SaveAndRefreshGold();
                    }

                    );
                }








            });
            // Clicking the row body only plays a cue and shows the name and description; buying
            // happens on tf.
            uigo2.transform.GetComponent<Button>().onClick.AddListener(() =>
            {

                NativeAudio.GetInstance().PlayCue(StringDecoder.paa("7Lac5bGV"), null);
                game.DialogPanel.ShowPrompt(item.name, item.DisplayText, true);
            });
        }
    }

    /// <summary>
    /// Every purchase callback ends here, so the coin label and the save both follow each grant.
    /// The label is set before SaveAll.
    /// </summary>
    void SaveAndRefreshGold()
    {
        GoldText.text = StringDecoder.pae("r66d55+zIA==") + SaveManager2.GetInstance().GetCoinCount();
        SaveManager2.GetInstance().SaveAll();
    }

    /// <summary>
    /// Resolves a fixed catalog entry by name and shows its DisplayText in a dialog.
    /// </summary>
    void OnStartClicked()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.paf("DHV0dG9u"), null);

        var item = ResourceResolver.GetInstance().ResolveByTypes(StringDecoder.paf("Ipuf54mpxpPpuYag8Lyu"));

        game.DialogPanel.ShowDialog(item.DisplayText, true);
    }

    void OnLoadClicked()
    {
        // Same pattern as OnStartClicked, with a different cue and catalog entry.
        NativeAudio.GetInstance().PlayCue(StringDecoder.pag("CXV0dG9u"), null);
        var item = ResourceResolver.GetInstance().ResolveByTypes(StringDecoder.pag("Ipuf54mpxpPphKY8Lg=="));
        game.DialogPanel.ShowDialog(item.DisplayText, true);
    }
}
