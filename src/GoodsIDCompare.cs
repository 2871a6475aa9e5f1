/*
 * Sorts goods by data ID, ascending by default; DESC or the constructor flag sets mSortOrder to -1
 * for descending.
 */
using System.Collections.Generic;
using ElviTix.TableUtility;
using ElviTix.Manager;

public class GoodsIDCompare : IComparer<GoodsObject>
{
    private int mSortOrder = 1;

    public GoodsIDCompare()
    {
    }

    public GoodsIDCompare(bool desc)
    {
        this.mSortOrder = (!desc) ? 1 : -1;
    }

    public bool DESC
    {
        get
        {
            return this.mSortOrder == -1;
        }
        set
        {
            this.mSortOrder = (!value) ? 1 : -1;
        }
    }

    public int Compare(GoodsObject a, GoodsObject b)
    {
        if (a == null || b == null)
        {
            return 0;
        }
        // For example, IDs 7 and 3 give 4 ascending or -4 descending; a null on either side gives
        // 0.
        return ((a.mGoodsData.ID - b.mGoodsData.ID) * this.mSortOrder);
    }
}
