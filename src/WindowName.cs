/// <summary>
/// Window names the guild's panels use.
/// </summary>
public static class WindowName
{
	public const string SociatyType = "Sociaty";
}
