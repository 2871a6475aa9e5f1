/*
 * Acts as the single global root of the game. Awake records itself as the static instance, finds
 * the event-mask and effect objects, captures the UI camera's event mask, parses and checks the
 * build version, and initialises the managers in a fixed order; outside the "Launch" scene it also
 * loads data and resources at once. Start keeps the object across scene loads, schedules repeating
 * network and FPS checks, and from the launch scene moves on to "Login". Update clamps and applies
 * the game speed each frame, then pumps the managers. UI input is gated by two masks, a lasting
 * one and a timed one, whose AND is written to the camera, while the login, logout, focus and
 * scene-load hooks reset or reconnect shared state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UModule.Net;
using com.elvitix.mo.message;
using Object=UnityEngine.Object;
using ElviTix.TableUtility;

public class GRoot : MonoBehaviour {

	/// <summary>
	/// Holds a four-part dotted version: the first three parts identify the build, and the fourth
	/// is a resource version. m_DefResVer keeps the built-in fourth part, while m_ResVer may be
	/// replaced by the stored value.
	/// </summary>
	public class Version{
		public int major;
		public int minor;
		public int revision;
		public int m_DefResVer;
		public int m_ResVer;
		
		public Version(String ver){
			String[] ds = ver.Split('.');
			major = Int32.Parse(ds[0]);
			minor = Int32.Parse(ds[1]);
			revision = Int32.Parse(ds[2]);
			m_ResVer = m_DefResVer = Int32.Parse(ds[3]);
		}
		
		/// <summary>
		/// Reads the stored resource version (0 if none is stored), then looks for a marker file
		/// named after major.minor.revision under persistentDataPath/Res/. If the file is missing,
		/// the version falls back to the built-in one, the whole Res directory is deleted, and the
		/// built-in value is saved so the next start agrees with it.
		/// </summary>
		public void init(){
			String dir = Application.persistentDataPath + "/Res/";
			m_ResVer = PlayerPrefs.GetInt("Res.Ver", 0);
			string sPath=dir + m_ResMinorVer;
			if (!System.IO.File.Exists(sPath))
			{
				m_ResVer = m_DefResVer;
				if (System.IO.Directory.Exists(dir))
				{
					System.IO.Directory.Delete(dir, true);
				}
				// Update version
				PlayerPrefs.SetInt("Res.Ver", m_DefResVer);
				PlayerPrefs.Save();
			}
		}
		
		public string fullVersion{
			get{
				return String.Format("{0}.{1}.{2}.{3}", major, minor, revision, m_ResVer);
			}
		}
		
		/// <summary>
		/// Contains only the three build parts; it is also the marker file name that init looks
		/// for.
		/// </summary>
		public string m_ResMinorVer{
			get{
				return	String.Format("{0}.{1}.{2}", major , minor, revision);
			}
		}

		public string CurBVString { get { return fullVersion; } }
		public string BundlePreVersionName { get { return m_ResMinorVer; } }
		public int CurBundleVersion { get { return m_ResVer; } }
		/// <summary>
		/// This is the only alias that writes. Setting it changes m_ResVer and so fullVersion, but
		/// does not update PlayerPrefs.
		/// </summary>
		public int CurVersion { get { return m_ResVer; } set { m_ResVer = value; } }
		// The update window reads the version it downloads for under these names.
		public string exePath { get { return m_ResMinorVer; } }
		public string exeVer { get { return m_ResMinorVer; } }
		public int resVer { get { return m_ResVer; } }
	}

    /// <summary>
    /// Set in Awake and null before it; every static alias below returns this value.
    /// </summary>
    static public GRoot Instance = null;
    public GameObject WinRoot;                  // The only root
    public GameObject m_Root { get { return WinRoot; } }
    /// <summary>
    /// When true, NGUI debugging is turned on and GDebug is added even in non-debug builds.
    /// </summary>
    public bool showDebug = true;
    public bool showFps = true;
    /// <summary>
    /// Requested time scale. Update clamps it to 0..4 and applies it only when it differs from
    /// m_default_speed.
    /// </summary>
    public float speed = 1.0f;
    public UILabel m_label_fps;
    /// <summary>
    /// Starting point of the current FPS sample; UpdateFps resets it after each reading.
    /// </summary>
    private float lastTime;
    private int lastFrameCount;
    public string custom_gs_ip = string.Empty;
    public string custom_rs_ip = string.Empty;
    /// <summary>
    /// Parsed into Version in Awake, so it must have four numeric dot-separated parts.
    /// </summary>
    public string sversion = "0.12.01.00";
    public UILayout.FitType uiFitType;
    public int game_server_url;
    public int file_server_url;
    public int res_entry_count;
    public OrderManager.Currency m_UseCurrency;

    // splash
    public GameObject m_SecondSplash;
    /// <summary>
    /// Seconds waited before "Login" loads when a second splash is set.
    /// </summary>
    public float m_SplashTime = 3.0f;
    public GameObject m_UIBg;

    private bool isIngame;
    /// <summary>
    /// Last speed applied to Time.timeScale, used to detect changes rather than as a fixed default.
    /// </summary>
    private float m_default_speed;
    public bool resouce_ready;
    private EventMsk _eventMask;
    private GameObject _geffect;
    private UICamera m_ui_camera;
    private Version _version;
    public bool isLoggedIn;
    /// <summary>
    /// The camera's mask is always written as layer_temporary_mask AND layer_backup_mask, so the UI
    /// bit is on only when both the lasting and the timed choice allow it.
    /// </summary>
    private int layer_ui_mask;
    private int layer_temporary_mask;
    private int layer_backup_mask;
    public bool isEffectPlay = true;
    public bool isFirstFrame;
    public bool isIdle = true;
    public bool showWaiting = true;

    /// <summary>
    /// Schedules resetGameSpeed after ss*leavtime seconds of scaled time. For example, ss 2 and
    /// leavtime 3 give a 6-second delay, which passes in about 3 real seconds once Update applies
    /// scale 2.
    /// </summary>
    public void setGameSpeed(float ss, float leavtime)
    {
        speed = ss;
        Invoke("resetGameSpeed", ss * leavtime);
    }

    /// <summary>
    /// 暂停与继续游戏逻辑
    /// </summary>
    /// <returns>A <see cref="System.Boolean"/>
    /// 逻辑被暂停返回true, 逻辑继续返回false
    /// </returns>
    public bool pauseOrPlay()
    {
        // Any nonzero scale, including a speed-up, toggles to 0, and 0 always returns to 1 rather
        // than to the earlier speed. The speed field is left untouched, so Update does not undo
        // this.
        Time.timeScale = Time.timeScale == 0 ? 1 : 0;
        return Time.timeScale == 0;
    }

    public void pause()
    {
        Time.timeScale = 0;
    }

    public void play()
    {
        Time.timeScale = 1;
    }

    public EventMsk eventMask { get { return _eventMask; } }
    public GameObject geffect { get { return _geffect; } }
    public Camera mainCamera { get { return m_ui_camera.camera; } }
    public Version m_Version { get { return _version; } }
    public Version selectedServer { get { return _version; } }

    public static GRoot instance { get { return Instance; } }
    public static GRoot inst { get { return Instance; } }
    public static GRoot root { get { return Instance; } }
    public static GRoot Root { get { return Instance; } }
    public static GRoot S { get { return Instance; } }
    public static GRoot Manager { get { return Instance; } }
    public static GRoot curInterface { get { return Instance; } }
    public static GRoot GetInstance() { return Instance; }
    public Camera ResCamera { get { return mainCamera; } }
    public Camera nguiCamera { get { return mainCamera; } }
    // Under the names callers use: the version settings, the UI camera (its object is the target
    // of UI sounds), the window root, whether dragging is allowed, the game's pause and resume.
    public class VersionSettings { public string Version { get { return Instance.m_Version.fullVersion; } } }
    /// <summary>
    /// Builds a new VersionSettings on each read; its Version reads through Instance, not through
    /// this object.
    /// </summary>
    public VersionSettings Config { get { return new VersionSettings(); } }
    public Camera mModelCamera { get { return mainCamera; } }
    public UICamera UICamera { get { return m_ui_camera; } }
    public GameObject CameraTransform { get { return mainCamera.gameObject; } }
    public GameObject focusSound { get { return mainCamera.gameObject; } }
    public GameObject BATTLE_SOUND_VOLUMN { get { return mainCamera.gameObject; } }
    public GameObject container { get { return WinRoot; } }
    public GameObject getContainer { get { return WinRoot; } }
    public bool canDrag { get { return isEnableUIEvent; } set { isEnableUIEvent = value; } }
    public static GRoot voicePlayer { get { return Instance; } }
    public static GRoot audioSource { get { return Instance; } }
    public GameObject effectRoot { get { return geffect; } }
    public Version UpdateInterface { get { return m_Version; } }
    public EventMsk eventMsk { get { return eventMask; } }
    public bool m_EnableRecvInput { get { return isEnableAllUIMask; } set { isEnableAllUIMask = value; } }
    public bool IsEnabled { get { return isEnableAllUIMask; } set { isEnableAllUIMask = value; } }

    // 用于临时禁用UI事件相应
    private TimeManager.CountDownTimer _disabletimer;

    /// <summary>
    /// Runs every frame from Update. Once a pending countdown reaches zero, it restores the timed
    /// UI bit and marks the timer finished, so the restore happens only once.
    /// </summary>
    void CheckUIEventEnable()
    {
        if (_disabletimer.IsFinished == false && _disabletimer.RemainTime <= 0)
        {
            isEnableAllUIMaskTemporary = true;
            _disabletimer.IsFinished = true;
        }
    }

    /// <summary>
    /// Blocks UI events for the given number of seconds. A zero or negative time, or a disabled
    /// component, does nothing, and a second call while a block is running restarts the countdown
    /// with the new length.
    /// </summary>
    public void DisableUIEvent(float time)
    {
        if(time>0 && enabled)
        {
            _disabletimer.UpdateCurrentTime();
            _disabletimer.ResetTime(time);
            _disabletimer.IsFinished = false;
            isEnableAllUIMaskTemporary = false;
        }
    }
    
    /// <summary>
    /// The getter checks the camera's current UI bit. The setter stores the updated camera mask as
    /// the lasting choice, then writes it ANDed with the timed mask, so setting true does not lift
    /// a timed block that is still running.
    /// </summary>
    public bool isEnableAllUIMask
    {
        get
        {
            return (m_ui_camera.eventReceiverMask.value & layer_ui_mask) == 0 ? false : true;
        }
        set
        {
            if (value)
                layer_backup_mask = m_ui_camera.eventReceiverMask.value |= layer_ui_mask;
            else
                layer_backup_mask = m_ui_camera.eventReceiverMask.value &= ~layer_ui_mask;
            m_ui_camera.eventReceiverMask.value = layer_temporary_mask & layer_backup_mask;
        }
    }

    // 避免在不恰当的时候设置isEnableAllUIMask
    private bool isEnableAllUIMaskTemporary
    {
        get { return (layer_temporary_mask & layer_ui_mask) == 0 ? false : true; }
        set
        {
            if (value)
                layer_temporary_mask = m_ui_camera.eventReceiverMask.value |= layer_ui_mask;
            else
                layer_temporary_mask = m_ui_camera.eventReceiverMask.value &= ~layer_ui_mask;
            m_ui_camera.eventReceiverMask.value = layer_temporary_mask & layer_backup_mask;
        }
    }

    public bool isEnableUIEvent
    {
        get
        {
            return UICamera.isDragging;
        }
        set
        {
            UICamera.isDragging = value;
        }
    }

    void Awake()
    {
        // The static instance is set first because the managers initialised below may reach it
        // through GRoot.Instance.
        Instance = this;

        // A debug build, or showDebug, is enough to enable the debug tools.
        if (Debug.isDebugBuild || showDebug)
        {
            NGUIDebug.Debugging = true;
            gameObject.AddComponent<GDebug>();
        }

        // The EventMask object is optional; without it, _eventMask and eventMask stay null. When
        // found, it is hidden at start.
        var emo = GameObject.Find("EventMask");
        if ( null != emo)
        {
            _eventMask = emo.GetComponent<EventMsk>();
            _eventMask.show(false);
        }
        
        _geffect = GameObject.Find("GEffect");
        m_default_speed = speed;

        // One bit for the "UI" layer; for example, layer 5 gives 32.
        layer_ui_mask = (1 << LayerMask.NameToLayer("UI"));
        // Both masks start as the camera's current mask, so the first AND leaves the camera
        // unchanged. Later accessors dereference m_ui_camera, so a UICamera child is required.
        m_ui_camera = GetComponentInChildren<UICamera>();
        layer_backup_mask = m_ui_camera.eventReceiverMask.value;
        layer_temporary_mask = m_ui_camera.eventReceiverMask.value;

        _disabletimer = new TimeManager.CountDownTimer();
        _disabletimer.timeType = TimeManager.TimeType.real_time;
        // Marked finished so CheckUIEventEnable does nothing until DisableUIEvent starts a
        // countdown.
        _disabletimer.IsFinished = true;

        UILayout.setUILayout(uiFitType, GetComponent<UIRoot>(), mainCamera);

        // The version check runs before the managers start, so a stale Res directory is already
        // gone when they initialise.
        _version = new Version(sversion);
        _version.init();
        
        GRandom.initSeeds();
        ResManager.instance.preinit();
        RecordManager.instance.init();
        GDevice.init();
        WindowManager.instance.init();
        HeadInfoManager.instance.init();
        DamageInfoManager.instance.init();
        // ChangeRoot is called after init on the same manager.
        DamageInfoManager.instance.ChangeRoot();
        EffectManager.instance.init();
        AudioSystem.instance.init();
        SceneManager.instance.init();
        DropManager.instance.init();
        SitcomSystem.instance.init();
        TriggerSystem.instance.init();
        GuideSystem.instance.init();

        // Tables are built here and rebuilt in onUpdateFinish once downloaded resources exist.
        TableManager.GetInstance().Build();

        // Any scene other than "Launch" skips the update flow and loads data at once. This repeats
        // onCommonLoadFinish's steps, plus the star map and sale reset.
        isIngame = (UnityEngine.Application.loadedLevelName.Equals("Launch") == false);

        if (isIngame)
        {
            DataManager.instance.init();
            ResManager.instance.enablePreload(true);
            ACManager.instance.init();
            CubologyManager.GetInstance().init();
            resouce_ready = true;
            StarMapManager.InitStarMap();
            SyncSaleManager.ResetInfo();
        }
    }

    void Start()
    {
        // Keeps the root alive through "Login" and later scenes, which OnLevelWasLoaded depends
        // on.
        DontDestroyOnLoad(gameObject);

        // The HTTP object is created here and created again on logout; the network check runs
        // every 5 seconds after a 5-second delay.
        NetworkManager.instance.httpObject = HttpObject.CreateSingleObject(GConfig.httpServerIP);
        InvokeRepeating("CheckNetworkState", 5.0f, 5.0f);

        if (showFps)
        {
            // Takes an FPS sample every half second, starting from the current frame count and
            // time.
            InvokeRepeating("UpdateFps", 0.5f, 0.5f);
            lastTime = Time.realtimeSinceStartup;
            lastFrameCount = Time.frameCount;
        }
        else
        {
            // With FPS display off, the label's grandparent object is destroyed, so m_label_fps
            // must be assigned in both cases.
            Destroy(m_label_fps.transform.parent.parent.gameObject);
        }

        // Caps the frame rate at 30 and keeps the screen from sleeping.
        Application.targetFrameRate = 30;
        
        Screen.sleepTimeout = (int)UnityEngine.SleepTimeout.NeverSleep;
        // for first loading
        if (!isIngame)
        {
            // Runs only on the first, launch scene.
            WindowManager.instance.showWindow("MsgDisplay", true, "CT2");

            if (!m_SecondSplash)
            {
                UnityEngine.Application.LoadLevel("Login");
            }
            else
            {
                StartCoroutine("RequestLogin");
            }
        }
    }

    IEnumerator RequestLogin()
    {
        // WaitForSeconds counts scaled time, so a time scale of 0 would hold the splash.
        yield return new WaitForSeconds(m_SplashTime);

        UnityEngine.Application.LoadLevel("Login");
    }

    /// <summary>
    /// Called once the update has finished. It initialises resources, rebuilds the tables from the
    /// updated data, then loads common resources asynchronously, and the flow continues in
    /// onCommonLoadFinish.
    /// </summary>
    public void onUpdateFinish()
    {
        ResManager.instance.init();

        TableManager.GetInstance().Build();

        ResManager.instance.loadCommonRes(onCommonLoadFinish);
    }

    void onCommonLoadFinish()
    {
        DataManager.instance.init();
        ResManager.instance.enablePreload(true);
        ACManager.instance.init();
        CubologyManager.GetInstance().init();
        resouce_ready = true;
        // A true result means a prompt was shown, and its callback performs the redirect instead,
        // so server selection is reached through one path either way.
        if (!showDownPartTip())
        {
            WindowActor.instance.RedirectToWindow("ServerSelectWindow", WindowActor.JumpType.forward);
            GGameLogic.getNotice();
        }
    }

    /// <summary>
    /// Shows the partial-download prompt only when the player has not declined it before
    /// ("Res.Part" is 0) and DownloadWindow reports that parts are needed.
    /// </summary>
    bool showDownPartTip()
    {
        if (PlayerPrefs.GetInt("Res.Part", 0) != 0)
            return false;
        if (!DownloadWindow.needDownPart())
            return false;
        MsgCenter.ShowMessage(320, onDownPartTip);
        return true;
    }

    /// <summary>
    /// Index 1 starts the download. Any other choice stores "Res.Part" = 1, so the player is never
    /// asked again, and the flow continues as if the download had finished.
    /// </summary>
    bool onDownPartTip(int idx)
    {
        if (idx == 1)
        {//download
            DownloadWindow.showDownloadWindow(onPartResDownloadFinish);
        }
        else
        {//cancel
            PlayerPrefs.SetInt("Res.Part", 1);
            PlayerPrefs.Save();
            onPartResDownloadFinish(true, true);
        }
        return true;
    }
    /// <summary>
    /// A result with neither flag set (a failed download that was not cancelled) does not move on
    /// to server selection.
    /// </summary>
    void onPartResDownloadFinish(bool suc, bool cancel)
    {
        if (suc || cancel)
        {
            WindowActor.instance.RedirectToWindow("ServerSelectWindow", WindowActor.JumpType.forward);
            GGameLogic.getNotice();
        }
    }

    void Update()
    {
        // Clamping examples: 6 becomes 4, and -1 becomes 0 (paused). Because the speed is applied
        // only on a change, pause() and play() stay in effect until speed changes.
        if (speed != m_default_speed)
        {
            if (speed > 4.0f)
            {
                speed = 4.0f;
            }
            if (speed < 0.0f)
            {
                speed = 0.0f;
            }

            Time.timeScale = speed;
            m_default_speed = speed;
        }

        // Managers are pumped in this fixed order each frame; the UI timer check follows
        // TimeManager.DoAffairs.
        NetworkManager.instance.Update();
        DataManager.instance.update();
        SceneManager.instance.update();
        SitcomSystem.instance.update();
        TimeManager.instance.DoAffairs();
        ACManager.instance.Update();
        EventManager.instance.update();
        CheckUIEventEnable();
        ActivityManager.OnPulse();
    }

    void UpdateFps()
    {
        // FPS is frames since the last sample divided by elapsed real seconds; for example, 15
        // frames in 0.5 s gives 30.0. The level is shown as its GDevice.Level name.
        m_label_fps.text = string.Format("LV:{0} FPS:{1:F1}", (GDevice.Level)GConfig.level, ((Time.frameCount - lastFrameCount) / (Time.realtimeSinceStartup - lastTime)));
        lastFrameCount = Time.frameCount;
        lastTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// On teardown, saves records and disconnects every client in ClientsSet.
    /// </summary>
    void OnDestroy() 
    {
        DataManager.instance.deinit();
        RecordManager.instance.save();
        foreach (int key in NetworkManager.ClientsSet.Keys)
        {
            NetworkManager.instance.DisconnectSocketServer(key);
        }
    }

    /// <summary>
    /// After each scene load, saves records, notifies the scene and window managers, clears assets
    /// and forces garbage collection. The background is shown only on "Login" and "Main".
    /// </summary>
    void OnLevelWasLoaded()
    {
        RecordManager.instance.save();
        SceneManager.instance.onLevelWasLoaded();
        WindowManager.instance.onLevelWasLoaded();
        ResManager.instance.forceClearAsset();
        System.GC.Collect();

        // Set BG true when main / login page
        if (m_UIBg)
        {
            if (Application.loadedLevelName == "Login" || Application.loadedLevelName == "Main")
            {
                m_UIBg.SetActive(true);
            }
            else
            {
                m_UIBg.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// On regaining focus while logged in, requests system info IDs 1 and 2, and re-enters through
    /// the chat server if SocBattleWindow is open. The focus flag is stored on both gain and loss.
    /// </summary>
    void OnApplicationFocus(bool val)
    {
        if (val && isLoggedIn)
        {
            CSGetSysInfo query = PacketDistributed.CreatePacket(MessageID.CSGetSysInfo) as CSGetSysInfo;
            query.AddInfoIDs(1);
            query.AddInfoIDs(2);
            MainToolkit.instance.Request(query, MessageID.SCGetSysInfo);

            if (WindowManager.instance.findWindow("SocBattleWindow"))
            {
                CSEnterGBoss packet=PacketDistributed.CreatePacket(MessageID.CSEnterGBoss) as CSEnterGBoss;
                MainToolkit.instance.Request(packet, MessageID.SCEnterGBoss,NetworkManager.ServerType.Chat);
            }

        }

        NetworkManager.instance.isApplicationFocus = val;
    }

    /// <summary>
    /// Clears login state, pending packets and the game-server connection, resets static window
    /// state and recreates the HTTP object. It removes the item-count handler that onLogin adds.
    /// </summary>
    public void onLogout()
    {
        isLoggedIn = false;
        NetworkManager.instance.ClearCollectPacket();
        NetworkManager.instance.DisconnectSocketServer(NetworkManager.ServerType.Game);
        {
            RollingNoticeWindow window = WindowManager.instance.findWindow("RollingNoticeWindow") as RollingNoticeWindow;
            if (null != window)
            {
                window.m_IsFirstPull = false;
            }
        }

        GGameLogic.login_state = 0;
        SignInWindow.isSignIn = false;

        WaittingWindow.reset();

        // Remove item count notify
        BagData.instance.NotifyItemCounts.Remove(notifyItemCountChanged);

        NetworkManager.instance.httpObject = HttpObject.CreateSingleObject(GConfig.httpServerIP);
        if (DataManager.instance != null)
        {
            DataManager.instance.onLogout();
        }
        if (GuideSystem.instance != null)
        {
            GuideSystem.instance.onLogout();
        }
        if(SitcomSystem.instance != null)
        {
            SitcomSystem.instance.EndSitcom();
        }
        if (WindowManager.instance != null)
        {
            WindowManager.instance.closeWindow("VedioWindow");
        }
        ChatWindow.MPIdx = 0;
        if (GodsWarsBRWindow.m_GodsWarsBRWindow != null)
        {
            GodsWarsBRWindow.m_GodsWarsBRWindow.Clear();
            GodsWarsBRWindow.m_GodsWarsBRWindow = null;
        }

        AnswerActivityWindow.Clear();
        ChartsMainWindow.Clear();
        ArenaPlayoffChooseEnemyWindow.Clear();
    }
    
    /// <summary>
    /// Adds the item-count handler before connecting to the game server; onLogout removes it.
    /// </summary>
    public void onLogin()
    {
        GGameLogic.isZero = false;

        LeveUpWindow.init();

        // Add item count notify
        BagData.instance.NotifyItemCounts.Add(notifyItemCountChanged);
        NetworkManager.instance.TryConnectToSocketServer(NetworkManager.ServerType.Game);
        DataManager.instance.onLogin();
    }

    /// <summary>
    /// Does nothing when effects are off, DrawWindow is open or the item is not in the table. A
    /// positive count of type 2 or 3 plays one effect, and the subtype ranges add a sound and
    /// effect whatever the count: subtype 556 of type 2 with count 1 plays both.
    /// </summary>
    private void notifyItemCountChanged(int itemId, int itemCount)
    {
        if (!isEffectPlay || WindowManager.instance.findWindow("DrawWindow") != null)
        {
            return;
        }
        // 装备激活特效
        ItemBase item_template = TableManager.GetInstance().GetData<ItemBase>(itemId);
        if (item_template == null)
        {
            return;
        }
        if (itemCount > 0)
        {
            if (item_template.type == 2 || item_template.type == 3)
            {
                EffectManager.instance.play(1095, null, Instance.geffect, null, null, 6000);
            }
        }
        if (item_template.subtype >= 555 && item_template.subtype <= 557)
        {
            AudioSystem.instance.play(120, GRoot.Instance.geffect);
            EffectManager.instance.play(1093, null, Instance.geffect, null, null, 6000);
        }
        else if (item_template.subtype >= 549 && item_template.subtype <= 553)
        {
            AudioSystem.instance.play(119, GRoot.Instance.geffect);
            EffectManager.instance.play(1094, null, Instance.geffect, null, null, 6000);
        }
    }

    /// <summary>
    /// Only sets the field; Update applies 1 on the next frame.
    /// </summary>
    void resetGameSpeed()
    {
        speed = 1.0f;
    }

    /// <summary>
    /// Skips the check when no HTTP object exists.
    /// </summary>
    public void CheckNetworkState()
    {
        if (NetworkManager.instance.httpObject != null)
        {
            NetworkManager.instance.httpObject.CheckNetworkState();
        }
    }
}
