namespace com.elvitix.mo.message
{
    /// <summary>
    /// Message ids of the hints the gem plan and the fragment exchange show (MsgCenter). Numbered
    /// in order from 1.
    /// </summary>
    public enum SubMsgType
    {
        SMT_LowLevel = 1,
        SMT_InvalidCompose,
    }
}
