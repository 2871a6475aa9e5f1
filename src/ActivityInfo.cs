/// <summary>
/// Operating activities: the logic types an activity is run by (its TOperateActivity class).
/// </summary>
public static class ActivityInfo
{
    public enum LogicType
    {
        NONE,
        HAOTIAN_TOWER,
    }
}
