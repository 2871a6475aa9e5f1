/// <summary>
/// 竞技场赛季阶段, as the server sends it.
/// </summary>
public enum ArenaState
{
	ARENA_NONE,
	ARENA_POINT,
	PLAYOFF_PRE,
	ARENA_PLAYOFF,
	OFF_SEASON,
	NO_JOIN,
}
