/*
 * Tracks a guild festival activity for the current player. It asks the chat server for activity
 * info and turns the reply into a level, progress values and reward-claim indices. It also keeps a
 * rolling log of up to ten activity entries in local record storage, under a key built from the
 * server and player IDs. HandleMemberActive and HandleGetMyActive add progress and may raise the
 * level, and CheckTips then sets or clears the window's red-dot record key. Delegates in
 * m_notifyMgr receive string events such as "activeLv", "showPoint", "activityList" and the state
 * names, while UpdateState derives the task state from the joined OperateActivityGroup and the
 * server clock.
 */
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using System;
using UModule.Net;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;

/// <summary>
/// 节日活动管理器：
/// 1.界面显示处理
/// 2.消息协议处理
/// 3.公会数据管理
/// 4.自己活动数据管理
/// </summary>
public class FestivalActiveManager : TOperateActivity
{
    // TOperateActivity's names for the members below.
    public override int actID { get { return ActivityID; } }
    public override int groupType { get { return ActivityKindID; } }
    public override int actOrder { get { return Priority; } }
    public override string name { get { return DayReportstatus; } }
    public override string desc { get { return WeekReportstatus; } }
    public override string __expression { get { return ActivityDetail; } }
    /// <summary>
    /// Reads and writes go through mTaskState to the public taskState field, which UpdateState also
    /// assigns directly.
    /// </summary>
    public override TaskState state { get { return mTaskState; } set { mTaskState = value; } }
    public override OperateActivityGroup targetGroup { get { return mData; } }
    /// <summary>
    /// Always null here, since mAcceptRewards returns null.
    /// </summary>
    public override TaskReward[] taskRewards { get { return mAcceptRewards; } }

    /// <summary>
    /// Levels are cast straight into this enum, so level 1 becomes first and level 5 becomes fifth.
    /// </summary>
    public enum ActiveState
    {
        none,
        first,
        second,
        third,
        fourth,
        fifth,
    }

    /// <summary>
    /// 活动等级
    /// </summary>
    private int m_iActiveLv = 1;

    public ActiveState m_eActiveState;

    public ActivityState m_nState;

    /// <summary>
    /// 奖励显示信息
    /// </summary>
    public int m_iActiveNum=-1 ;
    /// <summary>
    /// Index of the highest personal threshold reached, as computed by CheckCanGetReward; it is -1
    /// when none is reached.
    /// </summary>
    public int m_iClanActiveValueUp = -1;
    /// <summary>
    /// Last claimed guild reward id minus one; SendOpenReward asks for id m_iRewardNum + 2, which
    /// is the next id after the last claimed one.
    /// </summary>
    public int m_iRewardNum=-1;
    public int m_iMyRewardNum = -1;
    /// <summary>
    /// 活跃度监听
    /// </summary>
    public delegate void Notify(string nType, object param1 = null);
    /// <summary>
    /// Delegates compare by target and method, so registering the same handler twice keeps only one
    /// entry.
    /// </summary>
    public HashSet<Notify> m_notifyMgr = new HashSet<Notify>();

    /// <summary>
    /// Indexed by addtype - 2 in HandleGetMyActive, so with three slots it only takes addtype
    /// values 2 to 4.
    /// </summary>
    public int[] m_iMyGetActivity = new int[3];

    /// <summary>
    /// 个人
    /// </summary>
    private int m_iMyValue;
    private int m_iMyGetActiveNum;
    /// <summary>
    /// Personal reward thresholds from a ConstDefinition row, set only inside CheckCanGetReward;
    /// SendOpenMyReward reads its Length, so CheckCanGetReward must have run first.
    /// </summary>
    public int[] m_iMyValueArray;
    public int[] m_iMyValueList;
    /// <summary>
    /// 全是信息
    /// </summary>
    public List<ActiveInfo> m_ActiveInfoList = new List<ActiveInfo>(10);
    /// <summary>
    /// Three fixed slots that InitActivityInfo overwrites in order from the server's
    /// comma-separated ActivityTaskNum string.
    /// </summary>
    public List<float> m_fGangValue = new List<float>(3) { 0f, 0f, 0f };

    public TaskState taskState;

    private OperateActivityGroup m_hActivityGroup;


    private const int activityID = 1140850736;
    private const int activityKindID = 48;

    public static string key
    {
        get {
            // The result looks like "3.1001.SaveInfo" for server 3 and player 1001; AddInfoList
            // and InitActiveInfoList append a slot index 0 to 9 to it.
            string haskey = string.Format("{0}.{1}.SaveInfo", PlayerManager.GetInstance().serverID, PlayerManager.GetInstance().playerId);
            return haskey;       
        }
    }
    public int m_iClanActiveValue
    {
        get { return m_iMyValue; }
        set
        {
            int oldValue = m_iMyValue;
            m_iMyValue = value;
            if (oldValue != m_iMyValue)
            { 
            }
        }
    }
    

    /// <summary>
    /// The setter is the only path that fires level-change effects. InitActivityInfo writes
    /// m_iActiveLv directly, so the initial load does not raise "activeLv" or bump m_iActiveNum.
    /// </summary>
    public int clanActiveLevel
    {
        get { return m_iActiveLv; }
        set
        {
            int oldValue = m_iActiveLv;
            m_iActiveLv = value;
            if (oldValue != m_iActiveLv)
            {
                
                m_eActiveState = (ActiveState)m_iActiveLv;
                // Each level gained opens one more guild reward, because CheckTips compares
                // m_iRewardNum against this count.
                m_iActiveNum += 1;
                activityNotify("activeLv");
                RecordManager.RecordData.SetBoolean(FestivalActiveWindow.key , true);
                
            }
            
        }

    }

    public int m_iMyGetActive
    {
        get { return m_iMyGetActiveNum; }
        set
        {
            int oldValue = m_iMyGetActiveNum;
            m_iMyGetActiveNum = value;
            if (oldValue != m_iMyGetActiveNum)
            {
            }
        }

    }
    /// <summary>
    /// 通知界面进行相应表现更新
    /// </summary>
    /// <param name="type"></param>
    /// <param name="param1"></param>
    public void activityNotify(string type ,object param1 =null)
    {
        // A listener must not add or remove listeners while it is being called, because changing
        // the HashSet invalidates this enumerator.
        var it = m_notifyMgr.GetEnumerator();
        while(it.MoveNext())
        {
            it.Current(type , param1);
        }
    }
    /// <summary>
    /// 发送获取节日活动信息
    /// </summary>
    public void SendGetActivityInfo(MainToolkit.RecieveNetMsgBrodcast cb)
    {
        CSGetActivityInfo msg = (CSGetActivityInfo)PacketDistributed.CreatePacket(MessageID.CSGetActivityInfo);

        msg.SetPlayerId(PlayerManager.GetInstance().playerSerId);
        // The reply is routed to cb. The instance and static callers pass onGetActivityInfo, which
        // leads back to InitActivityInfo.
        MainToolkit.GameNetEventDispatch.Request(msg, MessageID.SCGetActivityInfo, NetworkManager.ServerType.Chat, cb);

    }

    /// <summary>
    /// 初始化节日活动信息
    /// </summary>
    /// <param name="msg"></param>
    public void InitActivityInfo(SCGetActivityInfo msg)
    {
        m_nState = (ActivityState)msg.ActiveIntegral;
        m_iActiveLv = msg.ActiveLevel;
        m_iMyGetActiveNum = msg.MyActiveCount;

   

        // ActiveValue is cumulative, so the thresholds of completed levels are subtracted to leave
        // progress within the current level. For example, at level 3 with level rows of 100 and
        // 200 and an ActiveValue of 350, the result is 50.
        int  curLevelActive =  msg.ActiveValue;
        if (m_iActiveLv != 5)
      {
        for (int i = m_iActiveLv - 1; i > 0; i--)
        {
            SociatyActivity levelAttr = TableManager.GetInstance().GetData<SociatyActivity>(i);
  
            curLevelActive -= levelAttr.activeIntergration;
        }
      }
        else
        {
            // Level 5 is the top. Only rows 1 to 3 are subtracted, which matches UpdateActiveLv
            // skipping the subtraction on the step to level 5, so level 4's threshold stays in the
            // value.
            for (int i = m_iActiveLv-2 ; i > 0; i--)
            {
                SociatyActivity levelAttr = TableManager.GetInstance().GetData<SociatyActivity>(i);

                curLevelActive -= levelAttr.activeIntergration;
            }
        }
        m_iClanActiveValue = curLevelActive;

        float[] fArys = MainToolkit.StringToFloatArray(msg.ActivityTaskNum, ',', true);
        for (int i = 0; i < fArys.Length; ++i)
        {
            m_fGangValue[i] = fArys[i];

        }

        // A level of 3 gives 1. The setter later adds one per level gained, so this stays equal to
        // level minus two.
        m_iActiveNum =  m_iActiveLv  - 2;
        // The same minus-one offset used by HandleOpenReward and HandleOpenMyReward, so a server
        // count of 0 becomes -1.
        m_iRewardNum = msg.ActivityReward - 1;

        m_iMyRewardNum= msg.MyActivityReward - 1;



        // This call also loads m_iMyValueArray, which the personal reward send depends on.
        m_iClanActiveValueUp = CheckCanGetReward(m_iMyGetActive);


        // The saved log is only read while the in-memory list is empty, so later calls do not add
        // duplicate entries.
        InitActiveInfoList();
        m_eActiveState = (ActiveState)m_iActiveLv;
        CheckTips();


        // Guild quit, create and join events recheck the red dot. They are registered each time
        // this method runs and only when a SociatyManager instance exists.
        if (SociatyManager.Instance != null)
        {
            SociatyManager.Instance.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
            SociatyManager.Instance.AddEventListener(SociatyMemberCreateEvent, GangEvent.create_gang);
            SociatyManager.Instance.AddEventListener(SociatyMemberEnjoinEvent, GangEvent.apply_gang);
        } 

    }

    void SociatyMemberEnjoinEvent(GangEvent eventName, object sender, params object[] arguments)
    {

        if(SociatyManager.Instance!=null)
        {

            CheckTips();
        }
    }

    void SociatyMemberCreateEvent(GangEvent eventName, object sender, params object[] arguments)
    {
        
        CheckTips();

    }

    void SociatyMemberQuitEvent(GangEvent eventName, object sender, params object[] arguments)
    {
        // The event's first argument is expected to be a GangMember.
        GangMember member = arguments[0] as GangMember;
        if (member.isSelf)
        {

            // When the player leaves the guild, the red-dot record is cleared. "showPoint" then
            // lets listeners refresh.
            RecordManager.RecordData.DeleteKey(FestivalActiveWindow.key);
            activityNotify("showPoint");
        }
    }


    /// <summary>
    /// 初始化自己活跃信息
    /// </summary>
    private void InitActiveInfoList()
    {
        // Slots key+0 to key+9 are read in index order, and missing slots are skipped.
        if (m_ActiveInfoList.Count==0)
        {
            for (int i = 0; i < 10; i++)
            {
                if (RecordManager.RecordData.HasKey(key + i))
                {
                    string codeInfo = RecordManager.RecordData.GetString(key + i, string.Empty);

                    ActiveInfo activeinfo = DecodeActiveInfo(codeInfo);
                    m_ActiveInfoList.Add(activeinfo);
                }




            }
        }
        
    }
    /// <summary>
    /// 处理个人活跃推送
    /// </summary>
    public void HandleMemberActive(SCMemberActive msg)
    {
        // Only pushes flagged as the player's own activity update local data.
        if (msg.isSendSelf)
        {

            UpdateInfoAndList(msg);
        }
    }
    /// <summary>
    /// 发送获取公会奖励
    /// </summary>
    public void SendOpenReward(MainToolkit.RecieveNetMsgBrodcast cb)
    {
        // With m_iRewardNum at 3, the highest id requested is 5, so a value of 4 or more is
        // refused locally.
        if (m_iRewardNum >= 4)
        {
            LogManager.GetInstance().LogError("错误：我公会已经领过得奖数值错误", LogManager.ModuleFilter.Default, null);
            return;
        }

        CSOpenActivityReward msg = (CSOpenActivityReward)PacketDistributed.CreatePacket(MessageID.CSOpenActivityReward);

        msg.SetRewardId(m_iRewardNum + 2);

        MainToolkit.GameNetEventDispatch.Request(msg, MessageID.SCOpenActivityReward, NetworkManager.ServerType.Chat, cb);
    }

    /// <summary>
    /// 发送获取个人奖励
    /// </summary>
    public void SendOpenMyReward(MainToolkit.RecieveNetMsgBrodcast cb)
    {
        // Personal rewards are capped by the number of thresholds, using the same +2 id offset as
        // the guild reward.
        if (m_iMyRewardNum >= m_iMyValueArray.Length)
        {
            LogManager.GetInstance().LogError("错误：我的奖励已经领过得奖数值错误", LogManager.ModuleFilter.Default, null);
            return;
        }

        CSOpenMyReward msg = (CSOpenMyReward)PacketDistributed.CreatePacket(MessageID.CSOpenMyReward);

        msg.SetPlayerId(PlayerManager.GetInstance().playerSerId);
        msg.SetMyRewardId(m_iMyRewardNum + 2);

        MainToolkit.GameNetEventDispatch.Request(msg, MessageID.SCOpenMyReward, NetworkManager.ServerType.Chat, cb);
    }

    /// <summary>
    /// 处理领取公会奖励
    /// </summary>
    /// <param name="msg"></param>
    public void HandleOpenReward(SCOpenActivityReward msg)
    {
        
        // The server's claimed id replaces the local index, and the red dot is recomputed from it.
        m_iRewardNum = msg.ActivityRewardId-1;
        CheckTips();
    }

    /// <summary>
    /// 处理领取个人奖励
    /// </summary>
    /// <param name="msg"></param>
    public void HandleOpenMyReward(SCOpenMyReward msg)
    {
        m_iMyRewardNum = msg.MyActivityRewardId -1;
        CheckTips();

    }


    /// <summary>
    /// The same amount is added to both the player's count and the level progress. The reward index
    /// is then recomputed before a possible level-up.
    /// </summary>
    public void HandleGetMyActive(int add ,int addtype )
    {
        m_iMyGetActivity[addtype-2]+= 1;
        m_iMyGetActive += add;
        m_iClanActiveValue += add;

        m_iClanActiveValueUp = CheckCanGetReward(m_iMyGetActive);

        UpdateActiveLv();

    }

    public int ActivityID
    {
        get { return activityID; }
    }
    public int ActivityKindID
    {
        get { return activityKindID; }
    }

    public int Priority
    {
        get { return 0; }
    }

    public string DayReportstatus
    {
        get { return (mData != null) ? mData.dayReportstatus : string.Empty; }
    }

    public string WeekReportstatus
    {
        get { return (mData != null) ? mData.weekReportstatus : string.Empty; }
    }

    public string ActivityDetail
    {
        get { return string.Empty; }
    }

    public TaskState mTaskState
    {
        get { return taskState; }
        set
        {
            taskState = value;
        }
    }
    /// <summary>
    /// 开始监听时请求节日活动信息，并注册活动窗口的跳转
    /// </summary>
    /// <param name="isListen"></param>
    public override void ListenDatas(bool isListen)
    {
        if (isListen)
        {
           
            SendGetActivityInfo(new MainToolkit.RecieveNetMsgBrodcast(onGetActivityInfo));
            WindowActor.Instance.SetRedirection("FestivalActiveWindow", new WDirector());
        }
    }

    public OperateActivityGroup mData
    {
        get { return m_hActivityGroup; }
    }

    // The manager's values under the names callers use.
    public HashSet<Notify> notifyList { get { return m_notifyMgr; } }
    public static string TAG { get { return key; } }
    public int Progress { get { return m_iClanActiveValue; } }
    public int OwnProgress { get { return m_iMyGetActive; } }
    public int progressIndex { get { return m_iActiveNum; } }
    public int roundIndex { get { return m_iRewardNum; } }
    public int myRoundIndex { get { return m_iMyRewardNum; } }
    public int rewardIndex { get { return m_iClanActiveValueUp; } }
    public int[] rewardStage { get { return m_iMyValueArray; } }
    // The server's per-action cooldowns (ActivityTaskNum) and today's count of each action.
    public List<float> remainTimes { get { return m_fGangValue; } }
    // The festival window reads the guild's activity level as the manager's State.
    public new int State { get { return clanActiveLevel; } }
    public int[] times { get { return m_iMyGetActivity; } }
    public OperateActivityGroup OpenTime { get { return m_hActivityGroup; } }
    public HashSet<Notify> mNotifyList { get { return m_notifyMgr; } }
    public OperateActivityGroup config { get { return m_hActivityGroup; } }
    public List<ActiveInfo> mCacheActiveInfo { get { return m_ActiveInfoList; } }

    /// <summary>
    /// No property is exposed; every type gets its default value.
    /// </summary>
    public override T GetProperty<T>(string name)
    {
        return default(T);
    }

    /// <summary>
    /// A null group clears the link, while a group of another kind is rejected and the current link
    /// is kept.
    /// </summary>
    public override bool JoinGroup(OperateActivityGroup agroup)
    {
        if (agroup == null)
        {
            m_hActivityGroup = null;
            return false;
        }

        if (agroup.ActivityKindID == activityKindID)
        {
            m_hActivityGroup = agroup;
            return true;
        }

        return false;
    }

    public TaskReward[] mAcceptRewards
    {
        get {
            return null;
        }
    }
    public override void UpdateState()
    {
        // The coarse state is decided first: a missing or switched-off group means done, a player
        // outside the activity or with a failing guild check means waiting, and anything else
        // means doing. The time checks below may then override it.
        if (m_hActivityGroup == null || !m_hActivityGroup.isSwitchOpen)
        {
            taskState = TaskState.done;
            activityNotify("isDone");
        }
        else if (!m_hActivityGroup.isIn || !m_hActivityGroup.isGuildOk)
        {
            taskState = TaskState.waitting;
            activityNotify("isWaitting");
        }
        else
        {
            taskState = TaskState.doing;
            activityNotify("isDoing");
        }

        if (m_hActivityGroup == null)
        {
            return;
        }

        System.DateTime now = MoDateUtil.SeverNow;
        TimeRange range = m_hActivityGroup.m_ActivityData.timeRange;
        System.DateTime st1 = range.time;
       
        System.DateTime st2, et2;
        // st2 and et2 receive the first time range for now. The method's return value is not used.
        range.HasFirstTimeRange(now, out st2, out et2);
        System.DateTime et = m_hActivityGroup.m_ActivityData.timeRange.endTime;

        if (now < st1)
        {
           
        }
        else
        {
            if (now < st2)
            {
              
            }
            else if (now < et2)
            {
               
            }
            else if (now < et)
            {
                activityNotify("accept");
            }
            else
            {
               
                taskState = TaskState.done;
                activityNotify("isDone");
            }
        }
    }

    /// <summary>
    /// 更新活动等级
    /// </summary>
    void UpdateActiveLv()
    {
        
        // At most one level is gained per call, even if the progress covers several thresholds.
        // The next level's table row must exist for the step to happen.
        SociatyActivity MyActivityLv = TableManager.GetInstance().GetData<SociatyActivity>(clanActiveLevel);

        SociatyActivity MyActivityNextLv = TableManager.GetInstance().GetData<SociatyActivity>(clanActiveLevel + 1);

        if (MyActivityLv.activeIntergration <= m_iMyValue && MyActivityNextLv!= null)
        {
            // The threshold is not subtracted on the step to level 5, so progress at the top level
            // keeps accumulating.
            if (clanActiveLevel+ 1 != 5)
            {
                m_iMyValue -= MyActivityLv.activeIntergration;
            }
            clanActiveLevel += 1;
            
        }
        CheckTips();

    }

    void CheckTips()
    {
        // The red dot shows when a guild reward below the level allowance or a personal reward
        // below the reached threshold is still unclaimed.
        if (m_iRewardNum < m_iActiveNum || m_iMyRewardNum < m_iClanActiveValueUp)
        {
            RecordManager.RecordData.SetBoolean(FestivalActiveWindow.key, true);
            activityNotify("showPoint");
        }
        else
        {
            RecordManager.RecordData.DeleteKey(FestivalActiveWindow.key);
        }
    }


    /// <summary>
    /// 更新个人各类活跃奖励数据
    /// </summary>
    /// <param name="msg"></param>
    void UpdateInfoAndList(SCMemberActive msg)
    {
        // The server's level is authoritative. On a change, the setter fires level-up effects, and
        // the previous level's threshold is subtracted once if the value covers it.
        m_iMyValue+= msg.ActiveInfo.value ;
        // 如果人员升级，获取的经验为新的等级设置等级。和对应的经验值
        if (clanActiveLevel != msg.ActiveLv)
        {
            clanActiveLevel = msg.ActiveLv;
            // After the level is assigned, row clanActiveLevel - 1 is the level just completed and
            // row clanActiveLevel is the new current one.
            SociatyActivity MyActivityLv = TableManager.GetInstance().GetData<SociatyActivity>(clanActiveLevel - 1);
            SociatyActivity MyActivityNextLv = TableManager.GetInstance().GetData<SociatyActivity>(clanActiveLevel);
           

            if (MyActivityLv.activeIntergration <= m_iMyValue && MyActivityNextLv != null && MyActivityNextLv.activeIntergration != 0)
            {
                m_iMyValue -= MyActivityLv.activeIntergration;
                
            }

        }

       
        AddInfoList(msg.ActiveInfo);
        activityNotify("activityList", msg.ActiveInfo);
        CheckTips();
    }

    /// <summary>
    /// 添加活跃数据信息存储
    /// </summary>
    /// <param name="activeInfo"></param>
    public void AddInfoList(ActiveInfo activeInfo)
    {
        // The log works as a rolling window of ten entries mirrored in record slots key+0 to
        // key+9. When it is full, the oldest entry is dropped and the saved slots shift down by
        // one.
        string codeInfo = CodeActiveInfo(activeInfo);

        if (m_ActiveInfoList.Count < 10)
        {
            // 编码
            string codeString = CodeActiveInfo(activeInfo);

            RecordManager.RecordData.SetString(key + m_ActiveInfoList.Count, codeString);
            m_ActiveInfoList.Add(activeInfo);
        }
        else
        {
            m_ActiveInfoList.RemoveAt(0);
            m_ActiveInfoList.Add(activeInfo);
            // Each slot i is copied into slot i - 1, and the new entry is then written to slot 9
            // so the saved order matches the list.
            RecordManager.RecordData.DeleteKey(key + 0);
            for (int i = 1; i < 10; ++i)
            {
                if (RecordManager.RecordData.HasKey(key + i))
                {
                    string codeInfo1 = RecordManager.RecordData.GetString(key + i, string.Empty);

                    RecordManager.RecordData.SetString(key + (i - 1), codeInfo1);
                }
            }

            RecordManager.RecordData.SetString(key + 9 , codeInfo);
        }
        
      
    }

    /// <summary>
    /// 编码活跃信息存储
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    private string CodeActiveInfo(ActiveInfo info)
    {
        // Entries are saved as "name,type,value". A comma inside the name would shift fields when
        // DecodeActiveInfo splits the string.
        string code = string.Empty;

        code += info.name ;
        code += "," + info.type;
        code += "," + info.value;
        return code;
    }
    /// <summary>
    /// 解码活跃信息存储
    /// </summary>
    /// <returns></returns>
    private ActiveInfo DecodeActiveInfo(string code)
    {
        ActiveInfo info = new ActiveInfo();

        string[] arys = code.Split(',');

        info.name = arys[0];
        // int.Parse throws on a saved string whose type or value field is not an integer.
        info.type = int.Parse(arys[1]);
        info.value = int.Parse(arys[2]);

        return info;
    }
    

    /// <summary>
    /// 检查是否有可以领取奖励
    /// </summary>
    /// <returns></returns>
    int CheckCanGetReward(int myvalue)
    {
       
        // The result is the index of the highest reached threshold, or -1 if none. With thresholds
        // [10,30,60], a value of 5 gives -1, 20 gives 0, 40 gives 1, and 60 or more gives 2. A
        // zero value still loads the thresholds.
        if (myvalue == 0)
        {

            ConstDefinition myattrArray =  TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 381) as ConstDefinition;
            
            m_iMyValueArray = GHelper.toIntArray(myattrArray.Value);

            return -1;
        }
        else
        {
            float bili = 0; 

            ConstDefinition myattrArray =  TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 381) as ConstDefinition;

            m_iMyValueArray = GHelper.toIntArray(myattrArray.Value);

            ConstDefinition myrweArray =  TableManager.GetInstance().GetDataByKey(typeof(ConstDefinition), 382) as ConstDefinition;

            m_iMyValueList = GHelper.toIntArray(myrweArray.Value);

            for (int i = 0; i < m_iMyValueArray.Length; i++)
            {
                // Values below the first threshold exit at i = 0, before the later branches are
                // checked.
                if (myvalue < m_iMyValueArray[0])
                {
                    return -1 ;

                }
                else if (i > 0 && myvalue >= m_iMyValueArray[i - 1] && myvalue < m_iMyValueArray[i])
                {
                    bili = i;

                    break;
                }
                else if (myvalue >= m_iMyValueArray[m_iMyValueArray.Length - 1])
                {
                    bili = m_iMyValueArray.Length - 1;
                    return m_iMyValueArray.Length - 1;
                }
            }
            // bili holds the first threshold index above the value, so subtracting one gives the
            // last threshold reached. An empty threshold array skips the loop and returns -1.
            return (int)bili -1;
        }
    }


    /// <summary>
    /// 各种点击处理。外部接口进行调用
    /// </summary>
    public static void OpenFestivalWindow()
    {
        // This is the static entry point. It finds the registered instance by the activity ID and
        // asks it to fetch info again.
        FestivalActiveManager manager = OperateActivityManager.Instance.FindActivity(activityID) as FestivalActiveManager;

        manager.SendGetActivityInfo(new MainToolkit.RecieveNetMsgBrodcast(onGetActivityInfo));
    }

    private static void onGetActivityInfo(int result, object data)
    {
        // Only a result of 0 applies the reply; any other result leaves the manager unchanged.
        if (result == 0)
        {
            var msg = data as SCGetActivityInfo;
            FestivalActiveManager manager = OperateActivityManager.Instance.FindActivity(activityID) as FestivalActiveManager;

            manager.InitActivityInfo(msg);
        }
    }

}
