/// <summary>
/// ConstDefinition rows the arena battle reads.
/// </summary>
public enum eConstDefineID
{
	PVP_CHAT_DELAY = 393,   // seconds before the arena chat opens again
}
