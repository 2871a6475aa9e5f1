/*
 * Matches grid items by the name of their GameObject, handing the string test to a SampleStrFilter
 * built from the same key and match flag.
 */
using UnityEngine;

public class ArenaFilter : Filter<GridItem>
{
    private SampleStrFilter mFilter;

    public ArenaFilter(string key, bool match = false): base(key)
    {
        mFilter = new SampleStrFilter(key, match);
    }

    public string Key
    {
        set
        {
            mFilter.filterKey = value;
        }
    }

    public override bool FilterTarget(GridItem t)
    {
        // Without an inner filter every item passes.
        if (mFilter == null)
        {
            return true;
        }
        return mFilter.FilterTarget(t.gameObject.name);
    }
}
