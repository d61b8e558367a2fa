using UnityEngine;
using UnityEngine.UI;

// The player's part of the battle board (BattleView.HudController): the hero's confirm buttons,
// its skill readiness, its item marks and the short messages shown over it.
public class ActionMenu
{
	private BattleView board;

	private ItemSlot startZone;

	public ActionMenu(BattleView board)
	{
		this.board = board;
	}

	// Closes the hero's pending choice: its confirm buttons go away.
	public void CloseDetail()
	{
		BoardUnit hero = this.board.GetPlayerUnit();
		if (hero == null)
		{
			return;
		}
		hero.leftButton.gameObject.SetActive(false);
		hero.rightButton.gameObject.SetActive(false);
	}

	// Whether one of the hero's skills is charged (the unit's own action button is its detail tap, always usable).
	public bool SkillReady;

	public void RefreshSkills()
	{
		BoardUnit hero = this.board.GetPlayerUnit();
		if (hero == null || hero.GetStats(true) == null)
		{
			return;
		}
		this.SkillReady = false;
		foreach (Building skill in hero.GetStats(true).GetPrimaryLinks())
		{
			if (skill.GetProgressPercent() >= 100)
			{
				this.SkillReady = true;
				break;
			}
		}
	}

	// Items marked as used this turn show dimmed, the others in full.
	public void RefreshSelection()
	{
		BoardUnit hero = this.board.GetPlayerUnit();
		if (hero == null || hero.GetUnits() == null)
		{
			return;
		}
		foreach (ItemBase item in hero.GetUnits())
		{
			if (item.IconImage != null)
			{
				Color color = item.IconImage.color;
				item.IconImage.color = new Color(color.r, color.g, color.b, item.IsSelected ? 0.5f : 1f);
			}
		}
	}

	// A short message over the hero.
	public void ShowMessage(string text, float scale)
	{
		BoardUnit hero = this.board.GetPlayerUnit();
		if (hero == null || hero.jumper == null)
		{
			return;
		}
		hero.jumper.Jump(Palette.Orange, scale, text);
	}

	// The hero entered the board on this slot.
	public void PlaceAt(ItemSlot zone)
	{
		this.startZone = zone;
		this.RefreshSkills();
	}

	public ItemSlot GetStartZone()
	{
		return this.startZone;
	}

	// The hero's turn: it may act (left) or rest (right).
	public void FocusSelected()
	{
		BoardUnit hero = this.board.GetPlayerUnit();
		if (hero == null || hero.IsDefeated())
		{
			return;
		}
		hero.leftButton.gameObject.SetActive(true);
		hero.rightButton.gameObject.SetActive(true);
		this.RefreshSkills();
		this.RefreshSelection();
	}

	// A confirm button of the unit was pressed (the button pressed is already hidden): the rest
	// button lets the unit end its turn itself, the act button sends it at the nearest foe with
	// its first weapon.
	public void OnUnitConfirmed(BoardUnit unit)
	{
		if (unit.leftButton.gameObject.activeSelf)
		{
			unit.leftButton.gameObject.SetActive(false);
			unit.AddOffset(-100);
			return;
		}
		unit.rightButton.gameObject.SetActive(false);
		BoardUnit target = unit.GetTile().FindNearestOtherGroup(unit);
		if (target == null)
		{
			unit.AddOffset(-100);
			unit.ResetState(false);
			return;
		}
		ItemBase weapon = unit.currentSlot;
		if (unit.GetUnits() != null)
		{
			foreach (ItemBase item in unit.GetUnits())
			{
				if (item is GearItem && !item.IsSelected)
				{
					weapon = item;
					break;
				}
			}
		}
		int gauge = unit.GetClampedOffset();
		unit.StartCardEffect(target, weapon);
		if (unit.activeEffect == null)
		{
			if (unit.GetClampedOffset() >= gauge)
			{
				unit.AddOffset(-100);
			}
			unit.ResetState(false);
		}
	}
}
