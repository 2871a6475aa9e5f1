/// <summary>
/// Keeps activity nodes whose refresh cycle equals match2Type, or those whose cycle differs when
/// notMatch is true. refreshType is a second name for match2Type, and null nodes are rejected in
/// both modes.
/// </summary>
public class ActivityRefreshTypeFilter : Filter<ActivityNode>
{
    private TimeCycle m_type;
    private bool m_match;

    public ActivityRefreshTypeFilter(bool match, TimeCycle type)
    {
        match2Type = type;
        notMatch = match;
    }

    public TimeCycle refreshType { get { return match2Type; } set { match2Type = value; } }

    public TimeCycle match2Type
    {
        get
        {
            return m_type;
        }
        set
        {
            m_type = value;
        }
    }

    public bool notMatch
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

    public override bool FilterTarget(ActivityNode v)
    {
        if (v == null)
        {
            return false;
        }
        // Equality binds tighter than ^, so notMatch flips the comparison; the constructor fills
        // notMatch from its match argument.
        return v.refreshType == match2Type ^ notMatch;
    }
}
