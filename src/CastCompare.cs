/*
 * Adapts a typed comparer to object arguments by casting both to T; a missing comparer or a
 * comparison that throws gives 0, and the exception is logged.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using com.galtavex.proto;

public class CastCompare<T> : IComparer<object>
{
    private IComparer<T> mComparer;

    public CastCompare(IComparer<T> comparer) 
    {
        Comparer = comparer;
    }

    public IComparer<T> Comparer 
    {
        get { return mComparer; }
        set { mComparer = value; }
    }

    #region IComparer<object> 实现

    public int Compare(object ax, object by)
    {
        if (Comparer == null) {
            return 0;
        }
        int compare = 0;
        try {
            // An argument of the wrong type makes the cast throw, which lands in the catch.
            compare = Comparer.Compare((T)ax, (T)by);
        } catch (System.Exception ex) {
            LogManager.GetInstance().LogException(ex.Message, ex);
        }
        return compare;
    }
    #endregion
}
