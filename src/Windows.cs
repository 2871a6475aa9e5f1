/// <summary>
/// Window names the guild's power panel uses.
/// </summary>
public static class Windows
{
	public const string NAME_SOCIETY = "Sociaty";
}
