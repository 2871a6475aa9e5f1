/// <summary>
/// Splits tasks into visible and hidden ones: OnlyVisible true keeps the visible tasks, false keeps
/// the hidden ones, and null is rejected either way.
/// </summary>
public class TaskVisibleFilter : Filter<BaseTask>
{
    private bool m_state;

    public TaskVisibleFilter(bool state)
    {
        this.OnlyVisible = state;
    }

    public bool OnlyVisible
    {
        get
        {
            return m_state;
        }
        set
        {
            m_state = value;
        }
    }

    public override bool FilterTarget(BaseTask v)
    {
        if (v == null)
        {
            return false;
        }
        else
        {
            // Waiting tasks are hidden, a done task stays visible only while its parent's
            // mClaimableNodeNumber is 0, and any other state is visible.
            bool isVisible = v.State != TaskState.waitting && (v.State != TaskState.done || v.Parent.mClaimableNodeNumber == 0);
            return !isVisible ^ OnlyVisible;
        }
    }
}
