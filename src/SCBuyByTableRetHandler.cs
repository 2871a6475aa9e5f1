/*
 * Applies a table-shop purchase reply: on a zero m_ret it looks up the goods, replays the
 * BuyResult into player attributes, bag, tasks and artifacts, then bumps the goods' purchase
 * counters, and in every case forwards the reply to MainToolkit.
 */
using System;
using LuaInterface;
using tordelix.mgs.message;
using Net;

using UModule.Net;
using ElviTix.Manager;
using com.elvitix.mo.message;
public class SCBuyByTableRetHandler : IPacketHandler
{
    #region IPacketHandler Members

    public Int32 GetOpcode()
    {
        return 10606;
    }

    public void Handle(Packet packet)
    {
        var body = packet.body as SCBuyByTableRet;

        if (body.m_ret == 0)
        {
            GoodsObject goods = GoodsManager.Instance.FindGoods(body.goodsId);
            if (body.opRetValid)
            {
                // Price types 0 and 1 play no sound; any other type plays audio 121.
                if (goods.price.type != 0 && goods.price.type != 1)
                {
                    AudioSystem.Instance.play(121, null, AudioSystem.SwitchType.Fade, null);
                }
                BuyResult buyResult = body.opRet;
                for (int i = 0; i < buyResult.playerAttCount; i++)
                {
                    HeroToolkit.SetPlayerAttribute(buyResult.GetPlayerAtt(i), false, "购买物品");
                }
                for (int i = 0; i < buyResult.itemCount; i++)
                {
                    ItemInfo itemInfo = buyResult.GetItemInfo(i);
                    // A negative itemNum means the item was spent: itemNum -3 calls UseItem for 3
                    // of that itemId, while 0 or more is added to the bag.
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
                for (int i = 0; i < buyResult.artifactCount; i++)
                {
                    ArtifactInfo artifactInfo = buyResult.artifactInfoList[i];
                    if (artifactInfo != null)
                    {
                        ArtifactManager.Instance.Update(artifactInfo);
                    }
                }
            }
            else
            {
                LogManager.GetInstance().LogError("购买物品返回正确码却没有返回购买结果.");
            }
            // Task updates carried on the reply body are applied whether or not opRet was valid,
            // after any carried in the BuyResult.
            if (body.updTaskCount > 0)
            {
                TaskDataProvider.Instance.UpdateDatas(body.updTask);
            }
            TaskDataProvider.Instance.NotifyBuyGoods(goods);

            // times counts every successful purchase; amount is reduced only for goods with a
            // runtimeLimit, e.g. amount 5 becomes 4.
            goods.times++;
            if (goods.runtimeLimit != null) goods.amount--;
        }

        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCBuyByTableRet, body.m_ret, body);
    }

    #endregion
}
