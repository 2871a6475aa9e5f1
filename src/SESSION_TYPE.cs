/// <summary>
/// Server types of the socket sessions, as NetworkManager's socket calls take them.
/// </summary>
public static class SESSION_TYPE
{
    public const int BATTLE = (int)SessionType.BATTLE;
    public const int LOGIC = (int)SessionType.LOGIC;
}
