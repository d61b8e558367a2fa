/*
 * Holds per-name state: an owner string, a timestamp, and stamina and mood values that are clamped
 * to fixed ranges. Timestamp, stamina and mood are all stored shifted by
 * GameUtils.SignedOffsets[1], and the getters subtract the offset again. ToHashtable and
 * FromHashtable move the raw shifted values in and out of a Hashtable, writing and reading stamina
 * and mood only when IsActive is true.
 */
using System.Collections;
using UnityEngine;

public class ProgressRecord
{
	public ProgressRecord(string a)
	{
		this.Name = a;
		// IsActive is fixed when the record is built, and it controls whether stamina and mood are
		// saved and loaded.
		this.IsActive = GameManager.GetInstance().IsAllowedName(this.Name);
	}

	public void SetTimestamp(int a)
	{
		// Stores the shifted value as a string. GetTimestamp subtracts the offset again and
		// returns 0 while no time is set.
		this.time = string.Concat(a + GameUtils.SignedOffsets[1]);
	}

	public int GetTimestamp()
	{
		if (this.time == null)
		{
			return 0;
		}
		return int.Parse(this.time) - GameUtils.SignedOffsets[1];
	}

	public void AddStamina(int a)
	{
		// Adding a raw delta to the shifted field keeps the offset intact.
		this.stamina += a;
		PlayerSave save = GameManager.GetInstance().GetContext().GetSession();
		// Cap is 15 + (difficulty - 1) * 5 + mastery bonus; for example, difficulty 3 with bonus 2
		// gives 15 + 10 + 2 = 27. Values above the cap clamp to it, and values below 0 clamp to 0.
		int num = (save.GetDifficulty() - 1) * 5 + save.GetMasteryBonus();
		if (this.GetStamina() > 15 + num)
		{
			this.SetStamina(15 + num);
			return;
		}
		if (this.GetStamina() < 0)
		{
			this.SetStamina(0);
		}
	}

	public void AddMood(int a)
	{
		this.mood += a;
		// Mood is kept in the range 0 to 40, and a new record starts at the top of that range.
		if (this.GetMood() > 40)
		{
			this.SetMood(40);
			return;
		}
		if (this.GetMood() < 0)
		{
			this.SetMood(0);
		}
	}

	public void SetStamina(int a)
	{
		this.stamina = a + GameUtils.SignedOffsets[1];
	}

	public int GetStamina()
	{
		return this.stamina - GameUtils.SignedOffsets[1];
	}

	public void SetMood(int a)
	{
		this.mood = a + GameUtils.SignedOffsets[1];
	}

	public int GetMood()
	{
		return this.mood - GameUtils.SignedOffsets[1];
	}

	public Hashtable ToHashtable()
	{
		Hashtable hashtable = new Hashtable();
		if (this.Owner != null)
		{
			hashtable.Add(global::StringDecoder.DecodeSaveKey("mWk="), this.Owner);
		}
		if (this.time != null)
		{
			hashtable.Add(global::StringDecoder.DecodeSaveKey("jw=="), this.time);
		}
		if (this.IsActive)
		{
			// The raw shifted fields are written directly, so loading must assign them to the
			// fields directly too, as FromHashtable does, not go through the setters.
			hashtable.Add(global::StringDecoder.DecodeSaveKey("iWM="), this.stamina);
			hashtable.Add(global::StringDecoder.DecodeSaveKey("jmM="), this.mood);
		}
		return hashtable;
	}

	public static ProgressRecord FromHashtable(Hashtable a, string b)
	{
		if (a == null)
		{
			return null;
		}
		ProgressRecord record = new ProgressRecord(b);
		// Missing keys leave the defaults: Owner stays null, time stays unset, and stamina and
		// mood keep their starting values.
		record.Owner = GameUtils.ToStringOrDefault(a[global::StringDecoder.DecodeLoadKey("XGk=")], record.Owner);
		record.time = GameUtils.ToStringOrDefault(a[global::StringDecoder.DecodeLoadKey("Sg==")], null);
		if (record.IsActive)
		{
			record.stamina = GameUtils.ParseIntOrDefault(a[global::StringDecoder.DecodeLoadKey("TGM=")], record.stamina);
			record.mood = GameUtils.ParseIntOrDefault(a[global::StringDecoder.DecodeLoadKey("S2M=")], record.mood);
		}
		return record;
	}

	public string Owner;

	private string time;

	private int stamina = 15 + GameUtils.SignedOffsets[1];

	private int mood = 40 + GameUtils.SignedOffsets[1];

	public string Name;

	public bool IsActive;
}
