namespace ElviTix.Teleport
{
	/// <summary>
	/// Map kinds compared with GGameLogic.avn; no code enters a Meta map under a known code, so it
	/// has one no other entrance uses.
	/// </summary>
	public enum MapType
	{
		Meta = 393217,
	}
}
