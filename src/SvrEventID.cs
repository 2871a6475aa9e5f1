/// <summary>
/// Reasons the client gives when it asks the server for a token (CSGetToken.reason): the arena
/// process manager starting.
/// </summary>
public enum SvrEventID
{
	AXE_PROCESSMGR_INI = 1,
}
