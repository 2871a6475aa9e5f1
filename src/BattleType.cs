/// <summary>
/// Side of a guild battle whose kill ranking is asked for.
/// </summary>
public enum BattleType
{
	myGang,
	otherGang,
	ARENA = 1,	// arena battle records (CSGetBR): ArenaType.PK
}
