/// <summary>
/// 强者挑战 of the day, as the player's mArenaDailyStageNo holds it.
/// </summary>
public enum ArenaStrongerState
{
	trigger_init,
	trigger_open,
	trigger_close,
	trigger_off,
}
