/// <summary>
/// How the player logged in with the game's own account login (GGameLogic).
/// </summary>
public enum LoginType
{
    LOGIN,
    REGISTER,
    QUICK_LOGIN,
}
