/*
 * Handles live arena battle traffic. Room, room-info and command packets are handed straight to
 * ArenaProcessManager, and a battle record is only stored there. Fight actions that arrive before
 * the PVP battle controller exists are queued as whole packets in m_acts for later handling. The
 * payoff is queued the same way, but only while the game is loading. Otherwise the payoff fills
 * the summary window's static state and UIStat values, resets the ranking data, and then either
 * hands the result to the arena window or ends the running fight.
 */
using System;
using UnityEngine;
using UModule.Net;
using com.elvitix.mo.message;


public class SCEnterRoomHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11107;
    }

    public void Handle(Packet pPacket)
    {
        SCEnterRoom rsp = pPacket.Body as SCEnterRoom;
        ArenaProcessManager.Instance.SCEnterRoomHandle(rsp);
    }
}

public class SCRoomInfoHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11108;
    }

    public void Handle(Packet pPacket)
    {
        SCRoomInfo rsp = pPacket.Body as SCRoomInfo;
        ArenaProcessManager.Instance.SCRoomInfoHandle(rsp);
    }
}

public class SCOpCommandHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11105;
    }

    public void Handle(Packet pPacket)
    {
        SCOpCommand rsp = pPacket.Body as SCOpCommand;
        ArenaProcessManager.Instance.SCOpCommandHandle(rsp, true);
    }
}


public class SCBattleRecordHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11116;
    }

    public void Handle(Packet pPacket)
    {
        SCBattleRecord rsp = pPacket.Body as SCBattleRecord;
        // Only stored; no playback or UI work starts here.
        ArenaProcessManager.Instance.m_BVCBattleRecord = rsp;
    }
}

public class SCFightActionsHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11114;
    }

    public void Handle(Packet pPacket)
    {
        // Exceptions are caught and logged under the Arena filter so one bad action packet does
        // not escape Handle.
        try
        {
            if (PVPArenaBattleCtrl.GetPVPInstance() == null)
            {
                // The whole packet is queued, not its body, and the handler returns without
                // processing it.
                ArenaProcessManager.Instance.m_acts.Add(pPacket);
                return;
            }
            SCFightActions rsp = pPacket.Body as SCFightActions;
            ArenaProcessManager.Instance.ProcessFightActions(rsp);
        }
        catch (Exception ex)
        {
            LogManager.GetInstance().LogException("Arena Action Error.", ex, LogManager.ModuleFilter.Arena);
        }
    }
}

public class SCRestoreBattleHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11170;
    }

    public void Handle(Packet pPacket)
    {
        // A restore packet is dropped when no PVP battle controller exists.
        if (null != PVPArenaBattleCtrl.GetPVPInstance())
        {
            PVPArenaBattleCtrl.GetPVPInstance().RestoreBattle(pPacket.Body as SCRestoreBattle);
        }
    }
}

public class SCArenaPayOffHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11117;
    }

    public void Handle(Packet pPacket)
    {
        // Queuing needs both conditions: no controller and the loading state. Outside loading, the
        // payoff is processed at once even with no controller.
        if (PVPArenaBattleCtrl.GetPVPInstance() == null && GGameLogic.iState == GGameLogic.GameState.Loading)
        {
            ArenaProcessManager.Instance.m_acts.Add(pPacket);
            return;
        }
        SCArenaPayoff rsp = pPacket.Body as SCArenaPayoff;

        ArenaSummaryWindow.mRankingChg = rsp.rankingChange;
        ArenaSummaryWindow.m_RankingBefore = rsp.rankingBefore;
        ArenaSummaryWindow.mVipInfo = rsp.vipInfo;
        ArenaSummaryWindow.oriList = rsp.attsList;
        ArenaSummaryWindow.m_BVCBattleRecord = rsp.battleRecord;
        TaskDataProvider.Instance.UpdateDatas(rsp.taskDatas);

        //reset ArenaSummaryWindow param
        UIStat.Instance.SetValue<bool>("ArenaSummaryWindow.Replay", false);
        // The recent-war index is reset to 0 along with the replay flag and the result.
        UIStat.Instance.SetValue<int>("ArenaSummaryWindow.RecentWarIdx", 0);
        UIStat.Instance.SetValue<int>("ArenaSummaryWindow.Result", rsp.warSituation.result);
        // The arena window, opened again, reloads its rewards and records (payoff flag 2).
        RecordManager.Instance.mPlayerData.SetInt(ArenaWindow.ArenaPayOffTicksKey, 2);

        // No battle record is passed here, unlike the ranking-fight result, which passes its
        // record.
        RankManager.Instance.BVCRanker.ResetRecentWarSituation(rsp.warSituation, null, RankManager.Ranker.BattleRecordType.arena);
        // The season's rank moved: its first page is fetched again when next shown.
        RankManager.RankListPage seasonPage = RankManager.Instance.LocalRankList(RankMethod.arena_rank_season, 0);
        if (seasonPage != null)
        {
            seasonPage.ResetTimeStamp();
        }
        // With no battle running, an open arena window handles the payoff directly; otherwise a
        // global flag is set for the arena window to act on later.
        if (PVPArenaBattleCtrl.GetPVPInstance() == null)
        {
            ArenaWindow window = WindowManager.Instance.findWindow(ArenaWindow.strName) as ArenaWindow;
            if (null != window)
            {
                window.HandlePayOff(0);
            }
            else
            {
                RecordManager.Instance.Global.SetInt(ArenaWindow.RECORD_NEED_JUMP_BACK, 1);
            }
        }
        else
        {
            // The battle window is looked up first, so its clock can be stopped after either
            // branch below.
            BattleWindow window = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;

            if (null != PVPArenaBattleCtrl.GetPVPInstance())
            {
                // The socket connection is closed before the fight is ended.
                NetworkManager.Instance.DisconnectSocketServer(1);
                PVPArenaBattleCtrl.GetPVPInstance().EndFight();
            }
            else
            {
                if (0 == RecordManager.Instance.Global.GetInt(ArenaWindow.RECORD_NEED_JUMP_BACK, 0))
                {
                    if (window)
                    {
                        WindowActor.Instance.JumpToWindow("ArenaSummaryWindow", WindowActor.JumpType.forward, null, null);
                    }
                }
            }

            // The clock is stopped whenever the battle window exists, whichever branch ran above.
            if (null != window)
            {
                window.stopClock();
            }
        }
    }
}
