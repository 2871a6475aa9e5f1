namespace com.elvitix.mo.message
{
    /// <summary>
    /// Kinds of task data that CSGetDatas asks for; its mask is the OR of them.
    /// </summary>
    public enum DataMask
    {
        HSData = 1,
        DSData = 1 << 1,
        ACHState = 1 << 2,
        MissionState = 1 << 3,
    }
}
