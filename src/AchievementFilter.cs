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
            // time limits are not required); so true keeps completed tasks and false keeps
            // unfinished ones.
            return !v.isComplete ^ MNetState && (v.LimitInTime || !IsLimitInTime);
        }
    }
}
