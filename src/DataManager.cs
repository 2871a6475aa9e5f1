using UnityEngine;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.Common;
using ElviTix.LibC;

/// <summary>
/// Singleton holding every data module. All modules are rebuilt on logout.
/// </summary>
public class DataManager {
    #region 属性
    private bool powerStatusEnabled;
    static DataManager instance_;
    private bool loggedIn;
    private UIStat stat;

    public SettlementData stlData = new SettlementData();
    public FBData fbData = new FBData();
    public BiographyData bp = new BiographyData();
    public NotifyData notifyData = new NotifyData();
    public MoopingUpData moopingUpData = new MoopingUpData();
    public ChatData chatData = new ChatData();
    public RemoteData remote = new RemoteData();
    public RemoteData aeu { get { return remote; } }
    public RemoteData mTime { get { return remote; } }
    public RemoteData serverTimeSpan { get { return remote; } }
    public RemoteData timeDataProvider { get { return remote; } }
    public RemoteData timeData { get { return remote; } }
    public AnnouncementData announcementData = new AnnouncementData();
    public ArenaData arenaData = new ArenaData();
    public ComboData comboData = new ComboData();
    public ComboData ࡖ { get { return comboData; } }
    public ComboData mCombo { get { return comboData; } }
    public GhostData ghostData = new GhostData();
    public CoopBoxData coopBoxData = new CoopBoxData();
    public FBData ࢮ { get { return fbData; } }
    public FBData mFbInfo { get { return fbData; } }
    public FBData fbDataSelf { get { return fbData; } }
    public SettlementData ࠨ { get { return stlData; } }
    public AnnouncementData mAnnouncementData { get { return announcementData; } }
    public AnnouncementData m_AnnouncementData { get { return announcementData; } }
    public AnnouncementData noticeData { get { return announcementData; } }
    public ChatData mChatData { get { return chatData; } }
    public ChatData m_ChatData { get { return chatData; } }
    public ChatData aet { get { return chatData; } }
    public ChatData mailInfo { get { return chatData; } }
    public ChatData boxWin { get { return chatData; } }
    public ChatData chatDataList { get { return chatData; } }
    public ArenaData mArenaData { get { return arenaData; } }
    public UIStat currentUI { get { return uiStat; } }
    public UIStat UIStat { get { return uiStat; } }

    public Dictionary<string, RuinsData> runData = new Dictionary<string, RuinsData>();
    public Dictionary<string, CoopBoxData> cbData = new Dictionary<string , CoopBoxData>();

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

    public void deinit() {
        onLogout();
    }

    public void onLogin() {
        loggedIn = true;
        chatData.onLogin();
        ghostData.onLogin();
        bp.onLogin();
        coopBoxData.onLogin();
    }

    public void onLogout() {
        // The guard makes a repeated logout a no-op.
        if (!loggedIn) {
            return;
        }
        loggedIn = false;
        chatData.onLogout();
        ghostData.onLogout();
        bp.onLogout();
        coopBoxData.onLogout();

        clear();
    }

    private void clear() {
        // Nulling instance makes Instance build a fresh manager, and init runs on that one.
        // References to this object held elsewhere keep the old data.
        instance_ = null;

        cachedId = string.Empty;
        cachedName = string.Empty;
        cachedToken = string.Empty;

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
    /// Created lazily on first access.
    /// </summary>
    public static DataManager Instance {
        get {
            if (instance_ != null) {
                return instance_;
            }

            return instance_ = new DataManager();
        }
    }
    public static DataManager instance { get { return Instance; } }
    public static DataManager mop { get { return Instance; } }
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

    public BagData bagData {
        get {
            return BagData.Instance;
        }
    }

    public UIStat uiStat {
        // Created on first use.
        get {
            if (stat == null) {
                stat = new UIStat();
            }
            return stat;
        }
    }
}
