/// <summary>
/// Server types of the socket links under the name GHandler uses; the same numbers as
/// NetworkManager.ServerType.
/// </summary>
public enum ServerHandler
{
    PVP = 1,
    Game = 2,
    GuildBattle = 3,
}
