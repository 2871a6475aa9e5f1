/// <summary>
/// Game data kinds of copy drop items; coin is the player attribute key player_coin (1002).
/// </summary>
public static class GCSV
{
	public enum GameDataType
	{
		PLAYER_COIN = 1002,
	}
}
