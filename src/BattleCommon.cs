/// <summary>
/// Battle modes a window picks before the hero choice.
/// </summary>
public static class BattleCommon
{
	public enum EGameMode
	{
		// The hero choice window tells the grave battle by its game type.
		Grave = GameType.GAME_TYPE_GRAVE,
	}
}
