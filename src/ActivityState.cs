/// <summary>
/// 节日活动状态, as SCGetActivityInfo sends it.
/// </summary>
public enum ActivityState
{
}
