namespace ElviTix.Sociaty
{
    /// <summary>
    /// Whether the player's gang has come from the server yet.
    /// </summary>
    public enum eLoadSociatyInfoStatus
    {
        None,
        Loaded,
    }
}
