namespace ElviTix.Sociaty
{
    /// <summary>
    /// UIStat flags of the guild's red dots.
    /// </summary>
    public enum UIStatsRedDot : uint
    {
        // Set when the player was kicked out of the gang.
        isKick = 0x40000000,
    }
}
