/// <summary>
/// The arena server's refusals of a match request (the reply's ret, also shown as a message id).
/// </summary>
public enum ARN_API_AccessReturn
{
	ERR_CLIENT_PVP_timesLimit = 1,
	ERR_CLIENT_PVP_MULTI_MATCH,
}
