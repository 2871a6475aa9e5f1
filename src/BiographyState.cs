namespace com.elvitix.mo.message
{
    /// <summary>
    /// 传记节点状态, in the order a point goes through them; Enable, Begin, Over and Finished are the
    /// names the event flow uses for the same steps.
    /// </summary>
    public enum BiographyState
    {
        COVERT,
        LOCK,
        UNLOCK,
        UNLOCKED,
        TOUCHABLE,
        Enable = TOUCHABLE,
        ING,
        Begin = ING,
        SUCCEED,
        Over = SUCCEED,
        REACHED,
        COMPLETE,
        Finished = COMPLETE,
        CHAPTEREND,
    }
}
