/// <summary>
/// Window names the guild's panels close when the player leaves the guild; the hall and the
/// social panel are parts of the guild window.
/// </summary>
public static class WindowID
{
	public const string panelDefinedSocial = "Sociaty";
	public const string socHall = "Sociaty";
	public const string WID_GANG = "Sociaty";
}
