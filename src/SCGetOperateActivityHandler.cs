/*
 * Handles operate-activity replies: the activity list with its flag bits, activity rewards,
 * foundation purchases, promotion attribute sync and purchases, and HaoTian tower draws. Each
 * handler applies its changes through OperateActivityManager, TaskManager, TaskDataProvider or
 * PromotionActivity mostly only on a zero return code, shows the code through
 * MsgCenter.ShowMessageIgnoreSame on most failures, and always ends by notifying MainToolkit.
 */
using System;

using UModule.Net;
using com.elvitix.mo.message;
using System.Collections.Generic;

public class SCGetOperateActivityHandler : IPacketHandler
{
    #region IPacketHandler
    public Int32 GetOpcode()
    {
        return 11804;
    }
    public void Handle(Packet packet)
    {
        SCGetOperateActivity val = packet.body as SCGetOperateActivity;
        if (val.retCode == 0)
        {
            if (val.hasFlag)
            {
                // The flag value's bytes are wrapped in a BitBuffer, and every position from
                // size-1 down to 0 is copied to the same index of the task data stored under "AS";
                // with size 32 that writes indices 31 to 0.
                BitBuffer buffer = new BitBuffer(val.flag.ToByteArray(), 8 * 4);
                var optFlags = TaskDataProvider.Instance.taskDatas["AS"] as IntArrayData;
                for (int i = buffer.size - 1; i >= 0; i--)
                {
                    optFlags.SetData(i, (int)buffer.GetValue(i));
                }
            }
            // InitWith runs after the flag copy, whether or not a flag was sent.
            OperateActivityManager.Instance.InitWith(val);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetOperateActivity, val.retCode, val);
    }
    #endregion
}

public class SCGetOARewardHandler : IPacketHandler
{
    #region IPacketHandler
    public Int32 GetOpcode()
    {
        return 11806;
    }
    public void Handle(Packet packet)
    {
        SCGetOAReward val = packet.body as SCGetOAReward;
        if (val.ret == 0)
        {
            // Rewards are granted and task data updated before GetRewardOK is called for the
            // activity.
            TaskManager.PutReward(val.rewardList, true, null, "活动所得");
            if (val.updTaskCount > 0)
            {
                TaskDataProvider.Instance.UpdateDatas(val.updTask);
            }
            OperateActivityManager.Instance.GetRewardOK(val.activity);
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(val.ret);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetOAReward, val.ret, val);
    }
    #endregion
}

public class SCBuyFoundationHandler : IPacketHandler
{
    #region IPacketHandler
    public Int32 GetOpcode()
    {
        return 11808;
    }
    public void Handle(Packet packet)
    {
        SCBuyFoundation val = packet.body as SCBuyFoundation;
        if (val.ret == 0)
        {
            TaskManager.PutReward(val.rewardList, true, null, "购买基金活动包");
            if (val.updTaskCount > 0)
            {
                TaskDataProvider.Instance.UpdateDatas(val.updTask);
            }
            // On success message 298 is shown instead of a result code.
            MsgCenter.ShowMessageIgnoreSame(298);
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(val.ret);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetOAReward, val.ret, val);
    }
    #endregion
}

public class SCSyncPromotionAttrHandler : IPacketHandler
{
    #region IPacketHandler
    public Int32 GetOpcode()
    {
        return 11811;
    }
    public void Handle(Packet packet)
    {
        SCSyncPromotionAttr val = packet.body as SCSyncPromotionAttr;
        if (val.ret == 0)
        {            
            PromotionActivity.SyncSpecialAttr(val);
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(val.ret);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCSyncPromotionAttr, val.ret, val);
    }
    #endregion
}

public class SCBuyPromotionHandler : IPacketHandler
{
    #region IPacketHandler
    public Int32 GetOpcode()
    {
        return 11813;
    }
    public void Handle(Packet packet)
    {
        SCBuyPromotion val = packet.body as SCBuyPromotion;
        if (val.ret == 0)
        {
            // The bought count changes only when the reply has both shop-attribute fields; rewards
            // are granted independently when present.
            if (val.hasShopAttrReply && val.hasShopAttrRet)
            {
                PromotionActivity.UpdateGoodsBoughtCount(val.actId, val.actInstId);
            }
            if (val.hasReward)
            {
                TaskManager.PutReward(val.rewardList, true, null, "限时促销活动购买");
            }
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(val.ret);
        }

        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCBuyPromotion, val.ret, val);
    }
    #endregion
}

public class SCHaoTianExploreHandler : IPacketHandler
{
    #region IPacketHandler
    public Int32 GetOpcode()
    {
        return 11815;
    }
    public void Handle(Packet packet)
    {
        SCHaoTianExplore val = packet.body as SCHaoTianExplore;
        HaoTianTower tower = OperateActivityManager.Instance.FindActivityWithType<HaoTianTower>(global::ActivityInfo.LogicType.HAOTIAN_TOWER);
        // leftTimes is stored before the ret check, so a failed draw still updates the remaining
        // count when the server sends it.
        if (val.hasLeftTimes)
        {
            OperateActivityManager.Instance.leftTimes = val.leftTimes;
        }        
        if (val.ret == 0)
        {
            // showWaiting is cleared while the reward is applied and shown, then set to true again
            // at the end of this branch.
            GRoot.Instance.showWaiting = false;
            if (val.hasLeftTimes)
            {
                OperateActivityManager.Instance.leftTimes = val.leftTimes;
            }
            // A successful draw with no registered tower creates and registers one, so later
            // lookups by HAOTIAN_TOWER find it.
            if (tower == null)
            {
                tower = new HaoTianTower();
                OperateActivityManager.Instance.AddActivity(tower);
            }
            tower.UpdateData(val);
            List<TaskReward> rewards = new List<TaskReward>();
            // PutReward fills the rewards list, which is then handed to the window with the drawn
            // reward ID; if the window is not open nothing is displayed.
            TaskManager.PutReward(val.rewardList, false, rewards, "昊天塔抽奖");
            HaoTianWindow win = WindowActor.Instance.GetWindow("HaoTian") as HaoTianWindow;
            if (win)
            {
                win.DisplayReward(val.haotianRewardId, rewards);
            }
            GRoot.Instance.showWaiting = true;
        }
        else
        {
            if (tower != null)
            {
                tower.UpdateData(val);
            }
            MsgCenter.ShowMessageIgnoreSame(val.ret);
            HaoTianWindow win = WindowActor.Instance.GetWindow("HaoTian") as HaoTianWindow;
            // On failure an existing tower still takes the data, and an open window gets reward 0
            // with a null list.
            if (win)
            {
                win.DisplayReward(0, null);
            }
        }

        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCHaoTianExplore, val.ret, val);
    }
    #endregion
}
