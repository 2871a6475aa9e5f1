/// <summary>
/// UIStat flags that the hero windows keep.
/// </summary>
public static class UIKeeper
{
    /// <summary>
    /// Set while the hero list is open to raise heroes with experience items (the flag the hero
    /// list items read as 2048).
    /// </summary>
    public const ulong RaiseOpenedFlag = 2048ul;
}
