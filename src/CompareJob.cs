using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;

/// <summary>
/// Orders hero IDs by the job and then the rank of their HeroBase rows, falling back to the IDs
/// themselves; an ID with no row sorts after one that has a row.
/// </summary>
public class CompareJob : IComparer<int>
{
    #region IComparer<int> 成员
    public int Compare(int x, int y)
    {
        HeroBase jobX = TableManager.GetInstance().GetData<HeroBase>(x);
        HeroBase jobY = TableManager.GetInstance().GetData<HeroBase>(y);
        if (jobX == null || jobY == null) {
            return jobX != null ? -1 : 1;
        }

        int compare = jobX.Job - jobY.Job;
        if (compare != 0) {
            return compare;
        }
        compare = jobX.Rank - jobY.Rank;
        if (compare != 0)
        {
            return compare;
        }
        compare = x - y;
        return compare;
    }
    #endregion
}
