/*
 * Applies shop attribute sync replies: on a zero ret each ShopAttResult updates one goods entry,
 * and the reply is always forwarded to MainToolkit.
 */
using System;
using LuaInterface;
using Net;

using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.Manager;

public class SCSyncShopAttRetHandler : IPacketHandler
{
    #region IPacketHandler Members

    public Int32 GetOpcode()
    {
        return 10604;
    }

    public void Handle(Packet packet)
    {
        var syncAttrs = packet.body as SCSyncAttShopRet;

        if (syncAttrs.ret == 0)
        {
            for (int i = 0; i < syncAttrs.shopAttrCount; i++)
            {
                ShopAttResult attrs = syncAttrs.GetShopAttArray(i);
                // goodsIndexId takes precedence: a positive value looks up a GoodsObject,
                // otherwise a positive shopGoodsId looks up a Goods; entries with both at 0 or
                // below, or with no match, are skipped.
                if (attrs.goodsIndexId > 0)
                {
                    GoodsObject goods = GoodsManager.Instance.FindGoods(attrs.goodsIndexId);
                    if (goods != null)
                    {
                        goods.UpdateInfo(attrs.shopAttr);
                    }
                }
                else if (attrs.shopGoodsId > 0)
                {
                    Goods goods = GoodsManager.Instance.FindGoods(attrs.shopGoodsId, true);
                    if (goods != null)
                    {
                        goods.UpdateInfo(attrs.shopAttr);
                    }
                }
            }
        }

        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCSyncAttShopRet, syncAttrs.ret, syncAttrs);
    }

    #endregion
}
