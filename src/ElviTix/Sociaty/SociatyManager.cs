/*
 * Holds the player's guild state in one static instance that Initialization creates and Destroy
 * tears down. Teardown saves pending join applications and the last donation choice to the local
 * record store, under a key built from the player id. Requests are built as packets and sent on
 * socket server 2, and server replies come in through the public Handle methods. Those methods
 * update the search list, the player's gang, news and pending commands, then report through
 * NotifyEvent or NotifyCacheEvent to listeners registered per GangEvent or for all events.
 * PrepareSociatyDatas runs a stepped process that waits for the Main scene, then sends three gang
 * requests one at a time, each only after the previous reply arrived. Most gang reads go through
 * myGang, which hides the gang while the player's job title is NONE.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using com.elvitix.mo.message;
using MainUIWindow;
using UModule.Net;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using MUnit;


namespace ElviTix.Sociaty
{
    /// <summary>
    /// 公会管理器.
    /// </summary>
    public partial class SociatyManager
    {
        #region 成员
        /// <summary>
        /// Set only by Initialization and cleared by Destroy, so every static accessor below
        /// returns null before the first Initialization and after Destroy.
        /// </summary>
        static SociatyManager _Instance;

        List<GangAbstract> _GangList;      //公会列表
        
        List<SocNews> _NewsList;            //新闻列表        

        /// <summary>
        /// Keys are gang ids and values the JDateTime ticks at which the server accepted the
        /// application. Entries are aged out by ResumeLocalData and CleanApplying and all cleared
        /// once the player has a visible gang.
        /// </summary>
        Dictionary<int, long> _ApplyDic;      //公会申请列表

        /// <summary>
        /// Commands sent through SendCmd, keyed by the uniqueID each one is given, kept until
        /// HandleCmd receives the matching result.
        /// </summary>
        Dictionary<int, GangCMD> _CMDDic;           //操作指令
        
        GangMember _Myself;                 //自己

        SociatyGang _MyGang;                //我的公会

        RankManager _RankManager;           //公会排行管理
   
        Donation[] _DonateArray;            //捐赠数据

        /// <summary>
        /// Index into _DonateArray, restored from and saved to the local record. It must stay
        /// within the five donation slots, because GetLastSelDonation indexes with it directly.
        /// </summary>
        private int _LastSelDon;            //最后一次捐赠选项
        
        /// <summary>
        /// Indexed by the integer value of a GangTitle in BasePermissions; slot 0 stays zero and
        /// slots 1 to 3 are read from configuration in OnInit.
        /// </summary>
        uint[] _TitlePermissions;           //默认权限对应的值
        
        Dictionary<int, List<SEventDelegate>> _EventDic;    //事件代理

        List<SEventDelegate> _AllEvent;         //没有返回值, 所有事件都被监听

        /// <summary>
        /// Together these cache the listener snapshot of the last event sent through
        /// NotifyCacheEvent. Adding or removing any listener resets the event to none, so the next
        /// cached dispatch rebuilds the array.
        /// </summary>
        GangEvent _LastDispatchEvent = GangEvent.none;      //最后一次派发的事件类型
        SEventDelegate[] _CurCallbackList;                  //当前派发的监听列表
        /// <summary>
        /// True while the prepare process runs. While it is set, SendMessage refuses sends marked
        /// allowWithoutNetwork and every send through the callback overload.
        /// </summary>
        bool _IsPreparing;              //正在加载中 

        /// <summary>
        /// Set by OnRecievePrepareMsg when a prepare reply arrives, so the next prepare request
        /// goes out only after the previous one was answered.
        /// </summary>
        bool _NeedSend;                 //能否发送下一条准备消息

        /// <summary>
        /// Parallel arrays: the request at each index is answered by the message id at the same
        /// index, and _NetMsgIndex points at the next pair to send.
        /// </summary>
        PacketDistributed[] _NetSend;   //准备时要发送的消息
        MessageID[] _NetMIDs;           //准备时等待的回复消息
        int _NetMsgIndex;               //当前准备消息的序号

        /// <summary>
        /// Appended to the player id to form the record key, so each player on the device keeps
        /// separate saved data.
        /// </summary>
        const string _SavingKeyPrev = "SociatyData";        //本地保存的参数前缀
        #endregion

        /// <summary>
        /// Private, so instances come only from Initialization, which also runs OnInit.
        /// </summary>
        private SociatyManager()
        {
        }

        #region 属性
        /// <summary>
        /// 单例
        /// </summary>
        public static SociatyManager Instance
        {
            get
            {
                return _Instance;
            }
        }

        // 单例, 我的公会 and 我自己 under the names callers use.
        public static SociatyManager instance { get { return _Instance; } }
        public static SociatyManager TheOne { get { return _Instance; } }
        public static SociatyManager Singleton { get { return _Instance; } }
        public static SociatyManager single { get { return _Instance; } }
        public static SociatyManager sInstance { get { return _Instance; } }
        public static SociatyManager SINGLETON { get { return _Instance; } }
        public static SociatyManager self { get { return _Instance; } }
        public static SociatyManager singleton { get { return _Instance; } }
        public static SociatyManager s_Instance { get { return _Instance; } }
        public static SociatyManager GetInstance() { return _Instance; }
        /// <summary>
        /// Each SociatyGang alias here forwards to myGang, so it yields null while the player's
        /// jobTitle is NONE, even when a gang object is still held.
        /// </summary>
        public SociatyGang mGangData { get { return myGang; } }
        public SociatyGang MyGang { get { return myGang; } }
        public SociatyGang Gang { get { return myGang; } }
        public SociatyGang mSociatyData { get { return myGang; } }
        public SociatyGang mSociaty { get { return myGang; } }
        public SociatyGang _myGang { get { return myGang; } }
        public SociatyGang MainData { get { return myGang; } }
        public SociatyGang mySociaty { get { return myGang; } }
        public GangMember m_MyParty { get { return myself; } }
        public SociatyGang cur_sociaty { get { return myGang; } }
        // The player's own guild state (its feats), which stands with or without a guild.
        public GangMember sociatyInfo { get { return myself; } }
        public SociatyGang mygang { get { return myGang; } }
        public SociatyGang gangM { get { return myGang; } }
        public SociatyGang mOwnSociaty { get { return myGang; } }
        public SociatyGang m_Party { get { return myGang; } }
        public SociatyGang mMySociety { get { return myGang; } }
        public SociatyGang ScociatyInfo { get { return myGang; } }
        public SociatyGang currData { get { return myGang; } }
        public SociatyGang mInfo { get { return myGang; } }
        public SociatyGang MemberInfo { get { return myGang; } }
        public GangMember me { get { return myself; } }
        public GangMember SelfInfo { get { return myself; } }
        public GangMember MyMember { get { return myself; } }
        public GangMember member { get { return myself; } }
        public GangMember myInfo { get { return myself; } }
        public GangMember m_Self { get { return myself; } }
        public GangMember mMemberInfo { get { return myself; } }
        public GangMember mGangRecord { get { return myself; } }
        /// <summary>
        /// Buffs of the gang boss applied to the player's heroes, and the guild battle shop entry
        /// whose buffs also apply. No message fills it yet; while it is null nothing is added.
        /// </summary>
        public class BossBuffsData
        {
            public List<ElviTix.TableUtility.TableBuff> mlBufflist = new List<ElviTix.TableUtility.TableBuff>();
        }
        public class BossSkillData
        {
            public BossBuffsData m_BossBuffsData;
            public int custom;
        }
        public BossSkillData mBossSkillData;
        /// <summary>
        /// Reads _MyGang directly, so it reports Loaded as soon as a gang object is held, even
        /// while myGang returns null for a NONE title.
        /// </summary>
        public eLoadSociatyInfoStatus mLoadStatus { get { return _MyGang != null ? eLoadSociatyInfoStatus.Loaded : eLoadSociatyInfoStatus.None; } }
        /// <summary>
        /// False when no manager exists; otherwise the socket test of IsNetworkOK.
        /// </summary>
        public static bool netServiceOk { get { return _Instance != null && _Instance.IsNetworkOK(); } }
        public GangMember mMyData { get { return myself; } }
        public SociatyGang myGangInfo { get { return myGang; } }
        public SociatyGang TheGang { get { return myGang; } }
        public SociatyGang my_gang { get { return myGang; } }
        public SociatyGang m_myGang { get { return myGang; } }
        public SociatyGang playerGang { get { return myGang; } }
        public SociatyGang mSociatyInfo { get { return myGang; } }
        public GangMember myMember { get { return myself; } }
        public GangMember TheGangMember { get { return myself; } }
        public SociatyGang player_sociaty_member { get { return myGang; } }
        public SociatyGang gang { get { return myGang; } }
        public SociatyGang m_data { get { return myGang; } }
        public SociatyGang mGang { get { return myGang; } }
        public SociatyGang m_gang { get { return myGang; } }
        public SociatyGang m_MyJoinedSociaty { get { return myGang; } }
        public SociatyGang ownGangInfo { get { return myGang; } }
        public SociatyGang application { get { return myGang; } }
        public SociatyGang SociatyInfo { get { return myGang; } }
        /// <summary>
        /// Dereferences myGang without a null check, so it needs a visible gang whose machinebeast
        /// is set.
        /// </summary>
        public WorldBoss m_myMachineBeastAction { get { return myGang.machinebeast.Boss; } }
        public GangMember gangData { get { return myself; } }
        public GangMember ownMemberInfo { get { return myself; } }
        public GangMember grpPlayerPro { get { return myself; } }
        public GangMember InclusiveInfo { get { return myself; } }
        public GangMember SelfData { get { return myself; } }
        public GangMember mGangMemberInfo { get { return myself; } }
        public GangMember my_gang_member { get { return myself; } }
        public GangMember player_sociaty_info { get { return myself; } }
        public GangMember personinfo { get { return myself; } }
        public GangMember m_playerManage { get { return myself; } }
        public RankManager socRankMgr { get { return rankManager; } }
        public SocNews[] m_News { get { return news; } }
        public Donation[] donationList { get { return donationArray; } }
        /// <summary>
        /// Looks up the donation at the last selected index. The setter of selDonationIdx stores
        /// any value, so callers must keep it within 0 to 4.
        /// </summary>
        public Donation currDonation { get { return GetLastSelDonation; } }
        public int selDonationIdx { get { return lastSelectinDonateIndex; } set { lastSelectinDonateIndex = value; } }
        public static int CREATE_CONSUME { get { return RMBCost; } }
        public static int CREATE_NEED { get { return LVLimit; } }
        /// <summary>
        /// The same test as isJoined: true only with a manager and a gang that myGang does not
        /// hide.
        /// </summary>
        public static bool HasGang { get { return _Instance != null && _Instance.myGang != null; } }
        public static bool isDebug { get { return Application.isDebugBuild; } }
        /// <summary>
        /// Searches the member list of the visible gang and returns null when the player has no
        /// gang or the id is not found.
        /// </summary>
        public GangMember FindMember( int pid ) { return myGang != null ? myGang.FindMember( pid ) : null; }

        /// <summary>
        /// 初始化公会管理(释放已有).
        /// </summary>
        /// <param name="outofDate">Out of date.</param>
        public static SociatyManager Initialization( bool outofDate )
        {
            // Reuses the live instance unless a rebuild is asked for. A rebuild first runs
            // OnDestroy on the old instance, which saves its local data, and then OnInit builds
            // the new state.
            if ( SociatyManager._Instance == null || outofDate )
            {
                if ( SociatyManager._Instance != null )
                {
                    SociatyManager._Instance.OnDestroy();
                    SociatyManager._Instance = null;
                }
                SociatyManager._Instance = new SociatyManager();
                SociatyManager._Instance.OnInit();
            }
            return SociatyManager._Instance;
        }

        /// <summary>
        /// Saves local data and drops the instance. A president also gets a repeating local
        /// notification scheduled some days ahead.
        /// </summary>
        public static void Destroy()
        {
            if ( SociatyManager._Instance != null )
            {
                if ( SociatyManager._Instance._Myself != null &&
                    SociatyManager._Instance._Myself.jobTitle == GangTitle.PRESIDENT &&
                    NotificationAgent.agent )
                {
                    NotificationAgent.SysNotification notify =  MainToolkit.NewNotification( 801 );
                    if ( notify != null )
                    {
                        // The delay in days comes from configured constant 345. A value above 5 is
                        // shortened by 2, otherwise it is scaled by 0.8. For example, 7 gives a
                        // notification 5 days from now and 5 gives one 4 days from now.
                        DateTime dstTime = DateTime.Now;
                        double disbandTime = MainToolkit.ConstInteger( 345 );
                        if ( disbandTime > 5 )
                            disbandTime -= 2;
                        else
                            disbandTime *= 0.8f;
                        dstTime = dstTime.AddDays( disbandTime );
                        notify.notifyDateTime = dstTime;

                        notify.notifyRepeat = true;

                        NotificationAgent.agent.ScheduleLocalNotification( notify );
                    }
                }

                SociatyManager._Instance.OnDestroy();
                SociatyManager._Instance = null;
            }
        }
        #endregion

        #region 公共方法

        /// <summary>
        /// 创建帮会的最低等级.
        /// </summary>
        /// <value>The LV limit.</value>
        public static int LVLimit
        {
            get
            {
                // Read from the constant table on each access rather than cached, as are VIPLimit
                // and RMBCost below.
                return MainToolkit.ConstInteger(66);
            }
        }

        /// <summary>
        /// 可以创建公会的最低VIP级别
        /// </summary>
        /// <value>The LV limit.</value>
        public static int VIPLimit
        {
            get
            {
                return MainToolkit.ConstInteger(65);
            }
        }

        /// <summary>
        /// 创建公会的钻石消耗.
        /// </summary>
        /// <value>The RMB cost.</value>
        public static int RMBCost
        {
            get
            {
                return MainToolkit.ConstInteger(67);
            }
        }

        /// <summary>
        /// 刷新自己的属性.
        /// </summary>
        /// <returns>The member attribute.</returns>
        /// <param name="att">Att.</param>
        public static int SetMemberAttribute( AttStruct att )
        {
            // Returns the result of GangMember.Update, or 0 when there is no manager or no member
            // object.
            if ( SociatyManager._Instance != null && SociatyManager._Instance._Myself != null )
                return SociatyManager._Instance._Myself.Update( att );
            return 0;
        }

        /// <summary>
        /// 刷新帮会的属性
        /// </summary>
        /// <returns>The gang attribute.</returns>
        /// <param name="att">Att.</param>
        public static int SetGangAttribute( AttStruct att )
        {
            // Goes through myGang, so attributes for a hidden gang (NONE title) are not applied
            // and 0 is returned.
            if ( SociatyManager._Instance != null && SociatyManager._Instance.myGang != null )
                return SociatyManager._Instance.myGang.Update( att );
            return 0;
        }
    
        /// <summary>
        /// 通过职衔取得可读名字.
        /// </summary>
        /// <returns>The of title.</returns>
        /// <param name="title">Title.</param>
        public static string NameOfTitle( GangTitle title )
        {
            // Titles other than the three tested here give an empty string.
            if ( title == GangTitle.PRESIDENT )
                return Strings.LookUpDictionary(240988);
            else if ( title == GangTitle.VP )
            return Strings.LookUpDictionary(241288);
            else if ( title == GangTitle.MEMBER )
                return Strings.LookUpDictionary(241289);
            return string.Empty;
        }

        #endregion

        #region 事件
        /// <summary>
        /// 添加一个事件监听方法.
        /// </summary>
        /// <param name="del">Delgate.</param>
        /// <param name="ev">监听的对象.</param>
        public void AddEventListener( SEventDelegate del, GangEvent ev = GangEvent.none )
        {
            // A null delegate is ignored, and a delegate already in the target list is not added a
            // second time.
            if ( del == null )
                return ;

            // Clears the cached dispatch so that the next NotifyCacheEvent builds a fresh snapshot
            // including this listener.
            _LastDispatchEvent = GangEvent.none;
            // GangEvent.none means listening to every event; such listeners go into _AllEvent, all
            // others into a list per event value in _EventDic.
            if ( ev == GangEvent.none )
            {
                if ( _AllEvent == null )
                {
                    _AllEvent = new List<SEventDelegate>( 3 );
                    _AllEvent.Add( del );
                }
                else if ( !_AllEvent.Contains( del ) )
                {
                    _AllEvent.Add( del );    
                }
            }
            else
            {
                if ( _EventDic == null )
                    _EventDic = new Dictionary<int, List<SEventDelegate>>();

                List<SEventDelegate> dels;
                int index = (int)ev;
                if ( _EventDic.TryGetValue( index, out dels ) )
                {
                    if ( !dels.Contains( del ) )
                        dels.Add( del );
                }
                else
                {
                    dels = new List<SEventDelegate>();
                    dels.Add( del );
                    _EventDic[index] = dels;
                }
            }
        }

        /// <summary>
        /// 移除一个监听的方法
        /// </summary>
        /// <param name="del">Delegate</param>
        public void RemoveEventListener( SEventDelegate del, GangEvent ev = GangEvent.none )
        {
            // Resets the cached dispatch for the same reason as AddEventListener, so a removed
            // listener is not called from a stale snapshot.
            _LastDispatchEvent = GangEvent.none;     
            // Removal only searches the list matching ev, so a delegate added for a specific event
            // must be removed with that same event.
            if ( ev == GangEvent.none )
            {
                if ( _AllEvent != null && del != null )
                {
                    _AllEvent.Remove( del );
                    // Empty lists are dropped, so dispatch sees either a missing entry or a
                    // non-empty list.
                    if ( _AllEvent.Count == 0 )
                        _AllEvent = null;
                }
            }
            else
            {
                int index = (int)ev;
                List<SEventDelegate> dels;
                if ( _EventDic != null && _EventDic.TryGetValue( index, out dels ) )
                {
                    dels.Remove( del );
                    if ( dels.Count == 0 )
                        _EventDic.Remove( index );
                }
            }
        }

        private SEventDelegate[] EventsCallback( GangEvent ev )
        {
            // Builds a fresh array with this event's listeners first, then the all-event
            // listeners, so later list changes do not alter a snapshot already handed out.
            List<SEventDelegate> deles = new List<SEventDelegate>();
        
            List<SEventDelegate> curDeles;
            if ( _EventDic != null && _EventDic.TryGetValue( (int)ev, out curDeles ) )
                deles.AddRange( curDeles );

            if ( _AllEvent != null )
                deles.AddRange( _AllEvent );

            return deles.ToArray();
        }

        /// <summary>
        /// 通知有着返回值的事件. 在通知完成前会把数据缓存
        /// </summary>
        /// <returns>The event.</returns>
        public void NotifyCacheEvent( GangEvent ev, object src, params object[] result )
        {
            OnEvent( ev, src, result );

            // The snapshot is rebuilt only when the event differs from the cached one, so a run of
            // append_gang or append_news calls builds it once for the whole batch. Calls go in
            // snapshot order: event listeners first, then all-event listeners.
            if ( ev != _LastDispatchEvent )
            {
                _LastDispatchEvent = ev;
                _CurCallbackList = EventsCallback( ev );
            }

            for ( int i = 0; i < _CurCallbackList.Length; ++i )
                _CurCallbackList[i]( ev, src, result );
        }

        /// <summary>
        /// 通知指定的事件.
        /// </summary>
        /// <param name="ev">Event.</param>
        public void NotifyEvent( GangEvent ev, object src, params object[] result )
        {
            // Reads the live lists rather than the cache. Each list is walked from its end, so a
            // listener that removes itself during its call does not make the loop skip the next
            // one. Event listeners still run before all-event listeners.
            OnEvent( ev, src, result );

            List<SEventDelegate> dels;
            if ( _EventDic != null && _EventDic.TryGetValue( (int)ev, out dels ) )
            {
                for ( int i = dels.Count - 1; i >= 0; --i )
                    dels[i]( ev, src, result );
            }

            if ( _AllEvent != null )
            {
                for ( int i = _AllEvent.Count - 1; i >= 0; --i )
                    _AllEvent[i]( ev, src, result );
            }
        }
        #endregion

        #region 预处理
        /// <summary>
        /// 预处理公会数据.
        /// </summary>
        /// <param name="onlyNeeded">If set to <c>true</c> only needed.</param>
        public void PrepareSociatyDatas( bool onlyNeeded = true )
        {
            // With onlyNeeded, a running prepare process is stopped and the flag cleared, so a new
            // one starts from the beginning. Without it, a process already running is left alone
            // and no second one starts.
            if ( onlyNeeded )
            {
                _IsPreparing = false;
                ProcessMono proc = ProcessMono.FindProcess( "sociaty.prepare" );
                if ( proc )
                    proc.StopProcess();
            }

            // A player without a gang id above 0 gets no prepare process.
            if ( _Myself.gid > 0 && !_IsPreparing )
            {
                _IsPreparing = true;
                // ProcessMono keeps polling PrepareProcess while it returns true, and
                // OnDataPrepared is the finishing callback.
                ProcessMono.StartProcess( "sociaty.prepare", PrepareProcess, null, OnDataPrepared );
            }
             
        }
    
        public void ResumeLocalData()
        {
            // Player id followed by the prefix, the same key SaveLocalData writes.
            string key = PlayerManager.GetInstance().pid + _SavingKeyPrev; 
            string _json = RecordManager.Instance.gameRecordInterface.GetString( key, string.Empty );

            JObject jsonObj = !string.IsNullOrEmpty( _json ) ? (JObject)JsonConvert.DeserializeObject( _json ) : null;     

            if ( jsonObj != null )
            {
                // The value holds id,time pairs in a single comma list. For example,
                // "12,1000,34,2000" gives gang 12 applied at tick 1000 and gang 34 at tick 2000.
                // Pairs that fail to parse are skipped, as are pairs more than 18000000 ticks
                // older than now.
                string temp = jsonObj.Value<string>( "applications");
                if ( temp != null )
                {
                    string[] idArr = temp.Split(',');
                    _ApplyDic = new Dictionary<int, long>();
                    JDateTime now = JDateTime.Now;
                    long effect = 18000000L;
                    int id;
                    long sendTime;
                    for ( int i = 0; i < idArr.Length; i+=2 )
                    {
                        if ( !int.TryParse( idArr[i], out id ) || !long.TryParse( idArr[i + 1], out sendTime ) )
                            continue;
                       
                        if ( ( now.ticks - sendTime ) > effect ) 
                           continue;
                        
                        // Add needs each id at most once; SaveLocalData writes dictionary keys, so
                        // a string it produced holds no repeats.
                        _ApplyDic.Add(id, sendTime); 
                    }
                }

                // Restores the donation choice, then lets the member object restore its own fields
                // from the same JSON object.
                _LastSelDon = jsonObj.Value<int>( "lastDonation" );
                _Myself.ResumeLocalData( jsonObj );
            }
        }

        private void SaveLocalData()
        {
            // The member writes its fields into this object, and the member's gang saves its own
            // data separately. Applications and the donation choice are added afterwards, and
            // everything is stored as one JSON string under the player's key.
            JObject jo = new JObject();
            _Myself.SaveLocalData( jo );
            if ( _Myself.gang != null )
                _Myself.gang.SaveLocalData();

            if ( _ApplyDic != null && _ApplyDic.Count > 0 )
            {
                // Builds id,time pairs joined by commas, the format ResumeLocalData splits. For
                // example, {12:1000, 34:2000} becomes "12,1000,34,2000".
                string temp = string.Empty;
                bool first = true;
                foreach ( int key in _ApplyDic.Keys )
                {
                    if ( first )
                        first = false;
                    else
                        temp += ',';
                    temp += key;
                    temp += ',';
                    temp += _ApplyDic[key];
                }
                jo.Add( "applications", temp );

            }
              
            jo.Add( "lastDonation", _LastSelDon );
            string _key = PlayerManager.GetInstance().pid + _SavingKeyPrev; 
            string _json = JsonConvert.SerializeObject( jo );

            RecordManager.Instance.gameRecordInterface.SetString( _key, _json );
        }

        /// <summary>
        /// 加载公会的处理
        /// </summary>
        /// <returns>The process.</returns>
        bool PrepareProcess( ProcessMono proc )
        {
            // First phase: until the Main scene is loaded, wait one second and poll again.
            // begining marks that the wait is over, and OnDataPrepared reads it to decide whether
            // to send the prepared event.
            if ( !proc.begining )
            {
                if ( Application.loadedLevelName != "Main" )
                {
                    proc.YieldSeconds( 1 );
                    
                }
                else
                {
                    proc.begining = true;
                }
                return _IsPreparing;
            }

            // Second phase: build the three requests and, in the same order, the reply ids they
            // wait for, then pause one second before the first send.
            if ( _NetSend == null )
            {
                _NetSend = new PacketDistributed[3];

                CSGetGang gang = PacketDistributed.CreatePacket( MessageID.CSGetGang ) as CSGetGang;
                _NetSend[0] = gang;
                CSGetGangMembers members = PacketDistributed.CreatePacket( MessageID.CSGetGangMembers ) as CSGetGangMembers;
                _NetSend[1] = members;
                CSGetBeast beast = PacketDistributed.CreatePacket( MessageID.CSGetBeast ) as CSGetBeast;
                _NetSend[2] = beast;

                _NetMIDs = new MessageID[]{ MessageID.SCGetGang, MessageID.SCGetGangMembers, MessageID.SCGetBeast };
                _NetMsgIndex = 0;
                _NeedSend = true;
                proc.YieldSeconds( 1 );
                return _IsPreparing;
            }

            // Keep going while requests remain and UIStat has flag 2 set. If the flag is absent,
            // the process ends at once and the arrays are released below.
            _IsPreparing = _NetMsgIndex < _NetMIDs.Length && UIStat.HasAnyFlags( 2ul );
            if ( _NeedSend && _IsPreparing )
            {
                // While the socket is not ready, wait one second and try again without advancing.
                if ( !IsNetworkOK() )
                {
                    proc.YieldSeconds( 1 );
                    return _IsPreparing;
                }

                // Cleared before sending, so the next request waits until OnRecievePrepareMsg sets
                // it again on the reply.
                _NeedSend = false;


                PacketDistributed packet = _NetSend[_NetMsgIndex];
                // The reply id is registered with this callback before the packet goes out, so the
                // reply has a receiver however fast it arrives.
                MainToolkit.Instance.AddMsgCallback( _NetMIDs[_NetMsgIndex],
                        new MainToolkit.RecieveNetMsgBrodcast[] { OnRecievePrepareMsg } );
                // allowWithoutNetwork defaults to false, so SendMessage sends normally even though
                // _IsPreparing is true.
                SendMessage( packet );
                _NetMsgIndex++;

            }
            
            // Reached on the poll after the third request goes out, since 3 < 3 fails, or as soon
            // as the UI flag is off.
            if ( !_IsPreparing )
            {
                _NetMIDs = null; //为了下次可以创建新的
                _NetSend = null;
                _NetMsgIndex = 0;
            }        
  
            return _IsPreparing;
        }

        /// <summary>
        /// Ignores the result code and payload; any reply only unblocks the next send.
        /// </summary>
        void OnRecievePrepareMsg( int ret, object obj )
        {
            _NeedSend = true;
        }

       /// <summary>
       /// Runs when the prepare process ends. The prepared event fires only if the scene wait had
       /// finished. The applicant refresh for members allowed to accept, the grave sync and the two
       /// notification tag updates ("G" and "G" plus the gang id, each with an empty first
       /// argument) run in either case.
       /// </summary>
       void OnDataPrepared( ProcessMono proc )
        {
            //如果是正常结束的而不是中途退出的, 通知加载完成
            if ( proc.begining )
            {
                NotifyEvent( GangEvent.prepared, null );
            }

            //公会管理员刷新招募列表
            if ( _Myself.HasPermission( GangCMDID.accept_member ) )
                _Myself.GetApplicants( true );

            GraveManager.Instance.SyncDatas();

            if ( NotificationAgent.agent != null )
            {
                NotificationAgent.agent.UpdateRemoteNOtificationTag( string.Empty, "G" );
                NotificationAgent.agent.UpdateRemoteNOtificationTag( string.Empty, "G" + _Myself.gid );
            }
        }
        #endregion

        #region 事件响应

        
        void OnEvent(GangEvent ev, object src ,params object[] result)
        {
        }

        /// <summary>
        /// Calls PrepareSociatyDatas with onlyNeeded, so any prepare already in progress is
        /// restarted.
        /// </summary>
        public void OnDailyTask()
        {
            PrepareSociatyDatas();
        }

        #endregion

        #region 初始化和析构
        void OnInit()
        {
            //初始化捐赠数据
            _DonateArray = new Donation[5];
            // Donations are built for indexes 0 to 4, the range lastSelectinDonateIndex must stay
            // in.
            for ( int i = 0; i < _DonateArray.Length; i++ )
            {
                _DonateArray[i] = new Donation( i );
            }
            
            _GangList = new List<GangAbstract>();

            //职位权限
            _TitlePermissions = new uint[4];
            _TitlePermissions[1] = (uint)MainToolkit.ConstInteger( 83 );
            _TitlePermissions[2] = (uint)MainToolkit.ConstInteger( 84 );
            _TitlePermissions[3] = (uint)MainToolkit.ConstInteger( 85 );
            
            //初始化自己
            _Myself = GangMember.InstanceMyself();
        
            //重定向公会的操作
            WindowActor.instanceObj.SetRedirection( "Sociaty", new SociatyRedirection() );
            _RankManager = new RankManager();
        }

        void OnDestroy()
        {
            // Saving comes first because it reads _Myself and _ApplyDic, which are cleared below.
            SaveLocalData();
            
            _GangList = null;
           

            _Myself = null;
            _MyGang = null;

            _CMDDic = null;
            _ApplyDic = null;

            // Reset to 0 here, while a fresh instance starts at -1.
            _LastAppliedGid = 0;
            WindowActor.instanceObj.SetRedirection( "Sociaty", null );
        }
        #endregion

        #region 属性
        //帮会
        public SociatyGang myGang
        {
            get
            {
                // Hides the gang while the title is NONE. The network handlers read _MyGang
                // directly and so still see it.
                if ( _Myself.jobTitle == GangTitle.NONE )
                    return null;
                return _MyGang;
            }
            set
            {
                _MyGang = value;
            }
        }

        //自己
        public GangMember myself
        {
            get
            {
                return _Myself;
            }
        }

        /// <summary>
        /// 公会捐献数据
        /// </summary>
        /// <value>The donation array.</value>
        public Donation[] donationArray
        {
            get
            {
                return _DonateArray;
            }
        }

        /// <summary>
        /// 最近一次捐赠选项.
        /// </summary>
        /// <value>The index of the last selectin donate.</value>
        public int lastSelectinDonateIndex
        {
            get
            {
                return _LastSelDon;
            }
            set
            {
                _LastSelDon = value;
            }
        
        }

        /// <summary>
        /// 最近一次的捐赠.
        /// </summary>
        /// <value>The last donate.</value>
        public Donation GetLastSelDonation
        {
            get
            {
                return _DonateArray[_LastSelDon];
            }
        }
        
        /// <summary>
        /// 公会排行榜管理器.
        /// </summary>
        /// <value>The ranking.</value>
        public RankManager rankManager
        {
            get
            {
                return _RankManager;
            }
        }                                                                      

        /// <summary>
        /// 搜到的公会列表.
        /// </summary>
        /// <value>The search gang list.</value>
        public List<GangAbstract> ListGang
        {
            get
            {
                return _GangList;
            }
        }

        /// <summary>
        /// 公会新闻
        /// </summary>
        /// <value>The news.</value>
        public SocNews[] news
        {
            get
            {
                // Returns a copy, so callers cannot change the held list; gives an empty array
                // before any news has arrived.
                return _NewsList != null ? _NewsList.ToArray() : new SocNews[0];
            }
        }

        #endregion

        #region 公用函数

        /// <summary>
        /// 在搜索到的公会里面找一个.
        /// </summary>
        /// <returns>The search gang.</returns>
        /// <param name="gid">Gid.</param>
        public GangAbstract FindGangAbstract( int gid )
        {
            // Linear search of the last search result; returns null when the id is absent.
            for ( int i = _GangList.Count - 1; i >= 0; --i )
            {
                if ( _GangList[i].gid == gid )
                    return _GangList[i];
            }
            return null;
        }

        //设置自己职位
        public void SetMyTitle( GangTitle title )
        {
            // With a gang object held, the title is set by joining the player into it as that
            // title; otherwise only the member's own title is reset.
            if ( _MyGang != null )
                _MyGang.JoinMemberAs( _Myself, title );
            else
                _Myself.ResetTilte( title );
        }

        /// <summary>
        /// 得到一个职衔的初始权限值.
        /// </summary>
        /// <returns><c>true</c>, if permissions of title was gotten, <c>false</c> otherwise.</returns>
        /// <param name="title">Title.</param>
        public uint BasePermissions( GangTitle title )
        {
            // The title's integer value indexes the four-slot array, so it must be 0 to 3; slot 0
            // yields 0.
            return _TitlePermissions[ (int)title ];
        }

        /// <summary>
        ///  清理掉超过时限的申请.
        /// </summary>
        public void CleanApplying()
        {
            if ( _ApplyDic == null || _ApplyDic.Count == 0 )
                return;

            //如果有公会数据，任务完成
            if ( myGang != null )
            {
                _ApplyDic.Clear();
                return ;
            }

            // Ids are gathered first and removed afterwards, because a Dictionary cannot be
            // changed while its keys are enumerated. An entry is dropped once more than 86400000
            // ticks have passed since it was recorded.
            List<int> keys = new List<int>();
            JDateTime now = JDateTime.Now;
            foreach ( int id in _ApplyDic.Keys ) 
            {
                long target = _ApplyDic[id];
                if ( ( now.ticks - target ) > 86400000L )
                    keys.Add( id );
            }

            for ( int i = 0; i < keys.Count; ++i )
                _ApplyDic.Remove( keys[i] );
        }

        /// <summary>
        /// 判断是否已经申请某个公会.
        /// </summary>
        /// <returns><c>true</c>, if applying was ised, <c>false</c> otherwise.</returns>
        /// <param name="gid">Gid.</param>
        public bool IsApplying( int gid )
        {    
            return _ApplyDic != null && _ApplyDic.ContainsKey( gid );
        }

        #endregion

        #region 网络协议: 搜索公会

        /// <summary>
        /// 请求推荐的公会列表.
        /// </summary>
        public void GetGangList()
        {
            CSGetRecGangList proto = PacketDistributed.CreatePacket( MessageID.CSGetRecGangList ) as CSGetRecGangList;
            SendMessage( proto );
        }
        #endregion

        #region 网络协议: 获取公会
        /// <summary>
        /// 请求我的公会.
        /// </summary>
        public void GetMyGang()
        {
            CSGetGang proto = PacketDistributed.CreatePacket( MessageID.CSGetGang ) as CSGetGang;
            // Sent with allowWithoutNetwork set, so nothing goes out while the prepare process
            // runs, which requests the gang itself.
            SendMessage( proto, true );
        }

        #endregion

        #region 网络协议: 获取玩家动态

        long _LastLoadRecord;       //年会记录上次请求的时间
        /// <summary>
        /// 请求最近的新闻.
        /// </summary>
        public void GetNews()
        {
            long time;
            // The first request sends 0 to ask for everything. Later requests send the previous
            // request time.
            if ( _LastLoadRecord > 0 )
            {
                time = _LastLoadRecord;
            }
            else
                time = 0;
            
            // The time is stored before sending, so the next call asks for news since this request
            // even if this one gets no reply.
            _LastLoadRecord = JDateTime.Now.ticks;

            CSGetGangNews proto = PacketDistributed.CreatePacket( MessageID.CSGetGangNews ) as CSGetGangNews;

            proto.lastTick = time;

            SendMessage( proto );
        }

        #endregion

        #region 网络协议: 创建工会
        public void CreateGang( string name, string declaration, bool public_gang )
        {

            // Each failed check returns silently: nothing is sent and no error event is raised.
            // The level and VIP limits are the configured values of LVLimit and VIPLimit.
            if ( _Myself.curLV < LVLimit )
                return ;
            
            if ( _Myself.vipLevel < VIPLimit )
                return ;

            if ( string.IsNullOrEmpty( name ) )
                return ;

            if ( string.IsNullOrEmpty( declaration ) )
                return ;            

            CSCreateGang proto = PacketDistributed.CreatePacket( MessageID.CSCreateGang ) as CSCreateGang;
            proto.name = name;
            proto.decl = declaration;
            // The public flag is sent as 1 or 0.
            proto.pub = public_gang ? 1 : 0;

            SendMessage( proto );
        }
        #endregion

        #region 网络协议: 申请加入
        /// <summary>
        /// -1 means no application sent yet, and the static getter also gives -1 when there is no
        /// manager. HandleJoinApplication reads this value to decide which gangs to record.
        /// </summary>
        int _LastAppliedGid = -1;            //最后一次申请加入的公会ID, 当是 0 时表示批量发送

        public static int LastAppliedGid
        {
            get
            {
                return _Instance != null ? _Instance._LastAppliedGid : -1;
            }
        }
        public static int selected_jonning_gang_id { get { return LastAppliedGid; } }

        /// <summary>
        /// 申请加入某个公会.
        /// </summary>
        /// <param name="name">Name.</param>
        public void ApplyJoining( string name )
        {
            // Sends by name without any checks and without changing _LastAppliedGid, so
            // HandleJoinApplication records the id of whatever was applied to before.
            if ( !string.IsNullOrEmpty( name ) )
            {
                CSJoinGang proto = PacketDistributed.CreatePacket( MessageID.CSJoinGang ) as CSJoinGang;
                proto.AddGangName( name );

                SendMessage( proto );
            }
        }
        
        /// <summary>
        /// 申请加入某个公会.
        /// </summary>
        /// <param name="gid">Gid.</param>
        public bool ApplyJoining( int gid, int needLv = 0, bool showWarning = true )
        {
            // Expire old entries first, so an outdated application no longer counts as pending.
            CleanApplying(); //清理掉超时部分
            
            GangAbstract ga = FindGangAbstract( gid );

            // With showWarning, an existing application returns true without sending. With
            // showWarning false, the test below runs: a gang missing from the search list is still
            // sent, while a listed gang fails the !IsApplying part and returns false silently.
            if ( IsApplying( gid ) )
            {
                if ( showWarning )
                {
                    MsgCenter.ShowMessageIgnoreSame( (int)Mess.GANG_HASAPPLIED );
                    return true;
                }
            }

            // A gang not in the search list is sent without checks. A listed gang must not already
            // be applied to, must accept the player's level, and must have room, that is
            // MaxMemberCountOfLv(level) above memberCount. For example, a level allowing 30
            // members passes with 29 members and fails with 30.
            if ( ga == null || ( !IsApplying( gid ) && needLv <= PlayerManager.GetInstance().curLV &&
                            GangHall.MaxMemberCountOfLv( ga.level ) > ga.memberCount ) )
            {
                // Remembered so that HandleJoinApplication can record this gang when the server
                // accepts.
                _LastAppliedGid = gid;
                CSJoinGang proto = PacketDistributed.CreatePacket( MessageID.CSJoinGang ) as CSJoinGang;
                proto.AddGangID( gid );

                SendMessage( proto );
                return true;
            }

            if ( showWarning )
            {
                
                MsgCenter.ShowMessageIgnoreSame( (int)Mess.GANG_CANTJOIN );
            }
            
            return false;
        }

        /// <summary>
        /// 申请加入某个公会, 支持接受消息回调, 主要是在预备好切换的时候发送,不要覆盖cmd的ret
        /// </summary>
        /// <returns><c>true</c>, if joining was applyed, <c>false</c> otherwise.</returns>
        /// <param name="gid">Gid.</param>
        /// <param name="brosscat">Brosscat.</param>
        /// <param name="needLv">Need lv.</param>
        /// <param name="showWarning">If set to <c>true</c> show warning.</param>
        public bool ApplyJoining( int gid, MainToolkit.RecieveNetMsgBrodcast brosscat, int needLv = 0, bool showWarning = true )
        {
            // Same checks as the overload above, but the SCJoinGang reply is routed to brosscat
            // through the callback form of SendMessage.
            CleanApplying(); //清理掉超时部分
            
            GangAbstract ga = FindGangAbstract( gid );

            if ( IsApplying( gid ) )
            {
                if ( showWarning )
                {
                    MsgCenter.ShowMessageIgnoreSame( (int)Mess.GANG_HASAPPLIED );
                    return true;
                }
            }

            if ( ga == null || ( !IsApplying( gid ) && needLv <= PlayerManager.GetInstance().curLV &&
                            GangHall.MaxMemberCountOfLv( ga.level ) > ga.memberCount ) )
            {
                _LastAppliedGid = gid;
                CSJoinGang cred = PacketDistributed.CreatePacket( MessageID.CSJoinGang ) as CSJoinGang;
                cred.AddGangID( gid );
                SendMessage( cred, MessageID.SCJoinGang, brosscat );
                // This overload returns false once the request is handed to SendMessage, even if
                // SendMessage refused it during preparation, and returns true in every other case.
                return false;
            }

            if ( showWarning )
            {
                MsgCenter.ShowMessageIgnoreSame( (int)Mess.GANG_CANTJOIN );
            }
            
            
            return true;
        }


        public int ApplyJoiningAll( bool showResult = true )
        {
            // Returns 0 without sending when there are no search results to apply to.
            if ( _GangList == null || _GangList.Count == 0 )
                return 0;

            CleanApplying(); //清理掉超时部分

            // Marks the batch, so HandleJoinApplication records every gang of the search list.
            _LastAppliedGid = 0;
            CSJoinGang proto = PacketDistributed.CreatePacket( MessageID.CSJoinGang ) as CSJoinGang;

            for ( int i = 0; i < _GangList.Count; ++i )
            {
                // The same eligibility as ApplyJoining, tested per gang with that gang's own
                // needLV; all eligible ids go into one packet.
                if ( !IsApplying( _GangList[i].gid ) && _GangList[i].needLV <= PlayerManager.GetInstance().curLV &&
                            GangHall.MaxMemberCountOfLv( _GangList[i].level ) > _GangList[i].memberCount )
                proto.AddGangID( _GangList[i].gid );
            }

            if ( proto.Count > 0 )
            {
                SendMessage( proto );
            }
            else if ( showResult )
            {
                MsgCenter.ShowMessageIgnoreSame( (int)Mess.GANG_APPLYALLFAIL );
            }

            // The number of gang ids placed in the packet, 0 when none qualified.
            return proto.Count;
        }
        #endregion

        #region 网络协议: 会长操作
        private void LimitCmd( int remain )
        {
            if ( _CMDDic != null && remain < _CMDDic.Count )
            {
                int[] keys = new int[_CMDDic.Count];
                _CMDDic.Keys.CopyTo( keys, 0 ); 
                MainToolkit.SortArray( keys, false );

                for ( int i = 0; i < remain; i++ )
                    _CMDDic.Remove( keys[i] );
            }
        }

        public void SendUpdate( params PlayerAttType[] args )
        {
            // No attribute types means no packet.
            if ( args.Length == 0 )
                return;

            CSUpdGangAtt cred = PacketDistributed.CreatePacket( MessageID.CSUpdGangAtt ) as CSUpdGangAtt;

            for ( int i = 0; i < args.Length; i++ ) 
            {
                cred.AddAttIDs( (int)args[i] );
            }
            
            SendMessage( cred );
        }

        public bool SendCmd( GangCMDID id, params object[] args )
        {
            GangCMD proto = new GangCMD();
            proto.cmd = (int)id;
            // The arguments become the command's param JSON through Strings.KV2Json; HandleCmd
            // later reads keys such as pid, accept and did from it.
            if ( args != null && args.Length > 0 )
                proto.param = Strings.KV2Json( false, args );

            return SendCmd( proto );
        }

        public bool SendCmd( params GangCMD[] ps )
        {
            // An empty call sends nothing and returns false.
            if ( ps.Length > 0 )
            {
                if ( _CMDDic == null )
                    _CMDDic = new Dictionary<int, GangCMD>();

                CSGangCMD cred = PacketDistributed.CreatePacket( MessageID.CSGangCMD ) as CSGangCMD;
                for ( int i = 0; i < ps.Length; i++ ) 
                {
                    GangCMD p = ps[i];   
                    // The id is derived from the current ticks minus a fixed offset, truncated to
                    // int, and moved on until it is not already pending in _CMDDic.
                    int uid = (int)( JDateTime.Now.originTimeSpan.Ticks - 635872032000000000L );
                    while ( _CMDDic.ContainsKey( uid ) )
                        uid++;
                    p.uniqueID = uid;
                    cred.AddCmds( p );
                    // Stored before the send so HandleCmd can find it by uniqueID; it stays stored
                    // even when SendMessage returns false.
                    _CMDDic[p.uniqueID] = p;
                }
                // All commands of one call go out together in a single CSGangCMD packet.
                return SendMessage( cred );
            }
            
            return false;
        }

        public bool IsNetworkOK()
        {
            // Ready only when socket server 2 exists, has logged in and reports a successful
            // connection.
            SocketObject so = NetworkManager.Instance.GetSocketServer( 2 );
            return so != null && so.hasLogin && so.IsConnectSuccess();
        }

        public bool SendMessage( PacketDistributed data, bool allowWithoutNetwork = false )
        {

            // During preparation, calls flagged allowWithoutNetwork return false without sending;
            // all other calls fall through.
            if ( _IsPreparing )
            {
                if ( allowWithoutNetwork )
                    return false; //准备时发的消息都走正常流程 
            }
            
            // Only the socket's existence is checked here, not login or connection as in
            // IsNetworkOK.
            SocketObject so = NetworkManager.Instance.GetSocketServer( 2 );
            if ( so == null ) 
            {
                LogManager.GetInstance().LogWarning("公会网络连接不可用");
                return false;
            }

            so.SendMessage( (int)data.getMessageID(), data );
            return true;
        }

        public bool SendMessage( PacketDistributed send, MessageID id, MainToolkit.RecieveNetMsgBrodcast brosscat )
        {
            // Every send through this overload is refused while preparing.
            if ( _IsPreparing )
                return false; //准备时发的消息都走正常流程 
            
            // The reply for id goes to brosscat through MainToolkit.Request on the Chat server
            // type, not through the socket object used by the overload above.
            MainToolkit.Instance.Request( send, id, NetworkManager.ServerType.Chat, new MainToolkit.RecieveNetMsgBrodcast[] { brosscat } );
            return true;
        }

        #endregion

        #region 网络回调

        public void HandleGangList( int ret, IList< GangAbstract > gangs )
        {
            // On failure the error event carries the event that failed (here append_gang) as its
            // source and the return code as its result; the other handlers follow this pattern.
            if ( ret != 0 || gangs == null )
            {
                NotifyEvent( GangEvent.error, GangEvent.append_gang, ret );
                return ;
            }

            // The list is replaced, not merged, so it holds only the latest search.
            if ( _GangList == null )
                _GangList = new List<GangAbstract>();
            else
                _GangList.Clear();

            _GangList.AddRange( gangs );

            // Each gang goes through the cached dispatch, so the listener snapshot is built once
            // for the batch.
            for ( int i = 0; i < gangs.Count; i++ )
                NotifyCacheEvent( GangEvent.append_gang, null, gangs[i] );            
        }

        public void HandleGangMembers( int ret, IList< MemberInfo > members )
        {
            // Members can only be merged into a gang object already held.
            if ( ret != 0 || members == null || _MyGang == null )
            {
                NotifyEvent( GangEvent.error, GangEvent.append_member, ret );
                return ;
            }
           
            _MyGang.UpdateMembers( members );
        }
        
        public void HandleCreateGang( int ret, GangDetail gang )
        {
            if ( ret == 0 && gang != null )
            {
                // A created gang makes the player its president, and its beast data is requested
                // right away through MainToolkit.Request.
                _MyGang = new SociatyGang( gang );
                _MyGang.JoinMemberAs( _Myself, GangTitle.PRESIDENT );

                CSGetBeast proto = PacketDistributed.CreatePacket( MessageID.CSGetBeast ) as CSGetBeast;
                MainToolkit.Instance.Request( proto, MessageID.SCGetBeast, NetworkManager.ServerType.Chat );

                NotifyEvent( GangEvent.create_gang, null, _MyGang);
            }
            else
            {
                NotifyEvent( GangEvent.error, GangEvent.create_gang, ret );
            }

            // Runs on both paths; once myGang returns the new gang, CleanApplying clears all
            // pending applications.
            CleanApplying();
        }

        public void HandleMyGang( int ret, GangDetail gang )
        {
            if ( ret == 0 && gang != null )
            {
                // An existing gang object is updated in place, so the same object stays in use.
                if ( _MyGang == null )
                {
                    _MyGang = new SociatyGang( gang );
                    // The player joins with the title already on their member record.
                    _MyGang.JoinMemberAs( _Myself, _Myself.jobTitle );
                }
                else
                {
                    _MyGang.Update( gang );
                }

                NotifyEvent( GangEvent.load_my_gang, null, _MyGang);
                CleanApplying();
            }
            else
            {
                NotifyEvent( GangEvent.error, GangEvent.load_my_gang, ret );
            }
        }

        public void HandleJoinApplication( int ret )
        {
            if ( ret == 0 )
            {
                if ( _ApplyDic == null )
                    _ApplyDic = new Dictionary<int, long>();
                
                long now = JDateTime.Now.ticks;
                // For a batch (0), every gang in the search list is stamped with the current time;
                // otherwise only the last gang applied to. The event passes that id, or 0 for a
                // batch.
                if ( _LastAppliedGid == 0 )
                {
                    for ( int i = 0; i < _GangList.Count; ++i )
                    {
                        _ApplyDic[_GangList[i].gid] = now;
                    }
                }
                else
                {
                    _ApplyDic[_LastAppliedGid] = now;
                }

                NotifyEvent( GangEvent.apply_gang, null, _LastAppliedGid );
            }
            else
            {
                NotifyEvent( GangEvent.error, GangEvent.apply_gang, ret );
            }
        }
        
        public void HandleApplicantList( int ret, IList< MemberInfo > applicants )
        {
            // Applicants are stored only in a visible gang; with no gang the error event is sent
            // even when ret is 0.
            if ( ret == 0 && myGang != null )
            {
                myGang.UpdateApplications( applicants );
            }
            else
            {
                NotifyEvent( GangEvent.error, GangEvent.append_applicant, ret );
            }
        }

        public void HandleDoantion( int ret, int donateIndex, RewardMsg reward )
        {
            if ( ret == 0 ) 
            {
                // 领奖
                TaskManager.PutReward( reward, false, null,"捐献公会");
                // The source is the player, and the result is a new Donation for the reported
                // index.
                NotifyEvent( GangEvent.donated, _Myself, new Donation( donateIndex ) );
            }
            else
            {
                NotifyEvent( GangEvent.error, GangEvent.donated, ret );
            }
        }

        public void HandleGetSalary( int ret, RewardMsg reward )
        {
            if ( ret == 0 )
            {
                // 领奖
                TaskManager.PutReward( reward, false, null,"领取公会工资");

                // Salary is reported through the gang's own event center rather than NotifyEvent;
                // only the error path uses NotifyEvent.
                if ( myGang != null )
                    myGang.eventCenter.NotifySalary( _Myself );
            }
            else
            {
                NotifyEvent( GangEvent.error, GangEvent.got_salary, ret );
            }
        }

        public void HandleUpgradeSkill( int ret, SCLevelupSkill cred )
        {
            // The attribute changes of each of the cred.times entries are applied before the
            // result code is checked, so they take effect on error too. On error the member's
            // upgrade state is also ended.
            for ( int i = 0; i < cred.times; ++i )
            {
                HeroToolkit.SetPlayerAttribute( cred.att[i], false , "公会技能"+cred.sid + "升级");
            }

            if ( ret != 0 )
            {
                NotifyEvent( GangEvent.error, GangEvent.skill_upgraded, ret );
                _Myself.EndUpgrade();
            }
        }

        public void HandleCmd( int ret, GangCMDResult cred )
        {
            if ( cred != null )
            {
                GangCMD cmd = null;
                // The result is matched to the pending command by uniqueID and that entry removed;
                // an unmatched result is logged and cmd stays null.
                bool success = _CMDDic != null && _CMDDic.TryGetValue( cred.uniqueID, out cmd );
                if ( success )
                {
                    _CMDDic.Remove( cred.uniqueID );
                }
                else 
                {
                    LogHelper.LogError( "no cmd result unique id from server with cmd:" + ((GangCMDID)cred.cmd ) );
                }

                // Attribute changes returned with the result are applied for matched and unmatched
                // commands alike.
                for ( int i = 0; i < cred.count; ++i )
                    HeroToolkit.SetPlayerAttribute( cred.att[i], false, "公会操作:" + ( (GangCMDID)cred.cmd ).ToString() );


                // cmd_result listeners get the sent command, null when unmatched, and the server
                // result.
                _Instance.NotifyEvent( GangEvent.cmd_result, cmd, cred );
                // The sent parameters are parsed only for a matched command.
                JObject js = !success ? null : (JObject)JsonConvert.DeserializeObject( cmd.param );
                JObject data;

                switch( (GangCMDID)cred.cmd )
                {
                case GangCMDID.accept_member:
                    // An unknown command id reaches here with js null, so no pid is known.
                    int id = js != null ? js.Value<int>("pid") : 0;
                    // Success needs a zero ret, a visible gang and a matched command, and a match
                    // also guarantees js is set. On failure the applicant is still passed on as
                    // refused.
                    if ( cred.ret == 0 && myGang != null && success != false )
                    {
                        bool accepted = js.Value<bool>( "accept" );
                        myGang.DealApplicantResult( id, accepted );

                    }
                    else 
                    {
                        NotifyEvent( GangEvent.error, GangEvent.deal_applicant, cred.ret );
                        MsgCenter.ShowMessage( cred.ret );
                        if ( myGang != null )
                            myGang.DealApplicantResult( id, false );
                    } 
                    break;
                
                case GangCMDID.upgrade_building:
                    if ( cred.ret == 0 && myGang != null )
                    {
                        // 记录建筑物ID
                        data = (JObject)JsonConvert.DeserializeObject( cred.data );
                        if ( data != null )
                        {
                            myGang.NotifyUpgrade( data.Value<int>("id"), data.Value<long>("endTime") );
                        }
                    }
                    else
                    {
                        NotifyEvent( GangEvent.error, GangEvent.gang_upgraded, cred.ret );
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    }                      
                    break;

                case GangCMDID.quit_gang:
                    if ( cred.ret == 0 )
                    {
                        // _MyGang is cleared before QuitGangResult, so any code that call triggers
                        // already sees the player without a gang.
                        SociatyGang sg = _MyGang;
                        _MyGang = null;

                        if ( sg != null )
                            sg.QuitGangResult( _Myself.pid );
                        else
                            LogManager.GetInstance().LogWarning("received quit gang cmd however the gang instance is null.");
                    }
                    else
                    {
                        NotifyEvent( GangEvent.error, GangEvent.quit_member, cred.ret );
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    }   
                    break;

                case GangCMDID.donate:
                    if ( cred.ret == 0 )
                    {
                        // The did parameter is turned into a donation index; unlike
                        // HandleDoantion, the event source here is null.
                        if ( js != null )
                            NotifyEvent( GangEvent.donated, null, new Donation( Donation.IndexOfDonation( js.Value<int>( "did" ) ) ) );
                    }
                    else
                    {
                        NotifyEvent( GangEvent.error, GangEvent.donated, cred.ret );
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    }
                    break;

                case GangCMDID.appoint_job:
                case GangCMDID.depose_job:  
                    // Success needs no local action; a failure shows the server's message.
                    if ( cred.ret == 0 )
                    {
                    }
                    else
                    {
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    }
                    break;

                case GangCMDID.message_manage:
                    if ( cred.ret == 0 )
                    {
                        MsgCenter.ShowMessageIgnoreSame( (int)Mess.GANG_SUCCESS );
                    }
                    else
                    {
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    }
                    break;

                case GangCMDID.reduce_grave_dif:
                    if ( cred.ret == 0 )
                    {

                    }
                    else
                    {
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    }
                    break;

                case GangCMDID.levelup_beast:
                    if ( cred.ret == 0 )
                    {
                        
                    }
                    else
                    {
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    }
                    break;

                case GangCMDID.manager_gboss:
                    if( cred.ret == 0 )
                    {
                        // Both boss cases reach into myGang directly, so they rely on the player
                        // still having a visible gang.
                        myGang.dataCenter.notify( DataChangeType.setBoss, _Myself.pid );
                    }
                    else
                    {
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    }
                    break;

                case GangCMDID.open_gboss:
                    if( cred.ret == 0 )
                    {
                        myGang.dataCenter.notify( DataChangeType.bossOpen, _Myself.pid );
                    }
                    else
                    {
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    }
                    break;
                    
                case GangCMDID.change_name:
                    if( cred.ret == 0 )
                    {
                        // On success, an open rename window is left by jumping back before the
                        // success message is shown.
                        Window wind = WindowManager.Instance.findWindow( "RenameWindow" );
                        if( wind != null )
                        {
                            WindowActor.instanceObj.JumpToWindow( null, WindowActor.JumpType.forback );
                        }

                        MsgCenter.ShowMessageIgnoreSame( (int)Mess.GANG_SUCCESS );
                    }
                    else
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    break;

                default:
                    // Other commands only show their failures.
                    if ( cred.ret != 0 )
                    {
                        MsgCenter.ShowMessageIgnoreSame( cred.ret );
                    }
                    break ;
                }
            } 
        }
      
        /// <summary>
        /// Puts one news item at the front of the list; an item already held (same id) is not
        /// added again.
        /// </summary>
        bool InsertNews( GangNewsInfo info, out SocNews node )
        {
            // A new node is built first, so the duplicate test compares it against the held items.
            node = new SocNews( info );
            if ( _NewsList == null )
                _NewsList = new List<SocNews>();
            if ( _NewsList.Contains( node ) )
                return false;
            _NewsList.Insert( 0, node );
            return true;
        }

        /// <summary>
        /// Walks the batch from last to first and inserts each item at the front, so the batch
        /// keeps its own order ahead of older news. For example, a batch A, B, C inserts C, then B,
        /// then A, giving A, B, C followed by the older items. With utmost, the old items are
        /// cleared first.
        /// </summary>
        public void HandleNews( IList<GangNewsInfo> news, bool utmost )
        {
            // An empty or null batch changes nothing, even with utmost.
            if ( news == null || news.Count == 0 )
                return;

            if ( _NewsList != null )
            {
                if ( utmost )
                    _NewsList.Clear();
            }

            for ( int i = news.Count - 1; i >= 0; --i ) 
            {
                SocNews node;
                if ( InsertNews( news[i], out node ) )
                    NotifyCacheEvent( GangEvent.append_news, null, node );
            }
        }
        
        /// <summary>
        /// 退出公会或被踢后清理数据.
        /// </summary>
        /// <param name="member">Member.</param>
        public void OnSelfQuitGang(GangMember member)
        {
            // 数据清理
            _MyGang = null;

            // 关掉窗口
            for ( int i = _Windows.Length - 1; i >= 0; --i )
                WindowActor.instanceObj.CloseWindowTotally( _Windows[i] );

            // Runs after the windows listed in _Windows are closed; no event is sent from here.
            GraveManager.Destroy();
        }
        #endregion

        #region 外部调用接口
        /// <summary>
        /// 提供给集成化的判断
        /// </summary>
        public delegate void VoidCallback();
        #endregion

        #region 供LUA使用


        /// <summary>
        /// The windows OnSelfQuitGang closes when the player leaves or is removed from the gang.
        /// </summary>
        string[] _Windows = new string[] { "Sociaty" };    //需要管理的窗体

        public static bool isCreated
        {
            get
            {
                // True from Initialization until Destroy.
                return _Instance != null;
            }
        }

        public static bool isJoined
        {
            get
            {
                // Goes through myGang, so a held gang with a NONE title counts as not joined.
                return _Instance != null && _Instance.myGang != null;
            }
        }
        #endregion
    }
}
