/*
 * Orders hero choices by the job, then the rank, then the ID of their HeroBase table rows, all
 * ascending.
 */
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;

using ElviTix.TableUtility;

public class CompareChsHeroJob : IComparer<ChsHeroInfo>
{
    #region IComparer<ChsHeroInfo> 成员

    public int Compare(ChsHeroInfo x, ChsHeroInfo y)
    {
        // A null entry is looked up as hero ID 0, and the row found is read directly for Job, Rank
        // and ID.
        HeroBase hbX = ElviTix.TableUtility.TableManager.GetInstance().GetData<HeroBase>(x != null ? x.heroId : 0);
        HeroBase hbY = ElviTix.TableUtility.TableManager.GetInstance().GetData<HeroBase>(y != null ? y.heroId : 0);
        int compare = hbX.Job - hbY.Job;
        if (compare != 0)
        {
            return compare;
        }
        compare = hbX.Rank - hbY.Rank;
        if (compare != 0)
        {
            return compare;
        }
        compare = hbX.ID - hbY.ID;
        return compare;
    }
    #endregion
}
