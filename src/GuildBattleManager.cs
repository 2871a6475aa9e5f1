/*
 * Keeps the client-side state of a timed guild battle behind a lazily created singleton. InitData
 * asks the server for the battle table, and onGetTable turns today's weekday row into a schedule:
 * start, matching, first fight, two fight and two vote slots per round, and end. A ProcessMono
 * started with OnProcess compares the current time with that schedule, moves m_GangBattleStatus
 * between phases and pushes StatusChangeType events through the one m_OnDataChange delegate. The
 * Handle* methods apply server replies (join, match, vote, fight, HP, poem) to the shared fields,
 * which the many read-only properties expose to windows. Destory stops the timer, disconnects the
 * GuildBattle socket and drops the singleton.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using com.elvitix.mo.message;
using UModule.Net;
using static MainToolkit;
using ElviTix.Sociaty;
using ElviTix.TableUtility;

/// <summary>
/// The phase is held in m_GangBattleStatus. It is changed by OnProcess from the clock and by
/// several Handle* methods from server results, and every change reaches the UI only through
/// notify.
/// </summary>
public class GuildBattleManager
{
    //单例
    private static GuildBattleManager s_instance = null;
    /// <summary>
    /// Talk-table phases: GetCurTalk maps each GangBattleStatus to one of these and keeps only the
    /// GwTalk rows whose ITable equals the chosen value.
    /// </summary>
    public enum StateID
	{
        prepare = 1,//报名准备时间
        match = 2,   //匹配时间
		broadcast = 3,//开战直播时间
		fight = 4,				  //战斗时间
		rest = 5,				  //战斗后休息时间
		destory = 6,			  //开启大战时间
        finish = 7,//结束
	};
    //状态变化类型
    public enum StatusChangeType
    {
        none = 0,
        startVote = 1,
        startDestory = 2,
        startBroadcast = 3,
        startFight = 4,
        endMatch = 5,
        endDestory = 6,
        endVote = 7,
        endFight = 8,
        finished = 9,
        getPoem = 10,
        fightInfo = 11,
        updVoteInfo = 12,
        matching = 13,
        startBattle = 14,
        hpUpd = 15,
        updFight = 16,
        newJoinGang = 17,
    };
    //消息对象-----------------------------------------------
    //帮派掌赛
    SCGangBattleMatch m_SCMatch;
    //帮派ID
    int m_iGroupID;
    //对方帮派ID
    int m_iVSGroupID;
    //战斗结果
    int m_nEndType = 0;
    //数据对象
    List<GangBattleFightType> m_ListBroadcast = new List<GangBattleFightType>();                //广播文本
    /// <summary>
    /// Rows with broadcast_id 3. onGetTable compares iValue with today's DayOfWeek as an int, where
    /// Sunday is 0, and reads iConfigValue as milliseconds after midnight.
    /// </summary>
    List<GangBattleFightType> m_ListTimeTableType = new List<GangBattleFightType>();            //每天的各个阶段时间表
    GangBattleFightType m_destoryMaster = null;    //开启大战文本
    GangBattleFightType m_Fight = null;    //战斗文本
    GangBattleFightType m_rank = null;     //战斗结束排名文本
    GangBattleFightType m_join = null;    //报名文本
    GangBattleFightType m_giveup = null;    //弃权文本
    GangBattleFightType m_start = null;    //开始显示文本
    GangBattleFightType m_noDestory = null;    //未开启大战提示文本
    GangBattleFightType m_nostartTime = null;    //未开始提示文本
    int m_iWin;    //胜出
    GangBattleFightType m_hp = null;    //连胜统计
    int m_iLose;    //淘汰
    /// <summary>
    /// Number of rounds. FightingTimes and DestoryShows hold two entries per round, a window start
    /// followed by its end.
    /// </summary>
    int m_iBroadcastGap;                                                                                                                                                              //场次数
    /// <summary>
    /// The lengths in this group are minutes, since onGetTable and OnProcess pass them to
    /// AddMinutes.
    /// </summary>
    public int m_iFightShowGap;                                                                                                                                                       //直播时长
    public int m_iVoteShowGap;                                                                                                                                                        //投票时长
    public int m_iDestoryGap;                                                                                                                                                         //匹配及开启大战时长
    GangBattleStatus m_GangBattleStatus;  //状态
    StatusChangeType m_StatusChangeType = StatusChangeType.none;  //变化类型
    SCGangBattleInfo m_gbInfo;  //广播信息
    /// <summary>
    /// Round index set by OnProcess as i / 2. The round's slots are at 2 * idx and 2 * idx + 1 in
    /// FightingTimes and DestoryShows.
    /// </summary>
    int m_iCurListIdx = 0;//当前列表序号
    long m_LeftGangHP;   //本帮血量
    long m_RightGangHP;   //对方帮派血量
    int _hostId;    //主办方标识
    int m_iWinGangId;    //获胜方帮派id
    //是否投票
    bool isVote= false;
    //是否显示血量
    bool isShowHp = false;
    string m_sPoem;                                //诗词密码
    /// <summary>
    /// This count also refills m_gbInfo.iBattleNum each time a vote or broadcast phase starts.
    /// </summary>
    private int m_iCitys;                                           //总城池数
    //-------------------------------------------------------
    //HashSet最多能设置城池数
    int iMaxCounts;
    //报名准备时长
    public int m_iBattleTime;
    //战斗时长
    public int m_iVoteTime;
    //计算活动结束时间用的时长
    public int m_iDestoryTime;

    //投票刷新推送
    public delegate void OnDataChange(StatusChangeType t, object o = null);
    /// <summary>
    /// The four alias properties below all read and write this same field. Assigning any of them
    /// with = replaces handlers that were added through the others.
    /// </summary>
    public OnDataChange m_OnDataChange;

    //战斗开始时间
    public System.DateTime m_StartTime;

    //第一场战斗开始时间
    public System.DateTime m_DestoryTime;

    //活动结束后断开连接的时间
    System.DateTime _destoryAfterBattle;
    //投票阶段开始与结束时间
    public System.DateTime[] DestoryShows;
    //战斗阶段的开始结束时间
    public System.DateTime[] FightingTimes;

    //匹配阶段开始时间
    public System.DateTime m_MatchingTime;
    //活动最后时间
    public DateTime m_EndTime;
    /// <summary>
    /// 当前投票帮派id
    /// </summary>
    HashSet<int> m_joinGangs = new HashSet<int>(); 
    //已经符合已选择条件的帮派Id
    public HashSet<int> CanSelectGangs = new HashSet<int>();
    //投票简略信息
    List<GangBattleVoteInfo> m_VoteSummary = new List<GangBattleVoteInfo>();
    //静态城池投票情况
    HashSet<int> m_VotedCitys = new HashSet<int>();
    //城池信息
    Dictionary<int, List<GwCityList>> m_CityInfo = new Dictionary<int, List<GwCityList>>();
    //开启大战的定时器
    private ProcessMono m_UpdProcess;
    // The requests go out through the toolkit's network layer.
    static MainToolkit NetManager { get { return MainToolkit.Toolkit; } }
    //构造
    public GuildBattleManager() { }

    /// <summary>
    /// The first call creates the instance but loads nothing. InitData must be called afterwards
    /// for the table and the city map.
    /// </summary>
    public static GuildBattleManager GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new GuildBattleManager();
        }
        return s_instance;
    }
    //获取实例但是没有初始化
    public static GuildBattleManager GetInstanceWithoutInit()
    {
        // Returns null before the first GetInstance call and after Destory.
        return s_instance;
    }
    //初始化
    public void InitData()
    {
        // Works through s_instance rather than this, so GetInstance must have run first.
        s_instance.LoadTableFormServer();
        s_instance.InitCityInfo();
    }
    //销毁
    public static void Destory()
    {
        // Stopping the timer first keeps OnProcess from running against a singleton that is being
        // dropped. The socket is disconnected even when no instance exists.
        if (s_instance != null)
        {
            if (null != s_instance.m_UpdProcess)
            {
                s_instance.m_UpdProcess.StopProcess();
            }
        }
        NetworkManager.Instance.DisconnectSocketServer(NetworkManager.ServerType.GuildBattle);
        s_instance = null;
    }
    //发送报名请求
    public void SendJoin(RecieveNetMsgBrodcast fun)
    {
        // Each Send* method builds an empty request and hands fun to the toolkit, which is called
        // with the matching SC reply on the GuildBattle connection.
        CSGangBattleJoin joinMsg = PacketDistributed.CreatePacket(MessageID.CSGangBattleJoin) as CSGangBattleJoin;
        NetManager.Request(joinMsg, MessageID.SCGangBattleJoin, NetworkManager.ServerType.GuildBattle, fun);
    }
    //发送掌赛请求
    public void SendMatch(RecieveNetMsgBrodcast fun)
    {
        CSGangBattleMatch matchMsg = PacketDistributed.CreatePacket(MessageID.CSGangBattleMatch) as CSGangBattleMatch;
        NetManager.Request(matchMsg, MessageID.SCGangBattleMatch, NetworkManager.ServerType.GuildBattle, fun);
    }
    //发送开启大战请求
    public void SendDestory(RecieveNetMsgBrodcast fun)
    {
        CSGangBattleDestroy msg = PacketDistributed.CreatePacket(MessageID.CSGangBattleDestroy) as CSGangBattleDestroy;
        NetManager.Request(msg, MessageID.SCGangBattleDestroy, NetworkManager.ServerType.GuildBattle, fun);
    }

    //发送获取诗词密码请求
    public void SendGetPoem(RecieveNetMsgBrodcast fun)
    {
        CSGangBattleDestroyBefore msg = PacketDistributed.CreatePacket(MessageID.CSGangBattleDestroyBefore) as CSGangBattleDestroyBefore;
        NetManager.Request(msg, MessageID.SCGangBattleDestroyBefore, NetworkManager.ServerType.GuildBattle, fun);
    }

    //发送获取胜利帮派数据请求
    public void SendNoMatchInfo(RecieveNetMsgBrodcast fun)
    {
        CSGetNoMatchInfo msg = PacketDistributed.CreatePacket(MessageID.CSGetNoMatchInfo) as CSGetNoMatchInfo;
        NetManager.Request(msg, MessageID.SCGetNoMatchInfo, NetworkManager.ServerType.GuildBattle, fun);
    }

    //--------------------------------------------------------------
    //统一处理网络返回的数据
    //个人报名回复
    public void HandleJoinBattle(Packet packet)
    {
        SCGangBattleJoin msg = packet.msg as SCGangBattleJoin;
        // The result codes 12 and 17 are cast straight into GangBattleStatus. Code 5862 sets
        // nojoin and records newJoinGang as the last change type.
        if (msg.iResult == 5862)
        {
            m_GangBattleStatus = GangBattleStatus.nojoin;  //还不能投票只能静态刷新界面
            m_StatusChangeType = StatusChangeType.newJoinGang;
        }
        if (msg.iResult == 12 || msg.iResult == 17)
        {
            m_GangBattleStatus = (GangBattleStatus)msg.iResult;
        }
        // Adding to the set ignores duplicate gang ids. Ids from earlier replies stay, because
        // nothing in this class clears m_joinGangs.
        for (int i = 0; i < msg.iJoinCount; i++)
        {
            m_joinGangs.Add(msg.iJoinerGangId[i]);
        }
        isVote = msg.iIsBuyState == 1;
        m_iGroupID = msg.iMyGangId ;//我是否是报名帮派
        //投票简略信息
        m_VoteSummary.Clear();
        // The vote summary is replaced as a whole, while the voted cities below are added to the
        // existing set.
        m_VoteSummary.AddRange(msg.objVoteInfo);
        //投过的城池
        for (int i = 0; i < msg.iVotedCount;i++ )
        {
            m_VotedCitys.Add(msg.iVotedCityId[i]);
        }
    }

    //广播掌赛结果
    public void HandleMatch(Packet packet)
    {
        m_SCMatch = packet.msg as SCGangBattleMatch;
        // A non-zero result only logs timing context, and every match field except m_SCMatch keeps
        // its old value.
        if (m_SCMatch.result != 0)
        {
            LogManager.GetInstance().LogError("StartTime:" + m_StartTime + ",CurTime:" + MoDateUtil.DateTimeNow+",BroadCastTime:"+FightingTimes[m_iCurListIdx*2+1]);
        }
        else
        {
            //1本帮胜出，2本帮失败
            if (m_SCMatch.match_res == 2)
            {
                LogManager.GetInstance().LogError("这里状态有问题");
                m_GangBattleStatus = GangBattleStatus.nojoin;
            }
            else if (m_SCMatch.match_res == 1)
            {
                m_VotedCitys.Add(m_SCMatch.uiWinGangId);
            }
            // The fought-over id is taken from uiWinGangId whatever match_res says. When match_res
            // is 1, the same id was also added to the held cities above.
            m_iVSGroupID = m_SCMatch.uiWinGangId;
            // Example: group 3 against id 5 gives true, but group 0, or group 5 against id 5,
            // gives false. When this is false, GetCurTalk drops talk indices 1 and 2 during
            // broadcast.
            isShowHp = m_iGroupID != 0 && m_iGroupID != m_iVSGroupID;
        }
    }
    //获取战斗信息
    public void HandleGetBattleInfo(Packet packet)
    {
        m_gbInfo = packet.msg as SCGangBattleInfo;
    }

    //决出结果
    public void HandleFightOver(Packet packet)
    {
        SCGangBattleFightOver msg = packet.msg as SCGangBattleFightOver;
        // The round's fight window ends m_iVoteTime minutes after its broadcast end, the same
        // bound OnProcess uses. A result that arrives inside that window switches the status to
        // voteready, and OnProcess then keeps voteready instead of fight.
        var battleEndTime = FightingTimes[CurListIdx * 2 + 1].AddMinutes(m_iVoteTime);
        if (battleEndTime > MoDateUtil.DateTimeNow)
        {
            m_GangBattleStatus = GangBattleStatus.voteready;
        }
        m_nEndType = msg.iResult;
        //胜利增加一条数据
        if (msg.iResult == 1)
        {
            // A result of 1 adds the round's fought-over id to the held cities.
            m_VotedCitys.Add(m_iVSGroupID);
        }
        if (msg.hasHp)
        {
            // Needs m_gbInfo from an earlier HandleGetBattleInfo, otherwise this line throws
            // NullReferenceException.
            m_gbInfo.gangWinTimes = msg.lGangWinTimes;
        }
        notify(StatusChangeType.endFight, msg.iResult);
    }

    //获取战斗变化信息
    public void HandleFightInfo(Packet packet)
    {
        SCGangBattleFightInfo msg = packet.msg as SCGangBattleFightInfo;
        m_RightGangHP = msg.lGangHpRight;
        m_LeftGangHP = msg.lGangHpLeft;
        // HpOffset is how much the left streak changed. For example, stored 2 and received 5 give
        // 3, which goes out with fightInfo. It stays 0 when the field is absent. The right streak
        // is overwritten every time.
        int HpOffset = 0;
        if (msg.has_iLeftGangWinTimes)
        {
            HpOffset = msg.iLeftGangWinTimes - m_gbInfo.leftGangWinTimes;//连胜次数偏移
            m_gbInfo.leftGangWinTimes = msg.iLeftGangWinTimes;//更新数据
        }
        m_gbInfo.rightGangWinTimes = msg.iRightGangWinTimes;
        notify(StatusChangeType.fightInfo, HpOffset);
    }
    //第一投票确定一个帮派
    public void HandleVote(Packet packet)
    {
        SCGangBattleVote msg = packet.msg as SCGangBattleVote;
        //result为0的时候是本人投票
        if (msg.vote_gang != 0)
            m_iGroupID = msg.vote_gang;
        if (msg.result == 0)
        {
            isVote = true;
            //界面上可能已经增加过这条数据，已存在时只更新票数
            bool isExit = false;
            // Upsert by city id: if a row already exists only its count changes, so each city
            // keeps a single row.
            for (int i = 0; i < m_VoteSummary.Count; i++)
            {
                if (m_VoteSummary[i].iCityId == msg.one_vote.iCityId)
                {
                    m_VoteSummary[i].iCount = msg.one_vote.iCount;
                    isExit = true;
                    break;
                }
            }
            if (!isExit)
            {
                m_VoteSummary.Add(msg.one_vote);
            }
        }
    }

    public void HandleUpdVote(Packet packet)
    {
        GangBattleVoteInfo msg = packet.msg as GangBattleVoteInfo;
        bool isExit = false;
        for (int i = 0; i < m_VoteSummary.Count; i++)
        {
            if (m_VoteSummary[i].iCityId == msg.iCityId)
            {
                m_VoteSummary[i].iCount = msg.iCount;
                isExit = true;
                break;
            }
        }
        if (!isExit)
        {
            // A missing city gets a fresh GangBattleVoteInfo built from the message's city id and
            // count, rather than a stored reference to the message itself.
            GangBattleVoteInfo vote = new GangBattleVoteInfo();
            vote.SetCityid(msg.iCityId);
            vote.SetCount(msg.iCount);
            m_VoteSummary.Add(vote);
        }
        // Every update overwrites the group id before the UI is notified with the raw message.
        m_iGroupID = msg.iOurGangId;
        notify(StatusChangeType.updVoteInfo, msg);
    }
    //获取诗词密码
    public void HandleGetPoem(Packet packet)
    {
        SCGangBattleDestroyBefore msg = packet.msg as SCGangBattleDestroyBefore;
        m_sPoem = msg.sPoem;
        // Notifies through the singleton, which may differ from this instance.
        GetInstance().notify(StatusChangeType.getPoem,null);
    }
    //统一获取策划表格数据
	void LoadTableFormServer()
	{
         CSGangBattleTable msg = PacketDistributed.CreatePacket(MessageID.CSGangBattleTable) as CSGangBattleTable;
		 // Unlike the Send* methods, this request names no server type, and its reply goes to
		 // onGetTable.
		 NetManager.Request(msg,MessageID.SCGangBattleTable,
                     new RecieveNetMsgBrodcast(onGetTable)); 
	}

    public void HandleDestory(Packet packet)
    {
        SCGangBattleDestroy msg = packet.msg as SCGangBattleDestroy;
        // The gang id is both added to the join set and kept as hostGang.
        m_joinGangs.Add(msg.iDestroyGangId);
        _hostId = msg.iDestroyGangId;
    }

    public void HandleHPChange(Packet packet)
    {
        SCUpdGangHP msg = packet.msg as SCUpdGangHP;
        // For each changed gang, the id that matches MyGang.H.iGangId writes m_RightGangHP and any
        // other id writes m_LeftGangHP. hpUpd is notified once per entry, not once per packet.
        for (int i = 0; i < msg.Count; i++)
        {
            var t = msg.ChgGangs[i];
            //获取本帮派数据
            if (SociatyManager.Instance.MyGang != null && t.iGangId == SociatyManager.Instance.MyGang.H.iGangId)
            {
                m_RightGangHP = t.iHp;
            }
            else
            {
                m_LeftGangHP = t.iHp;
            }
            notify(StatusChangeType.hpUpd);
        }
    }

    public void HandleNoMatchInfo(Packet packet)
    {
        SCGetNoMatchInfo msg = packet.msg as SCGetNoMatchInfo;
        // Writes into the singleton's m_gbInfo, which must already be set.
        GetInstance().m_gbInfo.gangWinTimes = msg.iLeftWinTimes;
        GetInstance().m_gbInfo.rightGangWinTimes = msg.iRightWinTimes;
        GetInstance().m_gbInfo.iWinTimes = msg.iTopWinTimes;
    }
    //--------------------------------------------------------------
    //重置排行榜
    public void ResetRankListTime()
    {
        // Page 0 supplies iTotalPage. Pages 0 to iTotalPage - 1 are then fetched again and their
        // timestamps reset, first for the gang ranking and then for the personal one. A null page
        // 0 skips that whole ranking.
        RankManager.RankListPage rankList = RankManager.Instance.LocalRankList(RankMethod.gang_rank_point, 0);
        //重置帮派排行榜
        if (rankList != null)
        {
            int iCount = rankList.iTotalPage;
            for (int i = 0; i < iCount; i++)
            {
                rankList = RankManager.Instance.LocalRankList(RankMethod.gang_rank_point, i);
                if (rankList != null)
                {
                    rankList.ResetTimeStamp();
                }
            }
        }
        //重置个人排行榜
        rankList = RankManager.Instance.LocalRankList(RankMethod.person_rank_contribution, 0);
        if (rankList != null)
        {
            int iCount = rankList.iTotalPage;
            for (int i = 0; i < iCount; i++)
            {
                rankList = RankManager.Instance.LocalRankList(RankMethod.person_rank_contribution, i);
                if (rankList != null)
                {
                    rankList.ResetTimeStamp();
                }
            }
        }
    }

    //设置时间表格
    void onGetTable(int iResult, object data)
    {
        // A non-zero result leaves every table field and the schedule as they were.
        if (iResult == 0)
        {
            SCGangBattleTable msg = data as SCGangBattleTable;
            // Only fightKeyInfo is cleared before the rows are read. The other lists here are
            // appended to.
            fightKeyInfo.Clear();
            for (int i = 0; i < msg.count; i++)
            {
                //广播文本
                if (msg.tableDatas[i].broadcast_id == 1)
                {
                    m_ListBroadcast.Add(msg.tableDatas[i]);
                }
                //开启大战文本
                else if (msg.tableDatas[i].broadcast_id == 2)
                {
                    m_destoryMaster = (msg.tableDatas[i]);
                }
                else if (msg.tableDatas[i].show_type == 12)
                {
                    iMaxCounts = msg.tableDatas[i].iConfigValue;
                }
                else if(msg.tableDatas[i].show_type == 13)
                {
                     m_iCitys = msg.tableDatas[i].iConfigValue;
                }
                //每天的阶段时间表
                else if (msg.tableDatas[i].broadcast_id == 3)
                {
                    m_ListTimeTableType.Add(msg.tableDatas[i]);
                }
                else if (msg.tableDatas[i].show_type == 7)
                {
                    m_Fight = (msg.tableDatas[i]);
                    m_iBattleTime = msg.tableDatas[i].iConfigValue;
                }
                else if (msg.tableDatas[i].show_type == 8)
                {
                    m_rank = (msg.tableDatas[i]);
                    m_iFightShowGap = msg.tableDatas[i].iConfigValue;
                }
                else if (msg.tableDatas[i].show_type == 9)
                {
                    m_join = (msg.tableDatas[i]);
                    m_iVoteTime = msg.tableDatas[i].iConfigValue;
                }
                else if (msg.tableDatas[i].show_type == 10)
                {
                    m_giveup = (msg.tableDatas[i]);
                    m_iVoteShowGap = msg.tableDatas[i].iConfigValue;
                }
                else if (msg.tableDatas[i].show_type == 11)
                {
                    m_start = (msg.tableDatas[i]);
                    m_iDestoryGap = msg.tableDatas[i].iConfigValue;
                }
                else if (msg.tableDatas[i].show_type == 15)
                {
                    m_iBroadcastGap = msg.tableDatas[i].iConfigValue;
                }
                else if (msg.tableDatas[i].show_type == 16)
                {
                    m_iWin = msg.tableDatas[i].iValue;
                }
                else if (msg.tableDatas[i].show_type == 17)
                {
                    m_iLose = msg.tableDatas[i].iValue;
                }
                else if (msg.tableDatas[i].show_type == 26)
                {
                    m_noDestory = (msg.tableDatas[i]);
                    m_iDestoryTime = msg.tableDatas[i].iConfigValue;
                }
                else if (msg.tableDatas[i].show_type == 22)
                {
                    m_nostartTime = (msg.tableDatas[i]);
                }
                else if (msg.tableDatas[i].show_type == 24)
                {
                    m_hp = (msg.tableDatas[i]);
                }
                else if (msg.tableDatas[i].show_type == 14)
                {
                    fightKeyInfo.Add(msg.tableDatas[i]);
                }
                else if (msg.tableDatas[i].show_type == 18)
                {
                    odinKeyNum_ = msg.tableDatas[i].iConfigValue;
                }
                else if (msg.tableDatas[i].show_type == 19)
                {
                    rewardExp = msg.tableDatas[i].iConfigValue;
                }
                else if (msg.tableDatas[i].show_type == 20)
                {
                    // Math.Max turns 0 or a negative value into 1.
                    rateToExpAndContrib = Math.Max(1, msg.tableDatas[i].iConfigValue);
                }
                else if (msg.tableDatas[i].show_type == 21)
                {
                    cfg.levelLimit = msg.tableDatas[i].Value1;
                    cfg.memberLevel = msg.tableDatas[i].Value2;
                }
                else if (msg.tableDatas[i].show_type == 23)
                {
                    cfg.lineupRule_ = msg.tableDatas[i].desc;
                }
                else if (msg.tableDatas[i].show_type == 25)
                {
                    // Ten thousandths: 10000 leaves the force as it is.
                    attackGangSkillAdd = msg.tableDatas[i].iConfigValue / 10000f;
                }

            }
            // The first row whose iValue equals today's weekday builds the schedule, and break
            // stops the search. With no match, the schedule arrays stay as they were.
            for (int i = 0; i < m_ListTimeTableType.Count; ++i)
            {
                //获取当前周
                DayOfWeek week = MoDateUtil.DateTimeNow.DayOfWeek;
                if ((int)week == m_ListTimeTableType[i].iValue)
                {
                    // Example: iConfigValue 72000000 gives today 20:00:02, because 2000 ms are
                    // added to the configured start.
                    m_StartTime = MoDateUtil.DateTimeNow.Date.AddMilliseconds(m_ListTimeTableType[i].iConfigValue + 2000);
                    // Example with battle 10, destoryTime 5, fightShow 3, vote 2, voteShow 4,
                    // destroyGap 1 and 3 rounds: battleTime is 10, so the end is 10 + 5 + 10 * 2 +
                    // 3 + 2 = 40 minutes after start. The matching phase begins at +10 and the
                    // first fight at +11.
                    m_EndTime = m_StartTime.AddMinutes(m_iBattleTime + m_iDestoryTime + battleTime * (m_iBroadcastGap - 1) + m_iFightShowGap + m_iVoteTime);
                    m_MatchingTime = m_StartTime.AddMinutes(m_iBattleTime);
                    m_DestoryTime = m_MatchingTime.AddMinutes(m_iDestoryGap);//第一场战斗开始时间
                    //静态计算开战时间列表
                    FightingTimes = new DateTime[m_iBroadcastGap * 2];
                    for (int j = 0; j < FightingTimes.Length; j += 2)
                    {
                        if (j == 0)
                        {
                            FightingTimes[j] = m_DestoryTime;
                        }
                        else
                        {
                            FightingTimes[j] = FightingTimes[j - 2].AddMinutes(battleTime);
                        }
                        FightingTimes[j + 1] = FightingTimes[j].AddMinutes(m_iFightShowGap);//开战结束时间
                    }
                    // Each vote slot starts after the same round's broadcast and fight windows.
                    // Above this gives [+16, +20], [+26, +30] and [+36, +40], so the last vote
                    // ends exactly at m_EndTime.
                    DestoryShows = new DateTime[m_iBroadcastGap * 2];
                    for (int j = 0; j < DestoryShows.Length; j += 2)
                    {
                        if (j == 0)
                        {
                            DestoryShows[j] = FightingTimes[j].AddMinutes(m_iFightShowGap + m_iVoteTime);//第一次投票开始时间
                        }
                        else
                        {
                            DestoryShows[j] = DestoryShows[j - 2].AddMinutes(battleTime);
                        }
                        DestoryShows[j + 1] = DestoryShows[j].AddMinutes(m_iVoteShowGap);//投票结束时间
                    }
                    //活动结束后断开连接的时间
                    _destoryAfterBattle = m_EndTime.AddSeconds(10);
                    break;
                }
            }
            m_StatusChangeType = StatusChangeType.none;
            // Without a schedule the battle is marked absent and no timer starts.
            if (DestoryShows == null)
            {
                m_GangBattleStatus = GangBattleStatus.nobattle;
            }
            else if (MoDateUtil.DateTimeNow < m_EndTime)
            {
                // Any earlier timer is stopped. OnProcess also ignores any ProcessMono other than
                // m_UpdProcess, so an old timer cannot change state.
                if (m_UpdProcess)
                {
                    m_UpdProcess.StopProcess();
                }
                m_UpdProcess = ProcessMono.StartProcess("GuildBattleProcess", OnProcess);
            }
            else
            {                
                // A table that arrives after the end marks the battle stopped without starting a
                // timer.
                m_GangBattleStatus = GangBattleStatus.stop;
            }
        }
    }

    /// <summary>
    /// Join limits and the lineup rule ("thresholds;multipliers") of the guild battle, from the
    /// battle table.
    /// </summary>
    public class BattleConfig
    {
        public int levelLimit;
        public int memberLevel;
        public string lineupRule_ = string.Empty;
    }
    /// <summary>
    /// armyInfo returns this same object, so changes through either name are shared.
    /// </summary>
    public BattleConfig cfg = new BattleConfig();
    public BattleConfig armyInfo { get { return cfg; } }
    // Boosts bought in a fight: price in num, strength added in value, action type in type.
    public List<GangBattleFightType> fightKeyInfo = new List<GangBattleFightType>();
    // Boosts a member may buy in one battle.
    public int odinKeyNum_;
    // Multiplier on the player's force from the gang's attack skill; 1 when the table has none.
    public float attackGangSkillAdd = 1f;
    public int rewardExp;
    // Strength points per point of exp and contribution rewarded.
    public int rateToExpAndContrib = 1;

    // The manager's values under the names the windows use.
    public OnDataChange OnDataChangeHandler { get { return m_OnDataChange; } set { m_OnDataChange = value; } }
    public OnDataChange OnDataChange_e { get { return m_OnDataChange; } set { m_OnDataChange = value; } }
    public OnDataChange onDataChange { get { return m_OnDataChange; } set { m_OnDataChange = value; } }
    public OnDataChange dataChange { get { return m_OnDataChange; } set { m_OnDataChange = value; } }
    public SCGangBattleMatch matchInfo { get { return m_SCMatch; } }
    public SCGangBattleInfo memberInfo { get { return m_gbInfo; } }
    public SCGangBattleInfo mInfoData { get { return m_gbInfo; } }
    public GangBattleStatus status { get { return m_GangBattleStatus; } }
    public GangBattleStatus mStatus { get { return m_GangBattleStatus; } }
    public GangBattleStatus gangBattleStatus { get { return m_GangBattleStatus; } }
    public GangBattleStatus battleStatus { get { return m_GangBattleStatus; } set { m_GangBattleStatus = value; } }
    public StatusChangeType lastSignUpSatus { get { return m_StatusChangeType; } }
    /// <summary>
    /// True only for fight, not for the voteready state that HandleFightOver can set inside the
    /// same window.
    /// </summary>
    public bool onFight { get { return m_GangBattleStatus == GangBattleStatus.fight; } }
    public bool mIsAciveInBattle { get { return IsBattling; } }
    public int curRound { get { return m_iCurListIdx; } }
    public int battleIndex { get { return m_iCurListIdx; } }
    public int maxRound { get { return m_iBroadcastGap; } }
    public DateTime[] statusTime { get { return FightingTimes; } }
    public DateTime[] roundTime { get { return DestoryShows; } }
    public int fightTime { get { return m_iVoteTime; } }
    /// <summary>
    /// fightTime and waitTime both return the vote length.
    /// </summary>
    public int waitTime { get { return m_iVoteTime; } }
    public int destroyTime { get { return m_iDestoryGap; } }
    public DateTime xunhuanMatchOver { get { return m_MatchingTime; } }
    public DateTime xunhuanMatchResult { get { return m_DestoryTime; } }
    public string poem { get { return m_sPoem; } }
    public int winGangId { get { return m_iWinGangId; } }
    // the city fought over this round: the match's (HandleMatch), which a won fight adds to the cities held
    public int cityid { get { return m_iVSGroupID; } }
    public int cityID { get { return m_iVSGroupID; } }
    /// <summary>
    /// Returns the group id set by join, vote and vote-update replies. It is cleared to 0 when a
    /// broadcast starts.
    /// </summary>
    public int attackCity { get { return m_iGroupID; } }
    public int enemyState { get { return m_iVSGroupID; } }
    /// <summary>
    /// Attack maps to the left value and defence to the right, the same fields that LeftGangHP and
    /// RightGangHP expose.
    /// </summary>
    public long attackGangHP { get { return m_LeftGangHP; } set { m_LeftGangHP = value; } }
    public long defenceGangHP { get { return m_RightGangHP; } set { m_RightGangHP = value; } }
    public HashSet<int> occupyCity { get { return m_VotedCitys; } }
    public List<GangBattleVoteInfo> voteInfoList { get { return m_VoteSummary; } }
    public Dictionary<int, List<GwCityList>> mCityList { get { return m_CityInfo; } }
    public GangBattleFightType fightTip { get { return m_Fight; } }
    public GangBattleFightType destroyTip { get { return m_destoryMaster; } }
    public GangBattleFightType voteFirstTip { get { return m_join; } }
    // The phase texts whose config values give each phase's length: broadcast, match, vote.
    public GangBattleFightType broadcastTip { get { return m_rank; } }
    public GangBattleFightType matchTip { get { return m_start; } }
    public GangBattleFightType voteTip { get { return m_giveup; } }
    public long mReadyBeginMs { get { return ToMilliseconds(m_StartTime); } }
    public long mEndMs { get { return ToMilliseconds(m_EndTime); } }
    static long ToMilliseconds(DateTime time)
    {
        // Milliseconds since the Unix epoch, after converting the time to UTC. A value of
        // Unspecified kind is treated as local time, and 1970-01-01 00:00:01 UTC gives 1000.
        return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }
    //地图上已摧毁的州(按钮不可点)与已播放过摧毁动画的州
    public List<int> destroyStateList = new List<int>();
    public List<int> destroyedStateList = new List<int>();

    //获取消息对象值-------------------------------------------
    public SCGangBattleMatch SCMatch
    {
        get { return m_SCMatch; }
        set { m_SCMatch = value; }
    }

    public int GroupID
    {
        get { return m_iGroupID; }
    }

    public int VSGroupID
    {
        get { return m_iVSGroupID; }
    }

    public int EndType
    {
        get { return m_nEndType; }
    }

    //获取数据对象值
    //广播数据
    public List<GangBattleFightType> ListBroadcast
    {
        get { return m_ListBroadcast; }
    }
    //开启大战文本
    public GangBattleFightType DestoryMaster
    {
        get { return m_destoryMaster; }
    }
    //战斗开始文本
    public GangBattleFightType Fight
    {
        get { return m_Fight; }
    }
    public GangBattleFightType Rank
    {
        get { return m_rank; }
    }
    public GangBattleFightType Join
    {
        get { return m_join; }
    }
    public GangBattleFightType Giveup
    {
        get { return m_giveup; }
    }
    public GangBattleFightType Start
    {
        get { return m_start; }
    }
    public GangBattleFightType NoDestory
    {
        get { return m_noDestory; }
    }
    public GangBattleFightType NoStartTime
    {
        get { return m_nostartTime; }
    }
    //连胜统计比例
    public float HpRate
    {
        // Example: iValue 3 and iConfigValue 4 give 0.75. Without a show_type 24 row this throws,
        // and an iConfigValue of 0 gives infinity or NaN from float division.
        get { return m_hp.iValue * 1.0f / m_hp.iConfigValue; }
    }
    //总城池数
    public int Citys
    {
        get { return m_iCitys; }
    }
    //最多能设置城池数
    public int MaxCounts
    {
        get { return iMaxCounts; }
    }
    //胜出
    public int Win
    {
        get { return m_iWin; }
    }
    //淘汰
    public int Lose
    {
        get { return m_iLose; }
    }
    //本帮是否胜出
    public bool IsMatchWin
    {
        // Needs m_SCMatch. OnProcess sets it to null when a vote phase starts, until the next
        // HandleMatch.
        get { return 1 == m_SCMatch.match_res; }
    }

    public GangBattleStatus Status
    {
        get { return m_GangBattleStatus; }
    }

    public GangBattleStatus state
    {
        get { return m_GangBattleStatus; }
    }

    public StatusChangeType ChangeType
    {
        get { return m_StatusChangeType; }
    }

    public HashSet<int> JoinGangs
    {
        get { return m_joinGangs; }
    }

    public SCGangBattleInfo BattleInfo
    {
        get { return m_gbInfo; }
    }

    public int CurListIdx
    {
        get { return m_iCurListIdx; }
    }

    //本帮派值
    public long LeftGangHP
    {
        get { return m_LeftGangHP; }
        set { m_LeftGangHP = value; }
    }

    public long RightGangHP
    {
        get { return m_RightGangHP; }
        set { m_RightGangHP = value; }
    }
    //获胜方帮派id
    public int WinGangId
    {
        get { return m_iWinGangId; }
        set { m_iWinGangId = value; }
    }
    //消息获取值-----------------------------------------------
    public bool IsVote
    {
        get { return isVote; }
    }

    public List<GangBattleVoteInfo> VoteSummary
    {
        get { return m_VoteSummary; }
    }

    public HashSet<int> VotedCitys
    {
        get { return m_VotedCitys; }
    }

    public string Poem
    {
        get { return m_sPoem; }
    }

    //场次数
    public int BattleCount
    {
        get { return m_iBroadcastGap; }
    }

    public int hostGang
    {
        get { return _hostId; }
    }

    //每一场的总时间
    int battleTime
    {
        // Length of one round, from broadcast start to the end of its destroy window. For example,
        // 3 + 2 + 4 + 1 = 10 minutes.
        get { return m_iFightShowGap + m_iVoteTime + m_iVoteShowGap + m_iDestoryGap; }
    }

    public Dictionary<int, List<GwCityList>> m_CityInfos
    {
        get { return m_CityInfo; }
    }
    //是否在活动时间内
    public bool IsBattling
    {
        get
        {
            // Inclusive at both ends. A nobattle status gives false even inside the times.
            return m_GangBattleStatus != GangBattleStatus.nobattle
            && MoDateUtil.DateTimeNow >= m_StartTime && MoDateUtil.DateTimeNow <= m_EndTime;
        }
    }

    #region private function
    //初始化城池信息
    void InitCityInfo()
    {
        // Groups every GwCityList row by island_id, so SelState can look up an island's cities by
        // key.
        var dict = TableManager.GetInstance().GetDataPool(typeof(GwCityList));
        foreach (GwCityList item in dict.Values)
        {
            if (!m_CityInfo.ContainsKey(item.island_id))
            {

                m_CityInfo.Add(item.island_id, new List<GwCityList>());
            }
            m_CityInfo[item.island_id].Add(item);
        }
    }

    //战斗信息
    public void UpdBattleInfo(SCGangBattleFightEnd msg)
    {
        // On result 0, addLst holds three deltas in order: left streak, win times, top
        // contribution. For example, win times going from 4 to 6 give 2. The stored values are
        // updated only after the deltas are taken.
        if (msg.iResult == 0)
        {
            var addLst = new List<int>();
            if (msg.hasLeftGangWinTimes)
            {
                addLst.Add(msg.iLeftGangWinTimes - m_gbInfo.leftGangWinTimes);//连胜次数偏移
            }
            else
            {
                addLst.Add(0);
            }
            addLst.Add(msg.iWinTimes - m_gbInfo.iWinTimes);
            addLst.Add(msg.iTopContribute - m_gbInfo.iTopContribute);
            //文本内容也要加
            m_gbInfo.iBattleNum -= 1;
            m_gbInfo.iWinTimes = msg.iWinTimes;
            m_gbInfo.iTopContribute = msg.iTopContribute;
            m_gbInfo.leftGangWinTimes = msg.iLeftGangWinTimes;
            m_gbInfo.rightGangWinTimes = msg.iRightGangWinTimes;
            m_LeftGangHP = msg.lGangHpLeft;
            m_RightGangHP = msg.lGangHpRight;
            //刷新界面
            notify(StatusChangeType.updFight, addLst);
        }
        else if (msg.iResult == 5858)
        {
            m_GangBattleStatus = GangBattleStatus.nojoin;
        }
        else if (msg.iResult == 5859 && null != m_SCMatch)
        {
            m_SCMatch.match_res = 1;
        }
    }
    /// <summary>
    /// With no handler set, nothing is sent, including the gang update that follows finished. That
    /// update needs SociatyManager's MyGang to be non-null.
    /// </summary>
    public void notify(StatusChangeType t, object o = null)
    {
        if (null != m_OnDataChange)
        {
            m_OnDataChange(t, o);
            if (t == StatusChangeType.finished)
            {
                SociatyManager.Instance.MyGang.SendUpdate(PlayerAttType.gang_battle_rank);
            }
        }
    }

    /// <summary>
    /// 是否可以点击城池
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public bool SelState(int idx)
    {
        //没有帮派ID时直接返回否
        if(m_iGroupID == 0)
            return false;

        // idx must be an island_id key in m_CityInfo, or the indexer throws KeyNotFoundException.
        // The result is true as soon as one city on the island has city_group equal to the group
        // id.
        var arr = m_CityInfo[idx];
        for(int i=0;i<arr.Count;i++){
            if(arr[i].city_group==m_iGroupID){
                    return true;
            }
        }
        return false;

}
/// <summary>
    /// 活动状态改变存储时间段
    /// </summary>
    /// <param name="pm"></param>
    bool OnProcess(ProcessMono pm)
    {
        // Every path of this method returns true.
        if (pm != m_UpdProcess)
        {
            return true;
        }
        //活动结束
        if (MoDateUtil.DateTimeNow > m_EndTime)
        {
            //修改界面状态
            if (m_GangBattleStatus != GangBattleStatus.stop)
            {
                m_GangBattleStatus = GangBattleStatus.stop;
                ResetRankListTime();
                RecordManager.Instance.record.SetBoolean(GuildBattleShopWindow.WinTypeName, true);
                notify(StatusChangeType.finished);
            }
            if (MoDateUtil.DateTimeNow > _destoryAfterBattle)
            {
                m_UpdProcess.StopProcess();
                NetworkManager.Instance.DisconnectSocketServer(NetworkManager.ServerType.GuildBattle);
            }
            return true;
        }
        //不在报名帮派里面就返回吧
        if (m_GangBattleStatus == GangBattleStatus.nojoin)
        {
            return true;
        }
        //活动还未开始
        if (MoDateUtil.DateTimeNow < m_StartTime)
        {
            m_GangBattleStatus = GangBattleStatus.wait;
            return true;
        }
        //状态改变则发送状态改变消息过去
        GangBattleStatus _SayState = m_GangBattleStatus;//只要状态发送改变则会向界面推送刷新界面请求
        if (MoDateUtil.DateTimeNow >= m_StartTime && MoDateUtil.DateTimeNow < m_MatchingTime)
        {
            // Entering preparation sends startBattle here, then startVote through the switch
            // below, because the status also changed.
            if (m_GangBattleStatus != GangBattleStatus.voteFirst)
            {
                notify(StatusChangeType.startBattle);
                m_GangBattleStatus = GangBattleStatus.voteFirst;
            }
        }
        else if (MoDateUtil.DateTimeNow >= m_MatchingTime && MoDateUtil.DateTimeNow < m_DestoryTime)
        {
            m_GangBattleStatus = GangBattleStatus.match;
        }
        else
        {
            // Rounds are scanned in order, with four windows tried per round: broadcast [F0, F1),
            // fight [F1, F1 + vote), vote [D0, D1) and destroy [D1, D1 + destroyGap). With the
            // numbers above, +17 falls in round 0's vote window and gives idx 0. A time that fits
            // no window keeps the old status.
            for (int i = 0; i < FightingTimes.Length; i += 2)
            {
                //战斗直播
                if (MoDateUtil.DateTimeNow >= FightingTimes[i] && MoDateUtil.DateTimeNow < FightingTimes[i + 1])
                {
                    m_GangBattleStatus = GangBattleStatus.broadcast;
                    m_iCurListIdx = i / 2;
                    break;
                }
                //中间的战斗状态(只有战斗间隔有用)
                if (MoDateUtil.DateTimeNow >= FightingTimes[i + 1] && MoDateUtil.DateTimeNow < FightingTimes[i + 1].AddMinutes(m_iVoteTime))
                {
                    // Keeps the voteready status set by HandleFightOver until the window ends.
                    if (m_GangBattleStatus != GangBattleStatus.voteready)
                    {
                        m_GangBattleStatus = GangBattleStatus.fight;
                    }
                    m_iCurListIdx = i / 2;
                    break;
                }
                //投票休息时间也是大战之前得时间
                if (MoDateUtil.DateTimeNow >= DestoryShows[i] && MoDateUtil.DateTimeNow < DestoryShows[i + 1])
                {
                    m_GangBattleStatus = GangBattleStatus.vote;
                    m_iCurListIdx = i / 2;
                    break;
                }
                //大战战斗时间，
                if (MoDateUtil.DateTimeNow >= DestoryShows[i + 1] && MoDateUtil.DateTimeNow < DestoryShows[i + 1].AddMinutes(m_iDestoryGap))
                {
                    m_GangBattleStatus = GangBattleStatus.destroy;
                    m_iCurListIdx = i / 2;
                    break;
                }
            }
        }
        if (_SayState != m_GangBattleStatus)
        {
            switch (m_GangBattleStatus)
            {
                case GangBattleStatus.vote:
                    // Stores the fought-over id under the map key before the UI hears startVote.
                    RecordManager.Instance.record.SetInt(GuildBattleMap.mapIDName, GuildBattleManager.GetInstance().VSGroupID);
                    notify(StatusChangeType.startVote);
                    //刚结束投票时刷新排行榜
                    ResetRankListTime();
                    if (null != m_gbInfo)
                    {
                        m_gbInfo.iBattleNum = m_iCitys;
                    }
                    // Dropping the match result turns off GetCurTalk's won-match branch until
                    // HandleMatch runs again.
                    m_SCMatch = null;
                    break;
                case GangBattleStatus.broadcast:
                    //战斗开始第一次广播的时候清除数据不再进行后续操作
                    if (_SayState == GangBattleStatus.voteFirst)
                    {
                        notify(StatusChangeType.endVote);
                    }
                    m_VoteSummary.Clear();
                    isVote = false;
                    // The old group id is kept so startBroadcast can pass it on after the field is
                    // cleared to 0.
                    int cityid = m_iGroupID;
                    m_iGroupID = 0;
                    m_nEndType = 0;
                    //选择下一场战斗将现在的战斗结果清空
                    if (null != m_gbInfo)
                    {
                        m_gbInfo.iBattleNum = m_iCitys;
                    }
                    notify(StatusChangeType.startBroadcast, cityid);
                    break;
                case GangBattleStatus.destroy:
                    // Entering destroy sends endVote before startDestory.
                    notify(StatusChangeType.endVote);
                    notify(StatusChangeType.startDestory);
                    break;
                case GangBattleStatus.fight:
                    // Entering fight sends endMatch before startFight.
                    notify(StatusChangeType.endMatch);
                    notify(StatusChangeType.startFight);
                    break;
                case GangBattleStatus.voteFirst:
                    notify(StatusChangeType.startVote);
                    break;
                case GangBattleStatus.voteready:
                    break;
                case GangBattleStatus.match:
                    notify(StatusChangeType.matching);
                    break;
                default:
                    break;
            }
        }
        return true;
    }
    /// <summary>
    /// 获取非系统图九大阶段时间描述
    /// </summary>
    /// <returns></returns>
    public List<GwTalk> GetCurTalk()
    {
        // wait, nobattle and any other status not listed below return null instead of a list.
        StateID state = StateID.finish;
        switch (m_GangBattleStatus)
        {
            case GangBattleStatus.voteFirst:
                state = StateID.prepare;
                break;
            case GangBattleStatus.match:
                state = StateID.match;
                break;
            case GangBattleStatus.broadcast:
                state = StateID.broadcast;
                break;
            case GangBattleStatus.fight:
            case GangBattleStatus.voteready:
                state = StateID.fight;
                break;
            case GangBattleStatus.vote:
                state = StateID.rest;
                break;
            case GangBattleStatus.destroy:
                state = StateID.destory;
                break;
            case GangBattleStatus.nojoin:
            case GangBattleStatus.stop:
                state = StateID.finish;
                break;
            default:
                return null;
        }
        List<GwTalk> ret = new List<GwTalk>();
        // nojoin shows only GwTalk row 18, and a won match outside stop shows only row 17.
        if (m_GangBattleStatus == GangBattleStatus.nojoin)
        {
            var t1 = TableManager.GetInstance().GetData<GwTalk>(18);
            ret.Add(t1);
            return ret;
        }
        if (m_SCMatch != null && m_SCMatch.match_res == 1 && m_GangBattleStatus!=GangBattleStatus.stop)
        {
            var t1 = TableManager.GetInstance().GetData<GwTalk>(17);
            ret.Add(t1);
            return ret;
        }
        var l_special = new List<int>();
        //直播阶段不显示血量时去掉前两条提示
        if (m_GangBattleStatus == GangBattleStatus.broadcast && isShowHp == false)
        {
            l_special.Add(1);
            l_special.Add(2);
        }
        var dictTalk = TableManager.GetInstance().GetDataPool(typeof(GwTalk));
        foreach (GwTalk t in dictTalk.Values)
        {
            // During the destroy phase of round BattleCount - 2, rows with an empty task_prit are
            // left out. With 3 rounds that is round index 1.
            if (state == StateID.destory && m_iCurListIdx == BattleCount - 2 && string.IsNullOrEmpty(t.task_prit))
            {
                continue;
            }
            if (t.ITable == (int)state && !l_special.Contains(t.TalkIndex))
            {
                ret.Add((t));
            }
        }
        // Rows are put in TalkIndex order.
        ret.Sort(new GwTalkCompare());
        return ret;
    }
    class GwTalkCompare : IComparer<GwTalk>
    {
        public int Compare(GwTalk x, GwTalk y)
        {
            // Never returns 0, so two rows with the same TalkIndex compare as greater either way
            // round.
            return x.TalkIndex < y.TalkIndex ? -1 : 1;
        }
    }
    #endregion
} 
