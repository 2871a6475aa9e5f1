/// <summary>
/// Message ids that MsgCenter shows for the activity buildings and hero transformation.
/// </summary>
public static class MsgID
{
    public const int LIMIT_TIME_ACTIVITY_NO_OPEN = 9101;
    public const int MSG_ID_TRANS_NEED_HIGH_STAR = 9102;
    public const int MSG_ID_HERO_TRANSFORM_UNLOCK = 9103;
}
