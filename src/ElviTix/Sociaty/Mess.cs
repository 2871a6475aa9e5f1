namespace ElviTix.Sociaty
{
    /// <summary>
    /// The message boxes the gang manager shows for join requests and their results.
    /// </summary>
    public enum Mess
    {
        GANG_SUCCESS,
        GANG_HASAPPLIED,
        GANG_CANTJOIN,
        GANG_APPLYALLFAIL,
    }
}
