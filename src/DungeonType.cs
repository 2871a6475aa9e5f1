/// <summary>
/// Kind of copy being fought, as GGameLogic.s_dungeonType holds it; BattleWindow lays out its
/// panels by it. 0 is an ordinary copy.
/// </summary>
public enum DungeonType
{
	eNormal = 0,
	eRuins = 1,
	eExpOnline = 2,
	eDaTaoHuang = 3,
	eBracing = 4,
	eSecretArea = 5,
}
