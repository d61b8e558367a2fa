// What a unit on the board is doing: idle, moving to its target, knocked back after a hit, or
// returning home.
public enum UnitState
{
	Idle,
	Advancing,
	Recoiling,
	Returning
}
