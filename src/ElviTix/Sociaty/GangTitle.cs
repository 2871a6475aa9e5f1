namespace ElviTix.Sociaty
{
    /// <summary>
    /// 公会职衔, as the server sends it in gang_title.
    /// </summary>
    public enum GangTitle
    {
        NONE,
        PRESIDENT,
        VP,
        MEMBER,
    }
}
