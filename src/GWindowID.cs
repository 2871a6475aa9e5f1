/// <summary>
/// Windows that a finished fight returns to (GGameLogic.nextForwardWID); 0 is none.
/// </summary>
public enum GWindowID
{
	FightFBWindow = 1,
}
