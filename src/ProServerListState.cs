/// <summary>
/// State of a server region in the server list: closed, open, opening soon, or open for booking.
/// </summary>
public enum ProServerListState
{
	ProServerListState_Close = 0,
	ProServerListState_Open = 1,
	ProServerListState_PreOpen = 2,
	ProServerListState_PreBook = 3,
}
