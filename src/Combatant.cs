/// <summary>
/// Holds one fighter's stats, skills, equipment link, inventory records and progression, and turns
/// them into combat values and a save table. Core stats, level and vigor are stored with a fixed
/// GameUtils.SignedOffsets entry added on write and subtracted on read. They must therefore be
/// changed only through their paired setters or by adding deltas to the stored field. Stat getters
/// add bonuses from the lazily created gear. For the catalog's current item, outside entertainment
/// sessions, they also run limit checks that dispatch an event and report zero. Skills sit in three
/// lists; primary and secondary skills are also linked into short lists that feed GetSkillPower.
/// ToTable writes the stored fields, and FromTable rebuilds a Combatant from such a table,
/// resolving links against the skills it has already loaded.
/// </summary>
public class Combatant
{
	public string name;

	public string imgName;

	/// <summary>
	/// Stored with SignedOffsets[2] added; read it with GetHp and write it with SetHp or SetMaxHp
	/// so the offset cancels out.
	/// </summary>
	private int hp;

	private int maxHp;

	private int atk;

	private int def;

	private int spd;

	private int nl;

	private int morale;

	private int endurance;

	private int maxEndurance;

	private int vigor;

	public int sex;

	/// <summary>
	/// Raw total experience with no offset; the experience level is exp / ExpPerLevel + 1, capped
	/// at 200.
	/// </summary>
	private int exp;

	public string displayKey;

	public bool isAutoFight;

	public int radius;

	private int stamina;

	/// <summary>
	/// Stored as 10000 * level minus SignedOffsets[3]; GetVigorCap adds the offset back, the
	/// opposite sign to the other offset fields.
	/// </summary>
	private int vigorCap;

	public int proLv;

	private int luck;

	private int insight;

	private int toughness;

	private int tm;

	/// <summary>
	/// May be null until GetGear creates an empty CharacterStats, which lets every stat getter add
	/// gear bonuses without a null check.
	/// </summary>
	public CharacterStats gear;

	public string menPai;

	/// <summary>
	/// AiMode.Roam changes the results of GetPower, the TrainSkills falloff and the scaling used by
	/// SetBreakthroughStats.
	/// </summary>
	private AiMode mode;

	public bool isLocked;

	public string title;

	public int fame;

	public float scale;

	public int bladeMastery;

	public int jianJJD;

	public int qiangJJD;

	public int staffMastery;

	public int fireMastery;

	public int gongJJD;

	public int waterMastery;

	/// <summary>
	/// Temporary buffs carry no offset; the *WithBuff getters add them to the base stats,
	/// DecayBuffs shrinks them and Reset zeroes them.
	/// </summary>
	private int atkBuff;

	private int defBuff;

	private int spdBuff;

	private int focusBuff;

	private int tmBuff;

	private int hitBuff;

	private int moveBuff;

	private int critBuff;

	private int evadeBuff;

	public Backpack records;

	public bool isHardMode;

	public string label;

	/// <summary>
	/// When true, Heal does nothing and returns 0; HealRatio, FullHeal and SetHp do not check it.
	/// </summary>
	public bool isSealed;

	/// <summary>
	/// Counts RageStrike calls that paid out; critCount does the same for CritStrike, and Reset
	/// clears both.
	/// </summary>
	private int rageCount;

	private int critCount;

	/// <summary>
	/// Subset of primarySkills whose BaseCapacity times level counts toward GetSkillPower; AddSkill
	/// fills it to at most 3 entries, and secondaryLinks to at most 2.
	/// </summary>
	private System.Collections.Generic.List<Building> primaryLinks;

	private System.Collections.Generic.List<Building> secondaryLinks;

	private System.Collections.Generic.List<Building> primarySkills;

	private System.Collections.Generic.List<Building> secondarySkills;

	private System.Collections.Generic.List<Building> generalSkills;

	/// <summary>
	/// Set only here in the constructor, as 11300000 plus SignedOffsets[1]; GetStatCap returns
	/// 11300000, the denominator of every mastery ratio.
	/// </summary>
	private readonly int statCap;

	/// <summary>
	/// Kept apart from the experience level; stored with SignedOffsets[2], and SetLevel also
	/// derives the vigor cap from it.
	/// </summary>
	private int level;

	/// <summary>
	/// Each offset field starts at its own offset, so its getter reads 0, except that morale reads
	/// 20, tm reads 100 and max endurance reads 24. The five skill and link lists start empty.
	/// </summary>
	public Combatant()
	{
		this.radius = 280;
		this.displayKey = StringDecoder.oji("p42J");
		this.scale = 1f;
		this.hp = GameUtils.SignedOffsets[2];
		this.maxHp = GameUtils.SignedOffsets[3];
		this.atk = GameUtils.SignedOffsets[1];
		this.def = GameUtils.SignedOffsets[2];
		this.spd = GameUtils.SignedOffsets[3];
		this.nl = GameUtils.SignedOffsets[4];
		this.morale = 20 + GameUtils.SignedOffsets[5];
		this.tm = 100 + GameUtils.SignedOffsets[2];
		this.stamina = GameUtils.SignedOffsets[4];
		this.luck = GameUtils.SignedOffsets[1];
		this.insight = GameUtils.SignedOffsets[1];
		this.toughness = GameUtils.SignedOffsets[1];
		this.maxEndurance = 24 + GameUtils.SignedOffsets[5];
		this.endurance = GameUtils.SignedOffsets[3];
		this.vigor = GameUtils.SignedOffsets[3];
		this.primaryLinks = new System.Collections.Generic.List<Building>();
		this.secondaryLinks = new System.Collections.Generic.List<Building>();
		this.primarySkills = new System.Collections.Generic.List<Building>();
		this.secondarySkills = new System.Collections.Generic.List<Building>();
		this.generalSkills = new System.Collections.Generic.List<Building>();
		this.statCap = 11300000 + GameUtils.SignedOffsets[1];
		this.level = GameUtils.SignedOffsets[2];
		// Overwrites the level assigned just above and fixes the vigor cap at 2 * 10000 = 20000.
		this.SetLevel(2);
	}

	public void SetMode(AiMode value)
	{
		this.mode = value;
	}

	public void SetGear(CharacterStats value)
	{
		this.gear = value;
	}

	/// <summary>
	/// Creates the gear on first use, so later calls return the same instance.
	/// </summary>
	public CharacterStats GetGear()
	{
		if (this.gear == null)
		{
			this.gear = new CharacterStats();
		}
		return this.gear;
	}

	public int GetStatCap()
	{
		return this.statCap - GameUtils.SignedOffsets[1];
	}

	public System.Collections.Generic.List<Building> GetPrimaryLinks()
	{
		return this.primaryLinks;
	}

	public System.Collections.Generic.List<Building> GetSecondaryLinks()
	{
		return this.secondaryLinks;
	}

	public System.Collections.Generic.List<Building> GetPrimarySkills()
	{
		return this.primarySkills;
	}

	public System.Collections.Generic.List<Building> GetSecondarySkills()
	{
		return this.secondarySkills;
	}

	/// <summary>
	/// Builds a new list on each call, in primary, secondary and general order; adding to it or
	/// removing from it leaves the combatant's own lists unchanged.
	/// </summary>
	public System.Collections.Generic.List<Building> GetAllSkills()
	{
		System.Collections.Generic.List<Building> list = new System.Collections.Generic.List<Building>();
		list.AddRange(this.primarySkills);
		list.AddRange(this.secondarySkills);
		list.AddRange(this.generalSkills);
		return list;
	}

	public System.Collections.Generic.List<Building> GetGeneralSkills()
	{
		return this.generalSkills;
	}

	public int CountSkills()
	{
		return this.primarySkills.Count + this.secondarySkills.Count + this.generalSkills.Count;
	}

	public int GetEndurance()
	{
		return this.endurance - GameUtils.SignedOffsets[3];
	}

	public int GetMaxEndurance()
	{
		return this.maxEndurance - GameUtils.SignedOffsets[5];
	}

	/// <summary>
	/// Adds SignedOffsets[3] so that GetVigor subtracts it back out.
	/// </summary>
	public void SetVigor(int value)
	{
		this.vigor = value + GameUtils.SignedOffsets[3];
	}

	public int GetVigor()
	{
		return this.vigor - GameUtils.SignedOffsets[3];
	}

	public int GetLevel()
	{
		return this.level - GameUtils.SignedOffsets[2];
	}

	/// <summary>
	/// Sets level and vigor cap together; for example, SetLevel(3) makes GetVigorCap return 30000.
	/// </summary>
	public void SetLevel(int value)
	{
		this.level = value + GameUtils.SignedOffsets[2];
		this.vigorCap = 10000 * value - GameUtils.SignedOffsets[3];
	}

	public int GetVigorCap()
	{
		return this.vigorCap + GameUtils.SignedOffsets[3];
	}

	/// <summary>
	/// For example, vigor 5000 against the default cap of 20000 gives 0.25.
	/// </summary>
	public float GetVigorRatio()
	{
		return (float)this.GetVigor() / (float)this.GetVigorCap();
	}

	/// <summary>
	/// A positive gain from a gender other than this combatant's sex is scaled by 1.5 and truncated
	/// (7 becomes 10). The result is clamped to 0..cap, saved through UnitCatalog, and bonuses are
	/// recalculated once vigor is full.
	/// </summary>
	public int GainVigor(int gender, int amount)
	{
		if (gender != this.sex && amount > 0)
		{
			amount = (int)((float)amount * 1.5f);
		}
		// Adding the delta to the stored field keeps its additive offset intact.
		this.vigor += amount;
		if (this.GetVigor() < 0)
		{
			this.SetVigor(0);
		}
		if (this.GetVigor() >= this.GetVigorCap())
		{
			this.SetVigor(this.GetVigorCap());
		}
		// Saves after clamping, so the saved value is always within 0..cap.
		UnitCatalog.GetInstance().SaveName(this);
		if (this.GetVigor() >= this.GetVigorCap())
		{
			TaskManager.Instance().RecalculateBonuses();
		}
		// Returns the scaled request, not the applied change: at 19990 of 20000, a gain of 100
		// returns 100 although only 10 was added.
		return amount;
	}

	/// <summary>
	/// Ratings are recalculated only when this is the catalog's current item; AddProLevel follows
	/// the same rule.
	/// </summary>
	public void SetProLevel(int value)
	{
		this.proLv = value;
		if (this == UnitCatalog.GetInstance().GetCurrentItem())
		{
			TaskManager.Instance().RecalculateRatings();
		}
	}

	public void AddProLevel(int amount)
	{
		this.proLv += amount;
		if (this == UnitCatalog.GetInstance().GetCurrentItem())
		{
			TaskManager.Instance().RecalculateRatings();
		}
	}

	public int GetProLevel()
	{
		return this.proLv;
	}

	/// <summary>
	/// Experience needed per level; both the level and the progress percentage come from exp
	/// divided by this value.
	/// </summary>
	public static readonly int ExpPerLevel = 946;

	/// <summary>
	/// Gives nothing when this is not the context's current city, when hp is 0 or below, when the
	/// amount is not positive, or at level 200. The amount is split into a remainder and whole
	/// chunks of 946, each chunk's gain is divided by the current level, and the method returns how
	/// many levels were gained.
	/// </summary>
	public int GainExperience(int amount)
	{
		if (UnitCatalog.GetInstance().GetContext().GetCurrentCity() != this || this.GetHp() <= 0)
		{
			return 0;
		}
		if (amount <= 0)
		{
			return 0;
		}
		if (this.GetExperienceLevel() >= 200)
		{
			return 0;
		}
		int startLevel = this.GetExperienceLevel();
		// For example, 2000 gives remainder 108 and 2 whole chunks.
		int remainder = amount % Combatant.ExpPerLevel;
		int wholeLevels = amount / Combatant.ExpPerLevel;
		// startLevel / 20 is integer division, so levels 1 to 19 get factor 1, level 45 gets 1 - 2
		// * 0.23 = 0.54, and from level 100 on the factor falls to its 0.04 floor.
		float factor = 1f - (float)(startLevel / 20) * 0.23f;
		if (factor < 0.04f)
		{
			factor = 0.04f;
		}
		// At level 10 with remainder 108: 108 / 10 * 1 = 10 experience. Every call adds at least
		// 1.
		int gain = (int)((float)remainder / (float)startLevel * factor);
		if (gain < 1)
		{
			gain = 1;
		}
		this.exp += gain;
		if (wholeLevels > 0)
		{
			// Each whole chunk uses the level reached so far, so gains shrink as levels rise: at
			// level 10 a chunk adds (int)(946 / 10) = 94.
			for (int i = 0; i < wholeLevels; i++)
			{
				factor = 1f - (float)(this.GetExperienceLevel() / 20) * 0.22f;
				if (factor < 0.04f)
				{
					factor = 0.04f;
				}
				gain = (int)((float)Combatant.ExpPerLevel / (float)this.GetExperienceLevel() * factor);
				if (gain < 1)
				{
					gain = 1;
				}
				this.exp += gain;
			}
		}
		// Only levels actually crossed count toward the sect bonus.
		int gainedLevels = this.GetExperienceLevel() - startLevel;
		this.ApplySectBonus(gainedLevels);
		return gainedLevels;
	}

	/// <summary>
	/// Applies only when levels is positive and this is the catalog's current item. It adds the
	/// bonus of the first sect whose name matches, then a sex-based bonus per level, then 160 max
	/// hp per level with refill, and then dispatches Code15 with the name.
	/// </summary>
	public void ApplySectBonus(int levels)
	{
		if (levels > 0 && UnitCatalog.GetInstance().GetCurrentItem() == this)
		{
			string sect = this.menPai;
			// Only the first matching branch runs; a sect that matches none of them gets only the
			// shared bonuses below.
			if (sect == StringDecoder.ojj(""))
			{
				this.AddAtk(2 * levels);
				this.AddDef(5 * levels);
			}
			else if (sect == StringDecoder.ojj(""))
			{
				this.AddAtk(4 * levels);
			}
			else if (sect == StringDecoder.ojj(""))
			{
				this.AddSpd(5 * levels);
			}
			else if (sect == StringDecoder.ojj(""))
			{
				this.AddNl(4 * levels);
			}
			else if (sect == StringDecoder.ojj(""))
			{
				this.HealMaxHp(60 * levels, true);
				this.AddNl(2 * levels);
			}
			else if (sect == StringDecoder.ojj(""))
			{
				this.AddAtk(2 * levels);
				this.AddDef(2 * levels);
				this.AddSpd(2 * levels);
				this.AddNl(2 * levels);
				this.HealMaxHp(30 * levels, true);
			}
			// For example, with sex 0 and 2 levels: attack +12, defense +10, speed +8 and focus
			// +6.
			if (this.sex == 0)
			{
				this.AddAtk(6 * levels);
				this.AddDef(5 * levels);
				this.AddSpd(4 * levels);
				this.AddNl(3 * levels);
			}
			else
			{
				this.AddAtk(4 * levels);
				this.AddDef(3 * levels);
				this.AddSpd(5 * levels);
				this.AddNl(6 * levels);
			}
			// The refill flag sets hp to the new maximum.
			this.HealMaxHp(160 * levels, true);
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code15, this.name);
		}
	}

	/// <summary>
	/// Levels above 200 are clamped to 200. Level 5 sets exp to 4 * 946 = 3784, which
	/// GetExperienceLevel reads back as 5.
	/// </summary>
	public void SetExperienceLevel(int targetLevel)
	{
		if (targetLevel > 200)
		{
			targetLevel = 200;
		}
		this.exp = (targetLevel - 1) * Combatant.ExpPerLevel;
		if (this == UnitCatalog.GetInstance().GetCurrentItem())
		{
			// Grants the bonus for all levels from 1 up to the target, whatever level the
			// combatant had before.
			this.ApplySectBonus(targetLevel - 1);
		}
	}

	/// <summary>
	/// For example, exp 1900 gives 1900 / 946 + 1 = 3.
	/// </summary>
	public int GetExperienceLevel()
	{
		int currentLevel = this.exp / Combatant.ExpPerLevel + 1;
		if (currentLevel <= 200)
		{
			return currentLevel;
		}
		return 200;
	}

	/// <summary>
	/// Progress within the current level: exp 1419 leaves 473, which is 50 percent.
	/// </summary>
	public string GetExperiencePercent()
	{
		return ((float)(this.exp % Combatant.ExpPerLevel) / (float)Combatant.ExpPerLevel * 100f).ToString(StringDecoder.ojk("PTE="));
	}

	public int GetPower()
	{
		// The session multiplier is truncated to int before multiplying: word level 1 to 7 gives
		// 1, and level 8 gives (int)2.05 = 2.
		int power = this.GetSkillPower() * (int)(1f + (float)(UnitCatalog.GetInstance().GetContext().GetSession().GetWordLevel() - 1) * 0.15f);
		AiMode currentMode = this.mode;
		// In Roam mode, hard mode doubles the power and otherwise it is halved.
		if (currentMode == AiMode.Roam)
		{
			if (this.isHardMode)
			{
				return power * 2;
			}
			power /= 2;
		}
		return power;
	}

	/// <summary>
	/// A null link list counts as zero. In hard mode, the secondary links are divided by 10 before
	/// weighting.
	/// </summary>
	public int GetSkillPower()
	{
		int primaryPower = 0;
		if (this.primaryLinks != null)
		{
			foreach (Building link in this.primaryLinks)
			{
				primaryPower += link.BaseCapacity * link.GetLevel();
			}
		}
		int secondaryPower = 0;
		if (this.secondaryLinks != null)
		{
			foreach (Building link in this.secondaryLinks)
			{
				secondaryPower += link.BaseCapacity * link.GetLevel();
			}
		}
		if (this.isHardMode)
		{
			secondaryPower /= 10;
		}
		// For example, attack, defense, speed and focus of 100 each with max hp 1000 and no links
		// give (1120 + 230) / 3 = 450.
		return (int)(((float)this.GetAtk() * 2.8f + (float)this.GetDef() * 2.8f + (float)this.GetSpd() * 2.8f + (float)this.GetNl() * 2.8f + (float)this.GetMaxHp() * 0.23f + (float)primaryPower * 0.005f + (float)secondaryPower * 0.005f) / 3f);
	}

	/// <summary>
	/// Mastery as a fraction of the 11300000 stat cap; for example, 5650000 gives 0.5. The other
	/// ratio getters work the same way.
	/// </summary>
	public float GetJianRatio()
	{
		return (float)this.jianJJD / (float)this.GetStatCap();
	}

	public float GetDaoRatio()
	{
		return (float)this.bladeMastery / (float)this.GetStatCap();
	}

	public float GetQiangRatio()
	{
		return (float)this.qiangJJD / (float)this.GetStatCap();
	}

	public float GetStRatio()
	{
		return (float)this.staffMastery / (float)this.GetStatCap();
	}

	public float GetHwRatio()
	{
		return (float)this.fireMastery / (float)this.GetStatCap();
	}

	public float GetGongRatio()
	{
		return (float)this.gongJJD / (float)this.GetStatCap();
	}

	public float GetAqRatio()
	{
		return (float)this.waterMastery / (float)this.GetStatCap();
	}

	/// <summary>
	/// Multiplies by 1 + (word level - 1) * 0.2; at word level 3, an amount of 100 becomes 140.
	/// </summary>
	private int ScaleMasteryGain(int amount)
	{
		return (int)((1f + (float)(UnitCatalog.GetInstance().GetContext().GetSession().GetWordLevel() - 1) * 0.2f) * (float)amount);
	}

	/// <summary>
	/// Ignored unless this instance is the context's current city. The sum passes through
	/// GameUtils.ClampToLimit, and the other Add*Mastery methods follow the same pattern.
	/// </summary>
	public void AddSwordMastery(int amount, bool scaled)
	{
		if (UnitCatalog.GetInstance().GetContext().GetCurrentCity() != this)
		{
			return;
		}
		this.jianJJD = GameUtils.ClampToLimit(this.jianJJD + ((!scaled) ? amount : this.ScaleMasteryGain(amount)));
	}

	public void AddBladeMastery(int amount, bool scaled)
	{
		if (UnitCatalog.GetInstance().GetContext().GetCurrentCity() != this)
		{
			return;
		}
		this.bladeMastery = GameUtils.ClampToLimit(this.bladeMastery + ((!scaled) ? amount : this.ScaleMasteryGain(amount)));
	}

	public void AddSpearMastery(int amount, bool scaled)
	{
		if (UnitCatalog.GetInstance().GetContext().GetCurrentCity() != this)
		{
			return;
		}
		this.qiangJJD = GameUtils.ClampToLimit(this.qiangJJD + ((!scaled) ? amount : this.ScaleMasteryGain(amount)));
	}

	public void AddStaffMastery(int amount, bool scaled)
	{
		if (UnitCatalog.GetInstance().GetContext().GetCurrentCity() != this)
		{
			return;
		}
		this.staffMastery = GameUtils.ClampToLimit(this.staffMastery + ((!scaled) ? amount : this.ScaleMasteryGain(amount)));
	}

	public void AddFireMastery(int amount, bool scaled)
	{
		if (UnitCatalog.GetInstance().GetContext().GetCurrentCity() != this)
		{
			return;
		}
		this.fireMastery = GameUtils.ClampToLimit(this.fireMastery + ((!scaled) ? amount : this.ScaleMasteryGain(amount)));
	}

	public void AddBowMastery(int amount, bool scaled)
	{
		if (UnitCatalog.GetInstance().GetContext().GetCurrentCity() != this)
		{
			return;
		}
		this.gongJJD = GameUtils.ClampToLimit(this.gongJJD + ((!scaled) ? amount : this.ScaleMasteryGain(amount)));
	}

	public void AddWaterMastery(int amount, bool scaled)
	{
		if (UnitCatalog.GetInstance().GetContext().GetCurrentCity() != this)
		{
			return;
		}
		this.waterMastery = GameUtils.ClampToLimit(this.waterMastery + ((!scaled) ? amount : this.ScaleMasteryGain(amount)));
	}

	/// <summary>
	/// Each argument is a fraction of the stat cap; for example, 0.5 sets that mastery to 5650000
	/// before clamping.
	/// </summary>
	public void SetAllMasteries(float blade, float sword, float spear, float fire, float staff, float bow, float water)
	{
		this.bladeMastery = GameUtils.ClampToLimit((int)((float)this.GetStatCap() * blade));
		this.jianJJD = GameUtils.ClampToLimit((int)((float)this.GetStatCap() * sword));
		this.qiangJJD = GameUtils.ClampToLimit((int)((float)this.GetStatCap() * spear));
		this.fireMastery = GameUtils.ClampToLimit((int)((float)this.GetStatCap() * fire));
		this.staffMastery = GameUtils.ClampToLimit((int)((float)this.GetStatCap() * staff));
		this.gongJJD = GameUtils.ClampToLimit((int)((float)this.GetStatCap() * bow));
		this.waterMastery = GameUtils.ClampToLimit((int)((float)this.GetStatCap() * water));
	}

	/// <summary>
	/// Multiplies each mastery by the factor and truncates it before clamping.
	/// </summary>
	public void ScaleAllMasteries(float factor)
	{
		this.bladeMastery = GameUtils.ClampToLimit((int)((float)this.bladeMastery * factor));
		this.jianJJD = GameUtils.ClampToLimit((int)((float)this.jianJJD * factor));
		this.qiangJJD = GameUtils.ClampToLimit((int)((float)this.qiangJJD * factor));
		this.fireMastery = GameUtils.ClampToLimit((int)((float)this.fireMastery * factor));
		this.staffMastery = GameUtils.ClampToLimit((int)((float)this.staffMastery * factor));
		this.gongJJD = GameUtils.ClampToLimit((int)((float)this.gongJJD * factor));
		this.waterMastery = GameUtils.ClampToLimit((int)((float)this.waterMastery * factor));
	}

	/// <summary>
	/// Chooses one of two decoded strings depending on whether sex is 1.
	/// </summary>
	public string GetTitle()
	{
		if (this.sex != 1)
		{
			return StringDecoder.ojl("");
		}
		return StringDecoder.ojl("");
	}

	/// <summary>
	/// Validates the stored base and then adds gear hp, so the gear bonus is never subject to the
	/// limit check.
	/// </summary>
	public int GetMaxHp()
	{
		return this.ValidateHp(this.maxHp - GameUtils.SignedOffsets[3]) + this.GetGear().maxHp;
	}

	public int GetHp()
	{
		return this.ValidateHp(this.hp - GameUtils.SignedOffsets[2]);
	}

	public AiMode GetMode()
	{
		return this.mode;
	}

	/// <summary>
	/// Matches by name only, across all three lists, so any level of the skill counts.
	/// </summary>
	public bool HasSkill(string skillName)
	{
		for (int i = 0; i < this.primarySkills.Count; i++)
		{
			if (skillName == this.primarySkills[i].name)
			{
				return true;
			}
		}
		for (int j = 0; j < this.secondarySkills.Count; j++)
		{
			if (skillName == this.secondarySkills[j].name)
			{
				return true;
			}
		}
		for (int k = 0; k < this.generalSkills.Count; k++)
		{
			if (skillName == this.generalSkills[k].name)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Primary skills can be linked up to 3 times and secondary skills up to 2; general skills have
	/// no link list. A category not listed is ignored.
	/// </summary>
	public void AddSkill(Building skill)
	{
		switch (skill.Category)
		{
		case BuildingCategory.Primary:
			this.InsertSkill(skill, this.primarySkills, this.primaryLinks, 3);
			break;
		case BuildingCategory.Secondary:
			this.InsertSkill(skill, this.secondarySkills, this.secondaryLinks, 2);
			break;
		case BuildingCategory.General:
			this.InsertSkill(skill, this.generalSkills, null, 0);
			break;
		}
	}

	/// <summary>
	/// Only the skill list is edited here; the link lists are not touched, and only a general skill
	/// triggers ApplyUpgradeCost.
	/// </summary>
	public void RemoveSkill(Building skill)
	{
		switch (skill.Category)
		{
		case BuildingCategory.Primary:
			this.primarySkills.Remove(skill);
			break;
		case BuildingCategory.Secondary:
			this.secondarySkills.Remove(skill);
			break;
		case BuildingCategory.General:
			this.generalSkills.Remove(skill);
			skill.ApplyUpgradeCost(UnitCatalog.GetInstance().GetContext());
			break;
		}
	}

	/// <summary>
	/// Skips a skill already present with the same name and level. A different level of a known
	/// name replaces it in place and in the links, or adds a link while there is room. A new name
	/// is appended, gets ApplyLevelGain, and is linked while there is room.
	/// </summary>
	private void InsertSkill(Building skill, System.Collections.Generic.List<Building> skills, System.Collections.Generic.List<Building> links, int maxLinks)
	{
		for (int i = 0; i < skills.Count; i++)
		{
			// Compares name and level joined as one string.
			if (skill.name + skill.GetLevel() == skills[i].name + skills[i].GetLevel())
			{
				return;
			}
			if (skill.name == skills[i].name)
			{
				if (skill.GetLevel() == skills[i].GetLevel())
				{
					return;
				}
				// Replacing in place keeps the skill's position, and ApplyLevelGain is not called
				// for an upgrade.
				skills[i] = skill;
				if (links != null)
				{
					bool replaced = false;
					for (int j = 0; j < links.Count; j++)
					{
						if (skill.name == links[j].name)
						{
							links[j] = skill;
							replaced = true;
						}
					}
					// Adds a link only when no link had this name and the list is below maxLinks.
					if (!replaced && links.Count < maxLinks)
					{
						links.Add(skill);
					}
				}
				return;
			}
		}
		skills.Add(skill);
		// Runs only for skills whose name was not yet known.
		skill.ApplyLevelGain(UnitCatalog.GetInstance().GetContext(), 1);
		if (links != null && links.Count < maxLinks)
		{
			links.Add(skill);
		}
	}

	/// <summary>
	/// Each entry is split on '_', with the first part as the name and the last part as the level.
	/// An entry without '_' uses the whole string for both.
	/// </summary>
	public void LearnSkills(params string[] skills)
	{
		foreach (string entry in skills)
		{
			string[] parts = entry.Split(new char[]
			{
				'_'
			});
			// ParseIntOrDefault turns the last part into the level passed to ItemFactory.
			this.AddSkill(ItemFactory.BuildSettingsByName(parts[0], GameUtils.ParseIntOrDefault(parts[parts.Length - 1])));
		}
	}

	/// <summary>
	/// Raises each primary and secondary skill by amount * 2 / Multiplier, scaled by a falloff,
	/// caps it at 12, scales it by ratio (capped at 1), and writes the result through
	/// SetExperience.
	/// </summary>
	public void TrainSkills(float amount, float ratio = 1f)
	{
		foreach (Building skill in this.primarySkills)
		{
			// Outside Roam mode, higher levels gain less: level 6 gets 1 - 6/15 = 0.6, and level
			// 15 or above gets no gain at all.
			float falloff = (this.GetMode() != AiMode.Roam) ? (1f - (float)skill.GetLevel() / 15f) : 1f;
			// For example, level 6 with amount 5 and Multiplier 2: 5 * 2 / 2 * 0.6 = 3, giving
			// level 9.
			int newLevel = skill.GetLevel() + (int)(amount * 2f / (float)skill.Multiplier * falloff);
			if (newLevel > 12)
			{
				newLevel = 12;
			}
			if (ratio > 1f)
			{
				ratio = 1f;
			}
			// A ratio below 1 scales the whole level, not just the gain: 9 * 0.8 = 7.2 rounds to
			// 7.
			newLevel = UnityEngine.Mathf.RoundToInt((float)newLevel * ratio);
			if (newLevel > 12)
			{
				newLevel = 12;
			}
			skill.SetExperience(newLevel);
		}
		foreach (Building skill in this.secondarySkills)
		{
			float falloff = (this.GetMode() != AiMode.Roam) ? (1f - (float)skill.GetLevel() / 15f) : 1f;
			int newLevel = skill.GetLevel() + (int)(amount * 2f / (float)skill.Multiplier * falloff);
			if (newLevel > 12)
			{
				newLevel = 12;
			}
			if (ratio > 1f)
			{
				ratio = 1f;
			}
			newLevel = UnityEngine.Mathf.RoundToInt((float)newLevel * ratio);
			if (newLevel > 12)
			{
				newLevel = 12;
			}
			skill.SetExperience(newLevel);
		}
	}

	/// <summary>
	/// Unlike SetProLevel and AddProLevel, this does not recalculate ratings.
	/// </summary>
	public void IncreaseProLevel()
	{
		this.proLv++;
	}

	/// <summary>
	/// SetHp caps the value at max hp; isSealed is not checked.
	/// </summary>
	public void FullHeal()
	{
		this.SetHp(this.GetMaxHp());
	}

	/// <summary>
	/// Returns the resulting hp, or 0 while sealed.
	/// </summary>
	public int Heal(int amount)
	{
		if (this.isSealed)
		{
			return 0;
		}
		// Adds through AddClampedInt, and SetHp then caps the sum at max hp.
		this.SetHp(GameUtils.AddClampedInt(this.GetHp(), amount, true));
		return this.GetHp();
	}

	/// <summary>
	/// Works on the base without gear: with a base of 1000 and gear of 200, adding 160 stores 1160,
	/// and the method returns 1360.
	/// </summary>
	public int HealMaxHp(int amount, bool refill)
	{
		this.SetMaxHp(GameUtils.AddClampedInt(this.GetMaxHp() - this.GetGear().maxHp, amount, true), refill);
		return this.GetMaxHp();
	}

	/// <summary>
	/// Heals by a fraction of max hp including gear: 0.25 of 1200 adds 300, capped at max.
	/// </summary>
	public int HealRatio(float ratio)
	{
		this.SetHp(GameUtils.AddClampedInt(this.GetHp(), (int)((float)this.GetMaxHp() * ratio), true));
		return this.GetHp();
	}

	/// <summary>
	/// Adds directly to the stored field; the additive offset stays valid. The four stat adders
	/// below work the same way.
	/// </summary>
	public void AddAtk(int amount)
	{
		this.atk += amount;
	}

	public void AddDef(int amount)
	{
		this.def += amount;
	}

	public void AddSpd(int amount)
	{
		this.spd += amount;
	}

	public void AddNl(int amount)
	{
		this.nl += amount;
	}

	public void AddMorale(int amount)
	{
		this.morale += amount;
	}

	public void AddMaxEndurance(int amount)
	{
		this.maxEndurance += amount;
	}

	public void AddEndurance(int amount)
	{
		this.endurance += amount;
	}

	/// <summary>
	/// Applies only to the catalog's current item outside entertainment sessions. Values of 9012 or
	/// more, or values of 3010 or more below level 23, dispatch Code44 and read as 0.
	/// </summary>
	private int ValidateStat(int value)
	{
		if (this == UnitCatalog.GetInstance().GetCurrentItem() && !UnitCatalog.GetInstance().GetContext().GetSession().IsEntertainment)
		{
			// For example, a level-10 combatant with base attack 3500 reads as 0 plus gear attack.
			if (value >= 9012)
			{
				EventBus.GetInstance().Dispatch(EventBus.EventKind.Code44, null);
				return 0;
			}
			if (this.GetExperienceLevel() < 23 && value >= 3010)
			{
				EventBus.GetInstance().Dispatch(EventBus.EventKind.Code44, null);
				return 0;
			}
		}
		return value;
	}

	/// <summary>
	/// The same check for hp, with thresholds of 150012, or 31200 below level 23.
	/// </summary>
	private int ValidateHp(int value)
	{
		if (this == UnitCatalog.GetInstance().GetCurrentItem() && !UnitCatalog.GetInstance().GetContext().GetSession().IsEntertainment)
		{
			if (value >= 150012)
			{
				EventBus.GetInstance().Dispatch(EventBus.EventKind.Code44, null);
				return 0;
			}
			if (this.GetExperienceLevel() < 23 && value >= 31200)
			{
				EventBus.GetInstance().Dispatch(EventBus.EventKind.Code44, null);
				return 0;
			}
		}
		return value;
	}

	/// <summary>
	/// The stored base minus its offset is validated, and gear attack is added afterwards.
	/// </summary>
	public int GetAtk()
	{
		return this.ValidateStat(this.atk - GameUtils.SignedOffsets[1]) + this.GetGear().atk;
	}

	public int GetDef()
	{
		return this.ValidateStat(this.def - GameUtils.SignedOffsets[2]) + this.GetGear().def;
	}

	public int GetSpd()
	{
		return this.ValidateStat(this.spd - GameUtils.SignedOffsets[3]) + this.GetGear().spd;
	}

	/// <summary>
	/// Adds the gear's Mana to the focus stat.
	/// </summary>
	public int GetNl()
	{
		return this.ValidateStat(this.nl - GameUtils.SignedOffsets[4]) + this.GetGear().Mana;
	}

	public int GetTm()
	{
		return this.tm - GameUtils.SignedOffsets[2];
	}

	public int GetStamina()
	{
		return this.stamina - GameUtils.SignedOffsets[4];
	}

	public int GetEquipHp()
	{
		return this.GetGear().Tier;
	}

	public int GetEquipAtk()
	{
		return this.GetGear().Experience;
	}

	public int GetLuck()
	{
		return this.luck - GameUtils.SignedOffsets[1];
	}

	public int GetInsight()
	{
		return this.insight - GameUtils.SignedOffsets[1];
	}

	public int GetToughness()
	{
		return this.toughness - GameUtils.SignedOffsets[1];
	}

	/// <summary>
	/// Never negative: a buff larger than the negative stat reads as 0. The other *WithBuff getters
	/// follow the same rule.
	/// </summary>
	public int GetAtkWithBuff()
	{
		int total = this.GetAtk() + this.atkBuff;
		if (total <= 0)
		{
			return 0;
		}
		return total;
	}

	public int GetDefWithBuff()
	{
		int total = this.GetDef() + this.defBuff;
		if (total <= 0)
		{
			return 0;
		}
		return total;
	}

	public int GetSpdWithBuff()
	{
		int total = this.GetSpd() + this.spdBuff;
		if (total <= 0)
		{
			return 0;
		}
		return total;
	}

	public int GetFocusWithBuff()
	{
		int total = this.GetNl() + this.focusBuff;
		if (total <= 0)
		{
			return 0;
		}
		return total;
	}

	/// <summary>
	/// Reads above 1000 are capped at 1000.
	/// </summary>
	public int GetMorale()
	{
		int value = this.morale - GameUtils.SignedOffsets[5];
		if (value <= 1000)
		{
			return value;
		}
		return 1000;
	}

	/// <summary>
	/// Pays morale / 3 for the first 204 calls after Reset, then 0 from then on.
	/// </summary>
	public int RageStrike()
	{
		if (this.rageCount > 203)
		{
			return 0;
		}
		this.rageCount++;
		return this.GetMorale() / 3;
	}

	/// <summary>
	/// Pays morale * 1.1 for the first 106 calls after Reset; for example, morale 300 gives 330.
	/// </summary>
	public int CritStrike()
	{
		if (this.critCount > 105)
		{
			return 0;
		}
		this.critCount++;
		return (int)((float)this.GetMorale() * 1.1f);
	}

	/// <summary>
	/// The move total is built on luck, the hit total on stamina, the crit total on insight and the
	/// evade total on toughness.
	/// </summary>
	public int GetMoveWithBuff()
	{
		int total = this.GetLuck() + this.moveBuff;
		if (total <= 0)
		{
			return 0;
		}
		return total;
	}

	public int GetTmWithBuff()
	{
		int total = this.GetTm() + this.tmBuff;
		if (total <= 0)
		{
			return 0;
		}
		return total;
	}

	public int GetHitWithBuff()
	{
		int total = this.GetStamina() + this.hitBuff;
		if (total <= 0)
		{
			return 0;
		}
		return total;
	}

	/// <summary>
	/// Clamped to the range 0..100.
	/// </summary>
	public int GetCritWithBuff()
	{
		int total = this.GetInsight() + this.critBuff;
		if (total > 100)
		{
			return 100;
		}
		if (total <= 0)
		{
			return 0;
		}
		return total;
	}

	public int GetEvadeWithBuff()
	{
		int total = this.GetToughness() + this.evadeBuff;
		if (total <= 0)
		{
			return 0;
		}
		return total;
	}

	/// <summary>
	/// For example, 300 of 1200 hp gives 0.25.
	/// </summary>
	public float GetHpRatio()
	{
		return (float)this.GetHp() / (float)this.GetMaxHp();
	}

	/// <summary>
	/// The evade, crit, move and tm buffs add without the 3x cap that CapBuffGain applies to
	/// attack, defense, speed and focus.
	/// </summary>
	public int AddEvadeBuff(int amount)
	{
		this.evadeBuff += amount;
		return this.evadeBuff;
	}

	public int AddCritBuff(int amount)
	{
		this.critBuff += amount;
		return this.critBuff;
	}

	public int AddMoveBuff(int amount)
	{
		this.moveBuff += amount;
		return this.moveBuff;
	}

	public int AddTmBuff(int amount)
	{
		this.tmBuff += amount;
		return this.tmBuff;
	}

	/// <summary>
	/// Trims positive gains so that current plus gain is at most 3 times the base; negative gains
	/// pass through unchanged. For example, with base 100, current 250 and gain 80, the sum 330 is
	/// 3.3x, so the gain becomes 50.
	/// </summary>
	public int CapBuffGain(int gain, int current, int baseValue)
	{
		if (gain > 0)
		{
			if ((float)(current + gain) / (float)baseValue < 3f)
			{
				return gain;
			}
			gain = baseValue * 3 - current;
		}
		return gain;
	}

	/// <summary>
	/// Uses the attack including gear as the base for the cap, and returns the new buff.
	/// </summary>
	public int AddAtkBuff(int amount)
	{
		this.atkBuff += this.CapBuffGain(amount, this.atkBuff, this.GetAtk());
		// If the buffed total would be 0 or less, the buff is set so that the total is exactly 0.
		if (this.GetAtkWithBuff() <= 0)
		{
			this.atkBuff = -this.GetAtk();
		}
		return this.atkBuff;
	}

	public int AddDefBuff(int amount)
	{
		this.defBuff += this.CapBuffGain(amount, this.defBuff, this.GetDef());
		if (this.GetDefWithBuff() <= 0)
		{
			this.defBuff = -this.GetDef();
		}
		return this.defBuff;
	}

	public int AddSpdBuff(int amount)
	{
		this.spdBuff += this.CapBuffGain(amount, this.spdBuff, this.GetSpd());
		if (this.GetSpdWithBuff() <= 0)
		{
			this.spdBuff = -this.GetSpd();
		}
		return this.spdBuff;
	}

	public int AddFocusBuff(int amount)
	{
		this.focusBuff += this.CapBuffGain(amount, this.focusBuff, this.GetNl());
		if (this.GetFocusWithBuff() <= 0)
		{
			this.focusBuff = -this.GetNl();
		}
		return this.focusBuff;
	}

	/// <summary>
	/// Halves hp with refill in both modes. Roam mode scales the other stats by 0.6 and keeps the
	/// level; other modes use 0.54 and also set the level.
	/// </summary>
	public void SetBreakthroughStats(int hpValue, int atkValue, int defValue, int spdValue, int nlValue, int levelValue = 1)
	{
		if (this.mode == AiMode.Roam)
		{
			this.SetMaxHp((int)((float)hpValue * 0.5f), true);
			this.SetAtk((int)((float)atkValue * 0.6f));
			this.SetDef((int)((float)defValue * 0.6f));
			this.SetSpd((int)((float)spdValue * 0.6f));
			this.SetNl((int)((float)nlValue * 0.6f));
		}
		else
		{
			this.SetMaxHp((int)((float)hpValue * 0.5f), true);
			this.SetAtk((int)((float)atkValue * 0.54f));
			this.SetDef((int)((float)defValue * 0.54f));
			this.SetSpd((int)((float)spdValue * 0.54f));
			this.SetNl((int)((float)nlValue * 0.54f));
			this.SetLevel(levelValue);
		}
	}

	/// <summary>
	/// Sets the base values directly, with max hp refilled and the level and vigor cap updated.
	/// </summary>
	public void SetStats(int hpValue, int atkValue, int defValue, int spdValue, int nlValue, int levelValue = 1)
	{
		this.SetMaxHp(hpValue, true);
		this.SetAtk(atkValue);
		this.SetDef(defValue);
		this.SetSpd(spdValue);
		this.SetNl(nlValue);
		this.SetLevel(levelValue);
	}

	/// <summary>
	/// Reads each stat through its getter and multiplies it by the factor before storing it as the
	/// new base; for example, factor 1.5 turns attack 100 into 150.
	/// </summary>
	public void BoostStats(float factor = 1f)
	{
		this.SetMaxHp((int)((float)this.GetMaxHp() * factor), true);
		this.SetAtk((int)((float)this.GetAtk() * factor));
		this.SetDef((int)((float)this.GetDef() * factor));
		this.SetSpd((int)((float)this.GetSpd() * factor));
		this.SetNl((int)((float)this.GetNl() * factor));
	}

	/// <summary>
	/// Scales stats by the experience level minus one, using one of three schemes: hard mode, names
	/// ending with the decoded suffix, or a stepped curve.
	/// </summary>
	public void LevelUpStats(float factor = 1f)
	{
		int levelsAbove = this.GetExperienceLevel() - 1;
		// In hard mode, 10 levels above 1 give hp 2x and the other stats 1.2x.
		if (this.isHardMode)
		{
			this.SetMaxHp((int)((double)((float)this.GetMaxHp()) * (1.0 + 0.1 * (double)levelsAbove) * (double)factor), true);
			this.SetAtk((int)((double)((float)this.GetAtk()) * (1.0 + 0.02 * (double)levelsAbove) * (double)factor));
			this.SetDef((int)((double)((float)this.GetDef()) * (1.0 + 0.02 * (double)levelsAbove) * (double)factor));
			this.SetSpd((int)((double)((float)this.GetSpd()) * (1.0 + 0.02 * (double)levelsAbove) * (double)factor));
			this.SetNl((int)((double)((float)this.GetNl()) * (1.0 + 0.02 * (double)levelsAbove) * (double)factor));
			return;
		}
		if (this.name.EndsWith(StringDecoder.ojm("yLyf5a2Q")))
		{
			this.SetMaxHp((int)((double)((float)this.GetMaxHp()) * (1.0 + 0.06 * (double)levelsAbove) * (double)factor), true);
			this.SetAtk((int)((double)((float)this.GetAtk()) * (1.0 + 0.02 * (double)levelsAbove) * (double)factor));
			this.SetDef((int)((double)((float)this.GetDef()) * (1.0 + 0.02 * (double)levelsAbove) * (double)factor));
			this.SetSpd((int)((double)((float)this.GetSpd()) * (1.0 + 0.02 * (double)levelsAbove) * (double)factor));
			this.SetNl((int)((double)((float)this.GetNl()) * (1.0 + 0.02 * (double)levelsAbove) * (double)factor));
			return;
		}
		// Adds a bonus of 10 for each completed ten levels. For example, 29 levels above 1 give 29
		// + 3 * 10 = 59 steps.
		int steps = levelsAbove + (levelsAbove + 1) / 10 * 10;
		float hpRate = 0.019f;
		float statRate = 0.01f;
		// Higher brackets multiply steps, and above 130 and 160 they also raise the stat rate.
		// With 59 steps in the 1.0 bracket, hp scales by 2.121 and the stats by 1.59; 9 levels
		// above 1 give (int)(19 * 0.3) = 5 steps.
		if (levelsAbove > 160)
		{
			steps = (int)((float)steps * 2.3f);
			statRate = 0.013f;
		}
		else if (levelsAbove > 130)
		{
			steps = (int)((float)steps * 2.1f);
			statRate = 0.011f;
		}
		else if (levelsAbove > 100)
		{
			steps = (int)((float)steps * 1.8f);
		}
		else if (levelsAbove >= 80)
		{
			steps = (int)((float)steps * 1.6f);
		}
		else if (levelsAbove >= 60)
		{
			steps = (int)((float)steps * 1.4f);
		}
		else if (levelsAbove >= 40)
		{
			steps = (int)((float)steps * 1.2f);
		}
		else if (levelsAbove >= 20)
		{
			steps = (int)((float)steps * 1f);
		}
		else
		{
			steps = (int)((float)steps * 0.3f);
		}
		this.SetMaxHp((int)((float)this.GetMaxHp() * (1f + hpRate * (float)steps) * factor), true);
		this.SetAtk((int)((float)this.GetAtk() * (1f + statRate * (float)steps) * factor));
		this.SetDef((int)((float)this.GetDef() * (1f + statRate * (float)steps) * factor));
		this.SetSpd((int)((float)this.GetSpd() * (1f + statRate * (float)steps) * factor));
		this.SetNl((int)((float)this.GetNl() * (1f + statRate * (float)steps) * factor));
	}

	/// <summary>
	/// Refill sets hp to the new maximum including gear; otherwise hp keeps its proportion of the
	/// old maximum and never drops below 1.
	/// </summary>
	public void SetMaxHp(int value, bool refill)
	{
		// Read before the field changes, because the proportional scaling needs the old maximum.
		int previousMaxHp = this.GetMaxHp();
		this.maxHp = value + GameUtils.SignedOffsets[3];
		if (refill)
		{
			this.hp = this.GetMaxHp() + GameUtils.SignedOffsets[2];
		}
		else
		{
			// For example, 500 of 1000 hp with a new maximum of 1500 becomes 750.
			int scaledHp = (int)((float)this.GetHp() / (float)previousMaxHp * (float)this.GetMaxHp());
			this.hp = ((scaledHp >= 1) ? scaledHp : 1) + GameUtils.SignedOffsets[2];
		}
	}

	/// <summary>
	/// Caps the value at max hp; there is no lower bound.
	/// </summary>
	private void SetHp(int value)
	{
		int currentMaxHp = this.GetMaxHp();
		if (value > currentMaxHp)
		{
			value = currentMaxHp;
		}
		this.hp = value + GameUtils.SignedOffsets[2];
	}

	/// <summary>
	/// Stores the value with SignedOffsets[1], the same index GetAtk subtracts; each setter below
	/// pairs with its getter the same way.
	/// </summary>
	public void SetAtk(int value)
	{
		this.atk = value + GameUtils.SignedOffsets[1];
	}

	public void SetDef(int value)
	{
		this.def = value + GameUtils.SignedOffsets[2];
	}

	public void SetSpd(int value)
	{
		this.spd = value + GameUtils.SignedOffsets[3];
	}

	public void SetNl(int value)
	{
		this.nl = value + GameUtils.SignedOffsets[4];
	}

	/// <summary>
	/// Zeroes the listed buffs and strike counters, refills hp, and clears the accumulated values
	/// on primary links.
	/// </summary>
	public void Reset()
	{
		this.atkBuff = 0;
		this.defBuff = 0;
		this.spdBuff = 0;
		this.focusBuff = 0;
		this.tmBuff = 0;
		this.hitBuff = 0;
		this.moveBuff = 0;
		this.critBuff = 0;
		this.rageCount = 0;
		this.critCount = 0;
		// A ratio of 1 adds the full max hp, and SetHp caps it, so hp always ends at max.
		this.HealRatio(1f);
		foreach (Building link in this.primaryLinks)
		{
			link.ClearAccumulated();
		}
	}

	/// <summary>
	/// Each buff shrinks to 80 percent, truncated toward zero: 7 becomes 5, and a buff of 1 becomes
	/// 0, so repeated calls bring every buff to zero.
	/// </summary>
	public void DecayBuffs()
	{
		this.atkBuff = (int)((float)this.atkBuff * 0.8f);
		this.defBuff = (int)((float)this.defBuff * 0.8f);
		this.spdBuff = (int)((float)this.spdBuff * 0.8f);
		this.focusBuff = (int)((float)this.focusBuff * 0.8f);
		this.tmBuff = (int)((float)this.tmBuff * 0.8f);
		this.hitBuff = (int)((float)this.hitBuff * 0.8f);
		this.moveBuff = (int)((float)this.moveBuff * 0.8f);
		this.critBuff = (int)((float)this.critBuff * 0.8f);
	}

	public void ClearAtkBuff()
	{
		this.atkBuff = 0;
	}

	/// <summary>
	/// Stat fields are written as their stored values with offsets included, so FromTable can
	/// assign them back unchanged. Compact mode omits the full skill lists and four record
	/// sections, but links and the bag are always written.
	/// </summary>
	public System.Collections.Hashtable ToTable(bool compact = false)
	{
		System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
		hashtable.Add(StringDecoder.ojn("8WFtZQ=="), this.name);
		hashtable.Add(StringDecoder.ojo("WG1nTmFtZQ=="), this.imgName);
		hashtable.Add(StringDecoder.ojn("93A="), string.Concat(this.hp));
		hashtable.Add(StringDecoder.ojn("8mF4SHA="), string.Concat(this.maxHp));
		hashtable.Add(StringDecoder.ojn("/nRr"), string.Concat(this.atk));
		hashtable.Add(StringDecoder.ojn("+2Vm"), string.Concat(this.def));
		hashtable.Add(StringDecoder.ojn("7HBk"), string.Concat(this.spd));
		hashtable.Add(StringDecoder.ojn("8Ww="), string.Concat(this.nl));
		hashtable.Add(StringDecoder.ojn("6Hg="), string.Concat(this.morale));
		hashtable.Add(StringDecoder.ojn("+3Q="), string.Concat(this.endurance));
		hashtable.Add(StringDecoder.ojn("8mF4RHQ="), string.Concat(this.maxEndurance));
		hashtable.Add(StringDecoder.ojo("WWdk"), string.Concat(this.vigor));
		hashtable.Add(StringDecoder.ojn("7GV4"), string.Concat(this.sex));
		hashtable.Add(StringDecoder.ojn("73JvTHY="), string.Concat(this.proLv));
		hashtable.Add(StringDecoder.ojn("+nhw"), string.Concat(this.exp));
		hashtable[StringDecoder.ojn("")] = string.Concat(this.bladeMastery);
		hashtable[StringDecoder.ojn("")] = string.Concat(this.jianJJD);
		hashtable[StringDecoder.ojn("")] = string.Concat(this.qiangJJD);
		hashtable[StringDecoder.ojn("")] = string.Concat(this.fireMastery);
		hashtable.Add(StringDecoder.ojn("7HRKSkQ="), string.Concat(this.staffMastery));
		hashtable.Add(StringDecoder.ojn("+G9uZ0pKRA=="), string.Concat(this.gongJJD));
		hashtable[StringDecoder.ojo("UHFKSkQ=")] = string.Concat(this.waterMastery);
		hashtable.Add(StringDecoder.ojn("8mVuUGFp"), this.menPai);
		// Each skill entry is its name, a decoded separator, its exp, and a decoded trailing
		// separator.
		if (!compact)
		{
			string primaryText = "";
			for (int i = 0; i < this.primarySkills.Count; i++)
			{
				primaryText = string.Concat(new object[]
				{
					primaryText,
					this.primarySkills[i].name,
					StringDecoder.ojn("wA=="),
					this.primarySkills[i].exp,
					(i >= this.primarySkills.Count) ? "" : StringDecoder.ojn("4w==")
				});
			}
			string secondaryText = "";
			for (int j = 0; j < this.secondarySkills.Count; j++)
			{
				secondaryText = string.Concat(new object[]
				{
					secondaryText,
					this.secondarySkills[j].name,
					StringDecoder.ojn("wA=="),
					this.secondarySkills[j].exp,
					(j >= this.secondarySkills.Count) ? "" : StringDecoder.ojn("4w==")
				});
			}
			string generalText = "";
			for (int k = 0; k < this.generalSkills.Count; k++)
			{
				generalText = string.Concat(new object[]
				{
					generalText,
					this.generalSkills[k].name,
					StringDecoder.ojn("wA=="),
					this.generalSkills[k].exp,
					(k >= this.generalSkills.Count) ? "" : StringDecoder.ojn("4w==")
				});
			}
			hashtable[StringDecoder.ojn("")] = primaryText;
			hashtable[StringDecoder.ojn("")] = secondaryText;
			hashtable[StringDecoder.ojn("")] = generalText;
		}
		// Links are written the same way as skills, even in compact mode.
		string primaryLinkText = "";
		for (int l = 0; l < this.primaryLinks.Count; l++)
		{
			primaryLinkText = string.Concat(new object[]
			{
				primaryLinkText,
				this.primaryLinks[l].name,
				StringDecoder.ojn("wA=="),
				this.primaryLinks[l].exp,
				(l >= this.primaryLinks.Count) ? "" : StringDecoder.ojn("4w==")
			});
		}
		string secondaryLinkText = "";
		for (int m = 0; m < this.secondaryLinks.Count; m++)
		{
			secondaryLinkText = string.Concat(new object[]
			{
				secondaryLinkText,
				this.secondaryLinks[m].name,
				StringDecoder.ojn("wA=="),
				this.secondaryLinks[m].exp,
				(m >= this.secondaryLinks.Count) ? "" : StringDecoder.ojn("4w==")
			});
		}
		hashtable[StringDecoder.ojn("")] = primaryLinkText;
		hashtable[StringDecoder.ojn("")] = secondaryLinkText;
		if (!compact)
		{
			hashtable[StringDecoder.ojn("")] = this.records.SerializeStorage();
			hashtable[StringDecoder.ojn("")] = this.records.SerializeMaterials();
			hashtable[StringDecoder.ojo("QWFja0Jvb2s=")] = this.records.SerializeTemplates();
			hashtable[StringDecoder.ojn("")] = this.records.SerializeUsables();
		}
		// Written in every mode.
		hashtable[StringDecoder.ojo("QWFja0J0bA==")] = this.records.SerializeBag();
		return hashtable;
	}

	/// <summary>
	/// Returns null for a null table. Otherwise it starts from constructor defaults, overwrites the
	/// stored fields, then loads skills, links and records, finishing with records.Load.
	/// </summary>
	public static Combatant FromTable(PlayerSave save, System.Collections.Hashtable table)
	{
		if (table == null)
		{
			return null;
		}
		Combatant combatant = new Combatant();
		// Both name keys must be present, because ToString on a missing Hashtable key throws.
		combatant.name = table[StringDecoder.ojn("8WFtZQ==")].ToString();
		combatant.imgName = table[StringDecoder.ojo("WG1nTmFtZQ==")].ToString();
		// A missing or unparsable value keeps the constructor's stored value, which reads back as
		// that stat's default.
		combatant.hp = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("93A=")], combatant.hp);
		combatant.maxHp = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("8mF4SHA=")], combatant.maxHp);
		combatant.atk = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("/nRr")], combatant.atk);
		combatant.def = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("+2Vm")], combatant.def);
		combatant.spd = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("7HBk")], combatant.spd);
		combatant.nl = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("8Ww=")], combatant.nl);
		combatant.morale = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("6Hg=")], combatant.morale);
		combatant.endurance = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("+3Q=")], combatant.endurance);
		combatant.maxEndurance = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("8mF4RHQ=")], combatant.maxEndurance);
		combatant.vigor = GameUtils.ParseIntOrDefault(table[StringDecoder.ojo("WWdk")], combatant.vigor);
		combatant.sex = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("7GV4")], combatant.sex);
		combatant.proLv = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("73JvTHY=")], combatant.proLv);
		combatant.exp = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("+nhw")], combatant.exp);
		combatant.bladeMastery = GameUtils.ParseIntOrDefault(table[StringDecoder.ojo("")], combatant.bladeMastery);
		combatant.jianJJD = GameUtils.ParseIntOrDefault(table[StringDecoder.ojo("")], combatant.jianJJD);
		combatant.qiangJJD = GameUtils.ParseIntOrDefault(table[StringDecoder.ojo("")], combatant.qiangJJD);
		combatant.fireMastery = GameUtils.ParseIntOrDefault(table[StringDecoder.ojo("")], combatant.fireMastery);
		combatant.staffMastery = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("7HRKSkQ=")], combatant.staffMastery);
		combatant.gongJJD = GameUtils.ParseIntOrDefault(table[StringDecoder.ojn("+G9uZ0pKRA==")], combatant.gongJJD);
		combatant.waterMastery = GameUtils.ParseIntOrDefault(table[StringDecoder.ojo("UHFKSkQ=")], combatant.waterMastery);
		if (table[StringDecoder.ojn("8mVuUGFp")] != null)
		{
			combatant.menPai = table[StringDecoder.ojn("8mVuUGFp")].ToString();
		}
		// Entries are split on '|', and only entries containing '_' are loaded. int.Parse on the
		// second part throws if it is not an integer.
		if (table[StringDecoder.ojo("")] != null)
		{
			string[] primaryEntries = table[StringDecoder.ojo("")].ToString().Split(new char[]
			{
				'|'
			});
			for (int i = 0; i < primaryEntries.Length; i++)
			{
				string entry = primaryEntries[i];
				if (entry != null)
				{
					if (entry.Contains('_'))
					{
						string[] parts = entry.Split(new char[]
						{
							'_'
						});
						combatant.primarySkills.Add(ItemFactory.BuildSettingsByNameLevel(parts[0], int.Parse(parts[1])));
					}
				}
			}
		}
		if (table[StringDecoder.ojo("")] != null)
		{
			string[] secondaryEntries = table[StringDecoder.ojo("")].ToString().Split(new char[]
			{
				'|'
			});
			for (int j = 0; j < secondaryEntries.Length; j++)
			{
				string entry = secondaryEntries[j];
				if (entry != null)
				{
					if (entry.Contains('_'))
					{
						string[] parts = entry.Split(new char[]
						{
							'_'
						});
						combatant.secondarySkills.Add(ItemFactory.BuildSettingsByNameLevel(parts[0], int.Parse(parts[1])));
					}
				}
			}
		}
		// Links are resolved by name against the skills loaded above, so skills must load first;
		// an entry with no matching skill is dropped.
		if (table[StringDecoder.ojo("")] != null)
		{
			string[] primaryLinkEntries = table[StringDecoder.ojo("")].ToString().Split(new char[]
			{
				'|'
			});
			for (int k = 0; k < primaryLinkEntries.Length; k++)
			{
				string entry = primaryLinkEntries[k];
				if (entry != null)
				{
					if (!(entry == string.Empty))
					{
						string[] parts = entry.Split(new char[]
						{
							'_'
						});
						foreach (Building skill in combatant.primarySkills)
						{
							// Only the first skill with that name is linked.
							if (skill.name == parts[0])
							{
								combatant.primaryLinks.Add(skill);
								break;
							}
						}
					}
				}
			}
		}
		if (table[StringDecoder.ojo("")] != null)
		{
			string[] secondaryLinkEntries = table[StringDecoder.ojo("")].ToString().Split(new char[]
			{
				'|'
			});
			for (int l = 0; l < secondaryLinkEntries.Length; l++)
			{
				string entry = secondaryLinkEntries[l];
				if (entry != null)
				{
					if (!(entry == string.Empty))
					{
						string[] parts = entry.Split(new char[]
						{
							'_'
						});
						foreach (Building skill in combatant.secondarySkills)
						{
							if (skill.name == parts[0])
							{
								combatant.secondaryLinks.Add(skill);
								break;
							}
						}
					}
				}
			}
		}
		if (table[StringDecoder.ojo("")] != null)
		{
			string[] generalEntries = table[StringDecoder.ojo("")].ToString().Split(new char[]
			{
				'|'
			});
			for (int m = 0; m < generalEntries.Length; m++)
			{
				string entry = generalEntries[m];
				if (entry != null)
				{
					if (entry.Contains('_'))
					{
						string[] parts = entry.Split(new char[]
						{
							'_'
						});
						combatant.generalSkills.Add(ItemFactory.BuildSettingsByNameLevel(parts[0], int.Parse(parts[1])));
					}
				}
			}
		}
		// A fresh Backpack is filled from five JSON string lists.
		combatant.records = new Backpack();
		// These keys must be present, because ToString on a missing key throws; an empty string
		// leaves that section unset.
		string firstRecords = table[StringDecoder.ojo("QWFja0J0bA==")].ToString();
		if (firstRecords != null && firstRecords != "")
		{
			combatant.records.bagData = LitJson.JsonMapper.ToObject<System.Collections.Generic.List<string>>(firstRecords);
		}
		string secondRecords = table[StringDecoder.ojo("")].ToString();
		if (secondRecords != null && secondRecords != "")
		{
			combatant.records.storageData = LitJson.JsonMapper.ToObject<System.Collections.Generic.List<string>>(secondRecords);
		}
		string thirdRecords = table[StringDecoder.ojo("")].ToString();
		if (thirdRecords != null && thirdRecords != "")
		{
			combatant.records.materialData = LitJson.JsonMapper.ToObject<System.Collections.Generic.List<string>>(thirdRecords);
		}
		string fourthRecords = table[StringDecoder.ojo("QWFja0Jvb2s=")].ToString();
		if (fourthRecords != null && fourthRecords != "")
		{
			combatant.records.templateData = LitJson.JsonMapper.ToObject<System.Collections.Generic.List<string>>(fourthRecords);
		}
		string fifthRecords = table[StringDecoder.ojo("")].ToString();
		if (fifthRecords != null && fifthRecords != "")
		{
			combatant.records.usableData = LitJson.JsonMapper.ToObject<System.Collections.Generic.List<string>>(fifthRecords);
		}
		// Runs after every data list is assigned, so Load sees them all.
		combatant.records.Load(save);
		return combatant;
	}
}
