/// <summary>
/// Dictionary ids of the general texts that activity buildings show around their opening times.
/// </summary>
public static class GeneralConfigInfo
{
    public static class GeneralInfoType
    {
        public const int ACTIVITY_NEXT_START_TIME_TEXT = 9001;
        public const int ACTIVITY_TOGGLE_UNIT_TIME_TEXT = 9002;
        public const int ACTIVITY_END_TIME_TEXT = 9003;
        public const int ACTIVITY_NEXT_BEGIN_TIME_TEXT = 9004;
    }
}
