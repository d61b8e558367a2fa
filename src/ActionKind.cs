// The five trainable attributes of a sect slot (HeroProgress): attack, magic, defense, speed, luck, in the order the saves write them.
public enum ActionKind
{
	atk,
	mag,
	def,
	spd,
	luck
}
