/// <summary>
/// Result codes of server replies; 0 is success, as every reply's Result.
/// </summary>
public enum NetMsgError
{
	NME_Succeed = 0,
}
