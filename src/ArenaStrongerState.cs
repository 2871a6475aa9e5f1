/// <summary>
/// 强者挑战 of the day, as the player's mArenaDailyStageNo holds it; a player who has not
/// triggered it holds 0, off.
/// </summary>
public enum ArenaStrongerState
{
	trigger_off,
	trigger_init,
	trigger_open,
	trigger_close,
}
