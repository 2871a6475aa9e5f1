/*
 * Keeps activity objects whose state shares any bit with the states given to the constructor, or,
 * when mMatch is true, those sharing none. A nonzero FeatureMask adds a precondition, checked
 * before the state test: the object's node info must share a bit with it.
 */
using ActStatFilter=Filter<ActivityObject>;
public class ActivityStateFilter : ActStatFilter
{
    private int m_state;
    private bool m_match;
    private int m_featureMask;

    public ActivityStateFilter(bool match, params ActivityStatement[] states)
    {
        for (int i = 0; i < states.Length; i++)
        {
            // States are ORed into one mask, so flags 1 and 4 give 5 and an object in either state
            // passes; with no states the mask stays 0 and the state test reduces to mMatch.
            m_state |= (int)states[i];
        }
        this.mMatch = match;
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

    public int mask { get { return FeatureMask; } set { FeatureMask = value; } }

    public int FeatureMask
    {
        get
        {
            return m_featureMask;
        }
        set
        {
            m_featureMask = value;
        }
    }

    public override bool FilterTarget(ActivityObject v)
    {
        if (v == null)
        {
            return false;
        }
        // A zero FeatureMask skips the feature check entirely.
        if (FeatureMask != 0)
        {
            if ((v.Node.Info.FeatureMask & FeatureMask) == 0)
            {
                return false;
            }
        }
        return ((int)v.State & m_state) != 0 ^ mMatch;
    }
}
