/*
 * Client model of one gang ruins run. It holds the run's uid, difficulty, gang, config row and
 * three areas, each with a record and a fight state, and raises notify events as server records
 * arrive through LoadRuinsRecord and AddRuinsRecord. Three victories set ruinsFlag and may raise
 * EventOpen for the player's own gang. Requests to lock, release, pay off, refresh and check the
 * run go out on the gang connection, each keyed by uid. SyncSociatyMemberInfo chains gang-manager
 * listeners that load the player's gang and its members. Many properties are second names for the
 * same fields, so writing through one changes the others.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElviTix.Sociaty;
using ElviTix;
using com.elvitix.mo.message;
using com.elvitix.mo;
using UModule.Net;
using UModule.Utils;
using ElviTix.TableUtility;

public class RuinsData : IData
{
    /// <summary>
    /// defeat is a second name for failure, so both hold the same value and compare equal.
    /// </summary>
    public enum RuinsState
    {
        none,
        fight,
        failure,
        victory,
        unknow,
        startUp,
        defeat = failure,
    }

    /// <summary>
    /// Orders rewards for display: gang feats first, then gang contribution, then gang wealth, then
    /// other types by quality, with player coin last. For example, feats against coin gives -1
    /// (feats first), and an item against coin gives -1 (item first).
    /// </summary>
    public class RuinsRewardSort : IComparer<TaskReward>
    {
        public int Compare(TaskReward x, TaskReward y)
        {
            // Two rewards of the same type are ordered by quality alone; otherwise each step checks
            // either side.
            if (x.attType == y.attType)
            {
                return x.Quality > y.Quality ? -1 : (x.Quality < y.Quality ? 1 : 0);
            }
            if (x.attType == PlayerAttType.player_gang_feats || y.attType == PlayerAttType.player_gang_feats)
            {
                return x.attType == PlayerAttType.player_gang_feats ? -1 : 1;
            }
            if (x.attType == PlayerAttType.player_gang_contribution || y.attType == PlayerAttType.player_gang_contribution)
            {
                return x.attType == PlayerAttType.player_gang_contribution ? -1 : 1;
            }
            if (x.attType == PlayerAttType.gang_wealth || y.attType == PlayerAttType.gang_wealth)
            {
                return x.attType == PlayerAttType.gang_wealth ? -1 : 1;
            }
            if (x.attType == PlayerAttType.player_coin || y.attType == PlayerAttType.player_coin)
            {
                return x.attType == PlayerAttType.player_coin ? 1 : -1;
            }
            else
            {
                // Equal qualities compare as equal; the order among equal-quality rewards depends
                // on the sort.
                return x.Quality > y.Quality ? -1 : (x.Quality < y.Quality ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// These are the event ids passed to notify. AddRuinsRecord also sends the area index 0 to 2 as
    /// an event id, the same numbers as the first three constants. IsCanReceiveData sends 6, the
    /// value of EvnetRuinsReset.
    /// </summary>
    public const int EventRefreshInfo = 0;
    public const int EventEnterFB = 1;
    public const int EventPayOff = 2;
    public const int EventOpen = 3;
    public const int EventRuinsLock = 4;
    public const int EventRuinsUnLock = 5;
    public const int EvnetRuinsReset = 6;
    public const int EventWCSUpdGangRuinsInfo = 22;

    private String uid;
    private bool ruinsFlag;
    private int diffLv;
    private int ruinsFlagCount;
    private int gangID;
    private int prg;
    private int dgnID;
    private bool bOpen;
    private bool viewable;
    private List<TaskReward> rewards;
    private SocityRuinsCfg ruinsCfg;
    /// <summary>
    /// Both arrays are indexed by area id minus one, so records must carry ids 1 to 3; clear
    /// replaces both arrays with null.
    /// </summary>
    private RunisRecord[] datas = new RunisRecord[3];
    private List<int> regions = new List<int>();
    private RuinsState[] ruinsState = new RuinsState[3];

    private long endTime;
    private bool isRuinsPayoff;
    private bool isCanReceiveData;
    private bool isRuinsReset;

    public delegate void HandleGetReward();
    public delegate void HandleRuinsError(int errorCode);
    public  HandleGetReward HandleRequest;
    public HandleGetReward HandleAllComplete;
    public HandleGetReward HandleTimeout;
    public HandleGetReward HandleSMissive;
    public HandleRuinsError HandleError;

    private DateTime serverDateTime;

    public String UID
    {
        get { return uid; }
        set {
            // A value of the form "id,n" is split: the first part becomes the uid, and the second
            // is parsed into DgnID, which also loads the config row. "abc,12" gives uid "abc" and
            // DgnID 12; a second part that does not parse gives DgnID 0. Parts after the second
            // are ignored.
            if (value.Contains(","))
            {
                string[] uids = value.Split(',');
                uid = uids[0]; 
                int lv = 0;
                int.TryParse(uids[1], out lv);
                DgnID = lv;
               }else{
               uid = value;
               }
        }
    }

    public RunisRecord[] Datas
    {
        get { return datas; }
    }

    public bool RuinsFlag
    {
        get { return ruinsFlag; }
        set { ruinsFlag = value; }
    }

    public int DifficultyLv
    {
        get { return diffLv; }
        set { diffLv = value; }
    }

    public int GangID
    {
        get { return gangID; }
        set { gangID = value; }
    }

    public int Prg
    {
        get { return prg; }
        set { prg = value; }
    }

    public int DgnID
    {
        get { return dgnID; }
        set
        {
            dgnID = value;
            // Looks up the SocityRuinsCfg row keyed by the new id; RuinsCfg and its aliases return
            // this row.
            ruinsCfg = TableManager.GetInstance().GetData<SocityRuinsCfg>(dgnID);
        }
    }

    public bool Open
    {
        get { return bOpen; }
        set { bOpen = value; }
    }

    public bool Viewable
    {
        get { return viewable; }
        set { viewable = value; }
    }

    public List<int> ViewRegions
    {
        get { return regions; }
        set { regions = value; }
    }

    public List<TaskReward> Rewards
    {
        get { return rewards; }
        set { rewards = value; }
    }

    public SocityRuinsCfg RuinsCfg
    {
        get { return ruinsCfg; }
    }

    public long EndTime
    {
        get { return endTime; }
        set { endTime = value; }
    }

    public DateTime RefreshTime
    {
        get { 
            // The schedule row for the ruins frame gives startDateTime in seconds.
            DungeonSchedule dungeonSchedule = TableManager.GetInstance().GetData<DungeonSchedule>((int)DataManager.DungeonTable.RuinsFrame);

            // While the battle scene waits for the ruins to begin, the result is the schedule's
            // start counted from the epoch. Otherwise it is EndTime in milliseconds plus the start
            // converted to milliseconds, shown in local time; for example, EndTime 1,000,000 and
            // start 60 give 1,060,000 ms.
            if (BattleSceneManager.GetInstance()!=null&& BattleSceneManager.GetInstance().State==BattleState.WaitRuinsBegin)
            {
                return MoDateUtil.Epoch.AddSeconds(dungeonSchedule.startDateTime);
            }
            else
            { 
                return JDateTime.MillisecondsToLocalTime(EndTime + dungeonSchedule.startDateTime * 1000);
            }
        }
    }

    public DateTime ServerDateTime
    {
        get
        {
            return serverDateTime;
        }
        set
        {
            serverDateTime = value;
        }
    }

    public int mApCount
    {
        get {

            // Returns the raid count allowed at the player's VIP level, read from its VipBase row,
            // or 0 when that level has no row.
            VipBase playerVip = TableManager.GetInstance().GetData<VipBase>(PlayerManager.GetInstance().Vip);
            if (playerVip != null) return  playerVip.raid;
            return 0;
        }
    }

    public int mRemainCount
    {
        // Subtracts the count in regions from the raid count, and the result is not clamped at
        // zero. clear leaves regions null, so ViewRegions must be set again before this is read.
        get { return mApCount - regions.Count; }
    }

    public bool IsEmptyRuinsState
    {
        get { 
            // Returns true as soon as one area has finished, won or lost, and its record has a
            // non-zero forever value; returns false when none has.
            for (int i = 0; i < ruinsState.Length; i++)
            {
                if (ruinsState[i] == RuinsData.RuinsState.victory || ruinsState[i] == RuinsData.RuinsState.failure)
                {

                    if (null != Datas[i] && datas[i].forever != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public bool IsCanReceiveData  //判断是否可以显示遗迹
    {
        get { return isCanReceiveData; }
        // Only a true value raises the event; setting false is silent.
        set { isCanReceiveData = value; if (value)notify(6,null); }
    }

    public bool IsRuinsPayoff
    {
        get { return isRuinsPayoff; }
        set { isRuinsPayoff = value; }
    }

    public bool IsRuinsReset
    {
        get { return isRuinsReset; }
        set { isRuinsReset = value; }
    }

    public VipBase IsCurAPVip
    {
        get
        {
            int curVip = PlayerManager.GetInstance().Vip;
            int nAp = mApCount;
            VipBase playerVip = null;
            // Walks VIP levels upward from the one above the player's and returns the first row
            // whose raid count exceeds the current one. At VIP 3 with raid 2, rows 4 (raid 2) and
            // 5 (raid 3) give row 5. When the table runs out first, the loop ends on a null row
            // and returns null.
            do
            {
                playerVip = TableManager.GetInstance().GetData<VipBase>( ++curVip);
                if (null != playerVip&&playerVip.raid>nAp)
                {
                    return playerVip;
                }
            }
            while (playerVip != null);


            return playerVip;
        }
    }

    public RuinsState[] mRuinsState { get { return ruinsState; } }

    //各关（雾区/怪物）的状态与战斗记录
    public RuinsState[] mFogState { get { return ruinsState; } }
    public RuinsState[] mMonstors { get { return ruinsState; } }
    public RunisRecord[] mPlayerInfos { get { return datas; } }
    public RunisRecord[] mMonstersRecords { get { return datas; } }

    public List<TaskReward> mRewards
    {
        get { return rewards; }
        set { rewards = value; }
    }
    public List<TaskReward> mRewardList
    {
        get { return rewards; }
        set { rewards = value; }
    }
    public List<TaskReward> mWinRewardList
    {
        get { return rewards; }
        set { rewards = value; }
    }

    public String mRuinsID { get { return UID; } }
    public String ruinsId { get { return UID; } }
    public String uniqueTag
    {
        get { return UID; }
        set { UID = value; }
    }
    public String runId { get { return UID; } }

    public SocityRuinsCfg mMooCfg { get { return ruinsCfg; } }
    public SocityRuinsCfg cEntityUnionData { get { return ruinsCfg; } }
    public int mCfgId
    {
        get { return DgnID; }
        set { DgnID = value; }
    }
    public int mSociatyId
    {
        get { return gangID; }
        set { gangID = value; }
    }
    public MyInt mType
    {
        get { return diffLv; }
        set { diffLv = value; }
    }
    public int mRuinsLeve
    {
        get { return diffLv; }
        set { diffLv = value; }
    }
    public bool mIsView { get { return viewable; } }
    public bool IsRuinsRewards
    {
        get { return isRuinsPayoff; }
        set { isRuinsPayoff = value; }
    }
    public bool k_bIsRewarded { get { return isRuinsPayoff; } }
    public DateTime mRemoteTime { get { return RefreshTime; } }
    public DateTime m_dOpenRefTime { get { return RefreshTime; } }

    //发起者（队长）
    public long mLeaderPlayerId;
    public long mLeaderID { get { return mLeaderPlayerId; } }
    public long creator { get { return mLeaderPlayerId; } }
    public long mOpenPlayer { get { return mLeaderPlayerId; } }
    public long ownerId
    {
        get { return mLeaderPlayerId; }
        set { mLeaderPlayerId = value; }
    }
    public bool mbLeaderOut;
    public bool m_bErase
    {
        get { return mbLeaderOut; }
        set { mbLeaderOut = value; }
    }
    public List<long> mMembersIdList = new List<long>();
    public List<long> mJoinMemberInfo { get { return mMembersIdList; } }
    // The mates invited in: the members but the opener.
    public List<long> mlistinvid { get { return mMembersIdList.FindAll(id => id != mLeaderPlayerId); } }

    public IData.OnDataChanged OnDataChangedEvent
    {
        get { return onDataChanged; }
        set { onDataChanged = value; }
    }
    public new IData.OnDataChanged OnDataChanged
    {
        get { return onDataChanged; }
        set { onDataChanged = value; }
    }
    public IData.OnDataChanged ontonChange
    {
        get { return onDataChanged; }
        set { onDataChanged = value; }
    }
    public HandleGetReward OnGetRewardEvent
    {
        get { return HandleRequest; }
        set { HandleRequest = value; }
    }
    public HandleGetReward handleGetReward
    {
        get { return HandleTimeout; }
        set { HandleTimeout = value; }
    }
    public HandleRuinsError handleError
    {
        get { return HandleError; }
        set { HandleError = value; }
    }
    public HandleRuinsError curStageState
    {
        get { return HandleError; }
    }
    public HandleGetReward OnGetRewardErrorEvent;
    public HandleGetReward OnRefreshCallback;
    public HandleGetReward OnExitCallback;
    // The opener's reward of a ruins all of whose areas are won, shown by the ruins window.
    public HandleGetReward OnWinCallback
    {
        get { return HandleRequest; }
        set { HandleRequest = value; }
    }
    public HandleGetReward OnFailCallback;

    //VIP可邀请的人数
    public class VipPlayer
    {
        public int vipPlayerCount;
        public int maxPlayerCount;
    }
    public VipPlayer mvipPlayer;
    public int mvipPlayerCount { get { return mApCount; } }
    // The mates that may still be invited: the places of the opener and those its VIP may invite, less those joined.
    public int mpvalue { get { return mMaxMemberCount - mMembersIdList.Count; } }

    public DateTime mOpenTime;
    public DateTime mEndDate;
    public long mCurStageStartTime;
    public long mCurStageDuration;
    public int leftTime;
    //可加入的人数：发起者与其VIP可邀请的人数
    public int mMaxMemberCount { get { return mvipPlayerCount + 1; } }
    public int mLastFogType;
    public int step;
    public int level;
    public int copyLevel;
    public string copyID;
    public long curDamageHP;
    public string instID
    {
        get { return UID; }
        set { UID = value; }
    }
    public int PlayerUID;
    public string mPlayerName;
    public string mRuinsType;
    public DungeonGroup dungeonGroupConfig;
    // The ruins is over (its three areas won, or its opener gone): the opener may take its reward.
    public bool IsGangMemberChange
    {
        get { return ruinsFlag; }
        set { ruinsFlag = value; }
    }
    public bool IsFightLogStateSync;
    public bool isFinished;
    public bool isBeginningGeted;
    public bool isPass;
    public bool isEnter;
    public bool isClean;
    public bool isUnlock;
    public bool isboss;
    public bool showLock;
    public bool isRefresh;
    public bool isUpdateSuc;
    public bool mIsSettlement;
    public bool mHasSociatyInfo;
    public bool fullLvGangGroup;

    public void AddRuinsRecord(RunisRecord record)
    {
        // Area ids 1 to 3 map to index id minus one, and any other id throws
        // IndexOutOfRangeException. The record is stored even when its state is unchanged.
        datas[record.id - 1] = record;
        // The area event and the victory count run only when the state differs from the one held,
        // so a repeated record skips them; the unlock step below still runs.
        if(record.state!=(int)ruinsState[record.id - 1])
        {
            ruinsState[record.id - 1] = (RuinsState)record.state;
            notify(record.id - 1, null);

          if (record.state == (int)RuinsState.victory && !ruinsFlag)
            {
                // Victories are counted from the areas' states as a state changes (a reload
                // counts those already won again); after three, ruinsFlag is set, and the open
                // event fires only when no rewards are loaded and the ruins belong to the
                // player's own gang.
                ruinsFlagCount = Array.FindAll(ruinsState, s => s == RuinsState.victory).Length;
            
                // ruinsFlag is never cleared in this method, so once three wins are seen no later
                // record raises EventOpen again; only clear resets it.
                ruinsFlag = ruinsFlagCount == 3;

               if(ruinsFlag && rewards==null && gangID==PlayerManager.GetInstance().GangID)
                { 
                    notify(RuinsData.EventOpen, null);
                }
            } 
        }

        if (record.state == (int)RuinsState.failure || record.state == (int)RuinsState.victory)
        {
            // a fight fought makes the fight log worth viewing
            viewable = true;
            notify(EventRuinsUnLock, null);
        }
    }

    public void LoadRuinsRecord(IList<RunisRecord> records)
    {
        // Zeroes the victory count, then replays each record through AddRuinsRecord in list order.
        // Held states are not reset, so only records whose state differs raise area events.
        ruinsFlagCount = 0;

        for (int i = 0; i < records.Count; i++)
        {
            AddRuinsRecord(records[i]);
        }
    }

    public override void init()
    {
    }

    /// <summary>
    /// Resets the run when the player leaves the gang or the copy page. datas, ruinsState and
    /// regions become null, and init does not allocate them again; only regions has a setter, so
    /// AddRuinsRecord and the state getters must not run after this. The leader, members, end time
    /// and flags not listed keep their values.
    /// </summary>
    public void clear()
    {
        uid = null;
        ruinsFlag = false;
        gangID = 0;//离开公会,清掉
        dgnID = 0;//离开副本页面,清掉      
        rewards =null;
        regions = null;
        ruinsState  = null;
        diffLv = 0;
        prg = 0;
        datas = null;
        bOpen = false;
        viewable = false;
    }

    public void LoadMemberEvent(GangEvent p_event, object _data, params object[] param)
    {
        // Detaches both handlers first, so later member or error events do not run this again.
        SociatyManager.GetInstance().RemoveEventListener(LoadMemberEvent, GangEvent.none);
        SociatyManager.GetInstance().RemoveEventListener(ErrorLoadSociatyEvent);

        // Acts only when the ruins belong to a gang other than the player's and every member has
        // loaded (MemberCount equals the loaded array's length); it then jumps to the ruins by
        // uid.
        if (gangID != PlayerManager.GetInstance().GangID)
        {
            if (SociatyManager.GetInstance().SociatyInfo.MemberCount == SociatyManager.GetInstance().SociatyInfo.Members.Length)
            {
                RuinsActivity.JumpToNewRuins(uid);
            }
        }
    }

    private void LoadSociatyEvent(GangEvent p_event, object _data, params object[] param)
    {
        // This is the second step of the chain started by SyncSociatyMemberInfo. It swaps its own
        // listener for LoadMemberEvent on append_member, requests the member list, and syncs the
        // player's gang id, title, contribution and feats.
        SociatyManager.GetInstance().RemoveEventListener(LoadSociatyEvent);

        SociatyManager.GetInstance().AddEventListener(LoadMemberEvent, GangEvent.append_member);

        SociatyManager.GetInstance().SociatyInfo.GetMembers();

        HeroToolkit.SyncPlayerAtt(null, new PlayerAttType[]{PlayerAttType.player_gang_id,PlayerAttType.player_gang_title,PlayerAttType.player_gang_contribution,PlayerAttType.player_gang_feats});
    }

    private void ErrorLoadSociatyEvent(GangEvent p_event, object _data, params object[] param)
    {
        // On a gang error, removes the load and error listeners so the chain stops.
        SociatyManager.GetInstance().RemoveEventListener(LoadSociatyEvent);
        SociatyManager.GetInstance().RemoveEventListener(ErrorLoadSociatyEvent);
    }

    public void SyncSociatyMemberInfo()
    {
            // Listeners are attached before GetMyGang, so a reply raised during that call is still
            // caught.
            SociatyManager.GetInstance().AddEventListener(LoadSociatyEvent, GangEvent.load_my_gang);
            SociatyManager.GetInstance().AddEventListener(ErrorLoadSociatyEvent, GangEvent.error);
            SociatyManager.GetInstance().GetMyGang();
     }

    public void EnterRuincFB()
    {
        // Asks the gang server to lock the copy for uid, sending diffLv as the category.
        CSLockCopy csFeats = PacketDistributed.CreatePacket(MessageID.CSLockCopy) as CSLockCopy;
        csFeats.uid = uid;
        csFeats.category = diffLv;

        NetworkManager.GetInstance().SendSocketMessage((int)ConnID.gang, (int)MessageID.CSLockCopy, csFeats);

    }

    public void SendRunisPayOff(int state)
    {
        // Releases the copy with the caller's state, sending uid and diffLv as EnterRuincFB does.
        CSReleaseCopy csReleaseCopy = PacketDistributed.CreatePacket(MessageID.CSReleaseCopy) as CSReleaseCopy;
        csReleaseCopy.id = uid;
        csReleaseCopy.category = diffLv;
        csReleaseCopy.state = state;
        NetworkManager.GetInstance().SendSocketMessage((int)ConnID.gang, (int)MessageID.CSReleaseCopy, csReleaseCopy);
    }

    public void SendGetReward()
    {
        // Claims the reward of run uid.
        CSRunisPayoff Payoff = PacketDistributed.CreatePacket(MessageID.CSRunisPayoff) as CSRunisPayoff;
        Payoff.runisUid = uid;
        NetworkManager.GetInstance().SendSocketMessage((int)ConnID.gang, (int)MessageID.CSRunisPayoff, Payoff);
    }

    public void SyncRuinsInfo()
    {
        // Zeroes the victory count before asking the server to refresh run uid.
        ruinsFlagCount = 0;
        CSUpdRunisInfo RunisInfo = PacketDistributed.CreatePacket(MessageID.CSUpdRunisInfo) as CSUpdRunisInfo;
        RunisInfo.uid = uid;
        NetworkManager.GetInstance().SendSocketMessage((int)ConnID.gang, (int)MessageID.CSUpdRunisInfo, RunisInfo);
    }

    public void RuinsStateCheck()
    {
        // Asks the server for the state of run uid.
        CSCheckRunisState stateCheck = PacketDistributed.CreatePacket(MessageID.CSCheckRunisState) as CSCheckRunisState;
        stateCheck.SetRunisUID(uid);
        NetworkManager.GetInstance().SendSocketMessage((int)ConnID.gang, (int)MessageID.CSCheckRunisState, stateCheck);
    }
}
