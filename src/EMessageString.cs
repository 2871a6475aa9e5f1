/// <summary>
/// Message ids (MsgConfig) of the arena bet: the wager confirmation and the store prompt when
/// diamonds run short.
/// </summary>
public enum EMessageString
{
	ARENA_GOLD_SURE = 1,
	STORE_DIAMOND_OBT,
}
