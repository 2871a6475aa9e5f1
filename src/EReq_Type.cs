/// <summary>
/// Kinds of the arena bet request (CSArenaPVP.reqType): ask for the current state, or place a bet.
/// </summary>
public enum EReq_Type
{
	EReq_Type_CurStatus = 0,
	EReq_Type_Bet,
}
