/// <summary>
/// 刷新周期 of a task or activity; read by name from activity configs.
/// </summary>
public enum TimeCycle
{
	none,
	day,
	week,
	month,
	infinite,
}
