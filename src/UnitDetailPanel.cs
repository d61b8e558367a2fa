/*
 * Shows and manages a Combatant's detail view and its linked buildings, driven by panel events.
 * Code55 opens the panel and shows the given unit. Code58 shows the unit again and marks that a
 * refresh is due. ShowUnit fills the stat texts and wires three buttons per slot: an info prompt,
 * a Code36 dispatch, and an upgrade for buildings at levels 8 to 11. UpgradeLink confirms with the
 * player, checks word level and resources, spends the resources, raises the level and dispatches
 * Code58. If the panel is disabled while the board is inactive, a pending refresh is scheduled
 * once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using App.Core;
using App.Utilities;

public class UnitDetailPanel : PanelBase
{
	public Text NameText;

	public Text AmountText;

	public Text HpText;

	public Text AttackText;

	public Text DefenseText;

	public Text SpeedText;

	public Text SkillText;

	public Text ExpText;

	public Text GenderText;

	public Text RewardText;

	public Text ParentText;

	public Text LocationText;

	public Text TitleText;

	public Text TimeText;

	public Button InfoButton;

	public Button BackButton;

	public Button ProButton;

	public Transform[] ItemSlots;

	public Transform[] SkillSlots;

	public Button HelpButton;

	public GameObject proPanel;

	public Image Portrait;

	private GameObject detailObject;

	/// <summary>
	/// Set by ShowUnit and read by the listeners added in Start.
	/// </summary>
	private Combatant combatant;

	public SlotPickerPanel shopController;

	/// <summary>
	/// Set when a Code58 event arrives and cleared in OnDisable, where it decides whether a refresh
	/// is scheduled.
	/// </summary>
	private bool needsRefresh;

	private void Start()
	{
		this.needsRefresh = false;
		// The back button dispatches Code36 with the stored combatant, the General category and
		// index 0.
		this.BackButton.onClick.AddListener(delegate()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.owi("QXV0dG9u"), null);
			Hashtable hashtable = new Hashtable();
			hashtable.Add(StringDecoder.owi(""), this.combatant);
			hashtable[StringDecoder.owi("")] = BuildingCategory.General;
			hashtable[StringDecoder.owi("")] = 0;
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code36, hashtable);
		});
		this.HelpButton.GetComponent<Button>().onClick.AddListener(delegate()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.owj("IXV0dG9u"), null);
			string text2 = string.Format(StringDecoder.owj(""), new object[]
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
		this.InfoButton.onClick.AddListener(delegate()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.owk(""), null);
			this.proPanel.SetActive(true);
		});
		this.ProButton.onClick.AddListener(delegate()
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.owl(""), null);
			this.shopController.Show();
		});
	}

	/// <summary>
	/// Same scaling as ItemDetailPanel: the fraction is multiplied by 100 and rounded to three
	/// decimals. For example, 0.5 becomes 50.
	/// </summary>
	public string FormatPercent(float value)
	{
		return Math.Round((double)(value * 100f), 3) + StringDecoder.owe("SQ==");
	}

	/// <summary>
	/// Event kinds other than Code55 and Code58 are ignored. Data is cast to Combatant and may be
	/// null. UpgradeLink dispatches Code58 with null.
	/// </summary>
	public override void OnPanelEvent(EventBus.EventKind kind, object data)
	{
		switch (kind)
		{
		case EventBus.EventKind.Code55:
			// The panel is activated before it is filled, so opening it always shows the latest
			// unit.
			base.gameObject.SetActive(true);
			this.ShowUnit((Combatant)data);
			break;
		case EventBus.EventKind.Code58:
			this.needsRefresh = true;
			this.ShowUnit((Combatant)data);
			// Code38 is dispatched only after the redisplay, so listeners see the updated panel.
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code38, null);
			break;
		}
	}

	private void Update()
	{
	}

	private void ShowUnit(Combatant unit)
	{
		// A null unit falls back to the current city. A Code58 with null data therefore shows the
		// city, not the unit shown before.
		if (unit == null)
		{
			unit = this.context.GetCurrentCity();
		}
		this.TitleText.text = StringDecoder.owf("5IiY5YqbIA==") + unit.GetSkillPower();
		this.TimeText.text = StringDecoder.owf("56Ow5pybIA==") + this.context.GetSession().GetTotalPower();
		this.combatant = unit;
		this.Portrait.sprite = ResourceCache.GetInstance().GetSprite(unit.imgName);
		this.HpText.text = StringDecoder.owf("") + unit.GetMaxHp();
		this.AttackText.text = StringDecoder.owf("") + unit.GetAtk();
		this.DefenseText.text = StringDecoder.owf("") + unit.GetDef();
		this.SpeedText.text = StringDecoder.owf("") + unit.GetSpd();
		this.SkillText.text = StringDecoder.owf("54aF5YqbCg==") + unit.GetNl();
		this.ExpText.text = StringDecoder.owf("") + unit.GetMorale();
		this.RewardText.text = StringDecoder.owf("5ri555SwCg==") + unit.GetEndurance() + StringDecoder.owf("LQ==") + unit.GetMaxEndurance();
		// From experience level 200 upward, only the level is formatted. Below 200, the progress
		// percentage is included as well.
		if (unit.GetExperienceLevel() >= 200)
		{
			this.AmountText.text = string.Format(StringDecoder.owf(""), unit.GetExperienceLevel());
		}
		else
		{
			this.AmountText.text = string.Format(StringDecoder.owf(""), unit.GetExperienceLevel(), unit.GetExperiencePercent());
		}
		// A null menPai shows a fixed fallback instead of an empty name.
		this.ParentText.text = StringDecoder.owf("65eo5rS+IA==") + ((this.combatant.menPai == null) ? StringDecoder.owf("5Jeg") : this.combatant.menPai);
		this.LocationText.text = StringDecoder.owf("6oGM5L2NIA==") + UnitCatalog.GetInstance().ResolveCode(this.combatant.menPai, this.combatant.GetProLevel());
		if (this.combatant == this.context.GetCurrentCity() && this.context.GetSession().IsSectLeader)
		{
			this.LocationText.text = StringDecoder.owf("6oGM5L2NIOatpuael+ebn+S4uw==");
		}
		this.NameText.text = AppConfig.NormalizeKey(unit.name);
		this.GenderText.text = StringDecoder.owf("5ICn5YirIA==") + ((unit.sex == 0) ? StringDecoder.owf("5ZS3") : StringDecoder.owf("56Wz"));
		// ShowUnit runs again on every Code58, so each slot is reset first: default text, hidden
		// upgrade button, and all three buttons cleared of listeners, which stops listeners from
		// accumulating.
		for (int i = 0; i < this.ItemSlots.Length; i++)
		{
			this.ItemSlots[i].Find(StringDecoder.owf("")).GetComponent<Text>().text = StringDecoder.owf("5Jeg");
			Button component = this.ItemSlots[i].Find(StringDecoder.owf("QHRuVXBkYXRl")).GetComponent<Button>();
			component.gameObject.SetActive(false);
			this.ItemSlots[i].Find(StringDecoder.owf("QHV0dG9u")).GetComponent<Button>().onClick.RemoveAllListeners();
			this.ItemSlots[i].GetComponent<Button>().onClick.RemoveAllListeners();
			component.onClick.RemoveAllListeners();
			if (i < this.combatant.GetPrimaryLinks().Count)
			{
				// The C# for-loop variable is shared across iterations. Copying it to j lets each
				// listener capture its own slot index rather than the final value of i.
				int j = i;
				Building building = this.combatant.GetPrimaryLinks()[i];
				Button btn = component;
				// At level 8 or above, the slot shows name and level, and the upgrade button is
				// shown only below 12. For example, level 11 shows it and level 12 hides it. Below
				// level 8, the slot also shows the progress text and no upgrade button appears.
				if (building.GetLevel() >= 8)
				{
					this.ItemSlots[i].Find(StringDecoder.owf("")).GetComponent<Text>().text = building.name + StringDecoder.owf("") + building.GetLevel();
					component.gameObject.SetActive(building.GetLevel() < 12);
				}
				else
				{
					this.ItemSlots[i].Find(StringDecoder.owf("")).GetComponent<Text>().text = string.Concat(new object[]
					{
						building.name,
						StringDecoder.owf(""),
						building.GetLevel(),
						StringDecoder.owf(""),
						building.GetLevelProgressText(),
						StringDecoder.owf("")
					});
				}
				this.ItemSlots[i].Find(StringDecoder.owf("QHV0dG9u")).GetComponent<Button>().onClick.AddListener(delegate()
				{
					NativeAudio.GetInstance().PlayCue(StringDecoder.ovx(""), null);
					Hashtable hashtable = new Hashtable();
					// The event carries the current city rather than the displayed combatant,
					// along with the Primary category and this slot's index.
					hashtable.Add(StringDecoder.ovx(""), this.context.GetCurrentCity());
					hashtable[StringDecoder.ovx("")] = BuildingCategory.Primary;
					hashtable[StringDecoder.ovx("")] = j;
					EventBus.GetInstance().Dispatch(EventBus.EventKind.Code36, hashtable);
				});
				this.ItemSlots[i].GetComponent<Button>().onClick.AddListener(delegate()
				{
					NativeAudio.GetInstance().PlayCue(StringDecoder.ovy(""), null);
					this.context.Dialog.ShowPrompt(building.name, building.GetDisplayText(null), true);
				});
				btn.onClick.AddListener(delegate()
				{
					NativeAudio.GetInstance().PlayCue(StringDecoder.ovz(""), null);
					this.UpgradeLink(building);
				});
			}
		}
		for (int k = 0; k < this.SkillSlots.Length; k++)
		{
			this.SkillSlots[k].Find(StringDecoder.owf("")).GetComponent<Text>().text = StringDecoder.owf("5Jeg");
			this.SkillSlots[k].Find(StringDecoder.owf("QHV0dG9u")).GetComponent<Button>().onClick.RemoveAllListeners();
			Button component2 = this.SkillSlots[k].Find(StringDecoder.owf("QHRuVXBkYXRl")).GetComponent<Button>();
			component2.gameObject.SetActive(false);
			this.SkillSlots[k].GetComponent<Button>().onClick.RemoveAllListeners();
			component2.onClick.RemoveAllListeners();
			if (k < this.combatant.GetSecondaryLinks().Count)
			{
				// Per-iteration copy of the index, for the same capture reason as j above.
				int l = k;
				Building building2 = this.combatant.GetSecondaryLinks()[k];
				Button btn = component2;
				if (building2.GetLevel() >= 8)
				{
					this.SkillSlots[k].Find(StringDecoder.owf("")).GetComponent<Text>().text = building2.name + StringDecoder.owf("") + building2.GetLevel();
					component2.gameObject.SetActive(building2.GetLevel() < 12);
				}
				else
				{
					this.SkillSlots[k].Find(StringDecoder.owf("")).GetComponent<Text>().text = string.Concat(new object[]
					{
						building2.name,
						StringDecoder.owf(""),
						building2.GetLevel(),
						StringDecoder.owf(""),
						building2.GetLevelProgressText(),
						StringDecoder.owf("")
					});
				}
				this.SkillSlots[k].Find(StringDecoder.owf("QHV0dG9u")).GetComponent<Button>().onClick.AddListener(delegate()
				{
					NativeAudio.GetInstance().PlayCue(StringDecoder.owa(""), null);
					Hashtable hashtable = new Hashtable();
					hashtable.Add(StringDecoder.owa(""), this.context.GetCurrentCity());
					// Same dispatch as for primary slots, but with the Secondary category and this
					// slot's index.
					hashtable[StringDecoder.owa("")] = BuildingCategory.Secondary;
					hashtable[StringDecoder.owa("")] = l;
					EventBus.GetInstance().Dispatch(EventBus.EventKind.Code36, hashtable);
				});
				this.SkillSlots[k].GetComponent<Button>().onClick.AddListener(delegate()
				{
					NativeAudio.GetInstance().PlayCue(StringDecoder.owb(""), null);
					this.context.Dialog.ShowPrompt(building2.name, building2.GetDisplayText(null), true);
				});
				btn.onClick.AddListener(delegate()
				{
					NativeAudio.GetInstance().PlayCue(StringDecoder.owc("rHV0dG9u"), null);
					this.UpgradeLink(building2);
				});
			}
		}
	}

	/// <summary>
	/// The cost is (level - 7) × 1.5, truncated. Level 8 gives 1, level 9 gives 3 and level 11
	/// gives 6. The cost doubles when the building's Label does not contain the current city's
	/// menPai, so level 9 then costs 6. The cost is kept as a string because it feeds the prompt
	/// and is parsed again for the resource calls.
	/// </summary>
	private void UpgradeLink(Building building)
	{
		string cost = ((int)((float)(building.GetLevel() - 7) * 1.5f)).ToString();
		if (!building.Label.Contains(this.context.GetCurrentCity().menPai))
		{
			cost = (int.Parse(cost) * 2).ToString();
		}
		this.context.Dialog.ShowChoiceWithHandlers(string.Format(StringDecoder.owg(""), cost, building.name), delegate()
		{
			// The required word level is the building level minus 6. For example, a level 9
			// building needs word level 3.
			int required = building.GetLevel() - 6;
			if (this.context.GetSession().GetWordLevel() < required)
			{
				this.context.Dialog.ShowDialog(string.Format(StringDecoder.owd(""), required), true);
				return false;
			}
			// Resources are checked before RemoveTemplate, so a failed check spends nothing.
			if (this.context.GetResources().FindTemplate(building.name, int.Parse(cost)) == null)
			{
				this.context.Dialog.ShowDialog(string.Format(StringDecoder.owd(""), building.name), true);
				return false;
			}
			this.context.GetResources().RemoveTemplate(building.name, int.Parse(cost));
			// SetExperience is passed the current level plus one.
			building.SetExperience(building.GetLevel() + 1);
			this.context.Dialog.ShowDialog(building.name + StringDecoder.owd(""), true);
			// Code58 with null data makes OnPanelEvent show the current city again and set
			// needsRefresh.
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code58, null);
			// Both the confirm handler and the cancel handler return false on every path.
			return false;
		}, delegate()
		{
			return false;
		}, false);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// A refresh is scheduled only when one is pending and the board is inactive. The flag is
		// cleared first, so the refresh is scheduled once per pending change.
		if (!this.context.Board.gameObject.activeSelf && this.needsRefresh)
		{
			this.needsRefresh = false;
			this.context.ScheduleRefresh();
		}
	}

	/// <summary>
	/// Hides the proPanel that InfoButton opens. The touch info passed in is not read.
	/// </summary>
	public void OnTapProDetail(TouchPointInfo pro)
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.owh("hXV0dG9u"), null);
		this.proPanel.SetActive(false);
	}
}
