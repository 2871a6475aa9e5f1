/// <summary>
/// The kind of a guild boss battle message: a notice to everyone, or one about the player.
/// </summary>
public enum GBMsgType
{
    NOTICE,
    SELF,
}
