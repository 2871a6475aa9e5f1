/// <summary>
/// The special game mode in force, if any.
/// </summary>
public enum GGameMode
{
	eGMT_NONE,
	eGMT_HOTWAR_BATTLE_MODE,
}
