/*
 * Applies a special-shop purchase reply: on a zero ret it replays the BuyResult into player
 * attributes, bag and tasks, then resynchronises that single goods entry as a hero-shop item; on
 * any other ret it logs and shows the ret code as a message, and it always notifies MainToolkit
 * last.
 */
using System;
using Net;
using com.elvitix.mo.message;
using UModule.Net;
using ElviTix.Manager;

public class SCBuySpecialRetHandler : IPacketHandler
{
	#region IPacketHandler Members

	public Int32 GetOpcode()
	{
		return 10608;
	}

    public void Handle(Packet packet)
    {
        var body = packet.body as SCBuySpecialRet;

		if (body.ret == 0)
		{
            if (body.opRetValid)
            {
                BuyResult buyResult = body.opRet;
                for (int i = 0; i < buyResult.playerAttCount; i++)
                {
                    HeroToolkit.SetPlayerAttribute(buyResult.GetPlayerAtt(i), false, "购买物品");
                }
                for (int i = 0; i < buyResult.itemCount; i++)
                {
                    ItemInfo itemInfo = buyResult.GetItemInfo(i);
                    // Negative counts remove items: itemNum -2 uses 2 of that itemId; other counts
                    // are added.
                    if (itemInfo.itemNum < 0)
                    {
                        int invalidItemId = BagData.Instance.UseItem(itemInfo.itemId, null,
                            -itemInfo.itemNum, true);
                    }
                    else
                    {
                        BagData.Instance.AddItem(itemInfo);
                    }
                }
                for (int i = 0; i < buyResult.equipmentCount; i++)
                {
                    EquipmentInfo equipInfo = buyResult.GetEquipmentInfo(i);
                    BagData.Item pItem = BagData.Instance.AddItem(equipInfo);
                }
                if (buyResult.updTaskCount > 0)
                {
                    TaskDataProvider.Instance.UpdateDatas(buyResult.updTask);
                }
                // Unlike the table-shop reply, body-level task updates are applied here only when
                // opRet is valid.
                if (body.updTaskCount > 0)
                {
                    TaskDataProvider.Instance.UpdateDatas(body.updTask);
                }
			}
            else
            {
                LogManager.GetInstance().LogError("购买物品返回正确码却没有返回购买结果.");
            }
            // This FindGoods overload returns a Goods; when it returns null the resync is skipped,
            // otherwise it is wrapped in a one-item list and synced with the HERO_SHOP type.
            Goods goods = GoodsManager.Instance.FindGoods(body.goodsId, true);
            if (goods != null)
            {
                var goodsList = new System.Collections.Generic.List<Goods>();
                goodsList.Add(goods);

                GoodsManager.Instance.SyncNormalShopAttribute(goodsList, new int[] { (int)GoodsProperty.TYPE.HERO_SHOP }, null);
            }
        }
        else
        {
            LogManager.GetInstance().LogError("购买错误:" + body.ret);
            MsgCenter.ShowMessage(body.ret);
        }

        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCBuySpecialRet, body.ret, body);
	}

	#endregion
}
