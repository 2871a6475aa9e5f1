/// <summary>
/// Where a continued battle was started from.
/// </summary>
public enum eConBattleType
{
	NONE,
	ACTIVITIES,
}
