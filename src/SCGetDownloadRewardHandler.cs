/*
 * Handles the download-reward reply. On success it applies the reward only when bIsReceive is set,
 * refreshes tasks and closes DownloadWindow if it is open. It then shows a reward display built
 * from table data rather than from the message. On error it shows the message.
 */
using UnityEngine;
using com.elvitix.mo.message;
using UModule.Net;

public class SCGetDownloadRewardHandler : IPacketHandler
{

	public int GetOpcode()
	{
		return 10334;
	}


	public void Handle(Packet message)
	{
		var msg = message.Message as SCGetDownloadReward;
		if(msg.Error == (int)ErrorCode.Success)
		{
			if(msg.bIsReceive)
			{
				PutReward(msg.receiveReward);
			}
			TaskDataProvider.Instance.UpdateDatas(msg.taskItem);

            Window downloadWin = WindowManager.Instance.findWindow("DownloadWindow");
            if (downloadWin != null)
                downloadWin.closeWindow();
			// Row 281's downLoadReward field gives the key of the JsonRward row, whose reward
			// entries become the displayed TaskReward array, one per entry.
			ElviTix.TableUtility.ConstDefinition cOnstData = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ConstDefinition>(281);;
			ElviTix.TableUtility.JsonRward ward = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.JsonRward>(cOnstData.downLoadReward);
			TaskReward[] reward = new TaskReward[ward.reward.Length];
			for(int ri=0;ri<ward.reward.Length;++ri)
			{
				reward[ri] = TaskReward.NewReward(ward.reward[ri]);
			}
			RewardDisplayWindow.showReward( reward );
		}
		else
		{
			MsgCenter.ShowMessage(msg.Error);
		}
	}

	// 领取奖励物品
	private void PutReward(RewardMsg reward)
	{
		// 玩家属性
		for (int i = 0; i < reward.lAttDataCount; i++)
		{
			AttStruct att = reward.GetPlayerAttArray(i);
			HeroToolkit.SetPlayerAttribute(att, false, "下载奖励");
		}
		
		// 物品
		for (int i = 0; i < reward.itemCount; i++)
		{
			DataManager.Instance.m_BagData.AddItem(reward.GetItemList(i));	
		}
		
		// 装备
		for (int i = 0; i < reward.equipCount; i++)
		{
			DataManager.Instance.m_BagData.AddItem(reward.GetEquipList(i));
		}
		
		// 解锁英雄
		for (int i = 0; i < reward.heroCount; i++)
		{
			HeroToolkit.UpdateRewardHero(reward.GetHeroList(i));
		}
	}
}
