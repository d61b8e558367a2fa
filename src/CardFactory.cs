// Builds the character cards (Combatant) by name: a fresh card with the base stats, and with the vigor and school that
// the session keeps for that name (UnitCatalog.SaveName), raised to a level and scaled by grade and factor as the
// battle tiles scale theirs.
using System;

public class CardFactory
{
	private CardFactory()
	{
	}

	public static CardFactory GetInstance()
	{
		return CardFactory.instance ?? (CardFactory.instance = new CardFactory());
	}

	public void SetSession(GameScreen screen)
	{
		this.screen = screen;
	}

	public Combatant CreateCard(string name, int level, int grade, bool hardMode, float scale)
	{
		var combatant = new Combatant();
		combatant.name = name;
		combatant.imgName = name;
		combatant.isHardMode = hardMode;
		// Setting a card's health reads the hero's checks (Combatant.ValidateHp), which need the session, as the record
		// and the sect do: without one (the main screen's navigator before a save slot is chosen) a card keeps the
		// constructor's zeros.
		if (this.screen != null && this.screen.GetSession() != null)
		{
			combatant.SetStats(CardFactory.BaseStats[0], CardFactory.BaseStats[1], CardFactory.BaseStats[2], CardFactory.BaseStats[3], CardFactory.BaseStats[4], combatant.GetLevel());
			this.ApplySessionRecord(combatant);
			this.ApplySect(combatant);
		}
		if (level > 0)
		{
			combatant.SetExperienceLevel(level);
			combatant.LevelUpStats(1f);
		}
		var factor = this.GetGradeFactor(grade) * scale;
		if (factor != 1f)
		{
			combatant.BoostStats(factor);
			combatant.ScaleAllMasteries(factor);
			combatant.TrainSkills(0f, factor);
		}
		return combatant;
	}

	private void ApplySessionRecord(Combatant combatant)
	{
		var record = this.screen.GetSession().mpRenMap[combatant.name] as string;
		if (record == null)
		{
			return;
		}
		var parts = record.Split(new string[] { StringDecoder.ngw("GA==") }, StringSplitOptions.None);
		combatant.SetVigor(GameUtils.ParseIntOrDefault(parts[0], combatant.GetVigor()));
		if (parts.Length > 1)
		{
			var index = GameUtils.ParseIntOrDefault(parts[1], -1);
			if (index >= 0 && index < UnitCatalog.GetInstance().Labels.Count)
			{
				combatant.menPai = UnitCatalog.GetInstance().Labels[index];
			}
		}
	}

	// A sect's member belongs to the sect whose roster in the session holds its name (UnitCard compares the sects of
	// an NPC and the hero, UnitCatalog.MoveToMenu takes it off its sect's roster).
	private void ApplySect(Combatant combatant)
	{
		foreach (System.Collections.DictionaryEntry sect in this.screen.GetSession().mpUnitMap)
		{
			System.Collections.Generic.List<string> members = sect.Value as System.Collections.Generic.List<string>;
			if (members != null && members.Contains(combatant.name))
			{
				combatant.menPai = (string)sect.Key;
				return;
			}
		}
	}

	private float GetGradeFactor(int grade)
	{
		if (grade < 0)
		{
			return 1f;
		}
		switch (grade)
		{
		case 0:
			return 0.3f;
		case 1:
			return 0.5f;
		case 2:
			return 1f;
		default:
			return 1.2f;
		}
	}

	// The game's table of each card's base stats is lost; every card starts from one row: health, attack, defence,
	// speed and inner force at the top of CharacterPanel's cheapest raise tier (health 500, the others 50).
	private static readonly int[] BaseStats = { 500, 50, 50, 50, 50 };

	private static CardFactory instance;

	private GameScreen screen;
}
