/// <summary>
/// Message ids (MsgConfig) of the gods wars replays: the cost confirmation, the cost used up and
/// a video that cannot be played.
/// </summary>
public static class MsgDefine
{
	public enum TextStringID
	{
		WARNING_REPLAY_INVOLVE_COST = 1,
		WARNING_REPLAY_INVOLVE_COST_END,
		WARNING_VIDEO_CAN_NOT_PLAY,
	}
}
