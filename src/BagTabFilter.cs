/*
 * Decides which bag items appear on the tab selected by Index. An optional other_Filter, also
 * reachable as filter_on_equip, runs first and can reject an item before the tab rule;
 * m_equiplv_index is another name for Index.
 */
using System;

public class BagTabFilter : Filter<BagData.Item>
{
    private int m_index;
    private Filter<BagData.Item> other_Filter_fix;
    public bool m_show_ok;
    public int m_equiplv_index { get { return Index; } set { Index = value; } }
    public Filter<BagData.Item> filter_on_equip { get { return other_Filter; } set { other_Filter = value; } }

    public BagTabFilter(int index)
    {
        Index = index;
    }

    /// <summary>
    /// This constructor leaves Index at 0, the tab that also admits a null item.
    /// </summary>
    public BagTabFilter(string key):base(key)
    {
    }

    public int Index
    {
        get
        {
            return m_index;
        }
        set
        {
            m_index = value;
        }
    }

    public Filter<BagData.Item> other_Filter
    {
        get
        {
            return other_Filter_fix;
        }
        set
        {
            other_Filter_fix = value;
        }
    }

    public override bool FilterTarget(BagData.Item v)
    {
        BagData.Item item = v;
        if (item == null)
        {
            // A null entry is kept only on tab 0.
            return Index == 0;
        }
        if (other_Filter != null)
        {
            if (!other_Filter.FilterTarget(item))
            {
                return false;
            }
        }
        switch (Index)
        {
            // 背包  装备
            case 0:
                return BagData.Instance.HasItem(item);
            // 材料 可重叠物品
            case 1:
            case 4:
                // Tab 1 keeps every main prop; tab 4 also needs a positive pile limit, so a main
                // prop with PileLimit 0 shows on tab 1 but not on tab 4.
                return item.IsMainProp && (item.MainPropInfo.PileLimit > 0 || Index == 1);
            //crafting
            case 6:
                return item.CanCraft;
            //可售出物品
            case 2:
            case 5:
                return item.CanDelete;
            // 宝石
            case 3:
                return !item.IsEquipment && !item.CanDelete && !item.IsBuilding;
            case 7:
                return item.IsBuilding;
        }
        // Indexes without a case reject every item.
        return false;
    }
}
