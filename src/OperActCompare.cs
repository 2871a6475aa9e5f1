/*
 * Orders activities by ascending actOrder, and places a null entry after a non-null one.
 */
using System.Collections.Generic;

// 活动对象排序比较器
public class OperActCompare : IComparer<TOperateActivity>
{
    public int Compare(TOperateActivity lhs, TOperateActivity rhs)
    {
        if ( lhs == null || rhs == null )
            return ( lhs != null ) ? -1 : 1;

        return lhs.actOrder - rhs.actOrder;
    }
}
