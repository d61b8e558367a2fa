// The rules of a level fought for one side (a sect): the side itself (LevelName), the share cut from blows struck
// by the other sides (SpawnRate), whether the other sides are always struck critically (IsHardMode), and how far
// the other sides' units may advance their offset (OffsetLimit).
public class LevelSettings
{
	public LevelSettings(string levelName)
	{
		this.LevelName = levelName;
	}

	public string LevelName;

	public float SpawnRate;

	public bool IsHardMode;

	public int OffsetLimit;

	// How many levels the skills of the two weapon categories (BuildingCategory.Primary, Secondary) lose on this level.
	public int PrimaryLevelLoss;

	public int SecondaryLevelLoss;
}
