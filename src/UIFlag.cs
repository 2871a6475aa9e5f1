/// <summary>
/// UIStat flags by name: Loading is set while the game's data is still arriving.
/// </summary>
public enum UIFlag : ulong
{
    Loading = 0x2, // UIStat.WAITINGEGAMEENTERED
}
