/*
 * Keeps activity objects whose Type equals MatchType, or, with mMatch set, every object of another
 * type; null objects are rejected in both modes.
 */
using System;

using ActTypeFilter=Filter<ActivityObject>;
public class ActivityTypeFilter : ActTypeFilter
{
    private ActivityType m_type;
    private bool m_match;

    public ActivityTypeFilter(ActivityType type, bool match)
    {
        this.MatchType = type;
        mMatch = match;
    }

    public ActivityType MatchType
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

    public override bool FilterTarget(ActivityObject v)
    {
        if (v == null)
        {
            return false;
        }
        // The equality is evaluated first and then XORed with mMatch, so false keeps matches and
        // true keeps the rest.
        return v.Type == MatchType ^ mMatch;
    }
}
