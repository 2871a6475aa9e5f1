/// <summary>
/// Constants of the guild windows.
/// </summary>
public static class GangConst
{
	// The window closed when the player's guild is dismissed.
	public const string RETURN_WINDOW_ON_DISMISSION = "Sociaty";
}
