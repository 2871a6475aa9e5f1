/// <summary>
/// 活动类型: the hundreds of an activity's type code.
/// </summary>
public enum ActivityType
{
	EXP_ONLINE = 1,
	fb = 2,
	gapBehaviour = 3,
	repeatBehaviour = 4,
}
