/// <summary>
/// Keeps tasks whose State equals state4Test, or every other task when NotMatch is true; the key
/// goes to the base filter and null tasks are rejected.
/// </summary>
public class StatementFilter : Filter<BaseTask>
{
    private bool m_state;
    private TaskState m_match;

    public StatementFilter(string key) : base(key)
    {
        // Tests for TaskState.complish unless changed; NotMatch starts false, so tasks in that
        // state pass by default.
        state4Test = TaskState.complish;
    }

    public bool NotMatch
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

    public TaskState state4Test
    {
        get
        {
            return m_match;
        }
        set
        {
            m_match = value;
        }
    }

    public override bool FilterTarget(BaseTask t)
    {
        if (t == null)
        {
            return false;
        }
        else
        {
            return t.State == state4Test ^ NotMatch;
        }
    }
}
