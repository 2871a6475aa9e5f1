/*
 * Handles the sweep reply for a dungeon copy. On success it records any newly opened random or
 * guild copy and expands the server reward into a TaskReward list. It deals that list out to at
 * most ten sweeps and builds one MoopingUpRewardData entry per sweep. It then uses up consumables,
 * updates copy counts and activity usage, and shows the results in the MoopingUpWindow or a result
 * popup. On failure it requests three attributes from the server again, then opens the store for
 * result 5063 or shows the message.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using UModule.Net;
using com.elvitix.mo.message;
using com.elvitix.GameDefines;

using ElviTix.TableUtility;

public class SCSweepHandler : IPacketHandler  
{
    public SCSweepHandler()
    {
    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCSweep;
    }
    
    public void Handle(Packet s)
    {
		SCSweep message = s.message as SCSweep;
        
        if (message.result == 0)
        {
			if(message.openInfo != null)
			{
	 			// Type 1 opens a random copy only when HasAnyFunc(2) holds and param parses as an
	 			// int, which is stored as the reward id.
	 			if (message.openInfo.type == 1 && PlayerManager.GetInstance().HasAnyFunc(2) )
				{
					int id = 0;
					if(!string.IsNullOrEmpty(message.openInfo.param) && int.TryParse(message.openInfo.param, out id) )
					{
						DataManager.Instance.mRandomFBData.mNewOpen = true;
						DataManager.Instance.mRandomFBData.mHasReward = true;
						DataManager.Instance.mRandomFBData.mReward = id;
						DataManager.Instance.mRandomFBData.mOpenTime = message.openInfo.openTime;
						DataManager.Instance.mEventCenter.addNotify(NotifyData.NotifyType.UnlockRandFB, true, true);
					}
				 }
				else if (message.openInfo.type == 2) {
					// 公会副本
					if(DataManager.Instance.mRuinsDatas.ContainsKey(message.openInfo.copyID))
					{
						// Any existing entry for this uid is dropped so that a fresh RuinsData
						// takes its place.
						DataManager.Instance.mRuinsDatas.Remove(message.openInfo.copyID);
					}
					// Both the static last and current ruins ids are set to the newly opened copy
					// id.
					DataManager.Instance.mHasNewSociatyRunins = true;
					DataManager.mLastRuinsId = message.openInfo.copyID;
					DataManager.mCurRuinsId = message.openInfo.copyID;

					RuinsData data = new RuinsData();
					DataManager.Instance.mRuinsDatas [message.openInfo.copyID] = data;
					data.mCfgId = message.openInfo.cfgId;
					int sociatyId;
					// Here param carries the guild id. If it does not parse, the new RuinsData is
					// stored without its guild fields set.
					if(int.TryParse(message.openInfo.param, out sociatyId))
					{
						data.mSociatyId = sociatyId;
						data.mPlayerName = PlayerManager.GetInstance().mPlayerName;
						data.mHasSociatyInfo = true;
						// Member info is synced only when SociatyManager has no guild of the
						// player's own loaded.
						if(ElviTix.Sociaty.SociatyManager.Instance.mOwnSociaty==null)
						{
							data.SyncSociatyMemberInfo();
						}
					}
					DataManager.Instance.mRandomFBData.mSociatyReward = message.openInfo.openTime;
					DataManager.Instance.mRandomFBData.mNewSociatyOpen = true;
				}
			}
			List<TaskReward> rewards = new List<TaskReward>();
			
			// PutReward fills rewards, which are then dealt out among the sweeps below.
			TaskManager.PutReward(message.reward, false, rewards,"扫荡副本");
			
			var data1 = DataManager.Instance.mMoopingUpData;
			var cfg = DataManager.Instance.mRandomFBData.mScheduleData;

			// The cap is written back into the message, so every later use of sweepCount agrees:
			// 12 becomes 10.
			if(message.sweepCount>10)
				message.sweepCount = 10;
			// Fatigue grows by sweepCount times the schedule's stable cost; for example, 3 sweeps
			// at 6 adds 18.
			PlayerManager.GetInstance().mNewFatigue += (message.sweepCount * cfg.mStable);
			// Each sweep gets a weight of 1. The loop below reads rews[i] for every sweep, so the
			// result needs one group per weight.
			float[] probability = new float[message.sweepCount];
			int document;
			for(document=0;document<message.sweepCount;document++)
			{
				probability[document] = 1;
			}
			var rews = TaskReward.ArrangeRewards(rewards, probability);
			
			// Punch power is shared out by integer division; for example, 100 over 3 sweeps gives
			// 33 each.
			int fatigue = PlayerManager.GetInstance().mPunchPower / message.sweepCount;
			for(int i=0;i<message.sweepCount;i++)
			{
				MoopingUpData.MoopingUpRewardData aData = new MoopingUpData.MoopingUpRewardData();
				data1.mRewardDatas.Add(aData);
				aData.mFloorId = cfg.mFloorId;
				aData.mFatigue = fatigue;
				// a sweep gives the player the copy's experience, as a won fight does
				aData.exp = cfg.GainPlayerExp;
				foreach(var itemReward in rews[i])
				{
					// the coins the server paid, shared out among the sweeps
					if(itemReward.attType == PlayerAttType.player_coin)
						aData.coin += itemReward.count;
					// Only item rewards get an entry in itemInfos. Coins counted just above may
					// come from rewards that are not items.
					if(itemReward.type != TaskReward.RewardType.item)
						continue ;
					var itemData = TableManager.GetInstance().GetDataByKey(typeof(ItemBase), 
			                                    itemReward.id) as ItemBase;
					// Item type 1 is handled as equipment and looked up in the bag by the reward's
					// uniqueID. A reward whose instance is missing is skipped.
					if(itemData.mItemType == 1)
					{
						// equipment
						BagData.Item itemInstance = BagData.mInstance.FindEquipmentByUniqueID(itemReward.uniqueID);
						if(itemInstance == null)
							continue ;
						aData.itemInfos.Add(new SettlementData.ItemInfo(1, itemInstance.equipInfo.itemId, itemInstance.equipInfo));
					}
					else
					{
						ItemInfo item = new ItemInfo();
						item.itemId = itemReward.id;
						item.count = itemReward.count;
						aData.itemInfos.Add(new SettlementData.ItemInfo(0, item.itemId, item));
					}
				}
				aData.sort();
			}

			// Money is a flat sweepCount times the schedule's money; for example, 4 sweeps at 50
			// gives 200.
			data1.mMoney = message.sweepCount * cfg.mMoney;
				
			// 体力药水使用
			if(cfg.mId < 200 || cfg.mId >= 300)
				BagData.mInstance.UseItem(512, null, message.sweepCount, false);

			// Copy counts, activity usage and the star notification all use the capped sweepCount.
			DataManager.Instance.mRandomFBData.addFBNum(DataManager.Instance.mRandomFBData.mEntryID, message.sweepCount);
			updateActivityInfo(cfg, message.sweepCount);

			TaskDataProvider.Instance.NotifyFBStarChanged(DataManager.Instance.mRandomFBData.mEntryID, 0, 5);
			
			var win = WindowManager.Instance.findWindow("MoopingUpWindow") as MoopingUpWindow;
			// If no MoopingUpWindow is open, the result window is popped up from
			// FightFBViewWindow; otherwise the open window plays the sweep animation.
			if(win == null)
			{
				var fb = WindowManager.Instance.findWindow("FightFBViewWindow") as FightFBViewWindow;
				WindowActor.Instance.JumpToWindow("MoopingUpResultWindow", WindowActor.JumpType.popup, fb);
			}
			else
			{
				win.showMoppingUpAnimation();
			}
        }
        else
        {
			// Before the failure is reported, attributes 1003, 3000 and 1016 are requested again
			// so the local values follow the server.
			var msgSync = PacketDistributed.CreatePacket(MessageID.CSSyncAtt) as CSSyncAtt;
			msgSync.AddPlayerAttIDArray(1003);
			msgSync.AddPlayerAttIDArray(3000);
			msgSync.AddPlayerAttIDArray(1016);
			NetworkManager.Instance.SendToGameServer((int)MessageID.CSSyncAtt, msgSync, 0);
			if(message.result == 5063)
			{
				ElviTix.Store.GameStore.OpenStore(2, WindowActor.JumpType.forward, 0);
			}
			else
        	MsgCenter.ShowMessage(message.result);
        }
    }

	/// <summary>
	/// Deals equipment and items at random into count rewards, each taking at most the rounded-up
	/// share: 7 items over 3 rewards gives 3, 3 and 1. The lists are copied first, so removing
	/// entries leaves reward's own lists intact. count must be positive.
	/// </summary>
	RewardMsg[] splitReward(RewardMsg reward, int count)
	{
		RewardMsg[] output = new RewardMsg[count];
		
		List<EquipmentInfo> equipment = new List<EquipmentInfo>();
		List<ItemInfo> items = new List<ItemInfo>();
		equipment.AddRange(reward.equipList);
		items.AddRange(reward.itemList);

		int rpEquipCount = (equipment.Count+count-1)/count;
		int rpItemCount = (items.Count + count-1)/count;

		for (int i = 0; i < count; ++i)
		{
			RewardMsg reward1 = new RewardMsg();

			output[i] = reward1;

			for (int j = 0; j < rpEquipCount && equipment.Count > 0; ++j)
			{
				int index = GRandom.rand(0, equipment.Count);
				reward1.AddEquipList(equipment[index]);
				equipment.RemoveAt(index);
			}
		
			for (int j = 0; j < rpItemCount && items.Count > 0; ++j)
			{
				int index = GRandom.rand(0, items.Count);
				reward1.AddItemList(items[index]);
				items.RemoveAt(index);
			}
		}

		return output;
	}

	void onSyncHeroAtt(HeroAtt heroInfo)
	{
		HeroToolkit.UpdateHeroAttribute(heroInfo);
	}
	
	/// <summary>
	/// Only schedules with ids 200 to 299 count here, which is the complement of the range that
	/// uses item 512 in Handle. The item with id consume[0] is used consume[1] times per sweep; for
	/// example, {7, 2} over 3 sweeps uses 6. The current activity's used count grows by count.
	/// </summary>
	void updateActivityInfo(DungeonSchedule cfg, int count)
	{
		if(cfg.mId<200 || cfg.mId>=300)
	    	return ;
		int[] consume = cfg.mConsume;
		if(consume[0]>0)
			BagData.mInstance.UseItem(consume[0], null, count*consume[1], true);
		ActivityManager.Instance.mCurActivity.mUsedCount += count;
		
		var win = WindowManager.Instance.findWindow("ActiveDifficultyYaoQian") as ActivityOptionsMsg;
		if(win!=null)
			win.updateBtnState();
	}
}
