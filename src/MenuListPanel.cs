/*
 * Shows, under ContentRoot, what the card from events Code28 to Code34 offers: skills to learn,
 * goods to order, and items to make or forge. OnPanelEvent stores the event kind and the card, and
 * drops every cached list when a different card arrives. It then fills the list for that kind on
 * first use and passes it to one of four builders. The builders read currentEvent to pick catalog
 * lookups, prices and labels, so it has to be set before they run. Each row's click handlers
 * capture a per-row object, and a purchase checks session stats, gold or city records before
 * anything is deducted or granted.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine.Events;
using System;

public class MenuListPanel :PanelBase
{
	/// <summary>
	/// Parent of every spawned row; each builder destroys its children first, so only one list is
	/// shown at a time.
	/// </summary>
	public Transform ContentRoot;
	/// <summary>
	/// One cached list per event kind, filled from currentCard on first use and set back to null
	/// when another card arrives; each holds a reference to the card's own list, not a copy.
	/// </summary>
	List<CardInfo> shopEntries;
	List<string> adjectiveNames;
	List<string> nounNames;
	List<string> verbNames;
	List<string> titleNames;
	List<string> prefixNames;
	List<string> suffixNames;
	/// <summary>
	/// Scratch list of skill names the current city already has, refilled by RebuildEntries; a
	/// catalog entry matching a name consumes one occurrence and is not listed.
	/// </summary>
	List<string> ownedNames = new List<string>();
	/// <summary>
	/// Card from the latest event in range; it is compared by reference to tell whether the cached
	/// lists still belong to it.
	/// </summary>
	Card currentCard;

    void Start()
    {
    }
    /// <summary>
    /// Kinds outside Code28 to Code34 change no state and match no case, so they do nothing here.
    /// </summary>
    public override void OnPanelEvent(EventBus.EventKind kind, object data)
    {
        if (kind >= EventBus.EventKind.Code28 && kind <= EventBus.EventKind.Code34)
        {
            currentEvent = kind;
            if (currentCard != data)
            {
                shopEntries = null;
                adjectiveNames = null;
                nounNames = null;
                verbNames = null;
                titleNames = null;
                prefixNames = null;
                suffixNames = null;
            }
            currentCard = (Card)data;
        }
        switch (kind)
        {
            case EventBus.EventKind.Code28:
                gameObject.SetActive(true);
                if (shopEntries == null)
                {
                    // The shop view goes through CardDeck, so the cast throws InvalidCastException
                    // when the card is not one.
                    shopEntries = ((CardDeck)(object)currentCard).Catalog;
                }
                RebuildEntries(shopEntries);
                break;
            case EventBus.EventKind.Code29:
                gameObject.SetActive(true);
                if (adjectiveNames == null)
                {
                    adjectiveNames = currentCard.Adjectives;
                }
                RebuildNameList(adjectiveNames);
                break;
            case EventBus.EventKind.Code30:
                gameObject.SetActive(true);
                if (nounNames == null)
                {
                    nounNames = currentCard.Nouns;
                }
                RebuildNameList(nounNames);
                break;
            case EventBus.EventKind.Code31:
                gameObject.SetActive(true);
                if (verbNames == null)
                {
                    verbNames = currentCard.Verbs;
                }
                // Verbs and suffixes share RebuildPotionList, which branches on currentEvent for
                // the lookup and the button label.
                RebuildPotionList(verbNames);
                break;
            case EventBus.EventKind.Code32:
                gameObject.SetActive(true);
                if (titleNames == null)
                {
                    titleNames = currentCard.Titles;
                }
                RebuildNameList(titleNames);
                break;
            case EventBus.EventKind.Code33:
                gameObject.SetActive(true);
                if (prefixNames == null)
                {
                    prefixNames = currentCard.Prefixes;
                }
                // Prefixes are shown as recipes: ingredients are consumed to make the named item.
                RebuildRecipeList(prefixNames);
                break;
            case EventBus.EventKind.Code34:
                gameObject.SetActive(true);
                if (suffixNames == null)
                {
                    suffixNames = currentCard.Suffixes;
                }
                RebuildPotionList(suffixNames);
                break;
        }
    }

    void Update()
    {
	}

    /// <summary>
    /// Lists catalog entries the city can still learn. An entry whose name the city owns once is
    /// skipped and removes that name from ownedNames, so a catalog listing skill A twice while the
    /// city owns A once still shows the second A.
    /// </summary>
    public void RebuildEntries(List<CardInfo> shops)
    {
        GameUtils.DestroyAllChildren(ContentRoot);
		ownedNames.Clear();
       // Captured by the click handlers; the pro and experience checks use this city from build
       // time, while spending and adding the skill read context.GetCurrentCity() again at click
       // time.
       Combatant roster = context.GetCurrentCity();
        foreach (Building i in roster.GetPrimarySkills())
        {
            ownedNames.Add(i.name);
        }
        foreach (Building j in roster.GetSecondarySkills())
        {
            ownedNames.Add(j.name);
        }
        for (int l = 0 ; l < shops.Count; l++)
        {
            CardInfo entry = shops[l];
            if (ownedNames.Contains(entry.name))
            {
                ownedNames.Remove(entry.name);
            }else
            {
                GameObject gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.opl(""));
                gameObject.transform.SetParent(ContentRoot);
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.Find(StringDecoder.opl("")).GetComponent<Text>().text = entry.name;
                // Price is parsed as an int and resolved through UnitCatalog for the city's
                // menPai, then formatted together with Effect.
                gameObject.transform.Find(StringDecoder.opl("")).GetComponent<Text>().text = String.Format(StringDecoder.opl(""), UnitCatalog.GetInstance().ResolveCode(context.GetCurrentCity().menPai, GameUtils.ParseIntOrDefault(entry.Price)), entry.Effect);
                gameObject.transform.Find(StringDecoder.opl("")).GetComponentInChildren<Text>().text = StringDecoder.opl("") + entry.Category;
                // The buy checks run in order: pro level against Price, experience level against
                // Effect, gold against Category, then skill count against the session's recruit
                // limit. Only when all pass is gold spent, the skill added, the HUD refreshed and
                // the panel hidden. For example, Category "300" with 250 gold ends at the last
                // prompt with nothing spent.
                gameObject.transform.Find(StringDecoder.opl("")).GetComponent<Button>().onClick.AddListener(() =>
                {
                    NativeAudio.GetInstance().PlayCue(StringDecoder.opb(""), null);
                    if (roster.GetProLevel() < GameUtils.ParseIntOrDefault(entry.Price))
                    {
                        context.Dialog.ShowDialog(StringDecoder.opb(""), true);
                        return;
                    }
                    if (roster.GetExperienceLevel() < GameUtils.ParseIntOrDefault(entry.Effect))
                    {
                        context.Dialog.ShowDialog(StringDecoder.opb(""), true);
                        return;
                    }
                    if (GameUtils.ParseIntOrDefault(entry.Category) <= context.GetSession().GetGold())
                    {
                        // The level-1 skill is built before the capacity check and is dropped if
                        // the city is full.
                        Building skill = ItemFactory.BuildSettingsByName(entry.name, 1);
                        if (context.GetCurrentCity().CountSkills() < context.GetSession().GetRecruitLimit())
                        {
                            context.GetSession().AddGold(-GameUtils.ParseIntOrDefault(entry.Category), true);
                            context.GetCurrentCity().AddSkill(skill);
                            context.Dialog.ShowPrompt(null, StringDecoder.opb("") + entry.name, true);
                            context.Board.HudController.RefreshSkills();
                            this.gameObject.SetActive(false);
                            return;
                        }
                        context.Dialog.ShowPrompt(null, StringDecoder.opb(""), true);
                        return;
                    }
                    context.Dialog.ShowPrompt(null, StringDecoder.opb(""), true);
                });
                // Clicking the row body builds a fresh level-1 skill only to show its display
                // text.
                gameObject.transform.GetComponent<Button>().onClick.AddListener(() =>
                {
                    NativeAudio.GetInstance().PlayCue(StringDecoder.opc("KHV0dG9u"), null);
                    context.Dialog.ShowPrompt(entry.name, ItemFactory.BuildSettingsByName(entry.name, 1).GetDisplayText(null), true);
                });
            }
        }
    }

    /// <summary>
    /// Builds one row per name. A name that contains the marker is split on '×', and the text after
    /// it must parse as an int count. Cost is the count times the item's rarity, tripled under
    /// Code30: "X×2" with rarity 20 gives 40, or 120 for nouns. Code29 looks names up in
    /// ItemCatalog, and other kinds use ResourceResolver, trying Secondary, Tertiary and Primary.
    /// </summary>
    public void RebuildNameList(List<string> names)
    {
        GameUtils.DestroyAllChildren(ContentRoot);
        for (int l = 0; l < names.Count; l++)
			{
	            // A new BuildingRow each iteration gives every row's buttons their own name, cost
	            // and entry; its methods are bound directly as listeners.
	            BuildingRow row = new BuildingRow();
	            row.panel = this;
	            row.catalogEntry = null;
	            string s = names[l];
	            row.buildingName = s;
	            int c = 1;
	            if (s.Contains(StringDecoder.opm("05c=")))
	            {
	                string[] strs = s.Split('×');
	                c = int.Parse(strs[1]);
	                row.buildingName = strs[0];
	            }
				EventBus.EventKind kind = currentEvent;
	            if (kind == EventBus.EventKind.Code29)
	            {
	                row.catalogEntry = ItemCatalog.Instance().GetItem(row.buildingName);
	            }
	            else
	            {
	                row.catalogEntry = ResourceResolver.GetInstance().ResolveByTypes(row.buildingName, new ResourceResolver.SourceKind[] { ResourceResolver.SourceKind.Secondary, ResourceResolver.SourceKind.Tertiary, ResourceResolver.SourceKind.Primary });
	            }
	            // A good whose hidden name no catalog knows has no price: it isn't listed.
	            if (row.catalogEntry == null)
	            {
	                continue;
	            }
	            GameObject gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.opm(""));
				gameObject.transform.SetParent(ContentRoot);
	            gameObject.transform.localScale = Vector3.one;
	            // The label keeps the full source string, count suffix included, while lookups use
	            // the part before '×'.
	            gameObject.transform.Find(StringDecoder.opm("")).GetComponent<Text>().text = s;
				// The cost is kept as text because it is only shown and passed on as part of the
				// offer label.
				row.costText = "" + (c * row.catalogEntry.GetRarity());
				if (currentEvent == EventBus.EventKind.Code30)
				{
					row.costText = "" + (int.Parse(row.costText) * 3);
				}
				Text priceText = gameObject.transform.Find(StringDecoder.opm("UnV0dG9u")).Find(StringDecoder.opm("RGV4dA==")).GetComponent<Text>();
				priceText.text = StringDecoder.opm("+ZO25LikIA==") + row.costText;
				// The price button opens the offer through StartTimedJob; the row body shows item
				// info.
				gameObject.transform.Find(StringDecoder.opm("UnV0dG9u")).GetComponent<Button>().onClick.AddListener(row.StartTimedJob);
				gameObject.transform.GetComponent<Button>().onClick.AddListener(row.ShowInfo);
			}
    }

    /// <summary>
    /// Each recipe's Category lists ingredients as "name×count" joined by '+'. The cost is the
    /// item's rarity and is paid from the tertiary stat. For "A×2+B×1", making one item needs 2 A
    /// and 1 B in the city's records.
    /// </summary>
    public void RebuildRecipeList(List<string> recipeNames)
    {
        GameUtils.DestroyAllChildren(ContentRoot);
        for (int i = 0; i < recipeNames.Count; i++)
        {
            // A per-iteration RecipeRow is captured by the three click handlers below, so each one
            // sees its own recipe.
            RecipeRow foodsMate = new RecipeRow();
            foodsMate.itemName = recipeNames[i];
            foodsMate.quantity = 1;
            foodsMate.entry = ConsumableCatalog.GetInstance().Find(foodsMate.itemName);
            // A hidden name finds no item, or a blank one finds the catalog's first, which has no recipe: nothing to make.
            if (foodsMate.entry == null || foodsMate.entry.Category == null)
            {
                continue;
            }
            GameObject gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.opn(""));
            foodsMate.cost = foodsMate.entry.GetRarity();
           gameObject.transform.Find(StringDecoder.opn("gXV0dG9u")).GetComponentInChildren<Text>().text = StringDecoder.opn("JZyo5p2Q") + foodsMate.cost;
            gameObject.transform.SetParent(ContentRoot);
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.Find(StringDecoder.opn("")).GetComponent<Text>().text = foodsMate.itemName;
            // The ingredient text shown on the row is Category with one substitution applied for
            // display.
            string str = StringDecoder.opn("") + foodsMate.entry.Category.Replace(StringDecoder.opn("6A=="), StringDecoder.opn("IICB"));
            gameObject.transform.Find(StringDecoder.opn("")).GetComponent<Text>().text = str;
            gameObject.transform.Find(StringDecoder.opn("gXV0dG9u")).GetComponent<Button>().onClick.AddListener(() =>
            {
				NativeAudio.GetInstance().PlayCue(StringDecoder.opg(""), null);
				// The stat is checked before the ingredients, so a short stat stops the craft
				// without touching records.
				if (context.GetSession().GetTertiaryStat() < foodsMate.cost)
				{
					context.Dialog.ShowDialog(StringDecoder.opg(""), true);
					return;
				}
				// All ingredients are checked before any is removed, so a missing one leaves
				// records and stats unchanged.
				string[] array = foodsMate.entry.Category.Split('+');
				for (int a = 0; a < array.Length; a++)
				{
					string[] array2 = array[a].Split('×');
					string text = array2[0];
					int num = int.Parse(array2[1]);
					if (context.GetCurrentCity().records.FindAny(text, num) == null)
					{
						context.Dialog.ShowPrompt(null, text + StringDecoder.opg("kbiN6Laz"), true);
						return;
					}
				}
				// Category is parsed a second time for the removal pass, with the same '+' and '×'
				// rules as the check.
				for (int a=0;a <array.Length; a++)
				{
					string[] array2 = array[a].Split('×');
					string text = array2[0];
					int number = int.Parse(array2[1]);
					context.GetCurrentCity().records.RemoveAny(text, number);
				}
				context.GetSession().AddTertiaryStat(-foodsMate.cost, true);
				// Paid for with the tertiary stat, the item is added with quantity 1 through
				// AddItemWithNotice.
				context.GetCurrentCity().records.AddItemWithNotice(context, foodsMate.itemName, foodsMate.quantity);
			});
            gameObject.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.oph("SHV0dG9u"), null);
                context.Dialog.ShowPrompt(foodsMate.entry.name, foodsMate.entry.GetDisplayText(), true);
            });
            // For each ingredient with a resolved item and a Tag, lists the recipes named in that
            // Tag, split on '|', that Hud2 knows as city items. Tiers 1 to 3 each get their own
            // label, and tiers 2 and 3 are coloured.
            gameObject.transform.Find(StringDecoder.opn("gXV0dG9u")).Find(StringDecoder.opn("gXV0dG9uWlo=")).GetComponent<Button>().onClick.AddListener(() =>
			{
				NativeAudio.GetInstance().PlayCue(StringDecoder.opi(""), null);
				string[] array = foodsMate.entry.Category.Split('+');
				string text = StringDecoder.opi("");
				for (int n = 0; n < array.Length; n++)
				{
					string name = array[n].Split('×')[0];
					ItemBase ingredient = ResourceResolver.GetInstance().ResolveByTypes(name, new ResourceResolver.SourceKind[] { });
					if (ingredient == null || ingredient.Tag == null)
					{
						continue;
					}
					char[] separator = new char[]
					{
						'|'
					};
					string[] array3 = ingredient.Tag.Split(separator);
					string recipes = "";
					for (int num = 0; num < array3.Length; num++)
					{
						ShopItemButton button = context.Hud2.GetCityItem(array3[num]);
						if (button != null)
						{
							int tier = button.tier;
							string text2 = "";
							switch (tier)
							{
							case 1:
								text2 = "[ 低 ]" + array3[num] + " ";
								break;
							case 2:
								text2 = "<color=#ec18e9>[ 中 ]</color>" + array3[num] + " ";
								break;
							case 3:
								text2 = "<color=#13ab1a>[ 高 ]</color>" + array3[num] + " ";
								break;
							}
							// A space follows each resolved recipe except the one at the last
							// index; names Hud2 does not know add nothing.
							recipes = recipes + text2 + ((num != array3.Length - 1) ? " " : "");
						}
					}
					text += string.Format("你有机会获得<color=#f129d8>{0}</color> 配方：{1}\n", name, recipes);
				}
				context.Dialog.ShowDialog(text, true);
			});
        }
    }

    /// <summary>
    /// Code31 looks items up in ItemCatalog, and Code34 uses ResourceResolver, trying Tertiary and
    /// then Primary. Any other kind leaves entry null, so the spawned row is destroyed. The
    /// required level is half the rarity with integer division when the city's menu is current:
    /// rarity 25 gives 12. Otherwise it is rarity times the sect factor, truncated: 25 × 1.5 gives
    /// 37.
    /// </summary>
    public void RebuildPotionList(List<string> junks)
    {
        GameUtils.DestroyAllChildren(ContentRoot);
        for (int i = 0; i < junks.Count; i++)
        {
            UpgradeRow upgrade = new UpgradeRow();
            upgrade.upgradeName = junks[i];
            upgrade.quantity = 1;
            upgrade.entry = null;
            // The prefab is spawned before the entry check, so a skipped row has to be destroyed,
            // not just left out.
            GameObject gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.opo(""));
            switch (currentEvent)
            {
                case EventBus.EventKind.Code31:
                    upgrade.entry = ItemCatalog.Instance().GetItem(upgrade.upgradeName);
                   gameObject.transform.Find(StringDecoder.opo("enV0dG9u")).GetComponentInChildren<Text>().text = StringDecoder.opo("0ZO46YCg");
				
                    break;
                case EventBus.EventKind.Code34:
                    upgrade.entry = ResourceResolver.GetInstance().ResolveByTypes(upgrade.upgradeName, new ResourceResolver.SourceKind[]{ResourceResolver.SourceKind.Tertiary, ResourceResolver.SourceKind.Primary});
                   gameObject.transform.Find(StringDecoder.opo("enV0dG9u")).GetComponentInChildren<Text>().text = StringDecoder.opo("");
                    break;
            }
            // As in RebuildRecipeList: an item found by no name, or without a recipe, can't be forged.
            if (upgrade.entry == null || upgrade.entry.Category == null)
            {
                Destroy(gameObject);
                continue;
            }
            gameObject.transform.SetParent(ContentRoot);
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.Find(StringDecoder.opo("")).GetComponent<Text>().text = upgrade.upgradeName;
            string text = StringDecoder.opo("") + upgrade.entry.Category.Replace(StringDecoder.opo("Ew=="), StringDecoder.opo("24CB"));
            if (UnitCatalog.GetInstance().IsCurrentMenu(context.Hud2.GetCurrentCityItem().GetCityId()))
            {
                upgrade.requiredLevelText = "" + upgrade.entry.GetRarity() / 2;
            }
            else
            {
                upgrade.requiredLevelText = "" + (int)((float)upgrade.entry.GetRarity() * context.GetSession().GetSectFactor(context.Hud2.GetCurrentCityItem().GetCityId()));
            }
            text = text + StringDecoder.opo("Mu+8iOmcgOaUtumTtuS4pA==") + upgrade.requiredLevelText + StringDecoder.opo("17yJ");
            gameObject.transform.Find(StringDecoder.opo("")).GetComponent<Text>().text = text;
            gameObject.transform.Find(StringDecoder.opo("enV0dG9u")).GetComponent<Button>().onClick.AddListener(() =>
            {
				NativeAudio.GetInstance().PlayCue(StringDecoder.opj("DHV0dG9u"), null);
				// The required level is parsed back from text and checked against the primary stat
				// before any ingredient.
				if (context.GetSession().GetPrimaryStat() < int.Parse(upgrade.requiredLevelText))
				{
					context.Dialog.ShowDialog(StringDecoder.opj(""), true);
					return;
				}
				// Four special ingredient names are checked against session values instead of
				// records. For the last one the need is its count plus the required level, because
				// both are deducted from the primary stat. Any other name must be found in the
				// records.
				string[] array = upgrade.entry.Category.Split('+');
				for (int j = 0; j < array.Length; j++)
				{
					string[] array2 = array[j].Split('×');
					string text2 = array2[0];
					int num2 = int.Parse(array2[1]);
					if (!(text2 == StringDecoder.opj("")))
					{
						if (!(text2 == StringDecoder.opj("h6Of54mp")))
						{
							if (!(text2 == StringDecoder.opj("iJyo5p2Q")))
							{
								if (!(text2 == StringDecoder.opj("h5O25Lik")))
								{
									if (context.GetCurrentCity().records.FindAny(text2, num2) == null)
									{
										context.Dialog.ShowPrompt(null, text2 + StringDecoder.opj("iriN6Laz"), true);
										return;
									}
								}
								else if (context.GetSession().GetPrimaryStat() < num2 + int.Parse(upgrade.requiredLevelText))
								{
									context.Dialog.ShowPrompt(null, StringDecoder.opj(""), true);
									return;
								}
							}
							else if (context.GetSession().GetTertiaryStat() < num2)
							{
								context.Dialog.ShowPrompt(null, StringDecoder.opj(""), true);
								return;
							}
						}
						else if (context.GetSession().GetSecondaryStat() < num2)
						{
							context.Dialog.ShowPrompt(null, StringDecoder.opj(""), true);
							return;
						}
					}
					else if (context.GetSession().GetQuaternaryStat() < num2)
					{
						context.Dialog.ShowPrompt(null, StringDecoder.opj(""), true);
						return;
					}
				}
				// After every check passes, the same four names subtract from session values
				// through AddQuaternaryStat, AddStamina, AddTertiaryStat and AddPrimaryStat, and
				// other names are removed from records.
				for (int j = 0; j < array.Length; j++)
				{
					string[] array2 = array[j].Split('×');
					string text2 = array2[0];
					int num2 = int.Parse(array2[1]);
					if (!(text2 == StringDecoder.opj("")))
					{
						if (!(text2 == StringDecoder.opj("h6Of54mp")))
						{
							if (!(text2 == StringDecoder.opj("iJyo5p2Q")))
							{
								if (!(text2 == StringDecoder.opj("h5O25Lik")))
								{
									context.GetCurrentCity().records.RemoveAny(text2, num2);
									continue;
								}
								context.GetSession().AddPrimaryStat(-num2, true);
								continue;
							}
							else
							{
								context.GetSession().AddTertiaryStat(-num2, true);
								continue;
							}
						}
						else
						{
							context.GetSession().AddStamina(-num2, true);
							continue;
						}
					}
					else
					{
						context.GetSession().AddQuaternaryStat(-num2, true);
						continue;
					}
				}
				// The required level is paid last, then tasks keyed by city id and item name
				// advance once, and the item is granted.
				context.GetSession().AddPrimaryStat(-int.Parse(upgrade.requiredLevelText), true);
				TaskManager.Instance().TriggerTasksByName(context.Hud2.GetCurrentCityItem().GetCityId(), upgrade.upgradeName, 1);
				context.GetCurrentCity().records.AddItemWithNotice(context, upgrade.upgradeName, upgrade.quantity);
				context.Board.HudController.RefreshSelection();
			});
            gameObject.transform.GetComponent<Button>().onClick.AddListener(() =>
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.opk(""), null);
                context.Dialog.ShowPrompt(upgrade.entry.name, upgrade.entry.GetDisplayText(), true);
            });
        }
    }
	/// <summary>
	/// Passed to OpenOffer as the AmountPickedHandler; it ignores the picked amount and only
	/// refreshes the HUD selection.
	/// </summary>
	void RefreshAfterConfirm(int i)
	{
        context.Board.HudController.RefreshSelection();
    }

	/// <summary>
	/// Per-row state for RebuildNameList; panel gives the handlers access to context.
	/// </summary>
	private sealed class BuildingRow
	{
		public string buildingName;
		public string costText;
		public ItemBase catalogEntry;
		public MenuListPanel panel;

		/// <summary>
		/// The row's name and a label built from costText are passed to the offer dialog, with
		/// RefreshAfterConfirm as its callback.
		/// </summary>
		internal void StartTimedJob()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.ope(""), null);
			panel.context.MailPanel.OpenOffer(50, buildingName, StringDecoder.ope("rJO25LikXw==") + costText, new AmountPickedHandler(panel.RefreshAfterConfirm));
		}

		internal void ShowInfo()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.opf(""), null);
			panel.context.Dialog.ShowPrompt(catalogEntry.name, catalogEntry.GetDisplayText(), true);
		}
	}

	private sealed class RecipeRow
	{
		public int cost;
		public ItemBase entry;
		public string itemName;
		public int quantity;
	}

	private sealed class UpgradeRow
	{
		/// <summary>
		/// Kept as text and parsed again with int.Parse each time it is checked or paid.
		/// </summary>
		public string requiredLevelText;
		public ItemBase entry;
		public string upgradeName;
		public int quantity;
	}
}
