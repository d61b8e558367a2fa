/*
 * Shows a read-only stat sheet for a Combatant. ShowDetail activates the panel, stores the unit,
 * and fills the texts, the portrait and the two slot lists from it. The help and share listeners
 * are added once in Start and read the stored combatant when clicked, so ShowDetail must run
 * before either button is pressed. The upgrade and value lines and the share button are shown only
 * for units whose mode is 0 and that are not the current city. Slot listeners are cleared and
 * added again on each call, so listeners do not accumulate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using App.Core;
using App.Utilities;

public class ItemDetailPanel : PanelBase
{
	public Text NameText;

	public Text AmountText;

	public Text HpText;

	public Text AttackText;

	public Text DefenseText;

	public Text SpeedText;

	public Text SkillText;

	public Text UpgradeCostText;

	public Text GenderText;

	public Text ParentText;

	public Text LocationText;

	public Text TitleText;

	public Text ValueText;

	public Button ShareButton;

	public Transform[] ItemSlots;

	public Transform[] SkillSlots;

	public Button HelpButton;

	public Image Portrait;

	private GameObject detailObject;

	/// <summary>
	/// Set by ShowDetail and read later by the listeners added in Start.
	/// </summary>
	private Combatant combatant;

	void Start()
	{
		this.HelpButton.GetComponent<Button>().onClick.AddListener(delegate()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.ovv(""), null);
			// The seven ratios fill the format's placeholders in order, each one passed through
			// FormatPercent.
			string text2 = string.Format(StringDecoder.ovv(""), new object[]
			{
				this.FormatPercent(this.combatant.GetJianRatio()),
				this.FormatPercent(this.combatant.GetDaoRatio()),
				this.FormatPercent(this.combatant.GetQiangRatio()),
				this.FormatPercent(this.combatant.GetGongRatio()),
				this.FormatPercent(this.combatant.GetStRatio()),
				this.FormatPercent(this.combatant.GetHwRatio()),
				this.FormatPercent(this.combatant.GetAqRatio())
			});
			this.context.Dialog.ShowDialog(text2, true);
		});
		this.ShareButton.onClick.AddListener(delegate()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.ovw(""), null);
			// Appends a fixed separator and the display name for each bag item. With an empty bag,
			// only the starting text is shown.
			List<ItemBase> list = this.combatant.records.GetBagItems();
			string text2 = StringDecoder.ovw("");
			for (int i = 0; i < list.Count; i++)
			{
				text2 = text2 + StringDecoder.ovw("Zg==") + list[i].GetDisplayName();
			}
			this.context.Dialog.ShowDialog(text2, true);
		});
	}

	/// <summary>
	/// Scales a fraction to a percentage and rounds it to three decimals, then appends a suffix.
	/// For example, 0.25 becomes 25.
	/// </summary>
	public string FormatPercent(float value)
	{
		return Math.Round((double)(value * 100f), 3) + StringDecoder.ovt("sw==");
	}

	public void ShowDetail(Combatant unit, bool showShare)
	{
		this.TitleText.text = StringDecoder.ovu("ioiY5YqbIA==") + unit.GetSkillPower();
		base.gameObject.SetActive(true);
		this.combatant = unit;
		this.Portrait.sprite = ResourceCache.GetInstance().GetSprite(unit.imgName);
		this.HpText.text = StringDecoder.ovu("") + unit.GetMaxHp();
		this.AttackText.text = StringDecoder.ovu("") + unit.GetAtkWithBuff();
		this.DefenseText.text = StringDecoder.ovu("") + unit.GetDefWithBuff();
		this.SpeedText.text = StringDecoder.ovu("") + unit.GetSpdWithBuff();
		this.SkillText.text = StringDecoder.ovu("") + unit.GetFocusWithBuff();
		// This visibility depends on the pro level. The branch below overrides it for both cases.
		this.ValueText.gameObject.SetActive(this.combatant.GetProLevel() > 0);
		if (unit.GetMode() == 0 && unit != this.context.GetCurrentCity())
		{
			this.UpgradeCostText.gameObject.SetActive(true);
			this.ValueText.gameObject.SetActive(true);
			// A unit at full vigor gets a fixed text. Otherwise the vigor ratio is multiplied by
			// 100 and formatted with the given format string.
			if (unit.GetVigor() == unit.GetVigorCap())
			{
				this.UpgradeCostText.text = StringDecoder.ovu("");
			}
			else
			{
				this.UpgradeCostText.text = StringDecoder.ovu("") + (unit.GetVigorRatio() * 100f).ToString(StringDecoder.ovu("CjI=")) + StringDecoder.ovu("SQ==");
			}
			this.ValueText.text = StringDecoder.ovu("") + unit.GetLevel();
			this.ShareButton.gameObject.SetActive(showShare);
		}
		else
		{
			this.UpgradeCostText.gameObject.SetActive(false);
			this.ValueText.gameObject.SetActive(false);
			this.ShareButton.gameObject.SetActive(false);
		}
		this.AmountText.text = string.Format(StringDecoder.ovu(""), unit.GetExperienceLevel());
		this.NameText.text = AppConfig.NormalizeKey(unit.name);
		// Roaming units get a fixed gender line and empty parent and location lines. All other
		// units get the details below.
		if(unit.GetMode()!=AiMode.Roam)
		{
			this.GenderText.text = StringDecoder.ovu("ioCn5YirIA==") + ((unit.sex == 0) ? StringDecoder.ovu("i5S3") : StringDecoder.ovu("iaWz"));
			// The parent line is filled only when the catalog reports menPai as a slot. Otherwise
			// it is cleared.
			if (UnitCatalog.GetInstance().IsSlot(this.combatant.menPai))
			{
				this.ParentText.text = StringDecoder.ovu("hZeo5rS+IA==") + this.combatant.menPai;
			}
			else
			{
				this.ParentText.text = "";
			}
			this.LocationText.text = StringDecoder.ovu("hIGM5L2NIA==") + UnitCatalog.GetInstance().ResolveCode(this.combatant.menPai, this.combatant.GetProLevel());
			// For the current city while the session is sect leader, a fixed location text
			// replaces the resolved one.
			if (this.combatant == this.context.GetCurrentCity() && this.context.GetSession().IsSectLeader)
			{
				this.LocationText.text = StringDecoder.ovu("hIGM5L2NIOatpuael+ebn+S4uw==");
			}
		}
		else
		{
			this.GenderText.text = StringDecoder.ovu("ioCn5YirIOacquefpQ==");
			this.ParentText.text ="";
			this.LocationText.text = "";
		}
		// For every unit except the current city, the list returned by GetPrimaryLinks is sorted
		// in place before the slots are filled from it.
		if (this.combatant != this.context.GetCurrentCity())
		{
			this.SortByMaxAccumulated(this.combatant.GetPrimaryLinks());
		}
		// Each slot is first reset to default text and has its listeners removed, then filled only
		// if a link exists at that index. Slots without a link keep the default text. Links beyond
		// the slot count are not shown.
		for (int i = 0; i < this.ItemSlots.Length; i++)
		{
			this.ItemSlots[i].Find(StringDecoder.ovu("OGV4dA==")).GetComponent<Text>().text = StringDecoder.ovu("ipeg");
			this.ItemSlots[i].GetComponent<Button>().onClick.RemoveAllListeners();
			if (i < this.combatant.GetPrimaryLinks().Count)
			{
				int j = i;
				// building is a loop-local variable, so each slot's listener prompts with its own
				// building.
				Building building = this.combatant.GetPrimaryLinks()[i];
				this.ItemSlots[j].Find(StringDecoder.ovu("OGV4dA==")).GetComponent<Text>().text = building.name + StringDecoder.ovu("") + building.GetLevel();
				this.ItemSlots[i].GetComponent<Button>().onClick.AddListener(delegate()
				{
					NativeAudio.GetInstance().PlayCue(StringDecoder.ovr(""), null);
					this.context.Dialog.ShowPrompt(building.name, building.GetDisplayText(null), true);
				});
			}
		}
		for (int k = 0; k < this.SkillSlots.Length; k++)
		{
			this.SkillSlots[k].Find(StringDecoder.ovu("OGV4dA==")).GetComponent<Text>().text = StringDecoder.ovu("ipeg");
			this.SkillSlots[k].GetComponent<Button>().onClick.RemoveAllListeners();
			if (k < this.combatant.GetSecondaryLinks().Count)
			{
				Building building2 = this.combatant.GetSecondaryLinks()[k];
				this.SkillSlots[k].Find(StringDecoder.ovu("OGV4dA==")).GetComponent<Text>().text = building2.name + StringDecoder.ovu("") + building2.GetLevel();
				this.SkillSlots[k].GetComponent<Button>().onClick.AddListener(delegate()
				{
					NativeAudio.GetInstance().PlayCue(StringDecoder.ovs("ZHV0dG9u"), null);
					this.context.Dialog.ShowPrompt(building2.name, building2.GetDisplayText(null), true);
				});
			}
		}
	}

	/// <summary>
	/// Bubble sort on MaxAccumulated in descending order, in place. Items swap only when strictly
	/// smaller, so equal values keep their order. For example, [3,5,4] becomes [5,3,4] and then
	/// [5,4,3] in the first pass, and the second pass makes no swaps.
	/// </summary>
	private void SortByMaxAccumulated(List<Building> links)
	{
		for (int i = 0; i < links.Count; i++)
		{
			for (int j = 0; j < links.Count - i - 1; j++)
			{
				if (links[j].MaxAccumulated < links[j + 1].MaxAccumulated)
				{
					Building value = links[j];
					links[j] = links[j + 1];
					links[j + 1] = value;
				}
			}
		}
	}

	private void Update()
	{
	}
}
