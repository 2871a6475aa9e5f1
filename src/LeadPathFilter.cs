/*
 * Keeps lead-path executors whose action type equals the action given to the constructor, or every
 * other executor when mMatch is true; only the constructor sets the action, since its property is
 * private.
 */
using LeadFilter=Filter<ItemPathWindow.LeadPathExecutor>;
public class LeadPathFilter : LeadFilter
{
    private ItemPathWindow.PathAction m_action;
    private bool m_match;

    public LeadPathFilter(ItemPathWindow.PathAction action, bool match)
    {
        match2Action = action;
        mMatch = match;
    }

    private ItemPathWindow.PathAction match2Action
    {
        get
        {
            return m_action;
        }
        set
        {
            m_action = value;
        }
    }

    public bool mMatch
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

    public override bool FilterTarget(ItemPathWindow.LeadPathExecutor t)
    {
        // Equality binds tighter than ^, so mMatch flips the comparison result.
        return t.mActionType == match2Action ^ mMatch;
    }
}
