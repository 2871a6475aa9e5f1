/*
 * Handlers for arena panel and ranking replies. Most of them only forward the reply to MessageMgr
 * under its MessageID, leaving all work to the listeners. A few act first: the reward reply grants
 * rewards and updates tasks; the ranking-fight result fills the summary state, starts the replay
 * and, on a win, updates the rank info; the stronger-point reply applies attributes. The
 * ranking-fight result and rank-fell handlers do not forward to MessageMgr; the rank-fell handler
 * only raises a tip flag.
 */
using System.Collections.Generic;
using com.elvitix.mo.message;
using com.nucleus.mo;
using UModule.Net;
using UnityEngine;

/// <summary>
/// 获取阵法信息
/// </summary>
public class SCGetLineupHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 10328;
    }

    public void Handle(Packet pPacket)
    {
        SCGetLineup rsp = pPacket.Body as SCGetLineup;

        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGetLineup, rsp.retCode, rsp);
    }
}

public class SCGetBRHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11124;
    }

    public void Handle(Packet pPacket)
    {
        SCGetBR rsp = pPacket.Body as SCGetBR;

        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGetBR, rsp.retCode, rsp);
    }
}

public class SCNGetRankHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11128;
    }

    public void Handle(Packet pPacket)
    {
        SCNGetRank rsp = pPacket.Body as SCNGetRank;
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCNGetRank, rsp.retCode, rsp);
    }
}

public class SCGetBRVCRHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11132;
    }

    public void Handle(Packet pPacket)
    {
        SCGetBRVCR rsp = pPacket.Body as SCGetBRVCR;

        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGetBRVCR, rsp.retCode, rsp);
    }
}

public class SCAsyncMatchHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11137;
    }

    public void Handle(Packet pPacket)
    {
        SCAsyncMatch rsp = pPacket.Body as SCAsyncMatch;
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCAsyncMatch, rsp.retCode, rsp);
    }
}



public class SCGetRewardRecordHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11141;
    }

    public void Handle(Packet pPacket)
    {
        SCGetRewardRecord rsp = pPacket.Body as SCGetRewardRecord;
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGetRewardRecord, rsp.retCode, rsp);
    }
}

//获取竞技场结算信息时回复
public class SCGetRewardNGHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11143;
    }

    public void Handle(Packet pPacket)
    {
        SCGetRewardNG rsp = pPacket.Body as SCGetRewardNG;
        if (rsp.retCode == 0)
        {
            // The arena window lookup decides how rewards are shown: `!window` uses Unity's
            // object-to-bool conversion, so true is passed when the arena window is not open.
            var window = WindowActor.Instance.GetWindow(ArenaWindow.strName) as ArenaWindow;
            // This list is handed to PutReward and then passed unchanged to DisplayRewards.
            List<TaskReward> needPopItems = new List<TaskReward>();
            if (rsp.hasReward)
            {
                TaskManager.PutReward(rsp.rewards, !window, needPopItems, "竞技场领取奖励");
            }
            // Task data is updated even when the reply has no reward.
            TaskDataProvider.Instance.UpdateDatas(rsp.taskDatas);

            // The effects are shown only if an ArenaWindowEffects instance exists; the other work
            // above does not depend on it.
            if (ArenaWindowEffects.instance)
            {
                ArenaWindowEffects.instance.DisplayRewards(needPopItems);
            }

        }
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGetRewardNG, rsp.retCode, rsp);
    }
}

public class SCRefreshGodsWarsEneInfoHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11146;
    }

    public void Handle(Packet pPacket)
    {
        SCRefreshGodsWarsEneInfo rsp = pPacket.Body as SCRefreshGodsWarsEneInfo;
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCRefreshGodsWarsEneInfo, rsp.retCode, rsp);
    }
}

//获取封神榜排行
public class SCGetMRankInfoHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11150;
    }

    public void Handle(Packet pPacket)
    {
        SCGetMRankInfo rsp = pPacket.Body as SCGetMRankInfo;
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGetMRankInfo, rsp.retCode, rsp);
    }
}

//封神结算
public class SCGodsWardChgHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11148;
    }

    public void Handle(Packet pPacket)
    {
        SCGodsWardChg rsp = pPacket.Body as SCGodsWardChg;
        if (rsp.retCode == 0)
        {
            // The player's rank is captured first, before this handler updates the rank info near
            // its end.
            GodsWarsSummary.RankBeforeWar = PlayerManager.GetInstance().godsWarsRank;
            // The summary's points are places: the rival's before (the challenged node) and after, and the player's now.
            GodsWarsWindow.GodsWarsEnemyInfo fought = new GodsWarsWindow.GodsWarsEnemyInfo(rsp.warSituation);
            // The old value is read from the current score before InitMyRankInfo can change
            // anything on a win.
            GodsWarsSummary.mOldPoints = GodsWarsWindow.currScore.nodeValue;
            GodsWarsSummary.mNewPoints = fought.EnemyRank;
            PlayerManager.GetInstance().GodsWarResistPoint = fought.NewPoints;
            TaskDataProvider.Instance.UpdateDatas(rsp.taskDatas);
            for (int i = 0; i < rsp.attrCount; ++i)
            {
                HeroToolkit.SetPlayerAttribute(rsp.attrs[i], false, "封神榜结算");
            }
            // The summary window's static fields are set here so it can read them when it opens.
            GodsWarsSummary.sFocusEnemyName = rsp.myRankInfo.focusEnemyName;
            ArenaSummaryWindow.mArenaType = com.elvitix.mo.message.ArenaType.GODSWARS;
            ArenaSummaryWindow.mbTaskCompleted = false;



            RankManager.Ranker ranker = RankManager.Instance.BVCRanker;

            SCBattleRecord vcrBattleRecord = rsp.battleRecord;
            // Replay state is set up only when the reply carries a battle record.
            if (null != vcrBattleRecord)
            {
                ranker.ResetRecentWarSituation(rsp.warSituation, vcrBattleRecord, RankManager.Ranker.BattleRecordType.godsWars);
                // The final action block's ticks are stored as the replay length.
                SCFightActions act = vcrBattleRecord.fightActions[vcrBattleRecord.fightActionCount - 1];
                UIStat.Instance.SetValue<int>("Arenawindow.ReplayTicks", act.ticks);
                // The record is stored on ArenaProcessManager before playback starts.
                ArenaProcessManager.Instance.m_BVCBattleRecord = vcrBattleRecord;
                ArenaProcessManager.Instance.PlayBattleRecord();
            }
            //reset ArenaSummaryWindow param (after the record's level load, which clears them)
            UIStat.Instance.SetValue<bool>("ArenaSummaryWindow.Replay", false);
            // The raw result is stored as-is; the win check below reads only its lowest bit.
            UIStat.Instance.SetValue<int>("ArenaSummaryWindow.Result", rsp.warSituation.result);

            //战斗失败不更新信息
            if ((rsp.warSituation.result & 1) == 1)
            {
                //更新排行数据
                GodsWarsWindow.InitMyRankInfo(rsp.myRankInfo);
                GodsWarsWindow.GodsWarsEnemyInfo info = new GodsWarsWindow.GodsWarsEnemyInfo(rsp.warSituation);
                // The change time is stored as a positive remaining time, whatever its sign in the
                // reply.
                GodsWarsWindow.s_remainTimeMS = Mathf.Abs(info.f_ftRankChangeTimeMS);
            }
        }
        else
        {
            // On failure, the playoff choose window, if open, is marked not running and flagged to
            // refresh its open time before the error shows.
            ArenaPlayoffChooseWindow wnd = WindowManager.Instance.findWindow("ArenaPlayoffChooseWindow") as ArenaPlayoffChooseWindow;
            if (null != wnd)
            {
                wnd.playoffRunning = false;
                wnd.m_newstOpenTimeChanged.m_bNeedUpdateTime = true;
            }

            MsgCenter.ShowMessage(rsp.retCode);
        }
    }
}

//封神榜挑战玩家检查
public class SCGodsWardChgCheckHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11152;
    }

    public void Handle(Packet pPacket)
    {
        SCGodsWardChgCheck rsp = pPacket.Body as SCGodsWardChgCheck;
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGodsWardChgCheck, rsp.retCode, rsp);
    }
}

//侦查被挑战玩家
public class SCGodsWarSpyEneHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11154;
    }

    public void Handle(Packet pPacket)
    {
        SCGodsWarSpyEne rsp = pPacket.Body as SCGodsWarSpyEne;
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGodsWarSpyEne, rsp.retCode, rsp);
    }
}

//被打败，封神榜掉落
public class SCGodsWarsRankFellHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11155;
    }

    public void Handle(Packet pPacket)
    {
        SCGodsWarsRankFell rsp = pPacket.Body as SCGodsWarsRankFell;
        // The reply body is not read; the handler only sets the tip flag for the ranking list.
        TipView.TipManager.SetTip("GodList.Change", true);
    }
}



public class SCGetArenaEnemyHandler : IPacketHandler
{ 
    public int GetOpcode()
    {
        return 11159;
    }

    public void Handle(Packet pPacket)
    {
        SCGetArenaEnemy rsp = pPacket.Body as SCGetArenaEnemy;
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGetArenaEnemy, rsp.retCode, rsp);
    }
}
public class SCGetArenaRaceInfoHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11164;
    }

    public void Handle(Packet pPacket)
    {
        SCGetArenaRaceInfo rsp = pPacket.Body as SCGetArenaRaceInfo;
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGetArenaRaceInfo, rsp.retCode, rsp);
    }
}

public class SCGetEnemyLineupHandler : IPacketHandler
{ 
    public int GetOpcode()
    {
        return 11161;
    }

    public void Handle(Packet pPacket)
    {
        SCGetEnemyLineup rsp = pPacket.Body as SCGetEnemyLineup;
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCGetEnemyLineup, rsp.retCode, rsp);
    }
}

public class SCOpenStrongerPointHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11168;
    }

    public void Handle(Packet pPacket)
    {
        SCOpenStrongerPoint rsp = pPacket.Body as SCOpenStrongerPoint;
        if (rsp.retCode == 0)
        {
            // Attributes are applied only on success; the reply is forwarded either way.
            for (int i = 0; i < rsp.attrCount; i++)
            {
                HeroToolkit.SetPlayerAttribute(rsp.attrs[i], false, "勇者积分状态");
            }
        }
        MainToolkit.MessageMgr.OnRecievedNetMsg(MessageID.SCOpenStrongerPoint, rsp.retCode, rsp);
    }
}
