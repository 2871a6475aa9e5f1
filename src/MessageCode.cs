/// <summary>
/// Result codes of server replies; CET_NONE is success.
/// </summary>
public enum MessageCode
{
    CET_NONE = 0,
}
