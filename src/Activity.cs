/*
 * Handles the server's replies about discounted sale goods: refreshing the list, buying one item,
 * claiming the extra reward, and a reset. On success, each list-carrying reply parses three
 * comma-separated strings from SaleInfo into int arrays and stores them in SyncSaleManager. If
 * ActivitySalesWindow is open, the handler also replaces the window's three lists with those
 * arrays. On failure, each handler logs the return code and shows message 5002. Every handler then
 * forwards the reply to MessageMgr.OnRecievedNetMsg whatever the result, so listeners see both
 * success and failure.
 */
using System.Collections.Generic;
using com.elvitix.mo.message;
using UModule.Net;

public class SCRefreshSaleHandler : IPacketHandler
{
    public int GetOpcode() { return 10618; }
    public void Handle(Packet pPacket)
    {
        SCRefreshSale rsp = pPacket.Body as SCRefreshSale;
        
        if (rsp.retCode == 0)
        {
            SaleInfo saleInfo = rsp.saleInfo;

            // The three arrays are parallel: item indexes, current prices and bought flags, one
            // entry per slot of the sale list.
            int[] itemIndexs = MainToolkit.StringToIntArray(saleInfo.itemIndexs, ',');
            int[] curPrices = MainToolkit.StringToIntArray(saleInfo.curPrices, ',');
            int[] isBuys = MainToolkit.StringToIntArray(saleInfo.isBuys, ',', false);

            // The timestamp is stored before the window check, so the cache gets it even when the
            // sales window is closed.
            SyncSaleManager.nextRefreshTimeStamp = saleInfo.nextRefreshTime;
            SyncSaleManager.nextRefreshTime = saleInfo.RefreshCount;

            ActivitySalesWindow window = WindowManager.Instance.findWindow("ActivitySalesWindow") as ActivitySalesWindow;
            if (null != window)
            {
                // The lists are cleared before filling so the window holds exactly the server's
                // entries; without the clear, new entries would be appended after the old ones.
                window.m_ItemIndexList.Clear();
                window.m_CurPriceList.Clear();
                window.m_GoodIsBuys.Clear();

                for (int i = 0; i < itemIndexs.Length; i++)
                {
                    window.m_ItemIndexList.Add(itemIndexs[i]);
                }

                for (int i = 0; i < curPrices.Length; ++i)
                {
                    window.m_CurPriceList.Add(curPrices[i]);
                }

                for (int i = 0; i < isBuys.Length; ++i)
                {
                    window.m_GoodIsBuys.Add(isBuys[i]);
                }

                // Reload runs only after all three lists are refilled, so it reads a consistent
                // set.
                window.Reload();

                // Attribute changes from a refresh are applied inside the window branch, so they
                // run only while the sales window is open.
                IList<AttStruct> attrs = rsp.attrs;
                for (int i = 0; i < attrs.Count; ++i)
                {
                    HeroToolkit.SetPlayerAttribute(attrs[i], false, "刷新打折商品");
                }
            }

            // The cache is updated whether or not the window is open, after the window has been
            // refilled.
            SyncSaleManager.UpdateSyncSale(itemIndexs, curPrices, isBuys);
        }
        else
        {
            LogManager.GetInstance().LogError("打折商品刷新失败:" + rsp.retCode);
            MsgCenter.ShowMessageIgnoreSame(5002);
        }
        //整体的打折商品物刷新
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCRefreshSale, rsp.retCode, rsp);
        
    }
}

public class SCBuySaleHandler : IPacketHandler
{
    public int GetOpcode() { return 10620; }
    public void Handle(Packet pPacket)
    {
        SCBuySale rsp = pPacket.Body as SCBuySale;

        if (rsp.retCode == 0)
        {
            SaleInfo saleInfo = rsp.saleInfo;

            int[] itemIndexs = MainToolkit.StringToIntArray(saleInfo.itemIndexs, ',');
            int[] curPrices = MainToolkit.StringToIntArray(saleInfo.curPrices, ',');
            int[] isBuys = MainToolkit.StringToIntArray(saleInfo.isBuys, ',', false);          

            SyncSaleManager.nextRefreshTimeStamp = (saleInfo.nextRefreshTime);

            ActivitySalesWindow window = WindowManager.Instance.findWindow("ActivitySalesWindow") as ActivitySalesWindow;
            if (null != window)
            {
                // The purchase sound plays only while the sales window is open. Unlike the refresh
                // and reset handlers, this one refills the lists but does not call Reload.
                AudioSystem.Instance.play(121, null, AudioSystem.SwitchType.Fade, null);
                
                window.m_ItemIndexList.Clear();
                window.m_CurPriceList.Clear();
                window.m_GoodIsBuys.Clear();


                for (int i = 0; i < itemIndexs.Length; i++)
                {
                    window.m_ItemIndexList.Add(itemIndexs[i]);
                }

                for (int i = 0; i < curPrices.Length; ++i)
                {
                    window.m_CurPriceList.Add(curPrices[i]);
                }

                for (int i = 0; i < isBuys.Length; ++i)
                {
                    window.m_GoodIsBuys.Add(isBuys[i]);
                }
            }

            // Rewards are granted only when the reply carries them.
            if (rsp.hasReward)
            {
                TaskManager.PutReward(rsp.rewards, false ,null, "购买打折物品");
            }

            SyncSaleManager.UpdateSyncSale(itemIndexs, curPrices, isBuys);
            // SalesCallback runs after UpdateSyncSale, so anything it triggers reads the
            // post-purchase data.
            SyncSaleManager.SalesCallback();

            //任务数据更新
            if (rsp.taskDataCount > 0)
            {
                TaskDataProvider.Instance.UpdateDatas(rsp.taskDatas);
            }

        }
        else
        {
            LogManager.GetInstance().LogError("打折物品购买错误:" + rsp.retCode);
            MsgCenter.ShowMessageIgnoreSame(5002);
        }
        //整批的打折商品物重新购买
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCBuySale, rsp.retCode, rsp);
    }
}

public class SCSaleRewardHandler : IPacketHandler
{
    public int GetOpcode() { return 10622; }
    public void Handle(Packet pPacket)
    {
        SCSaleReward rsp = pPacket.Body as SCSaleReward;

        if (rsp.retCode == 0)
        {
            // 玩家属性
            IList<AttStruct> attrList = rsp.attrList;
            for (int i = 0; i < attrList.Count; ++i)
            {
                HeroToolkit.SetPlayerAttribute(attrList[i], false, "购买");
            }

            ItemInfo pNewItem = rsp.item;
            // A count of zero or less means the item was spent; the amount is negated before use.
            // For example, a count of -3 calls UseItem with 3, and a count of 0 calls it with 0.
            if (pNewItem.count <= 0)
            {
                BagData.Instance.UseItem(pNewItem.itemId, null, -pNewItem.count);
                SDKManager.OnUseItem(pNewItem.itemId, -pNewItem.count, "打折物品额外奖励消耗");
            }
            else
            {
                BagData.Item item = DataManager.PlayerInstance.bag.AddItem(pNewItem);
                string str = string.Format("打折物品额外奖励(道具:{0} x{1})", item.config.name, pNewItem.count);
                SDKManager.OnGetItem(item, pNewItem.count, "打折物品额外奖励");
            }

            //红点更新
            SyncSaleManager.UpdateReward(1);
            SyncSaleManager.SalesCallback();

            ActivitySalesWindow window = WindowManager.Instance.findWindow("ActivitySalesWindow") as ActivitySalesWindow;
            if (null != window)
            {
                // The window's flag is set before UpdateRewardInfo so the redraw shows the reward
                // as claimed.
                window.m_IsGetReward = 1;
                window.UpdateRewardInfo();
            }

        }
        else
        {
            LogManager.GetInstance().LogError("打折物品额外奖励领取:" + rsp.retCode);
            MsgCenter.ShowMessageIgnoreSame(5002);
        }
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCSaleReward, rsp.retCode, rsp);
    }
}

public class SCResetSaleHandler : IPacketHandler
{
    public int GetOpcode() { return 30026; }
    public void Handle(Packet pPacket)
    {
        SCResetSale rsp = pPacket.Body as SCResetSale;

        if (rsp.retCode == 0)
        {
            SaleInfo saleInfo = rsp.saleInfo;

            int[] itemIndexs = MainToolkit.StringToIntArray(saleInfo.itemIndexs, ',');
            int[] curPrices = MainToolkit.StringToIntArray(saleInfo.curPrices, ',');
            int[] isBuys = MainToolkit.StringToIntArray(saleInfo.isBuys, ',', false);
            // One reward state feeds both the reward status and the red-dot count below.
            int rewardState = rsp.rewardState;
            SyncSaleManager.nextRefreshTimeStamp = saleInfo.nextRefreshTime;

            // Unlike the refresh handler, the reset handler updates the cache before touching the
            // window.
            SyncSaleManager.UpdateSyncSale(itemIndexs, curPrices, isBuys);
            SyncSaleManager.UpdateReward(rewardState);
            SyncSaleManager.UpdateRedRemain(rewardState);

            ActivitySalesWindow window = WindowManager.Instance.findWindow("ActivitySalesWindow") as ActivitySalesWindow;
            if (null != window)
            {
                window.m_ItemIndexList.Clear();
                window.m_CurPriceList.Clear();
                window.m_GoodIsBuys.Clear();

                for (int i = 0; i < itemIndexs.Length; i++)
                {
                    window.m_ItemIndexList.Add(itemIndexs[i]);
                }

                for (int i = 0; i < curPrices.Length; ++i)
                {
                    window.m_CurPriceList.Add(curPrices[i]);
                }

                for (int i = 0; i < isBuys.Length; ++i)
                {
                    window.m_GoodIsBuys.Add(isBuys[i]);
                }
                // Reload comes before UpdateRewardInfo, so the reward display is redrawn after the
                // goods list is rebuilt.
                window.Reload();
                window.UpdateRewardInfo();
            }
        }
        else
        {
            LogManager.GetInstance().LogError("GM指令重置信息失败：" + rsp.retCode);
            MsgCenter.ShowMessageIgnoreSame(5002);
        }
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCResetSale, rsp.retCode, rsp);
    }
}
