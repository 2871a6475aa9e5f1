/// <summary>
/// Window names the guild's panels close when the player leaves the guild: the guild window, and
/// the hall (a window of its own, opened from the guild window's hall building).
/// </summary>
public static class WindowID
{
	public const string panelDefinedSocial = "Sociaty";
	public const string socHall = "SociatyHall";
	public const string WID_GANG = "Sociaty";
}
