/// <summary>
/// 活动状态, in the order an activity goes through them.
/// </summary>
public enum ActivityStatement
{
	waitting,
	opened,
	onLimit,
	closed,
	outOfDate,
}
