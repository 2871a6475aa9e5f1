/// <summary>
/// 任务状态, in the order a task goes through them.
/// </summary>
public enum TaskState
{
	unopen,
	waitting,
	doing,
	complish,
	done,
}
