/*
 * Holds a character's gold, combat stats, attributes, tier and experience as public integer
 * fields, together with a string checksum built from their sums. Each Add method changes one field
 * and then calls RefreshChecksum, so IsChecksumValid stays true after those calls. Writing the
 * public fields directly, or building an instance through Deserialize, leaves Checksum stale until
 * RefreshChecksum is called. ToAlternateText and Deserialize form a matching underscore-separated
 * round trip whose field positions follow StatIndex.
 */
using System;
using UnityEngine;

public class CharacterStats
{
	public CharacterStats()
	{
	}

	public void RefreshChecksum()
	{
		this.Checksum = this.ComputeChecksum();
	}

	/// <summary>
	/// Concatenates three decimal sums rather than hashing them: with Gold 100 and every other
	/// field 0 the groups are "100", "0" and "0", giving "10000". Different field values with the
	/// same three sums give the same checksum.
	/// </summary>
	private string ComputeChecksum()
	{
		return (this.Gold + this.Experience + this.Tier).ToString() + (this.maxHp + this.atk + this.def + this.spd + this.Mana).ToString() + (this.Strength + this.Agility + this.Intellect + this.Luck + this.Charm + this.Vitality).ToString();
	}

	public bool IsChecksumValid()
	{
		return this.Checksum == this.ComputeChecksum();
	}

	public void AddGold(int amount)
	{
		this.Gold += amount;
		this.RefreshChecksum();
	}

	public void AddMaxHp(int amount)
	{
		this.maxHp += amount;
		this.RefreshChecksum();
	}

	public void AddAtk(int amount)
	{
		this.atk += amount;
		this.RefreshChecksum();
	}

	public void AddSpd(int amount)
	{
		this.spd += amount;
		this.RefreshChecksum();
	}

	public void AddMana(int amount)
	{
		this.Mana += amount;
		this.RefreshChecksum();
	}

	public void AddDef(int amount)
	{
		this.def += amount;
		this.RefreshChecksum();
	}

	public void AddStrength(int amount)
	{
		this.Strength += amount;
		this.RefreshChecksum();
	}

	public void AddAgility(int amount)
	{
		this.Agility += amount;
		this.RefreshChecksum();
	}

	public void AddIntellect(int amount)
	{
		this.Intellect += amount;
		this.RefreshChecksum();
	}

	public void AddLuck(int amount)
	{
		this.Luck += amount;
		this.RefreshChecksum();
	}

	public void AddCharm(int amount)
	{
		this.Charm += amount;
		this.RefreshChecksum();
	}

	public void AddVitality(int amount)
	{
		this.Vitality += amount;
		this.RefreshChecksum();
	}

	public void AddExperience(int amount)
	{
		this.Experience += amount;
		this.RefreshChecksum();
	}

	public void AddTier(int amount)
	{
		this.Tier += amount;
		this.RefreshChecksum();
	}

	/// <summary>
	/// Writes the fourteen values comma-separated in field order; Deserialize cannot read this
	/// form, since it splits only on underscores.
	/// </summary>
	public string ToLocalizedText()
	{
		return string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12},{13}", new object[]
		{
			this.Gold,
			this.maxHp,
			this.atk,
			this.def,
			this.spd,
			this.Mana,
			this.Strength,
			this.Agility,
			this.Intellect,
			this.Vitality,
			this.Luck,
			this.Charm,
			this.Tier,
			this.Experience
		});
	}

	public string ToAlternateText()
	{
		// Places Luck, Charm, then Vitality at positions 9 to 11 (argument indices 10, 11, 9),
		// matching StatIndex and the indices Deserialize reads, so this output parses back to the
		// same values.
		return string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}_{8}_{10}_{11}_{9}_{12}_{13}", new object[]
		{
			this.Gold,
			this.maxHp,
			this.atk,
			this.def,
			this.spd,
			this.Mana,
			this.Strength,
			this.Agility,
			this.Intellect,
			this.Vitality,
			this.Luck,
			this.Charm,
			this.Tier,
			this.Experience
		});
	}

	/// <summary>
	/// Expects at least fourteen underscore-separated integers; fewer parts throw
	/// IndexOutOfRangeException and non-numeric parts throw from int.Parse. The new instance's
	/// Checksum stays null, so IsChecksumValid returns false until RefreshChecksum runs.
	/// </summary>
	public static CharacterStats Deserialize(string data)
	{
		CharacterStats stats = new CharacterStats();
		string[] array = data.Split(new char[]
		{
			'_'
		});
		stats.Gold = int.Parse(array[0]);
		stats.maxHp = int.Parse(array[1]);
		stats.atk = int.Parse(array[2]);
		stats.def = int.Parse(array[3]);
		stats.spd = int.Parse(array[4]);
		stats.Mana = int.Parse(array[5]);
		stats.Strength = int.Parse(array[6]);
		stats.Agility = int.Parse(array[7]);
		stats.Intellect = int.Parse(array[8]);
		stats.Vitality = int.Parse(array[11]);
		stats.Luck = int.Parse(array[9]);
		stats.Charm = int.Parse(array[10]);
		stats.Tier = int.Parse(array[12]);
		stats.Experience = int.Parse(array[13]);
		return stats;
	}

	/// <summary>
	/// Starts at 100 for a new instance; Deserialize overwrites it.
	/// </summary>
	public int Gold = 100;

	public int maxHp;

	public int atk;

	public int def;

	public int spd;

	public int Mana;

	public int Strength;

	public int Agility;

	public int Intellect;

	public int Luck;

	public int Charm;

	public int Vitality;

	public int Tier;

	public int Experience;

	public string SavedText;

	public string Checksum;

	public enum StatIndex
	{
		Gold,
		maxHp,
		atk,
		def,
		spd,
		Mana,
		Strength,
		Agility,
		Intellect,
		Luck,
		Charm,
		Vitality,
		Tier,
		Experience
	}
}
