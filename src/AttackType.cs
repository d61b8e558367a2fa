// The way damage is dealt: Melee is a skill's hit on its target (0), Splash the blade's spread and
// the status effects' damage, Reflected the armour's reflection, Effect, Indirect and Pure come from
// passive cards.
public enum AttackType
{
	Melee,
	Ranged,
	Effect,
	Splash,
	Reflected,
	Indirect,
	Pure
}
