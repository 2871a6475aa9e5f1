/// <summary>
/// Two battle flow steps with fixed values: BeforeFight 0, then AfterBrithTurn 1.
/// </summary>
public enum BattleFlow
{
	BeforeFight = 0,
	AfterBrithTurn = 1,
}
