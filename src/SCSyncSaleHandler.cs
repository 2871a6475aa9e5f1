/*
 * Applies a sale sync. On success it parses three comma-separated lists from SaleInfo and stores
 * the activity id, refresh count and reward count in SyncSaleManager. It updates the
 * remaining-count state only once server time reaches the stored update date, and refills the sale
 * window if that window is open. On failure it logs the code and shows a fixed message, and in
 * either case the reply is forwarded last.
 */
using UModule.Net;
using com.elvitix.mo.message;
using System;

public class SCSyncSaleHandler : IPacketHandler {

	public int GetOpcode() {
		return (int)MessageID.SCSyncSale;
	}

    public void Handle(Packet packet)
    {
        SCSyncSale _protocol = packet.data as SCSyncSale;     
        if (_protocol.RetCode == 0)
        {
            SaleInfo _info = _protocol.Info;
            // The three arrays are parsed independently, so their lengths can differ; each window
            // list below is filled from its own array.
            int[] _itemIndexArray = MainToolkit.StringToIntArray(_info.ItemIndex, ',', false);
            int[] _curPriceArray = MainToolkit.StringToIntArray(_info.CurPrice, ',', false);
            int[] _goodBuyArray = MainToolkit.StringToIntArray(_info.GoodIsBuy, ',', false);
            
            // These are static fields of SyncSaleManager, so they outlive this handler and are
            // overwritten by each successful sync.
            SyncSaleManager.m_curActivityId = _info.AcitivityId;
            SyncSaleManager.nextRefreshTime = _info.RefreshCount;
            int _syncSaleCount = _protocol.SyncSaleRewardCount;
            SyncSaleManager.UpdateSyncSale(_itemIndexArray, _curPriceArray, _goodBuyArray);
            SyncSaleManager.UpdateReward(_syncSaleCount);

            DateTime _curServerTime = DataManager.Instance.serverTime.servertime_;
            // The comparison is inclusive: a server time equal to m_activityUpdataDate already
            // triggers UpdateRedRemain.
            if (_curServerTime >= SyncSaleManager.m_activityUpdataDate)
            {
                SyncSaleManager.UpdateRedRemain(_syncSaleCount);
            }

            ActivitySalesWindow _syncSaleWindow = WindowManager.Instance.findWindow("ActivitySalesWindow") as ActivitySalesWindow;
            if (null != _syncSaleWindow)
            {
                // The lists are cleared first so the window holds exactly this sync's values
                // instead of appending them to the previous ones; Reload and UpdateRewardInfo then
                // run on the refilled lists.
                _syncSaleWindow.m_ItemIndexList.Clear();
                _syncSaleWindow.m_CurPriceList.Clear();
                _syncSaleWindow.m_GoodIsBuys.Clear();

                for (int i = 0; i < _itemIndexArray.Length; i++)
                {
                    _syncSaleWindow.m_ItemIndexList.Add(_itemIndexArray[i]);
                }

                for (int i = 0; i < _curPriceArray.Length; i++)
                {
                    _syncSaleWindow.m_CurPriceList.Add(_curPriceArray[i]);
                }

                for (int i = 0; i < _goodBuyArray.Length; i++)
                {
                    _syncSaleWindow.m_GoodIsBuys.Add(_goodBuyArray[i]);
                }

                _syncSaleWindow.Reload();
                _syncSaleWindow.UpdateRewardInfo();
            }
        }
        else
        {
            LogManager.GetInstance().LogError("同步打折商品信息失败：" + _protocol.RetCode);
            MsgCenter.ShowMessageIgnoreSame(5002);
        }
		
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCSyncSale, _protocol.RetCode, _protocol);
    }
}
