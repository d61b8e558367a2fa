// The kind of the battle that a stage (BattleStageBase) or the doubling tower (DoublingGamble) starts next (AppConfig.CurrentProfile).
public enum BattleKind
{
	StageTeam,
	uv,
	uw,
	DoublingTower
}
