/// <summary>
/// Holds game-wide tuning constants; SpeedScale is the only writable value, and every other value
/// is a fixed read-only integer.
/// </summary>
public class GameTuning
{
	public static float SpeedScale = 1f;

	public static readonly int BoardSize = 8;

	public static readonly int RoundLimit = 5;

	public static readonly int ScoreTarget = 2400;

	public static readonly int MinPlayers = 3;

	public static readonly int HandLimit = 7;

	public static readonly int DeckSize = 7;
}
