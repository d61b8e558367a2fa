// How the player travels between the cities of the map (AppConfig.CurrentStage; the old name of this enum is qc).
public enum GameStage
{
	Normal,
	Hard,
	WorldMap
}
