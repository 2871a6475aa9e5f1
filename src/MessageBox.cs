/// <summary>
/// Message ids of the message boxes that MsgCenter opens.
/// </summary>
public static class MessageBox
{
    public static class MessageID
    {
        public const int RewardBox = 9601;
    }
}
