/// <summary>
/// Accepts an activity whose groupType equals groupID or, when outgroup is set, one whose groupType
/// differs from it. A null target is always rejected.
/// </summary>
public class OperActFilterByGroup : IFilter<TOperateActivity>
{
    private bool m_outgroup = false;
    private int m_groupID = 0;

    public OperActFilterByGroup ()
    {
        
    }

    public OperActFilterByGroup( int groupID, bool outgroup=false)
    {
        this.groupID = groupID;
        this.outgroup = outgroup;
    }

    public bool outgroup
    {
        set{ m_outgroup = value; }
        get{ return m_outgroup; }
    }

    public int groupID
    {
        set{ m_groupID = value; }
        get{ return m_groupID; }
    }

    public bool FilterTarget(TOperateActivity target)
    {
        if ( target == null )
            return false;

        // == binds tighter than ^, so outgroup flips the match: groupID 3 with outgroup true
        // accepts group 5 and rejects group 3.
        return target.groupType == m_groupID ^ m_outgroup;
    }
}
