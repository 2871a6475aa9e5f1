/*
 * Handles recharge-order replies: the order list, one acknowledged order and the product list,
 * each stored in the OrderManager singleton on a zero ret and always forwarded to MainToolkit.
 * Order changes are also announced through OrderManager's message center, and the acknowledgement
 * reply drives the SDK recharge call, reward grant, message and player attribute sync.
 */
using System;
using xc.engine;
using com.elvitix.mo.message;
using UModule.Net;

public class SCGetOrdersHandler : IPacketHandler
{
    #region IPacketHandler
    public Int32 GetOpcode()
    {
        return 11703;
    }
    public void Handle(Packet packet)
    {
        SCGetOrders val = packet.body as SCGetOrders;
        LogHelper.Log("get order:" + Strings.DescriptObject(val));
        if (val.ret == 0)
        {
            OrderManager.Instance.UpdateOrders(val.orderList);
            OrderManager.Instance.mMessageCenter.NotifyEvent((int)OrderManager.OrderMessageCenter.OrderMessage.MSG_UPDATE_ORDERS, null);            
        }

        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetOrders, val.ret, val);
    }
    #endregion
}
public class SCAcknowledgeOrderHandler : IPacketHandler
{
    #region IPacketHandler
    public Int32 GetOpcode()
    {
        return 11705;
    }
    public void Handle(Packet packet)
    {
        SCAcknowledgeOrder val = packet.body as SCAcknowledgeOrder;
        LogHelper.Log("acknowledge order:" + Strings.DescriptObject(val));
        if (val.ret == 0)
        {
            // The SDK recharge report and the new-finished-order event fire only when UpdateOrder
            // returns an order in finished state; the update-orders event fires for every
            // successful acknowledgement.
            OrderManager.OrderObject order = OrderManager.Instance.UpdateOrder(val.orderInfo);
            if (order != null && order.state == OrderState.finished)
            {
                SDKManager.OnPlayerRecharge(order.payMoney);
            }
            // charge is read before PutReward and again after it; if it goes from 100 to 160,
            // count is declared as 60.
            int changeValue = PlayerManager.GetInstance().charge;
            TaskManager.PutReward(val.rewardList, false, null, "充值所得");
            if (order != null && order.state == OrderState.finished)
            {
                OrderManager.Instance.mMessageCenter.NotifyEvent((int)OrderManager.OrderMessageCenter.OrderMessage.MSG_NEW_FINISHED_ORDER, order);
            }
            OrderManager.Instance.mMessageCenter.NotifyEvent((int)OrderManager.OrderMessageCenter.OrderMessage.MSG_UPDATE_ORDERS, null);           
            if (order != null)
                UIParamsPool.params1.Declare("productId", order.productId);
            UIParamsPool.params1.Declare("count", PlayerManager.GetInstance().charge - changeValue);
            MsgCenter.ShowMessage((int)MsgCenter.MessageCommon.RECIVED_CHARGE);            
            HeroToolkit.SyncPlayerAtt(null, new PlayerAttType[] { PlayerAttType.player_charge_amount, PlayerAttType.player_charge_diamon });            
        }
        else
        {
            // On failure, an order info with a third-party order ID updates that one order;
            // otherwise every order is downloaded again with the stored update handler.
            if (val.orderInfo != null && !string.IsNullOrEmpty(val.orderInfo.thirdOrderId))
            {
                OrderManager.Instance.UpdateOrder(val.orderInfo);
            }
            else
            {
                OrderManager.Instance.DownloadAllOrders(OrderManager.Instance.mReqHandleUpdateOrder);
            }
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCAcknowledgeOrder, val.ret, val);
    }
    #endregion
}
public class SCGetProductHandler : IPacketHandler
{
    #region IPacketHandler
    public Int32 GetOpcode()
    {
        return 11708;
    }
    public void Handle(Packet packet)
    {
        SCGetProductInfo val = packet.body as SCGetProductInfo;
        if (val.ret == 0)
        {
            OrderManager.Instance.InitProduct(val);
        }        
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetProductInfo, val.ret, val);
    }
    #endregion
}
