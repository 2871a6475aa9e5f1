/// <summary>
/// Event numbers that operating activities pass to the manager's toolkit and to player data
/// listeners.
/// </summary>
public static class TCallbackEvent
{
    public const int Player = 0;
    public const int ActivityStateChanged = (int)OperateActivityDelegateType.actvt_changed;
}
