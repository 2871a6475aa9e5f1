/*
 * Turns server replies for arena challenges, equipment, composing, copies (dungeon runs) and game
 * entry into client state, window changes and prompts, with one handler class per message id. Each
 * Handle casts packet.msg to its message type and usually branches on a result field, where zero
 * means success; other codes go to MsgCenter prompts, an error log or GGameLogic. Many handlers
 * then pass the result and message to MainToolkit.OnRecievedNetMsg whatever the outcome, and
 * several feed ResSummary to TaskDataProvider. The arena handler shares ChatWindow.DeclinetCount
 * and a UIStat key with the chat and invite windows, and the copy payoff handler does its work one
 * second later in a coroutine on GRoot.
 */
using System;
using System.Collections;
using UnityEngine;

using UModule.Net;
using ElviTix.TableUtility;
using ElviTix.Sociaty;
using PushNotification;
using com.elvitix.mo.message;

/// <summary>
/// Handles invite, accept, decline and cancel codes for player challenges by opening or closing
/// InviteBattleWindow, connecting to the arena server or prompting; a nonzero result picks a prompt
/// by its code.
/// </summary>
public class SCArenaPVPHandler : IPacketHandler
{
    public SCArenaPVPHandler()
	{
	}

	/// <summary>
	/// The returned id binds this handler to SCArenaPVP messages; every handler below pairs
	/// GetOpcode with its own message id in the same way.
	/// </summary>
	public int GetOpcode()
	{
		return (int)MessageID.SCArenaPVP;
	}

    /// <summary>
    /// Holds the UID of the player whose invite was shown last. It is static, so it keeps that
    /// value across handler instances.
    /// </summary>
    private static int OtherRoleId = 0;

	/// <summary>
	/// Checks run in a fixed order: first the busy checks, then whether chat data exists, and only
	/// then the split between result 0 (dispatch on code) and error results.
	/// </summary>
	public void Handle(Packet packet)
	{
        SCArenaPVP msg = packet.msg as SCArenaPVP;

        // Any one of four busy states drops the message. Only an invite gets an answer, an
        // automatic decline; accept, decline and cancel codes received while busy change no
        // window.
        if (ChatWindow.IsArenaFighting() || GGameLogic.gameState != GGameLogic.GameState.Main
            || ArenaLineUpWindow.LinEnterWindow !=null || WindowManager.Instance.findWindow("ArenaPlayoffChooseWindow") != null)
        {
            //在战斗中自动拒绝邀请
            if ((int)pvpCode.invite == msg.code)
            {
                AutoDecline(msg.InviteData.UID);
            }

			return;
		}
		// The decline branch reads myChatData. Without it, every message is dropped silently,
		// including invites.
		if (DataManager.Instance.myChatData == null)
		{
			return;
		}

        if (0 == msg.result)
        {
            switch (msg.code)
            {
                case (int)pvpCode.invite:
                    {
                        OtherRoleId = msg.InviteData.UID;
                        // The window is looked up after the jump, so info and IsSrcClient are set
                        // on the instance the popup jump has just opened.
                        WindowActor.Instance.JumpToWindow("InviteBattleWindow", WindowActor.JumpType.popup);
                        InviteBattleWindow window = WindowManager.Instance.findWindow("InviteBattleWindow") as InviteBattleWindow;
                        window.info = msg.InviteData;
                        // IsSrcClient is true when this client sent the invite. Only the receiving
                        // side stores the inviter's nickname under CallKey, and the 5319 error
                        // branch below reads it back to name the other player.
                        window.IsSrcClient = (msg.srcUID == PlayerManager.GetInstance().PlayerUID);
                        if (!window.IsSrcClient)
                        {
                            UIStat.Instance.SetValue(InviteBattleWindow.CallKey, msg.InviteData.nickName);
                        }
                        break;
                    }
                case (int)pvpCode.accept:
                    {
                        // Nothing happens unless IsSrcSucc is set. On success the arena type is
                        // set to PK, the invite window is closed and the client connects with the
                        // given server info and logic key.
                        if (msg.IsSrcSucc)
                        {
                            ArenaSummaryWindow.ArenaType = ArenaType.PK;
                            string strHost = msg.arenaSrvInfo.host;
                            WindowActor.Instance.JumpToWindow("InviteBattleWindow", WindowActor.JumpType.forback);  
                            ArenaProcessManager.Instance.ConnectToArenaServer(msg.arenaSrvInfo,msg.arenaLogicKey);
                            break;
                        }
                        break;
                    }
                case (int)pvpCode.decline:
                    {
                        WindowActor.Instance.JumpToWindow("InviteBattleWindow", WindowActor.JumpType.forback);
                        // The sender of the invite sees prompt 5308 with the other nickname. On
                        // the receiving side, declines are counted instead.
                        if (msg.srcUID == PlayerManager.GetInstance().PlayerUID)
                        {
                            MsgCenter.ShowMessage(5308, new string[] { "playerName=" + msg.InviteData.nickName });
                        }
                        else
                        {
                            // The count goes up only for a contact that is not found or whose
                            // IsLookOnSelf is 0. For example, three such declines in a row take
                            // DeclinetCount to 3, so prompt 1005 appears, and any later decline
                            // shows it again until onMsgCallback resets the count to 0.
                            ChatData.Contacter contacter = DataManager.Instance.myChatData.getContacter(msg.InviteData.UID, false);
                            //对方拒绝 并且对方不是你邀请观看的玩家之一
                            if ((null == contacter || contacter.IsLookOnSelf == 0))
                            {
                                ChatWindow.DeclinetCount++;
                            }

                            if (ChatWindow.DeclinetCount >= 3)
                            {
                                MsgCenter.ShowMessage(1005, onMsgCallback);
                            }
                        }
                        break;
                    }
                case (int)pvpCode.cancel:
                    {
                        // Only the player who did not start the invite sees prompt 5307. The
                        // sender just has the window closed.
                        WindowActor.Instance.JumpToWindow("InviteBattleWindow", WindowActor.JumpType.forback);
                        if (msg.srcUID != PlayerManager.GetInstance().PlayerUID)
                        {
                            MsgCenter.ShowMessage(5307, new string[] { "playerName=" + msg.InviteData.nickName });
                        }
                        break;
                    }
            }
        }
        else
        {
            if (5317 == msg.result)
            {
                // Result 5317 uses the same callback as the decline limit, so answering it also
                // resets DeclinetCount.
                MsgCenter.ShowMessage(msg.result, onMsgCallback);
               
            }
            else if (5305 == msg.result || 5304 == msg.result)
            {
                // The nickname is filled only for 5305, from the chat window's current view data,
                // which also gets IsLookOnSelf set to 2. For 5304, playerName stays empty.
                string strOtherName = string.Empty;
                if (5305 == msg.result)
                {
                    ChatWindow chatWindow = WindowManager.Instance.findWindow("ChatWindow") as ChatWindow;
                    if (null != chatWindow && chatWindow.CurCharViewData != null)
                    {
                        strOtherName = chatWindow.CurCharViewData.nickName;
                        chatWindow.CurCharViewData.IsLookOnSelf = 2;
                    }
                }
                
                //关闭当前界面
                if (null != WindowManager.Instance.findWindow("InviteBattleWindow"))
                {
                    WindowActor.Instance.JumpToWindow("InviteBattleWindow", WindowActor.JumpType.forback);
                }
                MsgCenter.ShowMessage(msg.result, new string[]{"playerName=" + strOtherName});
            }
            else
            {
                //关闭当前界面
                if (null != WindowManager.Instance.findWindow("InviteBattleWindow"))
                {
                    WindowActor.Instance.JumpToWindow("InviteBattleWindow", WindowActor.JumpType.forback);
                }

                // For 5319 the sender sees the plain prompt, while the receiver sees prompt 246
                // naming the player whose nickname was last stored under CallKey when an invite
                // arrived.
                if (5319 == msg.result)
                {
                    if (msg.srcUID == PlayerManager.GetInstance().PlayerUID)
                    {
                        MsgCenter.ShowMessage(msg.result);
                    }
                    else
                    {
                        MsgCenter.ShowMessage(246, new string[] { "playerName=" + UIStat.Instance.GetValue<string>(InviteBattleWindow.CallKey) });
                    }
                }
                else
                {
                    MsgCenter.ShowMessage(msg.result);
                }
            }
        }

	}


    /// <summary>
    /// Always resets DeclinetCount to 0. Choice 1 sends a stranger switch request and returns
    /// false; any other choice returns true.
    /// </summary>
    private bool onMsgCallback(int choose)
    {
        ChatWindow.DeclinetCount = 0;

        if (choose == 1)
        {
            CSStrangerSwitch req = PacketDistributed.CreatePacket(MessageID.CSStrangerSwitch) as CSStrangerSwitch;
            // Only bit 0 of the settings mask is cleared, and all other bits are kept: a mask of 5
            // (binary 101) becomes 4 (binary 100).
            req.nSetting = PlayerManager.GetInstance().SettingBitMask & (~(1 << 0));

            NetworkManager.Instance.SendSocketMessage((int)ServerHandler.Game, (int)MessageID.CSStrangerSwitch, req);
            return false;
        }

        return true;
    }
 
    /// <summary>
    /// Replies with a decline that names the inviter as SrcRoleID, with operType PVP. It first sets
    /// the CSArenaPVP entry of NetworkManager.PauseFlags to false, then sends on handler 2.
    /// </summary>
    private void AutoDecline(int otherUID)
    {
        NetworkManager.PauseFlags[(int)MessageID.CSArenaPVP] = false;
        CSArenaPVP body = PacketDistributed.CreatePacket(MessageID.CSArenaPVP) as CSArenaPVP;
        body.SrcRoleID = otherUID;
        body.code = (int)pvpCode.decline;
        body.operType = (int)OperType.PVP;
        NetworkManager.Instance.SendSocketMessage(2, (int)MessageID.CSArenaPVP, body);
	}
}
/// <summary>
/// Does no local work and hands the result and message straight to MainToolkit, as
/// SCChangePlayerInfoHandler below also does.
/// </summary>
public class SCChangeAttHandler : IPacketHandler
{
	public SCChangeAttHandler()
	{
	}

	public int GetOpcode()
	{
		return (int)MessageID.SCChangeAttRet;
	}

	public void Handle(Packet packet)
	{
		SCChangeAttRet msg = packet.msg as SCChangeAttRet;
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCChangeAttRet, msg.result, msg);
	}
}
public class SCChangePlayerInfoHandler : IPacketHandler
{
	public SCChangePlayerInfoHandler()
	{
	}

	public int GetOpcode()
	{
		return (int)MessageID.SCChangePlayerInfoRet;
	}

	public void Handle(Packet packet)
	{
		SCChangePlayerInfoRet msg = packet.msg as SCChangePlayerInfoRet;
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCChangePlayerInfoRet, msg.Result, msg);
	}
}
/// <summary>
/// On success, applies the server's new equipment list to the hero, then always forwards the
/// result.
/// </summary>
public class SCChangeEquipRetHandler : IPacketHandler
{
	public SCChangeEquipRetHandler()
	{
	}

	public int GetOpcode()
	{
		return (int)MessageID.SCChangeEquipRet;
	}

	public void Handle(Packet packet)
	{
		SCChangeEquipRet msg = packet.msg as SCChangeEquipRet;
		if (msg.Result == 0)
		{
			ActorData actorData = HeroManager.GetInstance().GetUnlockedActor(msg.HeroID);
			// NewEquipList holds comma-separated UIDs, so "12,34" gives {"12","34"}. When
			// hasNewEquip is false, null is passed to ChangeEquipment instead of an empty array.
			string[] strUIDs = !msg.hasNewEquip ? null : msg.NewEquipList.Split(new char[]
			{
				','
			});
			HeroToolkit.ChangeEquipment(actorData, strUIDs);
		}
		else
		{
			// Failures are only logged with the Network filter; no prompt is shown here.
			LogManager.GetInstance().LogError("更换装备错误-" + msg.Result, LogManager.ModuleFilter.Network, null);
		}
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCChangeEquipRet, msg.Result, msg);
	}
}
public class SCCittaUpgradeRetHandler : IPacketHandler
{
	public SCCittaUpgradeRetHandler()
	{
	}

	public int GetOpcode()
	{
		return (int)MessageID.SCCittaUpgrade;
	}

	public void Handle(Packet packet)
	{
		SCCittaUpgrade msg = packet.msg as SCCittaUpgrade;
		// The reward goes through TaskManager.PutReward only when the message carries one. The
		// resource summary is then read from msg.Reward and the result forwarded.
		if (msg.hasReward)
		{
			RewardMsg reward = msg.Reward;
			TaskManager.PutReward(reward, false, null, "心法升级");
		}
		TaskDataProvider.Instance.UpdateDatas(msg.Reward.ResSummary);
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCCittaUpgrade, msg.Result, msg);
	}
}
public class SCComposeRetHandler : IPacketHandler
{
    public SCComposeRetHandler()
	{
	}

    public int GetOpcode()
	{
		return (int)MessageID.SCComposeRet;
	}

    public void Handle(Packet packet)
	{
		SCComposeRet msg = packet.msg as SCComposeRet;
		if (msg.Result == 0)
		{
			// On success, a hero result and an equipment result are applied differently; the
			// failure branch logs the code and shows its prompt.
			if (msg.isHero)
			{
				RewardHero reward = msg.HeroData;
				HeroToolkit.UpdateRewardHero(reward);
                // The actor is fetched after UpdateRewardHero has applied the reward.
                // CheckRepeatId is used when it is nonzero, otherwise RepeatCard.HeroID: with
                // CheckRepeatId 0 and HeroID 1001, actor 1001 is used.
                ActorData actorData = HeroManager.GetInstance().GetUnlockedActor((reward.CheckRepeatId != 0) ? reward.CheckRepeatId : reward.RepeatCard.HeroID);
				string strMsg;
				// UpGradeWindow.m_Current decides whether the task system hears about a hero
				// upgrade or a compose unlock.
				if (UpGradeWindow.m_Current == UpGradeWindow.ActionType.HeroUpGrade)
				{
					strMsg = string.Format("{0} 进阶了", actorData.m_NickName);
                    TaskDataProvider.Instance.NotifyUpgrade(UpGradeWindow.ActionType.HeroUpGrade, actorData);
				}
				else
				{
					strMsg = string.Format("解锁了 {0}", actorData.m_NickName);
                    TaskDataProvider.Instance.NotifyUpgrade(UpGradeWindow.ActionType.Compose, actorData);
				}
			}
			else
			{
				if (msg.isEquip)
				{
					// An equipment result is added to the bag, and the returned bag item gives the
					// name used in the text.
					BagData.Item equipBagItem = DataManager.Instance.myBag.AddItem(msg.NewEquip);
					string strMsg = string.Format("合成了装备 " + Strings.LookUpDictionary(equipBagItem.itemInfo.Name, new string[0]), new object[0]);
				}
			}

            TaskDataProvider.Instance.UpdateDatas(msg.ResSummary);
		}
		else
		{
			string strMsg = string.Format("合成失败(error:{0})", msg.Result);
			LogManager.GetInstance().LogError("Net:<< " + strMsg, LogManager.ModuleFilter.Default, null);
			MsgCenter.ShowMessage(msg.Result);
		}
		TaskDataProvider.Instance.UpdateDatas(msg.ResSummary);
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCComposeRet, msg.Result, msg);
	}
}
public class SCEquipIncQuaHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCEquipIncQua;
    }

    /// <summary>
    /// On success, the stored equipment entry is updated and every open view that shows it is
    /// refreshed; a failure is logged and prompted. Both paths then update the task data and
    /// forward the result.
    /// </summary>
    public void Handle(Packet packet)
    {
        SCEquipIncQua msg = packet.msg as SCEquipIncQua;
        //成功升级.
        if (msg.Result == 0)
        {
            // The item stored under "EQUIPINFO" gives the id passed to BagData.Update. When
            // nothing is stored, 0 is passed.
            BagData.Item item = DataManager.Instance.info.GetValue<BagData.Item>("EQUIPINFO");
            int savedInstID = (item != null) ? item.itemInfo.ID : 0;
            BagData.Item newItem = BagData.Instance.Update(msg.Info,savedInstID);

            BagWindow bagWindow = WindowManager.Instance.findWindow("BagWindow") as BagWindow;
            if (bagWindow != null)
                bagWindow.NotifyEquipUpdate(newItem);

            //刷新英雄详情界面
            HeroDetailWindow heroDetail = WindowManager.Instance.findWindow("HeroDetailWindow") as HeroDetailWindow;
            // The hero detail view is refreshed only when it shows the hero named by
            // msg.Info.HeroID. Otherwise the stored item's cached view, if there is one, has its
            // force reset.
            if ((heroDetail != null)&&(heroDetail.m_HeroInfo.nUID == msg.Info.HeroID))
            {
                heroDetail.UpdateHeroInfo();
            }
            else
            {
                if (item != null && item.cachedItem != null)
                     item.cachedItem.ResetForce();
            }           
            TaskDataProvider.Instance.NotifyUpgrade(UpGradeWindow.ActionType.EquipUpGrade, newItem);

            // After the task notification, an SDK event is raised with the updated item.
            SDKDefines.SDKEventInfo eventInfo = SDKDefines.SDKEventInfo.EquipEvent(newItem, UpGradeWindow.ActionType.EquipUpGrade);
            SDKManager.OnGeneralEvent(eventInfo);
        }
        else
        {
            string strMsg = string.Format("升阶失败(error:{0})", msg.Result);
            LogManager.GetInstance().LogError("Net:<< " + strMsg, LogManager.ModuleFilter.Default, null);
            MsgCenter.ShowMessage(msg.Result);
        }

        TaskDataProvider.Instance.UpdateDatas(msg.ResSummary);
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCEquipIncQua, msg.Result, msg);
    }
}
public class SCCopyPayoffRetHandler : IPacketHandler
{
	public SCCopyPayoffRetHandler()
	{
	}

	public int GetOpcode()
	{
		return (int)MessageID.SCCopyPayoffRet;
	}

	private void onSyncHeroAtt(HeroAtt hAtt)
	{
        HeroToolkit.UpdateHeroAttribute(hAtt);
    }

    /// <summary>
    /// Returns at once and leaves all work to a coroutine on GRoot, so the packet is read only
    /// after the delay below.
    /// </summary>
    public void Handle(Packet packet)
    {
        GRoot.Instance.StartCoroutine(delayHandle(packet));
    }

	/// <summary>
	/// Closes the battle setup window and takes it out of the window sequence. It also clears
	/// CloseShowHide on the battle window and calls GRoot.play, then waits one second (scaled game
	/// time) before reading the message.
	/// </summary>
	private IEnumerator delayHandle(Packet packet)
	{
		Window curWin = WindowManager.Instance.findWindow("BattleSetWindow");
		if (curWin != null)
		{
			WindowManager.Instance.closeWindow("BattleSetWindow");
			WindowActor.Instance.RemoveWinFromSequence("BattleSetWindow");
		}
		curWin = WindowManager.Instance.findWindow("BattleWindow");
		if (curWin != null)
		{
            curWin.CloseShowHide = false; 
		}
        GRoot.Instance.play();
		yield return new WaitForSeconds(1f);
		SCCopyPayoffRet msg = packet.msg as SCCopyPayoffRet;
		if (msg.Result == 0)
		{
			SettlementData curData = DataManager.Instance.stmtData;

			// A won challenge-mode boss fight sets BossMode back to NONE.
			if (curData.isSuccBol && DataManager.Instance.fbData.BossMode == FBData.BOSSMODE.CHALLENGE)
			{
				DataManager.Instance.fbData.BossMode = FBData.BOSSMODE.NONE;
			}
			if (msg.jingjiInfo != null)
			{
                // hasRank 1 counts only when HasAnyFunc(2u) is true and the rank text parses as an
                // integer. A rank of "57" sets preArenaRank to 57 and queues the UnlockRandFB
                // notification, while an empty or non-numeric rank changes nothing.
                if (msg.jingjiInfo.hasRank == 1 && PlayerManager.GetInstance().HasAnyFunc(2u))
				{
					int arenaRank = 0;
					if (!string.IsNullOrEmpty(msg.jingjiInfo.rank) && int.TryParse(msg.jingjiInfo.rank, out arenaRank))
					{
						DataManager.Instance.fbData.isShowArenaRank = true;
						DataManager.Instance.fbData.isShowRankEffect = true;
						DataManager.Instance.fbData.preArenaRank = arenaRank;
						DataManager.Instance.fbData.UnlockedRandFBID = msg.jingjiInfo.UnLockCopyID;
						DataManager.Instance.notifyData.addNotify(NotifyData.NotifyType.UnlockRandFB, true, true);
					}
				}
				else
				{
                    // For hasRank 2, any existing entry for the copy is replaced by a new
                    // RuinsData, and the rank text is read as damage HP. If it does not parse, the
                    // entry keeps its defaults and isUpdateSuc stays unset, but the unlock id and
                    // delayShowUnlockFB are still set.
                    if (msg.jingjiInfo.hasRank == 2)
					{
                        if (DataManager.Instance.ruinsCopyDataList.ContainsKey(msg.jingjiInfo.copyID))
						{
                            DataManager.Instance.ruinsCopyDataList.Remove(msg.jingjiInfo.copyID);
						}
						DataManager.Instance.isRuinsCopy = true;
                        DataManager.isReqRuinsInfo = msg.jingjiInfo.copyID;
                        DataManager.CurRuinsCopyID = msg.jingjiInfo.copyID;
						RuinsData data = new RuinsData();
                        DataManager.Instance.ruinsCopyDataList[msg.jingjiInfo.copyID] = data;
                        data.copyID = msg.jingjiInfo.copyID;
						int damageHP = 0;
						if (int.TryParse(msg.jingjiInfo.rank, out damageHP))
						{
							data.curDamageHP = damageHP;
                            data.PlayerUID = PlayerManager.GetInstance().PlayerUID;
							data.isUpdateSuc = true;
							if (SociatyManager.Instance.myInfo == null)
							{
								data.SyncSociatyMemberInfo();
							}
						}
                        DataManager.Instance.fbData.UnlockedRandFBID = msg.jingjiInfo.UnLockCopyID;
						DataManager.Instance.fbData.delayShowUnlockFB = true;
					}
				}
			}
			BagData bag = DataManager.Instance.myBag;

			RewardMsg reward = msg.reward;

			// Items and equipment share one settlement list of 12 slots, counted by
			// curData.itemNum, while every reward still goes into the bag. For example, 10 items
			// and 5 equipment pieces show all 10 items and 2 equipment pieces, and all 15 are
			// added.
			for (int i = 0; i < reward.itemNum; ++i)
			{
                ItemInfo itemInfo = reward.GetItemList(i);
				if (curData.itemNum < 12)
				{
					SettlementData.ItemInfo item = curData.itemList[curData.itemNum++];
					item.type = 0;
					item.count = itemInfo.itemCount;
                    item.itemInfo = itemInfo;
					item.sid = itemInfo.itemId;
				}
				bag.AddItem(itemInfo);
			}
			for (int i = 0; i < reward.equipNum; ++i)
			{
                EquipmentInfo equipInfo = reward.GetEquipList(i);
				if (curData.itemNum < 12)
				{
					SettlementData.ItemInfo item = curData.itemList[curData.itemNum++];
					item.type = 1;
					item.count = equipInfo.count;
                    item.itemInfo = equipInfo;
					item.sid = equipInfo.itemId;
				}
				bag.AddItem(equipInfo);
			}

            FBData copyData = DataManager.Instance.fbData;
                        
			for (int i = 0; i < msg.UnCopyNum; ++i)
			{
                copyData.addNewUnlockFb(msg.GetUnlockCopyList(i));
			}

            DungeonSchedule tableFB = TableManager.GetInstance().GetData<DungeonSchedule>((int)DataManager.Instance.fbData.curCopyID);
            
			// Only copies of type 601 update biography progress: on a win or a random event, the
			// points are unlocked while the biography is not yet Finished, and the tween state is
			// set.
			if (tableFB.CopyType == 601)
			{
				if (curData.isSuccBol || BiographyManager.GetInstance().IsRandomEvent())
				{
					if (BiographyManager.GetInstance().IsRandomEvent())
					{
						BiographyManager.GetInstance().RanOrdefeatTime(curData.isSuccBol, true);
					}
					else
					{
						BiographyManager.GetInstance().RanOrdefeatTime(curData.isSuccBol, false);
					}
					if (BiographyManager.GetInstance().GetStateById(BiographyManager.GetInstance().CurBiographyID) < BiographyState.Finished)
					{
						BiographyManager.GetInstance().UnLockThePoints(BiographyManager.GetInstance().bData.positonId, false, false);
						BiographyManager.GetInstance().UnLockCurPoints(BiographyManager.GetInstance().bData.positonId, false, true);
					}
					BiographyManager.GetInstance().biobState = BiographyManager.State.DisTween;
				}
			}

            // Level and gold are read before the player attributes are applied, so the differences
            // below show what this payoff changed. For example, level 20 before and 22 after gives
            // a levelUpCount of 2.
            int preLv = (int)PlayerManager.GetInstance().Level;
            long preGold = (long)PlayerManager.GetInstance().PlayerGold;

            DungeonSchedule tableFBInfo = TableManager.GetInstance().GetData<DungeonSchedule>((int)DataManager.Instance.fbData.curCopyID);
            curData.playerExp = tableFBInfo.GainPlayerExp;
            curData.heroExp = PlayerManager.GetInstance().HeroExp;
            curData.bagItemCount = PlayerManager.GetInstance().MaxStage;
			
            for (int i = 0; i < reward.PlayerNum; ++i)
			{
                AttStruct att = reward.GetPlayerAttArray(i);
				HeroToolkit.SetPlayerAttribute(att, false, "竞技场结算");
			}

            for (int i = 0; i < reward.HeroNum; ++i)
            {
                onSyncHeroAtt(reward.GetHeroAttArray(i));
            }

            curData.levelUpCount = (int)PlayerManager.GetInstance().Level - preLv;
            // The coins the server paid, and the player's level now, as the result window shows them.
            curData.gold = (int)((long)PlayerManager.GetInstance().PlayerGold - preGold);
            curData.PlayerLv = (int)PlayerManager.GetInstance().Level;

            curData.stars = PlayerManager.GetInstance().StatusStars;

            // Only the first hero in the reward list is applied.
            if (reward.heroNum > 0)
            {
                HeroToolkit.UpdateRewardHero(reward.GetHeroList(0));
            }

			// The audio track is chosen by the outcome only.
			if (curData.isSuccBol)
			{
				AudioSystem.Instance.play(19, null, AudioSystem.SwitchType.Fade, null);
			}
			else
			{
				AudioSystem.Instance.play(20, null, AudioSystem.SwitchType.Fade, null);
			}

			// Three curGameState values each open their own summary window; every other state
			// opens StatementWindow. State 327680 first requests painkill info when the manager
			// exists, then resets the state.
			if (GGameLogic.curGameState == 4609)
			{
                TowerSummaryWindow.nextLayer = msg.newTowerLayer;
                WindowManager.Instance.showWindow("TowerSummaryWindow", true, "CT", null, null, false);
            }
            else if (GGameLogic.curGameState == 196610)
            {
                WindowActor.Instance.RedirectToWindow("SocFBSummary", WindowActor.JumpType.forward);
			}
            else if (GGameLogic.curGameState == 4610)
            {
                WindowManager.Instance.showWindow("BiographySummaryWindow", true, "CT", null, null, false);
            }
            else
            {
                if (GGameLogic.curGameState == 327680 && PainkillManager.GetInstance() != null)
                {
                    PainkillManager.GetInstance().SendGetPainkillInfo(null);
                    // The nest's fight is over: the next battle is no nest's.
                    GGameLogic.curGameState = 0;
                }

                WindowManager.Instance.showWindow("StatementWindow", true, "CT", null, null, false);
            }

            // The star value passed is 5 on a win and 0 on a loss.
            TaskDataProvider.Instance.NotifyFBStarChanged(
                (int)copyData.curCopyID,
                0,
                (byte)((curData.isSuccBol) ? 5 : 0));

			TaskDataProvider.Instance.UpdateDatas(msg.ResSummary);

			// Win-only updates follow: PVE69Data counters for state 4608, and the lock item, used
			// only when its first entry is above 0. The second entry is passed as UseItem's third
			// argument. The copy's clearCount is then raised and the guide progress synced.
			if (curData.isSuccBol)
			{
                if (GGameLogic.curGameState == 4608 && ActivityManager.Instance.PVE69Data != null)
				{
					ActivityManager.Instance.PVE69Data.BossRemainingNum++;
					if (ActivityManager.Instance.PVE69Data.bIsReq)
					{
						ActivityManager.Instance.PVE69Data.heroCopyCount++;
					}
				}

                int[] tmpItem = copyData.curInfo.LockItemList;
                if (tmpItem[0] > 0)
                {
                    BagData.Instance.UseItem(tmpItem[0], null, tmpItem[1], true);
                }

                CopyInfo copyInfo = copyData.copyInfo((int)copyData.curCopyID);
                ++copyInfo.clearCount;
                GuideSystem.Instance.syncGuideProgress();
            }
        }
        else
        {
            // Error 5601 also resets BossMode. Every failure is then passed to
            // GGameLogic.onGameReqFaied with the message id and code.
            if (msg.Result == 5601)
            {
                DataManager.Instance.fbData.BossMode = FBData.BOSSMODE.NONE;
            }

            GGameLogic.onGameReqFaied(msg.getMessageID(), msg.Result);
		}
	}
}
public class SCBatchDecomposeRetHandler : IPacketHandler
{
	public SCBatchDecomposeRetHandler()
	{
	}

	public int GetOpcode()
	{
		return (int)MessageID.SCBatchDecomposeRet;
	}

	public void Handle(Packet packet)
	{
		SCBatchDecomposeRet msg = packet.msg as SCBatchDecomposeRet;
		if (msg.Result == 0)
		{
            // The reward is applied only on success; the result is forwarded in every case.
            TaskManager.PutReward(msg.Reward, false, null, "装备分解所得");
		}
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCBatchDecomposeRet, msg.Result, msg);
	}
}
public class SCEnterCopyRetHandler : IPacketHandler
{
	public SCEnterCopyRetHandler()
	{
	}

    public int GetOpcode()
	{
		return (int)MessageID.SCEnterCopyRet;
	}

    public void Handle(Packet packet)
	{
		SCEnterCopyRet msg = packet.msg as SCEnterCopyRet;
		// A successful entry with no monster groups shows prompt -1 and returns early. The scene
		// is then not loaded and the task data is not updated.
		if (msg.Result == 0)
		{
            FBData copyData = DataManager.Instance.fbData;
			if (msg.monsterGroupNum <= 0)
			{
				MsgCenter.ShowMessage(-1);
				return;
			}
			for (int i = 0; i < msg.monsterGroupNum; i++)
			{
                CopyMonsterGroup monsterGroup = msg.GetMonsterGroupList(i);
				copyData.mobGroups.Add(monsterGroup);
			}
			// PKFriendNum decides how many drop item entries are copied into HeroStmts.
			for (int i = 0; i < msg.PKFriendNum; i++)
			{
				copyData.HeroStmts.Add(msg.GetDropItems(i));
			}
            DungeonSchedule tableData = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), (int)copyData.curCopyID) as DungeonSchedule;
			// Copies other than type 601 add the table's Stamina value to the player's stamina and
			// reset StatusStars to 0. Type 601 copies go through the biography rules instead.
			if (tableData.CopyType != 601)
			{
				PlayerManager.GetInstance().Stamina += tableData.Stamina;
				PlayerManager.GetInstance().StatusStars = 0;
			}
			else
			{
				BiographyData.Biography bData = BiographyManager.GetInstance().bData;
				BiographyState state = BiographyManager.GetInstance().GetStateById(bData.TextID);
				// Heat drops by 1 only when the state is past Over for a normal event, or past
				// Begin for any other event, the event costs heat and it is not a random event.
				// Otherwise, a state below Enable unlocks the current points.
				if ((bData.isNormalEvent && state > BiographyState.Over) || (!bData.isNormalEvent && state > BiographyState.Begin))
				{
					if (bData.needCostHot > 0u && !BiographyManager.GetInstance().IsRandomEvent())
					{
						PlayerManager.GetInstance().Heat -= 1u;
						if (BiographyManager.GetInstance().IsFighting)
						{
							BiographyManager.GetInstance().IsFighting = false;
						}
					}
				}
				else
				{
					if (state < BiographyState.Enable)
					{
						BiographyManager.GetInstance().UnLockCurPoints(BiographyManager.GetInstance().bData.positonId, false, false);
					}
					BiographyWindow window = WindowManager.Instance.findWindow("BiographyWindow") as BiographyWindow;
				}
				if (BiographyManager.GetInstance().IsFightingEvent())
				{
					BiographyManager.GetInstance().RanOrdefeatTime(false, false);
				}
			}
			for (int i = 0; i < msg.PlayerNum; ++i)
			{
                AttStruct att = msg.GetPlayerAttArray(i);
				HeroToolkit.SetPlayerAttribute(att, false, "进入战斗");
			}
            // The scene is loaded after all copy data and player attributes are in place. The task
            // system is then told that the copy started.
            SceneManager.Instance.loadScene(tableData.SceneID, null, true);
            TaskDataProvider.Instance.NotifyStartFb((int)copyData.curCopyID);
            TaskDataProvider.Instance.UpdateDatas(msg.ResSummary);
		}
        else if (5865 == msg.Result && GGameLogic.curGameState == 327680)
        {
            MsgCenter.ShowMessage(397);
        }
        else if (5871 == msg.Result && GGameLogic.curGameState == 327680)
        {
            MsgCenter.ShowMessage(400);
        }
        else 
        {
            MsgCenter.ShowMessageIgnoreSame(msg.Result);
        }
    }
}
public class SCEnterGameRetHandler : IPacketHandler
{
	public SCEnterGameRetHandler()
	{
	}

    public int GetOpcode()
	{
		return (int)MessageID.SCEnterGameRet;
	}

    public void Handle(Packet packet)
	{
		SCEnterGameRet msg = packet.msg as SCEnterGameRet;
		// isSucc 0 means success: the role UID and nickname are stored. The push token is sent
		// only when the notification agent exists and remote registration is flagged.
		if (msg.isSucc == 0)
		{
            PlayerManager.GetInstance().PlayerUID = msg.RoleUID;

            PlayerManager.GetInstance().NickName = msg.NickName;

            if (NotificationAgent.Instance && NotificationAgent.Instance.m_RegisterRemoteNotification)
            {
                NotificationAgent.Instance.SendToken();
            }
		}
        else if (5008 == msg.isSucc)
        {
            // Code 5008 shows prompt 292, and its answer goes to onReLogin.
            MsgCenter.ShowMessage(292, onReLogin);
		}
		else
		{
			MsgCenter.ShowMessageIgnoreSame(msg.isSucc);
		}
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCEnterGameRet, msg.isSucc, msg);
	}

    /// <summary>
    /// Only choice 3 starts a new login; every choice returns true.
    /// </summary>
    private bool onReLogin(int res)
    {
        if (res == 3)
        {
            GGameLogic.reLogin();
        }
        return true;
    }
}
