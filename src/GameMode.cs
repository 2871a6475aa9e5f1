/// <summary>
/// The mode the current battle is played in; task triggers count per mode.
/// </summary>
public enum GameMode
{
	Normal,
	God_War,
	Peak_Duel,
}
