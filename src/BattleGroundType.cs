/// <summary>
/// Battle grounds (GGameLogic.ResMapID) a story script can enter.
/// </summary>
public enum BattleGroundType
{
	sPlot = 1,
}
