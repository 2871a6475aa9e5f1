/// <summary>
/// UIStat flag masks: the relogin mask is the in-game flag, which survives a relogin's reset.
/// </summary>
public static class UIState
{
    public const ulong UI_MASK_RELOGIN = 0x20; // UIStat.ISINGAME
}
