// The school of a skill, a weapon or a hero: Building.Owner, ItemBase.Kind, HeroProgress.Job.
// Universal is the default (generic skills, Owner 0); the weapon schools match the Combatant
// ratios (Jian, Dao, Qiang, St, Hw, Gong, Aq); Shield, Regen and Reflect are armour kinds.
public enum SkillSchool
{
	Universal,
	Summon,
	Sword,
	Blade,
	Firearm,
	Staff,
	Spear,
	Hidden,
	Equipment,
	Shield,
	Regen,
	Reflect,
	Ranged
}
