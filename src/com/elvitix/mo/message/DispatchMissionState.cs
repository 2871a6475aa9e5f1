namespace com.elvitix.mo.message
{
    /// <summary>
    /// A dispatch mission's state as DispatchWindow sorts and filters missions: not started,
    /// running, finished (its reward waiting).
    /// </summary>
    public enum DispatchMissionState
    {
        DISPATCH_STATE_UNSTART = 0,
        DISPATCH_STATE_STARTED_ING = 1,
        DISPATCH_STATE_STARTED_END = 2,
    }
}
