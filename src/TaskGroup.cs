/// <summary>
/// 任务分组 of a task's table row; a filter may combine groups.
/// </summary>
[System.Flags]
public enum TaskGroup
{
	none = 0,
	normal_daily = 1,
	social_daily = 1 << 1,
	process_daily = 1 << 2,
	achievement = 1 << 3,
}
