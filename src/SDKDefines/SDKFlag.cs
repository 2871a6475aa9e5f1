namespace SDKDefines
{
    /// <summary>
    /// State of the platform SDK: channel ready, signed in, identity checked by the game server.
    /// </summary>
    [System.Flags]
    public enum SDKFlag
    {
        none = 0,
        channel_ready = 1,
        login_ok = 2,
        identify = 4,
        identify_ok = 8,
        identify_failed = 16,
    }
}
