// A fighter's mode (Combatant.GetMode): 0 is a person; Roam is a beast, which roams the board on
// its own, carries no bag and shows no gender.
public enum AiMode
{
	Roam = 1
}
