/// <summary>
/// Events that operating activity tasks pass to the manager's toolkit: a completed task changes its
/// activity's state, so state listeners (mask 4) refresh.
/// </summary>
public static class TaskEvent
{
    public const int TaskCompelete = (int)OperateActivityDelegateType.actvt_changed;
}
