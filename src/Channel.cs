namespace com.elvitix.mo.message
{
    /// <summary>
    /// The login channel: the game's own account login (INSIDE) or a platform's (CSLogin's
    /// channel id).
    /// </summary>
    public enum Channel
    {
        NONE = -1,
        INSIDE = 0,
        WELTEVEL_HJ = 1,
        WELTEVEL_IOS = 2,
    }
}
