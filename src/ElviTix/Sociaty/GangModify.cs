namespace ElviTix.Sociaty
{
    /// <summary>
    /// How a member update changes the roster: a member whose title falls to NONE has quit.
    /// </summary>
    public enum GangModify
    {
        update,
        quit,
    }
}
