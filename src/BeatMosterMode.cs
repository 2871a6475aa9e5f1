/// <summary>
/// Which monster the player is about to fight when a copy is locked.
/// </summary>
public enum BeatMosterMode
{
	NONE,
	RUINS_MOSTER,
}
