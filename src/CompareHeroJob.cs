/*
 * Orders actors by job, then hero rank, then actor ID, all ascending; a null sorts after a
 * non-null actor.
 */
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using com.galtavex.proto;

public class CompareHeroJob : IComparer<ActorData>
{
    #region IComparer<ActorData> 成员
    public int Compare(ActorData x, ActorData y)
    {
        if (x == null || y == null) {
            return x != null ? -1 : 1;
        }

        int compare = (int)x.mJob - (int)y.mJob ;
        if (compare != 0)
        {
            return compare;
        }

		compare = x.mHeroBase.Rank - y.mHeroBase.Rank;
		if (compare != 0)
		{
			return compare;
		}

        // Actor ID is the final tie-breaker; for example, IDs 4 and 9 give -5.
        compare = x.mId - y.mId;
        return compare;
    }
    #endregion
}
