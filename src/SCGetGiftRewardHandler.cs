/*
 * On success, if GiftBagWindow is open, sets its mRewards from the gift. The reward is applied
 * only when bRecive is set. Errors are shown through ShowMessageIgnoreSame. MainToolkit is
 * notified either way.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCGetGiftRewardHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return 11602;
	}

	public void Handle(Packet message)
	{
		var msg = message.Message as SCGetGiftReward;
		if(msg.Error == (int)ErrorCode.Success)
		{
			var win = WindowManager.Instance.findWindow("GiftBagWindow") as GiftBagWindow;
			if(win)
			{
				win.mRewards = TaskReward.GetRewards(msg.gift);
			}

			if(msg.bRecive)
				TaskManager.PutReward(msg.gift, false, null, "获取礼包");
	
		}
		else
		{
			MsgCenter.ShowMessageIgnoreSame(msg.Error);
		}
		MainToolkit.Instance.OnRecievedNetMsg (MessageID.SCGetGiftReward, msg.Error, msg);
	}
}
