/*
 * Lists one combatant's skills of a single category as spawned rows and lets the player put one
 * into a slot, remove it, upgrade it with template resources or pay gold to raise it. OnPanelEvent
 * opens the panel on a Code36 hashtable and calls ShowItemList. ShowItemList builds one
 * ListContext that every row of that listing shares. Each row gets an ItemEntry for the skill and
 * an ItemRow for its buttons. Upgrade and pay prompts carry their computed cost in an
 * UpgradeAction or SellAction, whose method becomes the dialog's first handler. Decline handlers
 * are no-op delegates cached once in static fields of Callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillListPanel : PanelBase
{
	/// <summary>
	/// State of one ShowItemList call, shared by every entry and row it creates, so each handler
	/// can reach the panel, the combatant and the slot being filled.
	/// </summary>
	private sealed class ListContext
	{
		public SkillListPanel panel;

		public Combatant inventory;

		public BuildingCategory slotKind;

		/// <summary>
		/// Index of the target slot inside the combatant's primary or secondary link list;
		/// OnEquipClicked writes the chosen skill at this position.
		/// </summary>
		public int sltIndex;

		/// <summary>
		/// For Primary and Secondary listings this is the list returned by GetPrimaryLinks or
		/// GetSecondaryLinks; for General it stays null, and ShowItemList uses that null to skip
		/// hiding the labels of linked skills.
		/// </summary>
		public List<Building> equippedItems;
	}

	/// <summary>
	/// One listed skill plus its click handlers; the two DialogAnswer fields are created on first
	/// use and reused on later clicks of the same row.
	/// </summary>
	private sealed class ItemEntry
	{
		public Building item;

		public ListContext context;

		public DialogAnswer confirmCallback;

		public DialogAnswer cancelCallback;

		/// <summary>
		/// The dialog's first handler depends on the skill's own category: General skills get
		/// EquipItemAndSave, other categories get EquipItemOnly. The second handler is always a
		/// shared do-nothing delegate.
		/// </summary>
		internal void OnUseClicked()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.oti("yHV0dG9u"), null);
			if (item.Category == BuildingCategory.General)
			{
				string message = StringDecoder.oti("1oi65b2UFeac2H");
				DialogAnswer obj = confirmCallback ?? (confirmCallback = new DialogAnswer(EquipItemAndSave));
				if (Callbacks.cachedEquipDone == null)
				{
					Callbacks.cachedEquipDone = new DialogAnswer(Callbacks.Instance.SkipEquipDone);
				}
				context.panel.context.Dialog.ShowChoiceWithHandlers(message, obj, Callbacks.cachedEquipDone, false);
			}
			else
			{
				string message2 = StringDecoder.oti("1oi65b2UFeSPr+a6iw==");
				// Despite its name, cancelCallback holds the first handler of the non-General
				// prompt, which removes the skill.
				DialogAnswer obj2 = cancelCallback ?? (cancelCallback = new DialogAnswer(EquipItemOnly));
				if (Callbacks.cachedEquipKeep == null)
				{
					Callbacks.cachedEquipKeep = new DialogAnswer(Callbacks.Instance.SkipEquipKeep);
				}
				context.panel.context.Dialog.ShowChoiceWithHandlers(message2, obj2, Callbacks.cachedEquipKeep, false);
			}
		}

		/// <summary>
		/// Removes the skill from the combatant and hides the panel. It then dispatches Code58 with
		/// the combatant. It returns false, as every DialogAnswer in this class does.
		/// </summary>
		internal bool EquipItemAndSave()
		{
			context.inventory.RemoveSkill(item);
			context.panel.gameObject.SetActive(value: false);
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code58, context.inventory);
			return false;
		}

		/// <summary>
		/// Same removal and hiding as EquipItemAndSave, but nothing is dispatched.
		/// </summary>
		internal bool EquipItemOnly()
		{
			context.inventory.RemoveSkill(item);
			context.panel.gameObject.SetActive(value: false);
			return false;
		}

		internal void OnDetailClicked()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.otj("AnV0dG9u"), null);
			context.panel.context.Dialog.ShowDialog(item.GetDisplayText(null), true);
		}
	}

	/// <summary>
	/// UI handles of one spawned row; OnUpgradeClicked and OnEquipClicked read the skill and
	/// context through itemEntry.
	/// </summary>
	private sealed class ItemRow
	{
		public Transform upgradeButton;

		public GameObject rowObject;

		public Transform equipButton;

		public ItemEntry itemEntry;

		/// <summary>
		/// Cost is (level − 7) × 1.5, truncated. Level 9 gives 3; level 8 gives 1, from 1.5. The
		/// cost doubles when the skill's Label does not contain the current city's menPai, so level
		/// 9 then costs 6. This button is only wired for non-General skills at level 8 or above.
		/// </summary>
		internal void OnUpgradeClicked()
		{
			UpgradeAction action = new UpgradeAction();
			action.row = this;
			NativeAudio.GetInstance().PlayCue(StringDecoder.otk("C3XQ6BLnoX3wg4V/gmD/g4N834Nz"), null);
			// The cost is kept as text because it is formatted into the prompt, and TryUpgrade
			// parses it back; the handler therefore charges exactly the amount that was shown.
			action.costText = "" + (int)((itemEntry.item.GetLevel() - 7) * 1.5f);
			if (!itemEntry.item.Label.Contains(itemEntry.context.panel.context.GetCurrentCity().menPai))
			{
				action.costText = "" + int.Parse(action.costText) * 2;
			}
			itemEntry.context.panel.context.Dialog.ShowChoiceWithHandlers(string.Format(StringDecoder.otk("fA"), action.costText, itemEntry.item.name), new DialogAnswer(action.TryUpgrade), Callbacks.cachedUpgrade ?? (Callbacks.cachedUpgrade = new DialogAnswer(Callbacks.Instance.SkipUpgrade)), false);
		}

		/// <summary>
		/// The branch taken depends on the listing's slot kind, not on the skill's category. The
		/// SellAction is built on every click but is only used in the General case.
		/// </summary>
		internal void OnEquipClicked()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.otl(""), null);
			SellAction sell = new SellAction();
			sell.row = this;
			switch (itemEntry.context.slotKind)
			{
			case BuildingCategory.Primary:
			{
				// The occupant that is leaving the slot has its accumulation cleared first.
				itemEntry.context.inventory.GetPrimaryLinks()[itemEntry.context.sltIndex].ClearAccumulated();
				// If the chosen skill already sits at another position of equippedItems, the old
				// occupant of the target slot moves into that position. This keeps the same skill
				// from being linked twice.
				for (int j = 0; j < itemEntry.context.equippedItems.Count; j++)
				{
					if (itemEntry.context.equippedItems[j] == itemEntry.item)
					{
						itemEntry.context.equippedItems[j] = itemEntry.context.inventory.GetPrimaryLinks()[itemEntry.context.sltIndex];
						break;
					}
				}
				itemEntry.context.inventory.GetPrimaryLinks()[itemEntry.context.sltIndex] = itemEntry.item;
				itemEntry.item.ClearAccumulated();
				// After the swap, only the link at position 0 is marked full rate; with three
				// links, index 0 is true and indices 1 and 2 are false.
				for (int num = 0; num < itemEntry.context.inventory.GetPrimaryLinks().Count; num++)
				{
					itemEntry.context.inventory.GetPrimaryLinks()[num].IsFullRate = num == 0;
				}
				EventBus.GetInstance().Dispatch(EventBus.EventKind.Code58, itemEntry.context.inventory);
				itemEntry.context.panel.gameObject.SetActive(value: false);
				break;
			}
			case BuildingCategory.Secondary:
				// While the context's Board is active, a secondary slot cannot be changed: a
				// message is shown and the panel closes, leaving the links untouched.
				if (itemEntry.context.panel.context.Board.gameObject.activeSelf)
				{
					itemEntry.context.panel.context.Dialog.ShowDialog(StringDecoder.otl(""), true);
					itemEntry.context.panel.gameObject.SetActive(value: false);
					break;
				}
				for (int n = 0; n < itemEntry.context.equippedItems.Count; n++)
				{
					if (itemEntry.context.equippedItems[n] == itemEntry.item)
					{
						itemEntry.context.equippedItems[n] = itemEntry.context.inventory.GetSecondaryLinks()[itemEntry.context.sltIndex];
						break;
					}
				}
				itemEntry.context.inventory.GetSecondaryLinks()[itemEntry.context.sltIndex] = itemEntry.item;
				EventBus.GetInstance().Dispatch(EventBus.EventKind.Code58, itemEntry.context.inventory);
				itemEntry.context.panel.gameObject.SetActive(value: false);
				break;
			case BuildingCategory.General:
				sell.price = itemEntry.item.ComputeIncome();
				// Price is income reduced by the percentage parsed from the level progress text;
				// income 200 with text "25" gives 200 × 0.75 = 150.
				sell.price = (int)(sell.price * (1f - GameUtils.ParseFloatOrDefault(itemEntry.item.GetLevelProgressText()) / 100f));
				itemEntry.context.panel.context.Dialog.ShowChoiceWithHandlers(string.Format(StringDecoder.otl(""), sell.price), new DialogAnswer(sell.TryBuy), Callbacks.cachedSell ?? (Callbacks.cachedSell = new DialogAnswer(Callbacks.Instance.SkipSell)), false);
				break;
			}
		}
	}

	private sealed class UpgradeAction
	{
		public string costText;

		public ItemRow row;

		/// <summary>
		/// The required session word level is the skill's level − 6, so a level-9 skill needs 3.
		/// Next, the resources must hold a template under the skill's name in the parsed cost
		/// amount. Only then are they removed and the skill raised.
		/// </summary>
		internal bool TryUpgrade()
		{
			int num = row.itemEntry.item.GetLevel() - 6;
			if (row.itemEntry.context.panel.context.GetSession().GetWordLevel() < num)
			{
				row.itemEntry.context.panel.context.Dialog.ShowDialog(string.Format(StringDecoder.otm("IIfD9gvk1ajF3YDrrI570bSjxpn/s5fxo7XU4JjC5mdz9KDekojRjWddz4/efzM="), num), true);
				return false;
			}
			if (row.itemEntry.context.panel.context.GetResources().FindTemplate(row.itemEntry.item.name, int.Parse(costText)) == null)
			{
				row.itemEntry.context.panel.context.Dialog.ShowDialog(string.Format(StringDecoder.otm("J4j80RP8w5I/go7dfo5jhGBnxI7T1LnJFr3DnZI3KELr8PD67S9xsmD7kKPfCKBEhqD9IXc="), row.itemEntry.item.name), true);
				return false;
			}
			row.itemEntry.context.panel.context.GetResources().RemoveTemplate(row.itemEntry.item.name, int.Parse(costText));
			row.itemEntry.item.SetExperience(row.itemEntry.item.GetLevel() + 1);
			row.itemEntry.context.panel.context.Dialog.ShowDialog(row.itemEntry.item.name + StringDecoder.otm("2oGW552E"), true);
			// Once the cap is reached the upgrade button is hidden, so this prompt cannot be
			// opened again for this row.
			if (row.itemEntry.item.GetLevel() >= row.itemEntry.item.GetLevelCap())
			{
				row.upgradeButton.gameObject.SetActive(value: false);
			}
			// The row label is rewritten in place instead of rebuilding the list, so the panel
			// stays open on the same rows.
			row.rowObject.transform.Find(StringDecoder.otm("0XRleHQ=")).GetComponent<Text>().text = row.itemEntry.item.name + StringDecoder.otm("zIuB5485") + row.itemEntry.item.GetLevel();
			// Unlike the other handlers, this dispatch carries null instead of the combatant.
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code58, null);
			return false;
		}
	}

	private sealed class SellAction
	{
		public int price;

		public ItemRow row;

		/// <summary>
		/// The price is recomputed at confirm time from the same formula as OnEquipClicked. When
		/// gold suffices, it is deducted and the skill gets SetExperience(level + 1) plus
		/// ApplyLevelGain with 1. When gold falls short, only a message is shown.
		/// </summary>
		internal bool TryBuy()
		{
			price = row.itemEntry.item.ComputeIncome();
			price = (int)(price * (1f - GameUtils.ParseFloatOrDefault(row.itemEntry.item.GetLevelProgressText()) / 100f));
			if (row.itemEntry.context.panel.context.GetSession().GetGold() >= price)
			{
				row.itemEntry.context.panel.context.GetSession().AddGold(-price, true);
				row.itemEntry.context.panel.context.Dialog.ShowDialog(StringDecoder.otn("2ZGN5oWd5ba45q+s8czihJ3sudDyv4Hr"), true);
				row.itemEntry.item.SetExperience(row.itemEntry.item.GetLevel() + 1);
				row.itemEntry.item.ApplyLevelGain(row.itemEntry.context.panel.context, 1);
				if (row.itemEntry.item.GetLevel() >= row.itemEntry.item.GetLevelCap())
				{
					// For General skills the equip button is what opens this pay prompt, so it is
					// the button hidden at the cap.
					row.equipButton.gameObject.SetActive(value: false);
				}
				row.rowObject.transform.Find(StringDecoder.otn("0XRleHQ=")).GetComponent<Text>().text = row.itemEntry.item.name + StringDecoder.otn("4oGZ552E") + row.itemEntry.item.GetLevel();
				EventBus.GetInstance().Dispatch(EventBus.EventKind.Code58, row.itemEntry.context.inventory);
			}
			else
			{
				row.itemEntry.context.panel.context.Dialog.ShowDialog(StringDecoder.otn("y7by/8vB6vKH/IHy8H2x6oXUyW6uop2HzYiPpo23hLOHoIq66L6h509SZMeEbVnEY9lriVk="), true);
			}
			return false;
		}
	}

	/// <summary>
	/// Holds the shared second handlers; each Skip method returns false without side effects, and
	/// the static fields are filled lazily on first use.
	/// </summary>
	[Serializable]
	private sealed class Callbacks
	{
		public static readonly Callbacks Instance = new Callbacks();

		public static DialogAnswer cachedUpgrade;

		public static DialogAnswer cachedEquipDone;

		public static DialogAnswer cachedEquipKeep;

		public static DialogAnswer cachedSell;

		internal bool SkipUpgrade()
		{
			return false;
		}

		internal bool SkipEquipDone()
		{
			return false;
		}

		internal bool SkipEquipKeep()
		{
			return false;
		}

		internal bool SkipSell()
		{
			return false;
		}
	}

	/// <summary>
	/// Parent of the spawned rows; ShowItemList empties it before each rebuild.
	/// </summary>
	public Transform itemContainer;

	private StageSelector stageSelector;

	public Text summaryText;

	private void Start()
	{
	}

	/// <summary>
	/// Reacts only to Code36, and only when the hashtable carries the first key; otherwise the
	/// panel stays as it was. The list is rebuilt only when both the category and combatant keys
	/// are present; the slot index key is then read with a direct int cast.
	/// </summary>
	public override void OnPanelEvent(EventBus.EventKind kind, object data)
	{
		if (kind != EventBus.EventKind.Code36)
		{
			return;
		}
		Hashtable hashtable = (Hashtable)data;
		if (hashtable[StringDecoder.oto("aLKzuN6bxrO0jqi4g7agvok=")] == null)
		{
			return;
		}
		base.gameObject.SetActive(value: true);
		if (hashtable[StringDecoder.oto("AImhvOmHtK3Ih9Ct3ZSVwq6p5JTp")] != null && hashtable[StringDecoder.oto("M4y1pem62EK4waT6foiiR5i2+GHz")] != null)
		{
			ShowItemList((Combatant)hashtable[StringDecoder.oto("M4y1pem62EK4waT6foiiR5i2+GHz")], (BuildingCategory)hashtable[StringDecoder.oto("AImhvOmHtK3Ih9Ct3ZSVwq6p5JTp")], (int)hashtable[StringDecoder.oto("o5ag7Y+Pw5a/0rbM04iMMc+52l8=")]);
		}
		PlayerSave playerSave = context.GetSession();
		// The summary always shows two counts: CountSkills of the current city and the session's
		// gold.
		summaryText.text = "\u9b54\u529b X " + context.GetCurrentCity().CountSkills() + "   \u91d1\u5e01 X " + playerSave.GetGold() + "  ";
	}

	private void Update()
	{
	}

	/// <summary>
	/// Old rows are destroyed first so repeated events do not stack duplicates. Primary and
	/// Secondary listings take both the skills and the link list; General takes only the skills.
	/// </summary>
	private void ShowItemList(Combatant combatant, BuildingCategory category, int slotIndex)
	{
		ListContext listContext = new ListContext();
		listContext.panel = this;
		listContext.inventory = combatant;
		listContext.slotKind = category;
		listContext.sltIndex = slotIndex;
		GameUtils.DestroyAllChildren(itemContainer);
		List<Building> list = null;
		listContext.equippedItems = null;
		switch (listContext.slotKind)
		{
		case BuildingCategory.Primary:
			list = listContext.inventory.GetPrimarySkills();
			listContext.equippedItems = listContext.inventory.GetPrimaryLinks();
			break;
		case BuildingCategory.Secondary:
			list = listContext.inventory.GetSecondarySkills();
			listContext.equippedItems = listContext.inventory.GetSecondaryLinks();
			break;
		case BuildingCategory.General:
			list = listContext.inventory.GetGeneralSkills();
			break;
		}
		foreach (Building item in list)
		{
			ItemEntry entry = new ItemEntry();
			entry.context = listContext;
			entry.item = item;
			// The skill already in the target slot is left out, since choosing it would swap it
			// with itself; General listings never skip anything.
			bool flag = true;
			switch (entry.context.slotKind)
			{
			case BuildingCategory.Primary:
				flag = entry.context.inventory.GetPrimaryLinks()[entry.context.sltIndex] != entry.item;
				break;
			case BuildingCategory.Secondary:
				flag = entry.context.inventory.GetSecondaryLinks()[entry.context.sltIndex] != entry.item;
				break;
			}
			if (!flag)
			{
				continue;
			}
			ItemRow row = new ItemRow();
			row.itemEntry = entry;
			row.rowObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.otp("yIKX1onzmpjLgJ/Xj5XBkYiyy86pwrc="));
			row.rowObject.transform.SetParent(itemContainer);
			row.rowObject.transform.localScale = Vector3.one;
			row.equipButton = row.rowObject.transform.Find(StringDecoder.otp("yGFuZWwy")).Find(StringDecoder.otp("0Idl7Iqw2Izj+ILa576/"));
			row.upgradeButton = row.rowObject.transform.Find(StringDecoder.otp("yGFuZWwy")).Find(StringDecoder.otp("2nRuVXA="));
			// Rows at the cap show name and level, and both upgrade and pay are hidden. From level
			// 8 up to the cap, General rows show progress and relabel the equip button, while
			// other rows get a wired upgrade button. Below level 8, rows show progress, and
			// General rows relabel the equip button.
			if (row.itemEntry.item.GetLevel() >= row.itemEntry.item.GetLevelCap())
			{
				row.rowObject.transform.Find(StringDecoder.otp("0XRleHQ=")).GetComponent<Text>().text = row.itemEntry.item.name + StringDecoder.otp("vPqZie6Hs6zogot+acGpZa3G") + row.itemEntry.item.GetLevel();
				if (row.itemEntry.item.Category == BuildingCategory.General)
				{
					row.equipButton.gameObject.SetActive(value: false);
				}
				row.upgradeButton.gameObject.SetActive(value: false);
			}
			else if (row.itemEntry.item.GetLevel() >= 8)
			{
				row.rowObject.transform.Find(StringDecoder.otp("0XRleHQ=")).GetComponent<Text>().text = row.itemEntry.item.name + StringDecoder.otp("vPqZie6Hs6zogot+acGpZa3G") + row.itemEntry.item.GetLevel();
				if (row.itemEntry.item.Category == BuildingCategory.General)
				{
					row.rowObject.transform.Find(StringDecoder.otp("0XRleHQ=")).GetComponent<Text>().text = row.itemEntry.item.name + StringDecoder.otp("vPqZie6Hs6zogot+acGpZa3G") + row.itemEntry.item.GetLevel() + StringDecoder.otp("UHGey2VQZFbFRBXE") + row.itemEntry.item.GetLevelProgressText() + StringDecoder.otp("ve+8iQ==");
					row.equipButton.GetComponentInChildren<Text>().text = StringDecoder.otp("fo+Q5Y2H");
				}
				else
				{
					row.upgradeButton.gameObject.SetActive(value: true);
					row.upgradeButton.GetComponent<Button>().onClick.AddListener(row.OnUpgradeClicked);
				}
			}
			else
			{
				row.rowObject.transform.Find(StringDecoder.otp("0XRleHQ=")).GetComponent<Text>().text = row.itemEntry.item.name + StringDecoder.otp("vPqZie6Hs6zogot+acGpZa3G") + row.itemEntry.item.GetLevel() + StringDecoder.otp("UHGey2VQZFbFRBXE") + row.itemEntry.item.GetLevelProgressText() + StringDecoder.otp("ve+8iQ==");
				if (row.itemEntry.item.Category == BuildingCategory.General)
				{
					row.equipButton.GetComponentInChildren<Text>().text = StringDecoder.otp("fo+Q5Y2H");
				}
			}
			// In slot listings, the label of a skill linked in any slot is hidden. The label
			// doubles as the button for OnUseClicked, so linked skills cannot be removed from
			// here.
			if (row.itemEntry.context.equippedItems != null)
			{
				row.rowObject.transform.Find(StringDecoder.otp("0XRleHQ=")).gameObject.SetActive(!row.itemEntry.context.equippedItems.Contains(row.itemEntry.item));
			}
			row.rowObject.transform.Find(StringDecoder.otp("0XRleHQ=")).GetComponent<Button>().onClick.AddListener(row.itemEntry.OnUseClicked);
			row.equipButton.GetComponent<Button>().onClick.AddListener(row.OnEquipClicked);
			// A click on the row background, outside the two buttons and the label, shows the
			// skill's details.
			row.rowObject.transform.GetComponent<Button>().onClick.AddListener(row.itemEntry.OnDetailClicked);
		}
	}
}
