/// <summary>
/// UIStat flag masks: the relogin mask is the in-game flag.
/// </summary>
public static class UIState
{
    public const ulong UI_MASK_RELOGIN = UIStat.ISINGAME;
}
