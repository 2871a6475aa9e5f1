/*
 * Lets an object comparer serve as a typed one by passing both values straight through; without a
 * comparer, every pair counts as equal.
 */
using System.Collections.Generic;
using ElviTix.TableUtility;


public class GeneralCompare<T>: IComparer<T> 
{
    private IComparer<object> mComparer;

    public GeneralCompare(){}

    public IComparer<object> Comparer
    {
        get { return mComparer; }
        set { mComparer = value; }
    }


    #region IComparer<T> 成员

    public int Compare(T x, T y)
    {
        if(Comparer != null) {
            return Comparer.Compare(x, y);
        }
        return 0;
    }

    #endregion
}
