/*
 * Extends GridItem with one GoodsObject reference, read and written through virtual accessors that
 * subclasses may override.
 */
using UnityEngine;
using ElviTix.Manager;


public class GoodsGridItem : GridItem
{
    protected GoodsObject m_Goods;

    public GoodsGridItem()
        : base()
    {

    }

    public virtual GoodsObject GetGoods()
    {
        return m_Goods;
    }

    public virtual void SetGoods(GoodsObject goods)
    {
        m_Goods = goods;
    }

}
