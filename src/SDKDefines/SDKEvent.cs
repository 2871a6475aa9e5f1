namespace SDKDefines
{
    /// <summary>
    /// The platform SDK step that an error event tells of (sent with CallbackType.error).
    /// </summary>
    public enum SDKEvent
    {
        initPlatform,
        login,
    }
}
