/*
 * A lazily built singleton that owns one of each game data object and exposes it under many alias
 * properties, so code written against different names reaches the same instance. init calls each
 * owned part's init; onLogin and onLogout forward to the parts that track a session. onLogout acts
 * only after onLogin: it clears the static caches and the ruins and coop-box dictionaries, drops
 * the singleton and builds and initialises a replacement, so later Instance reads get fresh data
 * while old references still point at the old objects. update forwards to the remote, announcement
 * and chat data.
 */
using UnityEngine;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.Common;
using ElviTix.LibC;

public class DataManager {
    #region 属性
    private bool powerStatusEnabled;
    /// <summary>
    /// Null until the first Instance read, and again inside clear just before the replacement is
    /// made.
    /// </summary>
    static DataManager instance_;
    /// <summary>
    /// Set by onLogin and cleared by onLogout, so a second logout, or a deinit before any login,
    /// does nothing.
    /// </summary>
    private bool loggedIn;
    /// <summary>
    /// UIStat.Instance, fetched on the first uiStat read and kept by this manager.
    /// </summary>
    private UIStat stat;

    /// <summary>
    /// Each field below is built with the manager, so every reset gives new objects; the properties
    /// after them are other names for the same ones.
    /// </summary>
    public SettlementData stlData = new SettlementData();
    public FBData fbData = new FBData();
    public BiographyData bp = new BiographyData();
    public NotifyData notifyData = new NotifyData();
    public MoopingUpData moopingUpData = new MoopingUpData();
    public ChatData chatData = new ChatData();
    public RemoteData remote = new RemoteData();
    /// <summary>
    /// Four more names for remote.
    /// </summary>
    public RemoteData mTime { get { return remote; } }
    public RemoteData serverTimeSpan { get { return remote; } }
    public RemoteData timeDataProvider { get { return remote; } }
    public RemoteData timeData { get { return remote; } }
    public AnnouncementData announcementData = new AnnouncementData();
    public ArenaData arenaData = new ArenaData();
    public ComboData comboData = new ComboData();
    public ComboData mCombo { get { return comboData; } }
    public GhostData ghostData = new GhostData();
    public CoopBoxData coopBoxData = new CoopBoxData();
    public FBData mFbInfo { get { return fbData; } }
    public FBData fbDataSelf { get { return fbData; } }
    public AnnouncementData mAnnouncementData { get { return announcementData; } }
    public AnnouncementData m_AnnouncementData { get { return announcementData; } }
    public AnnouncementData noticeData { get { return announcementData; } }
    public ChatData mChatData { get { return chatData; } }
    public ChatData m_ChatData { get { return chatData; } }
    public ChatData mailInfo { get { return chatData; } }
    public ChatData boxWin { get { return chatData; } }
    public ChatData chatDataList { get { return chatData; } }
    public ArenaData mArenaData { get { return arenaData; } }
    public UIStat currentUI { get { return uiStat; } }
    public UIStat UIStat { get { return uiStat; } }

    /// <summary>
    /// Ruins data keyed by ruins id string, looked up with curRuinsID in mRuinsTime; emptied on
    /// logout.
    /// </summary>
    public Dictionary<string, RuinsData> runData = new Dictionary<string, RuinsData>();
    /// <summary>
    /// Coop-box data by string key, separate from the coopBoxData field; emptied on logout.
    /// </summary>
    public Dictionary<string, CoopBoxData> cbData = new Dictionary<string , CoopBoxData>();

    /// <summary>
    /// Static, so they outlive a manager; only clear resets them.
    /// </summary>
    public static string cachedId = string.Empty;
    public static string cachedName = string.Empty;
    public static string cachedToken = string.Empty;
    #endregion

    public bool IsPowerStatusEnabled {
        get { return powerStatusEnabled; }
        set {
            powerStatusEnabled = value;
            int state = TaskDataProvider.Instance.GetIntArrayData("DS", 15);
        }
    }

    /// <summary>
    /// stlData, notifyData and moopingUpData get no init call here.
    /// </summary>
    public void init() {
        fbData.init();
        bp.init();
        chatData.init();
        remote.init();
        announcementData.init();
        arenaData.init();
        comboData.init();
        ghostData.init();
        coopBoxData.init();
    }

    /// <summary>
    /// Only a logout, so it inherits the loggedIn guard.
    /// </summary>
    public void deinit() {
        onLogout();
    }

    public void onLogin() {
        // Only chat, ghost, biography and coop-box data take part in login and logout.
        loggedIn = true;
        chatData.onLogin();
        ghostData.onLogin();
        bp.onLogin();
        coopBoxData.onLogin();
    }

    public void onLogout() {
        if (!loggedIn) {
            return;
        }
        loggedIn = false;
        chatData.onLogout();
        ghostData.onLogout();
        bp.onLogout();
        coopBoxData.onLogout();

        // clear runs last, after the parts have seen the logout.
        clear();
    }

    private void clear() {
        // Dropping the singleton first is what makes the Instance read below build a new manager,
        // whose init runs on the new parts, not on this object's.
        instance_ = null;

        cachedId = string.Empty;
        cachedName = string.Empty;
        cachedToken = string.Empty;

        // This object's dictionaries are emptied too, for any caller still holding it.
        runData.Clear();
        cbData.Clear();

        DataManager.Instance.init();
    }

    public void update() {
        remote.update();
        announcementData.update();
        chatData.update();
    }

    /// <summary>
    /// Creates the manager on first read and returns that same one until clear drops it.
    /// </summary>
    public static DataManager Instance {
        get {
            if (instance_ != null) {
                return instance_;
            }

            return instance_ = new DataManager();
        }
    }
    /// <summary>
    /// Alias accessors; each returns Instance.
    /// </summary>
    public static DataManager instance { get { return Instance; } }
    public static DataManager Manager { get { return Instance; } }
    public static DataManager Inst { get { return Instance; } }
    public static DataManager single { get { return Instance; } }
    public static DataManager DataInstance { get { return Instance; } }
    public static DataManager mInstance { get { return Instance; } }
    public static DataManager manager { get { return Instance; } }
    public static DataManager inst { get { return Instance; } }
    public static DataManager Single { get { return Instance; } }
    public static DataManager Singleton { get { return Instance; } }
    public static DataManager GetInstance() { return Instance; }
    public static DataManager getInstance() { return Instance; }
    public static DataManager GetIntance() { return Instance; }

    /// <summary>
    /// Not owned here: every read forwards to BagData.Instance, so a logout reset leaves the bag
    /// alone.
    /// </summary>
    public BagData bagData {
        get {
            return BagData.Instance;
        }
    }

    /// <summary>
    /// Because the cache lives in the manager, a replacement manager fetches UIStat.Instance again
    /// on its first read.
    /// </summary>
    public UIStat uiStat {
        get {
            if (stat == null) {
                stat = UIStat.Instance;
            }
            return stat;
        }
    }

    #region names callers use
    // The shared window state (UIStat): windows hand each other the chosen item, hero or action.
    public UIStat mWindowData { get { return uiStat; } }
    public UIStat dataset { get { return uiStat; } }
    // The lineup and monsters of the copy being fought; the battle scene preloads their models.
    public FBData mUnit { get { return fbData; } }
    /// <summary>
    /// Another name for announcementData.
    /// </summary>
    public AnnouncementData mActivityVO { get { return announcementData; } }
    /// <summary>
    /// More names for the shared UIStat; each returns the cached uiStat.
    /// </summary>
    public UIStat argument { get { return uiStat; } }
    public UIStat gmStatus { get { return uiStat; } }
    public UIStat Params { get { return uiStat; } }
    public UIStat Data { get { return uiStat; } }
    public UIStat mLocalValue { get { return uiStat; } }
    public UIStat UserData { get { return uiStat; } }
    public UIStat info { get { return uiStat; } }
    public UIStat m_datas { get { return uiStat; } }
    public UIStat TableDivination { get { return uiStat; } }
    public UIStat m_LocalData { get { return uiStat; } }
    public UIStat EntityPlayerInfo { get { return uiStat; } }
    public UIStat m_DataCenter_Player { get { return uiStat; } }
    /// <summary>
    /// Static, so callers reach the window state without an instance; it reads through Instance.
    /// </summary>
    public static UIStat BagInfo { get { return Instance.uiStat; } }

    /// <summary>
    /// Names for the bag, each forwarding to BagData.Instance through bagData.
    /// </summary>
    public BagData m_BagData { get { return bagData; } }
    public BagData mBagData { get { return bagData; } }
    public BagData DataBag { get { return bagData; } }
    public BagData bag { get { return bagData; } }
    public BagData myBag { get { return bagData; } }
    public BagData equipData { get { return bagData; } }
    public BagData acData { get { return bagData; } }
    public BagData m_itemManager { get { return bagData; } }
    public BagData itemHepler { get { return bagData; } }
    public BagData nestBag { get { return bagData; } }
    public BagData mItemUseTable { get { return bagData; } }
    /// <summary>
    /// Static names for the manager itself.
    /// </summary>
    public static DataManager data_bag { get { return Instance; } }
    public static DataManager PlayerInstance { get { return Instance; } }
    /// <summary>
    /// Reads PlayerManager's instance each time; this manager holds no copy.
    /// </summary>
    public PlayerManager m_myPlayerData { get { return PlayerManager.GetInstance(); } }

    /// <summary>
    /// Names for the one FBData object.
    /// </summary>
    public FBData fb { get { return fbData; } }
    public FBData FBData { get { return fbData; } }
    public FBData fbData_ { get { return fbData; } }
    public FBData m_FBData { get { return fbData; } }
    public FBData m_PFbData { get { return fbData; } }
    public FBData mFBData { get { return fbData; } }
    public FBData m_fb_data { get { return fbData; } }
    public FBData ruinsData { get { return fbData; } }
    public FBData mCopy { get { return fbData; } }
    public FBData player { get { return fbData; } }
    public FBData chapterData { get { return fbData; } }
    public FBData mFightData { get { return fbData; } }
    /// <summary>
    /// A method form of the same FBData.
    /// </summary>
    public FBData GetPlayerInfo() { return fbData; }
    public static FBData DungeonInfo { get { return Instance.fbData; } }

    /// <summary>
    /// Names for the biography data bp.
    /// </summary>
    public BiographyData BiographyData { get { return bp; } }
    public BiographyData biographyData { get { return bp; } }
    public BiographyData mBiographyData { get { return bp; } }
    public BiographyData BioInfo { get { return bp; } }
    public BiographyData mPlayerInfo { get { return bp; } }

    /// <summary>
    /// Names for the one ComboData; all share its counters, queue and meter.
    /// </summary>
    public ComboData CreateData { get { return comboData; } }
    public ComboData beheadData { get { return comboData; } }
    public ComboData tagGame { get { return comboData; } }
    public ComboData mUserData { get { return comboData; } }
    public ComboData m_EvaluateData { get { return comboData; } }
    public ComboData m_slashLimit { get { return comboData; } }
    public ComboData SkillSystem { get { return comboData; } }
    public ComboData FightInfo { get { return comboData; } }
    public ComboData skillData { get { return comboData; } }
    public ComboData PerformanceData { get { return comboData; } }

    /// <summary>
    /// Names for notifyData, which neither init nor the session calls touch.
    /// </summary>
    public NotifyData mNotifyData { get { return notifyData; } }
    public NotifyData m_Notify { get { return notifyData; } }
    public NotifyData notify { get { return notifyData; } }
    public NotifyData notifyManager { get { return notifyData; } }
    public NotifyData notifyTip { get { return notifyData; } }
    public NotifyData notifyList { get { return notifyData; } }
    public NotifyData inGuide { get { return notifyData; } }
    public NotifyData m_doingActions { get { return notifyData; } }
    public NotifyData eventMemManager { get { return notifyData; } }
    public NotifyData mSelfPlayerData { get { return notifyData; } }
    public NotifyData mEventCenter { get { return notifyData; } }

    /// <summary>
    /// Names for stlData, whose isSuccBol the result and isSelectGraveBoss properties read.
    /// </summary>
    public SettlementData settleData { get { return stlData; } }
    public SettlementData settlementData { get { return stlData; } }
    public SettlementData stmtData { get { return stlData; } }
    public SettlementData fightData_ { get { return stlData; } }
    public SettlementData m_BattleResultData { get { return stlData; } }

    /// <summary>
    /// Names for ghostData.
    /// </summary>
    public GhostData m_GhostData { get { return ghostData; } }
    public GhostData m_GhostDataManager { get { return ghostData; } }
    public GhostData m_spriteManager { get { return ghostData; } }
    public GhostData spriteVenture { get { return ghostData; } }
    public GhostData mGhostManager { get { return ghostData; } }

    /// <summary>
    /// Names for coopBoxData, not for the cbData dictionary.
    /// </summary>
    public CoopBoxData coopboxData { get { return coopBoxData; } }
    public CoopBoxData mCoopBoxData { get { return coopBoxData; } }
    public CoopBoxData raid { get { return coopBoxData; } }

    /// <summary>
    /// More names for remote.
    /// </summary>
    public RemoteData serverTime { get { return remote; } }
    public RemoteData remoteData { get { return remote; } }
    public RemoteData mEnviromentData { get { return remote; } }
    public RemoteData m_PlayerDataManager { get { return remote; } }
    public RemoteData mTimeData { get { return remote; } }

    /// <summary>
    /// Single names for moopingUpData, chatData and arenaData.
    /// </summary>
    public MoopingUpData mMoopingUpData { get { return moopingUpData; } }
    public ChatData myChatData { get { return chatData; } }
    public ChatData ChatData { get { return chatData; } }
    /// <summary>
    /// arenaData is also where ComboData writes enemySlashRate.
    /// </summary>
    public ArenaData aidata { get { return arenaData; } }
    public ArenaData mPVPInfo { get { return arenaData; } }
    public ArenaData BattleDummy { get { return arenaData; } }

    // The ruins (relic copies) the player has data for, keyed by the ruins id; curRuinsID is the one the
    // player is in (SCGetRandCopyHandler, SCSweepHandler and GHandler set it).
    public Dictionary<string, RuinsData> mRuinsDic { get { return runData; } }
    public Dictionary<string, RuinsData> mRuins { get { return runData; } }
    public Dictionary<string, RuinsData> mRuinsList { get { return runData; } }
    public Dictionary<string, RuinsData> mRuinsData { get { return runData; } }
    public Dictionary<string, RuinsData> RuinsDatas { get { return runData; } }
    public Dictionary<string, RuinsData> ruinsDatas { get { return runData; } }
    public Dictionary<string, RuinsData> mRuinsDatas { get { return runData; } }
    public Dictionary<string, RuinsData> ruinsDict { get { return runData; } }
    public Dictionary<string, RuinsData> ruins { get { return runData; } }
    public Dictionary<string, RuinsData> ruinsCopyDataList { get { return runData; } }
    public Dictionary<string, RuinsData> ruinsMapEvent { get { return runData; } }
    public Dictionary<string, RuinsData> mActData { get { return runData; } }
    public Dictionary<string, RuinsData> CItemUnionDatas { get { return runData; } }
    public Dictionary<string, RuinsData> m_lCurrOrders { get { return runData; } }
    /// <summary>
    /// Static, so it outlives a manager reset; clear does not empty it. Every alias below reads it,
    /// and those with a setter write it too.
    /// </summary>
    public static string curRuinsID = string.Empty;
    public static string CurRuinsID { get { return curRuinsID; } set { curRuinsID = value; } }
    public static string mCurRuinsId { get { return curRuinsID; } set { curRuinsID = value; } }
    public static string CurRuinsCopyID { get { return curRuinsID; } set { curRuinsID = value; } }
    public static string LastRuinsID { get { return curRuinsID; } set { curRuinsID = value; } }
    public static string mLastRuinsId { get { return curRuinsID; } set { curRuinsID = value; } }
    public static string ruinsId { get { return curRuinsID; } set { curRuinsID = value; } }
    public static string curActiveId { get { return curRuinsID; } set { curRuinsID = value; } }
    /// <summary>
    /// Read-only aliases of curRuinsID.
    /// </summary>
    public static string m_sCurRuinsEntry { get { return curRuinsID; } }
    public static string g_RuinsID { get { return curRuinsID; } }
    public static string zoneId_ { get { return curRuinsID; } }
    public static string ruinsEventId { get { return curRuinsID; } }
    public static string currIndex { get { return curRuinsID; } }
    public static string DEFAULTINDEX { get { return curRuinsID; } }
    public static string ACTIVITY_RUINS { get { return curRuinsID; } }
    public static string RUINS { get { return curRuinsID; } }
    public static string CURRENT_RUINS { get { return curRuinsID; } }
    /// <summary>
    /// Plain flags; a reset starts them false in the new manager.
    /// </summary>
    public bool isRuinsCopy;
    public bool inCItemUnion;
    public bool mHasNewSociatyRunins;
    public bool needResetRefreshTime;
    public FBData mRandomFBData { get { return fbData; } }
    public FBData randCopyData { get { return fbData; } }
    public FBData currentBattleData { get { return fbData; } }
    public FBData battleEntireData { get { return fbData; } }
    public FBData BattleInfo { get { return fbData; } }
    public FBData mSecretArea { get { return fbData; } }
    public FBData MapData { get { return fbData; } }
    public FBData userInfo { get { return fbData; } }
    // result: whether the last fight was won, as its settlement holds it.
    public bool result { get { return stlData.isSuccBol; } }
    public FBData sBackupData { get { return fbData; } }
    // battleData: the fight's own ratings, kill streak and meter, which FBData.clear empties as each fight ends (the arena's PerformanceData as its fight ends)
    public ComboData battleData { get { return comboData; } }
    public SettlementData buffer { get { return stlData; } }
    public BiographyData memoirData { get { return bp; } }
    public BiographyData g_AppMainMgr { get { return bp; } }
    public DataManager gameData { get { return this; } }
    public ComboData levelData { get { return comboData; } }
    /// <summary>
    /// Its setter also changes curRuinsID for every alias above.
    /// </summary>
    public static string isReqRuinsInfo { get { return curRuinsID; } set { curRuinsID = value; } }
    // userData: the player's guide step and the server's clock, as the guide and ghost code read them.
    public DataManager userData { get { return this; } }
    /// <summary>
    /// Read live from PlayerManager on each access.
    /// </summary>
    public int m_currentGuide { get { return PlayerManager.GetInstance().guideStep; } }
    /// <summary>
    /// The remote data's Millisecond, read on each access.
    /// </summary>
    public long time { get { return remote.Millisecond; } }
    public DataManager mSceneData { get { return this; } }
    // Whether the grave's boss fell in the fight just left: the settlement's success.
    public bool isSelectGraveBoss { get { return stlData.isSuccBol; } set { stlData.isSuccBol = value; } }
    // The ruins the player is in now (null when there is no data for it yet).
    public RuinsData mRuinsTime { get { RuinsData data; return runData.TryGetValue(curRuinsID, out data) ? data : null; } }
    /// <summary>
    /// Same lookup as mRuinsTime.
    /// </summary>
    public RuinsData mRuinsType { get { return mRuinsTime; } }

    // The player's counters and saved window state, as the dispatch window reads them.
    public static DataManager MyPlayerInfo { get { return Instance; } }
    public DataManager DispatchCounter { get { return this; } }
    public UIStat Config { get { return uiStat; } }
    // Rewards of finished dispatch missions the player may still claim today: the level's daily limit
    // less the missions completed today.
    public int TodayLeftTimes {
        get {
            // No dispatch info, or no table row for its level, gives 0; otherwise a limit of 5
            // with 2 done leaves 3.
            com.elvitix.mo.message.DispatchInfo info = DispatchManager.DispatchInfo;
            if (info == null) {
                return 0;
            }
            ElviTix.TableUtility.DispatchBase row = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.DispatchBase>(info.curLevel);
            return row == null ? 0 : row.expeditionUpperLimit - info.expeditionNum;
        }
    }
    // The day the player logged in on, by the server's clock (the sign-in calendar shows its month).
    public DataManager PlayerData2 { get { return this; } }
    public System.DateTime LoginTime { get { return remote.Local; } }
    // The server's open time (ms since 1970) as the activities read it.
    public DataManager m_soData { get { return this; } }
    public long installTime { get { return remote.OpenTime; } }
    // The first Sunday on or after the server opened (ms since 1970); the arena's double rewards count from it.
    public DataManager mActivityData { get { return this; } }
    /// <summary>
    /// Takes the open day's local midnight and adds (7 - weekday) % 7 days: a Wednesday open (3)
    /// moves 4 days to Sunday, a Sunday open (0) stays. The result is that midnight converted to
    /// UTC milliseconds since 1970.
    /// </summary>
    public long mNextSundayTime {
        get {
            System.DateTime open = JDateTime.MillisecondsToLocalTime(remote.OpenTime).Date;
            open = open.AddDays((7 - (int)open.DayOfWeek) % 7);
            return (long)(open.ToUniversalTime() - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds;
        }
    }
    // The ruins run of the guild's sky island (its key among the ruins), which members are invited to.
    public static string TIANKONGDAO { get { return curRuinsID; } }
    // Rows of the dungeon schedule table that the code reads by name.
    public enum DungeonTable {
        RuinsFrame = 1,
    }

    // Values that only their one caller sets or reads; nothing else holds them.
    public class SkyLine { public int lineid; }
    public class SkyData { public SkyLine mCurLineData = new SkyLine(); }
    public class SysOption { public bool mBiographytest; }
    public class GuideRecord { public int rewardid; }
    /// <summary>
    /// FightGuideTransform is a MyInt, so its stored value is checked each time it is read.
    /// </summary>
    public class SystemParameters { public MyInt FightGuideTransform = (MyInt)0; }
    public class GlobalValues { public int newbieSupportId; }
    public class BattleCell { public uint enemy_team; }
    public class SpriteSync { public long lastRefreshTimeBase; }
    public class PlayerCounters { public int currentCrystal; }
    // The line (sky or cross-server) the player fights on; past the first line another blood bar shows.
    public SkyData mSkyData = new SkyData();
    // The quality the monsters of a copy are made with.
    public SysOption SysOptionData = new SysOption();
    // The reward of the guide step that the sitcom (story) helper was told last.
    public GuideRecord GuideInfo = new GuideRecord();
    public SystemParameters SystemPara = new SystemParameters();
    public GlobalValues mGlobalValue = new GlobalValues();
    // The enemy team of the next fight (the grave boss's icon number).
    public BattleCell reviseBattleCell = new BattleCell();
    // When the sprites were last synced with the server.
    public SpriteSync mPSPVO = new SpriteSync();
    public PlayerCounters mPlayer = new PlayerCounters();
    #endregion
}
