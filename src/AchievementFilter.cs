public class AchievementFilter : Filter<BaseTask>
{
    private bool m_state;
    private bool m_LimitInTime;

    public AchievementFilter()
    {
        m_state = true;
    }

    public AchievementFilter(bool state) : this(state, false)
    {
    }

    public AchievementFilter(bool state, bool limit)
    {
        m_state = state;
        m_LimitInTime = limit;
    }

    public bool MNetState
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

    public bool IsLimitInTime
    {
        get
        {
            return m_LimitInTime;
        }
        set
        {
            m_LimitInTime = value;
        }
    }

    public override bool FilterTarget(BaseTask v)
    {
        if (null == v)
        {
            return false;
        }
        else
        {
            // Operator precedence makes this (isComplete != MNetState) && (task is time-limited or
            // time limits are not required); isComplete is the task's achievement mark, so true
            // keeps achievements and false keeps the other tasks.
            return !v.isComplete ^ MNetState && (v.LimitInTime || !IsLimitInTime);
        }
    }
}
