/*
 * Lazily created singleton that loads, registers, shows, hides and destroys UI windows under the
 * interface's WinRoot. init must run first: it finds the CT group and its shake tween, fills
 * prefabPath, and registers WindowActor redirections. showWindow reuses a registered Window or
 * loads its prefab, falling back to BasePath + "UI_" + name for unmapped names. onWindowLoadFinish
 * then parents the window under a group, stores it in mDictWindow and sets LastWindow. closeWindow
 * and clear remove and destroy entries, and onLevelWasLoaded clears the windows at each scene load
 * and sets up per-scene state. Many members only forward to WindowActor or GRoot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindowManager
{
    /// <summary>
    /// Created on first Instance access. deinit does nothing, so the object lives for the whole
    /// run.
    /// </summary>
    static WindowManager Instance_ = null;
    /// <summary>
    /// WinRoot from GRoot.curInterface, set by init. Group lookups and getViewSize start from it.
    /// </summary>
    GameObject mGameObject;        
    /// <summary>
    /// Window name to resource path, handed to ResManager.loadSync or Resources.Load.
    /// </summary>
    Dictionary<string,string> prefabPath = new Dictionary<string, string>();
    iTweenEvent shake_;
    /// <summary>
    /// Loaded windows by name. Hidden windows stay here, and entries leave only through
    /// closeWindow.
    /// </summary>
    Dictionary<string, Window> mDictWindow = new Dictionary<string, Window>();
    /// <summary>Number of windows that are loaded (open or kept in memory).</summary>
    public int OpenedWindowCount { get { return mDictWindow.Count; } }

    public static float uiScale;

    Transform winRoot;
    public Transform winRootTransform
    {
        get { return winRoot; }
    }

    public void init()
    {
        string BasePath = UILayout.BasePath;
        mGameObject = GRoot.curInterface.WinRoot;

        // CT is the default parent group. shake and showUI act on this transform only, so windows
        // under CT1 or CT2 are untouched.
        winRoot = GHelper.getSubGameObjectByPath(mGameObject, "CT").transform;
        shake_ = winRoot.GetComponent<iTweenEvent>();

        prefabPath["LoginWindow"] = BasePath + "UI_Login";
        prefabPath["CreateNameWindow"] = BasePath + "UI_CreateName";
        prefabPath["InvitationWindow"] = BasePath + "UI_Invitation";
        prefabPath["LoadingWindow"] = BasePath + "UI_Loading";
        prefabPath["LoadingWindow2"] = BasePath + "UI_Loading2";
        prefabPath["ArenaLoadingWindow"] = BasePath + "UI_ArenaLoading";
        prefabPath["HeroListWindow"] = BasePath + "UI_MainHerolist";
        prefabPath["BattleWindow"] = BasePath + "UI_Battle";
        prefabPath["StatementWindow"] = BasePath + "UI_FBSummary";
        prefabPath["HeroDetailWindow"] = BasePath + "UI_MainHeroderiction";
        prefabPath["CittaUpGradeWindow"] = BasePath + "UI_CittaUpGrade";
        prefabPath["FightFBWindow"] = BasePath + "UI_MainFB";
        prefabPath["ChooseHeroWindow"] = BasePath + "UI_MainLineup";
        prefabPath["BagWindow"] = BasePath + "UI_MainBag1";
        prefabPath["ItemInfoWindow"] = BasePath + "UI_ItemInfo1";
        prefabPath["ItemPathWindow"] = BasePath + "UI_itemget";
        prefabPath["UserAlterWindow"] = BasePath + "UI_userattribute";
        prefabPath["SitcomDilalogWindow"] = BasePath + "UI_talk";
        prefabPath["SitcomMaskWindow"] = BasePath + "UI_Mask";
        prefabPath["SitcomQuestionWindow"] = BasePath + "UI_BiographyChoose";
        prefabPath["ServerSelectWindow"] = BasePath + "UI_Serverselect";
        prefabPath["MsgDisplay"] = BasePath + "UI_Msg";
        prefabPath["WaittingWindow"] = BasePath + "UI_Waitting";
        prefabPath["FightFBViewWindow"] = BasePath + "UI_FBview";
        prefabPath["HeroAdvanceWindow"] = BasePath + "UI_heroevolution";
        prefabPath["SitcomMainWindow"] = BasePath + "UI_SitcomMain";
        prefabPath["GuideWindow"] = BasePath + "UI_Guide";
        prefabPath["ChanllengeWindow"] = BasePath + "UI_Achivement";
        prefabPath["TaskRewardWindow"] = BasePath + "UI_AchReward";
        prefabPath["RewardInfoWindow"] = BasePath + "UI_AchItemInfo";
        prefabPath["DrawWindow"] = BasePath + "UI_Draw1";
        prefabPath["MissionWindow"] = BasePath + "UI_Mission";
        prefabPath["RechargeWindow"] = BasePath + "UI_Recharge";
        prefabPath["ActivityWindow"] = BasePath + "UI_Active";
        prefabPath["SignInWindow"] = BasePath + "UI_SignIn";
        prefabPath["ActivitySalesWindow"] = BasePath + "UI_ActivitySales";
        // A key already carrying the prefix avoids the fallback's doubled "UI_UI_Dispatch".
        prefabPath["UI_Dispatch"] = BasePath + "UI_Dispatch";
        prefabPath["UI_DispatchTask"] = BasePath + "UI_DispatchTask";
        prefabPath["PropShopWindow"] = BasePath + "UI_MainShop";
        prefabPath["MoopingUpResultWindow"] = BasePath + "UI_Raids";
        prefabPath["ChatWindow"] = BasePath + "UI_Chat";
        prefabPath["ChatMiniWindow"] = BasePath + "UI_ChatSmall";
        prefabPath["UpGradeWindow"] = BasePath + "UI_UpGrade";
        prefabPath["UpGradeGemWindow"] = BasePath + "UI_GemUpGrade";
        prefabPath["ChatEquipWindow"] = BasePath + "UI_ChatAddEquip";
        prefabPath["RollingNoticeWindow"] = BasePath + "UI_ScrollNotice";
        prefabPath["ItemDetailPopup"] = BasePath + "UI_EquipInformation";
        prefabPath["RaidersWindow"] = BasePath + "UI_Raiders";

        prefabPath["ArenaLineUpWindow"] = BasePath + "UI_ArenaLineUp";
        prefabPath["InviteBattleWindow"] = BasePath + "UI_InviteBattle";
        // Keys may come from a window class's NAME constant as well as string literals.
        prefabPath[ArenaWindow.NAME] = BasePath + "UI_MainArena";
        prefabPath["ArenaUsualHeroWindow"] = BasePath + "UI_ArenaUsua";

        prefabPath["SkillDescriptWindow"] = BasePath + "UI_skillinfo_big";
        prefabPath["ArenaSummaryWindow"] = BasePath + "UI_ArenaSummary";
        prefabPath["HeroProfileWindow"] = BasePath + "UI_HeroProfile";

        prefabPath["ProvocateWindow"] = BasePath + "UI_ProvocativePop";
        prefabPath["EquipPlanWindow"] = BasePath + "UI_EquipPlan";

        prefabPath["TowerWindow"] = BasePath + "UI_Tower";
        prefabPath["TowerChartsWindow"] = BasePath + "UI_TowerCharts";
        prefabPath["HeroInfoPopWindow"] = BasePath + "UI_TowerMonsterPop";
        prefabPath["TowerSummaryWindow"] = BasePath + "UI_TowerSummary";
        prefabPath["BattleSetWindow"] = BasePath + "UI_BattleSet";
        prefabPath["ChatPetPopWindow"] = BasePath + "UI_ChatPetPop";
        prefabPath["ArtifactChooseWindow"] = BasePath + "UI_ArtifactChoose";
        
        prefabPath["RuinsActivity"] = BasePath + "UI_Runis";   // 遗迹寻宝
        prefabPath["InviteWindow"] = BasePath + "UI_RunisHelpList";
        prefabPath["RuinsRewardWindow"] = BasePath + "UI_RunisBoxShow";
        prefabPath["RuinsFightLog"] = BasePath + "UI_RunisFightLog";   // 遗迹寻宝

        prefabPath["Starmap"] = BasePath + "UI_Starmap";   // 星盘

        prefabPath["SocShop"] = BasePath + "UI_SocShop";//圣灵商店


        prefabPath["MachineBeastWindow"] = BasePath + "UI_SocAnimal";   // 机械兽
        prefabPath["MachineBeastBossWindow"] = BasePath + "UI_SocWorldBoss";
        prefabPath["MachineBeastBossSummary"] = BasePath + "UI_SocWorldBossSummary";
        prefabPath["SocBattleWindow"] = BasePath + "UI_SocWorldBossBattle";

        prefabPath["GemPlanWindow"] = BasePath + "UI_GemBag2";  //宝石出戴
        prefabPath["GemReplaceWindow"] = BasePath + "UI_ReplaceMaterial";  // 宝石替代

        prefabPath["ReplaceDiam"] = BasePath + "UI_ReplaceDiam";

        // 公告
        prefabPath["NoticeBoardWindow"] = BasePath + "UI_NoticPanel";   // 公告面板

        prefabPath["ArtifactWindow"] = BasePath + "UI_MainArtifact";   // 神器界面
        prefabPath["ArtifactUpgradeDetail"] = BasePath + "UI_ArtifactUpGrade"; // 神器升级

        // 召唤机械兽
        prefabPath["MachineBeastShow"] = BasePath + "UI_SocAnimalShow";      // 机械兽展示

        // 神器技能结束展示神器
        prefabPath["ArtifactDisplay"] = BasePath + "UI_ArtifactPlay";

        // 视频轮询界面
        prefabPath["VedioWindow"] = BasePath + "VedioWindow";

        // 魅影
        prefabPath["GhostWindow"] = BasePath + "UI_SpritePet";
        prefabPath["SpriteMainWindow"] = BasePath + "UI_SpriteMain";

        // 竞技场排行榜
        prefabPath["ArenaPlayoffChooseWindow"] = BasePath + "UI_ArenaLineUp1";
        prefabPath["ArenaPlayoffChooseEnemyWindow"] = BasePath + "UI_ArenaEnChoose";
        prefabPath["ArenaPlayoffWindow"] = BasePath + "UI_ArenaFormatDis";
        prefabPath["ArtifactShopWindow"] = BasePath + "UI_ArtifactShop"; // 瀑布神器商店

        //英雄礼包
        prefabPath["GiftBagWindow"] = BasePath + "UI_GiftBag";
        prefabPath["GodsWarsWindow"] = BasePath + "UI_MainGodList";
        prefabPath["GodsWarsBRWindow"] = BasePath + "UI_GodListLog"; // 天神之战战斗回放
        prefabPath["GodsWarsSummary"] = BasePath + "UI_GodListSummary"; // 天神之战结算界面
        prefabPath["GodsWarsChartsWindow"] = BasePath + "UI_GodListCharts";// 天神之战排行榜界面
        prefabPath["GodsWarsCheckWindow"] = BasePath + "UI_ArenaCheckHero"; // 天神之战

        //升级界面
        prefabPath["LeveUpWindow"] = BasePath + "UI_LevelUp";

        //首充界面
        prefabPath["FirstRechargeWindow"] = BasePath + "UI_FirstRecharg";
        prefabPath["ActiveNot"] = BasePath + "UI_ActiveNot";
        prefabPath["VIPWindow"] = BasePath + "UI_RechargeVIP";

        //传记
        prefabPath["BiographyWindow"] = BasePath + "UI_Biography";
        prefabPath["BiographyMainWindow"] = BasePath + "UI_BiographyMain";

        //购买通用界面
        prefabPath["ShopPopGeneral"] = BasePath + "UI_ShopPop_general";

        //排行榜界面
        prefabPath["ChartsMainWindow"] = BasePath + "UI_Charts";

        //下载界面
        prefabPath["DownloadWindow"] = BasePath + "UI_DownLoadHelp";

        //宝箱
        prefabPath["RewardDisplayWindow"] = BasePath + "UI_Reward_Box";

        // 英雄兑换
        prefabPath["HeroRedeem"] = BasePath + "UI_HeroRedeem";

        prefabPath["BiographySummaryWindow"] = BasePath + "UI_BiographySummary";
        prefabPath["MoopingUpWindow"] = BasePath + "UI_MoppingUpAll";
        prefabPath["HeroInfoWindow"] = BasePath + "UI_HeroInfo"; // 英雄信息
        prefabPath["RenameWindow"] = BasePath + "UI_Rename"; // 改名
        prefabPath[GuildBattleWindow.NAME] = BasePath + "UI_GuideWarMain";
        prefabPath[GuildBattleMap.NAME] = BasePath + "UI_GuideWarMap";
        prefabPath["GuideWarTownWindow"] = BasePath + "UI_GuideWarTown";
        prefabPath["GuildBattleShopWindow"] = BasePath + "UI_GuideWarShop";

		prefabPath["ActivityDrawCards"] = BasePath + "UI_ActivityCards";
		prefabPath["FestivalActiveWindow"] = BasePath + "UI_Guidactivity";

		//国庆活动界面
		prefabPath["NationalDayWindow"] = BasePath + "UI_ActiveRanking";

		 //疯狂打宝活动界面
		prefabPath["PainkillWindow"] = BasePath + "UI_DCMain";

		//答题活动界面
		prefabPath["AnswerActivityWindow"] = BasePath + "UI_ActiveQuestions";		

		//宝箱协助界面
		prefabPath["CoopBoxWindow"] = BasePath + "UI_CoopBox";
 
 		//版本更新
		prefabPath[ "VersionShowWindow" ] = UILayout.BasePath + "UI_VsersionShow";

        //设置跳转
        WindowActor.Instance.SetRedirection("GodsWarsWindow", new GodsWarsWindow.GodsWarsRedirector());
		// Each window name is tied to a redirector object that WindowActor uses when redirecting
		// to it.
		WindowActor.Instance.SetRedirection("TowerWindow", new TowerWindow.TowerRedirection());
		WindowActor.Instance.SetRedirection(GuildBattleWindow.NAME, new GuildBattleWindow.GuildBattleRedirector());
        WindowActor.Instance.SetRedirection(GuildBattleMap.NAME, new GuildBattleMap.GuildBattleMapRedirector());
		WindowActor.Instance.SetRedirection("PainkillWindow", new PainkillWindowDirector());
    }

    /// <summary>
    /// Checks the explicit map only. Names that showWindow would load through the fallback path
    /// return false.
    /// </summary>
    public bool ContainsWindowAsset( string windowName )
    {
        if( string.IsNullOrEmpty( windowName ) == true )
            return false;

        return prefabPath.ContainsKey( windowName );
    }

	/// <summary>
	/// True when the name is a key, or when no mapped path equals the fallback path. "Tower" gives
	/// false, since BasePath + "UI_Tower" is TowerWindow's path. A name whose fallback path is
	/// unmapped gives true.
	/// </summary>
	public bool MatchWindowAsset(string windowName)
	{
		if (prefabPath.ContainsKey(windowName) || !prefabPath.ContainsValue(UILayout.BasePath + "UI_" + windowName))
		{
			return true;
		}
		return false;
	}
	
    /// <summary>
    /// Resets CT to its rest position so the tween starts from zero. It then writes amount, delay
    /// and time into the tween's parameters before playing.
    /// </summary>
    public void shake(Vector3 amount, float time, float delay = 0)
    {
        AudioSystem.Instance.play((int)AudioDefines.SE.SE126);
        winRoot.localPosition = Vector3.zero;
        shake_.iTweenP["amount"] = amount;
        shake_.iTweenP["delay"] = delay;
        shake_.iTweenP["time"] = time;
        shake_.Play();
    }
    public void stopShake()
    {
        shake_.Stop();
    }

    /// <summary>
    /// The UI camera's pixel size, converted to UIRoot units when pixelSizeAdjustment is not 1. A
    /// 1920x1080 rect with manualHeight 720 gives ratio 0.667, hence 1280x720. The y &gt; 1 test
    /// avoids dividing by zero or a tiny height.
    /// </summary>
    public Vector2 getViewSize()
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(mGameObject);
        Camera camera = GRoot.curInterface.ResCamera;
        Rect rect = camera.pixelRect;
        float pixelSizeAdjustment = 1;
        if (root != null)
        {
            pixelSizeAdjustment = root.pixelSizeAdjustment;
        }
        Vector2 screenSize = new Vector2(rect.width, rect.height);
        if (pixelSizeAdjustment != 1 && screenSize.y > 1)
        {
            float ratio = root.manualHeight / screenSize.y;
            screenSize.x *= ratio;
            screenSize.y *= ratio;
        }
        return screenSize;
    }

    public void showUI(bool show)
    {
        winRoot.gameObject.SetActive(show);
    }

    public void deinit()
    { }

    /// <summary>
    /// Every static alias below returns this same object.
    /// </summary>
    public static WindowManager Instance
    {
        get
        {
            if (Instance_ == null)
            {
                Instance_ = new WindowManager();
            }
            return Instance_;
        }
    }
    public static WindowManager instance { get { return Instance; } }
    public static WindowManager GetInstance() { return Instance; }
    public static WindowManager mWinMgr { get { return Instance; } }
    public static WindowManager inst { get { return Instance; } }
    public static WindowManager Inst { get { return Instance; } }
    public static WindowManager INSTANCE { get { return Instance; } }
    public static WindowManager Singleton { get { return Instance; } }
    public static WindowManager Single { get { return Instance; } }
    public static WindowManager Manager { get { return Instance; } }
    public static WindowManager ref_instance { get { return Instance; } }
    public static WindowManager mWindowManager2 { get { return Instance; } }
    public static WindowManager SingleWindowManager { get { return Instance; } }
    // The window root, the top window, the game's pause and resume, and the window moves of the
    // window actor, under the names callers use on the manager.
    public Transform mAllPlane { get { return winRoot; } }
    // The window shown last (its effects are played over it).
    public Window LastWindow { get; private set; }
    public void pause() { GRoot.Instance.pause(); }
    public void play() { GRoot.Instance.play(); }
    public bool pauseOrPlay() { return GRoot.Instance.pauseOrPlay(); }
    public void JumpToWindow(string winName, WindowActor.JumpType type, WindowActor wnd = null, GameObject btn = null)
    {
        WindowActor.Instance.JumpToWindow(winName, type, wnd, btn);
    }
    public bool RedirectToWindow(string winName, WindowActor.JumpType type, GameObject btn = null)
    {
        return WindowActor.Instance.RedirectToWindow(winName, type, btn);
    }
    public bool CloseWindowTotally(string name) { return WindowActor.Instance.CloseWindowTotally(name, false); }
    public bool RedirectBy(WindowActor.IWindowRedirect who, string tarWin) { return WindowActor.Instance.RedirectBy(who, tarWin); }
    public void InterruptRedirection(WindowActor.IWindowRedirect who) { WindowActor.Instance.InterruptRedirection(who); }
    public WindowActor GetWindow(string name) { return WindowActor.Instance.GetWindow(name); }
    public bool SendMessage(string targetWin, string msg, bool ignore = false) { return WindowActor.Instance.SendMessage(targetWin, msg, ignore); }

    /// <summary>
    /// The window groups under WinRoot, the parent names that showWindow takes.
    /// </summary>
    public static class WindowGroupID
    {
        /// <summary>
        /// Child paths under WinRoot, passed as showWindow's parent argument. "CT" is the default.
        /// </summary>
        public const string CT = "CT";
        public const string CT1 = "CT1";
        public const string CT2 = "CT2";
    }

    // Orthographic size of the UI camera (NGUI's UIRoot scale).
    public const float standerOrtho = 1f;
    public const float BACK_CAMERA_SIZE = standerOrtho;

    /// <summary>
    /// Names are gathered first because closeWindow removes dictionary entries, which would break
    /// the foreach enumeration. Windows with the stay flag set survive, and null entries are
    /// skipped and left in place.
    /// </summary>
    public void clear()
    {
        WindowActor.Instance.ClearRecentWindows(true);
        ArrayList lst = new ArrayList();
        foreach (Window window in mDictWindow.Values)
        {
            if (null == window)
                continue;

            if (window.winIsStayInMemroyWhenClose)
                continue;

            lst.Add(window.name);
        }
        for(int i = 0; i < lst.Count; ++i)
        {
            this.closeWindow(lst[i] as string);
        }        
    }

    /// <summary>
    /// Returns null for unknown names.
    /// </summary>
    public Window findWindow(string name)
    {
        if (!mDictWindow.ContainsKey(name))
            return null;
        Window win = mDictWindow[name];
        return win;
    }

    /// <summary>
    /// 获取所有当前窗口
    /// </summary>
    /// <returns></returns>
    public List<Window> AllWindows()
    {
        // A copy, so callers can close windows while iterating it.
        return new List<Window>( mDictWindow.Values );
    }
    
    public delegate void OnWindowLoadFinish(Window win);
    public void showWindow(string name)
    {
        showWindow(name, true);
    }
    /// <summary>
    /// For a registered window only visibility changes. param is ignored, winData is kept, and func
    /// runs only when showing. A hide request for an unloaded window does nothing. Loading is
    /// synchronous in both branches, so func has run before this returns.
    /// </summary>
    public void showWindow(string name, bool bShow, string parent= "CT", OnWindowLoadFinish func = null, object param = null, bool isLoaclRes = false)
    {
        if (mDictWindow.ContainsKey(name))
        {
            Window win = mDictWindow[name];
            // Unity's equality treats a destroyed window as null. Such an entry falls through to a
            // fresh load, which overwrites the entry.
            if (null != win)
            {
                win.showWindow(bShow);
                if (bShow && null != func)
                    func(win);
                return;
            }
        }

        if (!bShow)
            return;

        // Unmapped names use the fallback: "Shop" loads BasePath + "UI_Shop".
        string path = !prefabPath.ContainsKey(name) ? UILayout.BasePath + "UI_" + name : prefabPath[name];

        if (isLoaclRes)
        {
            UnityEngine.Object mode = Resources.Load(path);
            GameObject itemObject = GameObject.Instantiate(mode) as GameObject;
            // The local-resource branch also passes param, so winData is set for screens
            // loaded this way.
            onWindowLoadFinish(itemObject, parent, name, func, param);
        }
        else
        {
            onWindowLoadFinish(ResManager.Instance.loadSync(path, ResManager.ResideType.None), parent, name, func, param);
        }
    }

    /// <summary>
    /// Unknown names are ignored. The entry is removed at once while Destroy completes later in the
    /// frame, so showing the same name again loads a new instance.
    /// </summary>
    public void closeWindow(string name)
    {
        if (!mDictWindow.ContainsKey(name))
            return;
        Window win = mDictWindow[name];
        if (null == win)
            return;
        mDictWindow.Remove(name);
        GameObject.Destroy(win.gameObject);
    }

    /// <summary>
    /// Arguments arrive untyped: parent group path, window name, load callback and window data, in
    /// that order.
    /// </summary>
    void onWindowLoadFinish(GameObject go, object parent = null, object param2 = null, object param3 = null, object param4 = null)
    {
        GHelper.filterGameObjectByQuality();
        string strParent = parent as string;
        string name = param2 as string;
        
        Transform trans = go.transform;
        // The group is looked up by path under WinRoot. The local transform is reset so the prefab
        // sits at the group origin with unit scale.
        trans.parent = GHelper.getSubGameObjectByPath(mGameObject, strParent).transform;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
        
        // The prefab root must carry a Window, or the next line throws.
        Window win = go.GetComponent<Window>();
        win.name = name;
        win.winData = param4;

        // Overwrites any earlier entry of the same name and makes this the LastWindow.
        mDictWindow[name] = win;
        LastWindow = win;

        if (null != param3)
        {
            OnWindowLoadFinish func = param3 as OnWindowLoadFinish;
            func(win);
        }
    }

    /// <summary>
    /// Effects and all windows without the stay flag go first, then the scene name picks the setup.
    /// Loading scenes clear damage info, Login shows WelcomeWindow, Main restores the main UI, and
    /// any other scene counts as battle.
    /// </summary>
    public void onLevelWasLoaded()
    {
        EffectManager.Instance.clear();
        WindowManager.Instance.clear();
        if (Application.loadedLevelName.Equals("Loading") || Application.loadedLevelName.Equals("Loading2"))
        {
            DamageInfoManager.Instance.clear();
        }
        else if (Application.loadedLevelName.Equals("Login"))
        {
            GConfig.isLogin = true;
            GGameLogic.curState = GGameLogic.GameState.Update;

            WindowManager.Instance.showWindow("WelcomeWindow", true);
        }
        else if (Application.loadedLevelName.Equals("Main"))
        {
            // Undoes any offset a shake left on CT.
            winRoot.localPosition = Vector3.zero;

            // The login flag is cleared only once the player has the USERINFO function.
            if( PlayerManager.GetInstance().HasAnyFunc( (uint)PlayerFuncOpenInfo.FuncOpen.USERINFO ) == true )
                GConfig.isLogin = false;

            GGameLogic.curState = GGameLogic.GameState.Main;

            // 第二章主界面特殊处理
            if( GGameLogic.mainMapLevelId == 0x30002 )
            {
                // 第二章界面音乐
                AudioSystem.Instance.play( (int)AudioDefines.BGM.BGM055 );
            }
            else
            {
                // Every main map except the one tested above plays this track.
                AudioSystem.Instance.play((int)AudioDefines.BGM.BGM002);
            }
            // Progress is restored before the chain below asks which guide to show.
            GuideSystem.Instance.recoverGuideProgress();
            FBData fb = DataManager.Instance.fbData;
            // First match wins: each stage check runs before showGuide, and the chain stops at the
            // first showGuide returning true, so at most one guide starts.
            if (GuideSystem.Instance.showGuide(800)) { }
            else if (GuideSystem.Instance.showGuide(3300)) { }
            else if (fb.copyInfo(5) != null && fb.copyInfo(5).status == 1 && GuideSystem.Instance.showGuide(1000)) { }
            else if (fb.copyInfo(9) != null && fb.copyInfo(9).status == 1 && GuideSystem.Instance.showGuide(600)) { }
            else if (fb.copyInfo(9) != null && (fb.copyInfo(9).status == 1 || fb.copyInfo(9).status == 2) && GuideSystem.Instance.showGuide(700)) { }
            else if (fb.copyInfo(13) != null && fb.copyInfo(13).status == 1 && GuideSystem.Instance.showGuide(2700)) { }
            else if (fb.copyInfo(13) != null && fb.copyInfo(13).status == 1 && GuideSystem.Instance.showGuide(1100)) { }
            else if (fb.copyInfo(22) != null && fb.copyInfo(22).status == 1 && GuideSystem.Instance.showGuide(1200)) { }
            else if (fb.copyInfo(22) != null && fb.copyInfo(22).status == 1 && GuideSystem.Instance.showGuide(1300)) { }
            else if (fb.copyInfo(24) != null && fb.copyInfo(24).status == 1 && GuideSystem.Instance.showGuide(2800)) { }
            else if (fb.copyInfo(24) != null && fb.copyInfo(24).status == 1 && GuideSystem.Instance.showGuide(2900)) { }
            else if (fb.copyInfo(24) != null && fb.copyInfo(24).status == 1 && GuideSystem.Instance.showGuide(3400)) { }
            else if (fb.copyInfo(24) != null && fb.copyInfo(24).status == 1 && GuideSystem.Instance.showGuide(3500)) { }
            else if (fb.copyInfo(26) != null && fb.copyInfo(26).status == 1 && GuideSystem.Instance.showGuide(2100)) { }
            else if (fb.copyInfo(26) != null && fb.copyInfo(26).status == 1 && GuideSystem.Instance.showGuide(2200)) { }
            else if (fb.copyInfo(28) != null && fb.copyInfo(28).status == 1 && GuideSystem.Instance.showGuide(2600)) { }
            else if (fb.copyInfo(29) != null && fb.copyInfo(29).status == 1 && GuideSystem.Instance.showGuide(2000)) { }
            else if (fb.copyInfo(32) != null && fb.copyInfo(32).status == 1 && GuideSystem.Instance.showGuide(3000)) { }
            else if (fb.copyInfo(34) != null && fb.copyInfo(34).status == 1 && GuideSystem.Instance.showGuide(4200)) { }
            else if (fb.copyInfo(36) != null && fb.copyInfo(36).status == 1 && GuideSystem.Instance.showGuide(2400)) { }
            else if (fb.copyInfo(36) != null && fb.copyInfo(36).status == 1 && GuideSystem.Instance.showGuide(2500)) { }
            else if (fb.copyInfo(36) != null && fb.copyInfo(36).status == 1 && GuideSystem.Instance.showGuide(3100)) { }
            else if (fb.copyInfo(36) != null && fb.copyInfo(36).status == 1 && GuideSystem.Instance.showGuide(3200)) { }
            else if (fb.copyInfo(38) != null && fb.copyInfo(38).status > 2 && GuideSystem.Instance.showGuide(1800)) { }
            else if (fb.copyInfo(38) != null && fb.copyInfo(38).status > 2 && GuideSystem.Instance.showGuide(3700)) { }
            else if (fb.copyInfo(38) != null && fb.copyInfo(38).status > 2 && GuideSystem.Instance.showGuide(3800)) { }
            else if (fb.copyInfo(45) != null && fb.copyInfo(45).status == 1 && GuideSystem.Instance.showGuide(4100)) { }
            else if (fb.copyInfo(47) != null && fb.copyInfo(47).status == 1 && GuideSystem.Instance.showGuide(3900)) { }
            else if (fb.copyInfo(49) != null && fb.copyInfo(49).status == 1 && GuideSystem.Instance.showGuide(3600)) { }
            else if (fb.copyInfo(59) != null && fb.copyInfo(59).status > 2 && GuideSystem.Instance.showGuide(4000)) { }

            NotifyData notify = DataManager.Instance.notifyData;

            // While a guide runs, pending recent windows and queued ShowWindow notices are dropped
            // so nothing opens over it.
            if (GuideSystem.Instance.isGuiding())
            {
                WindowActor.Instance.ForceClearRecentWindows();
                notify.clearNotify(NotifyData.NotifyType.ShowWindow);
            }

            // A queued window takes precedence. Otherwise WindowActor tries to resume, and
            // MainWindow opens only if that fails.
            string winToShow = notify.popNotify<string>(NotifyData.NotifyType.ShowWindow);
            if (winToShow != null)
            {
				// GodsWarsWindow is jumped to directly rather than redirected.
				if (winToShow == "GodsWarsWindow")
				{
					WindowActor.Instance.JumpToWindow( winToShow, WindowActor.JumpType.forward );
				}
				else
				{
                	WindowActor.Instance.RedirectToWindow(winToShow, WindowActor.JumpType.forward, null);
				}
            }
            else if (!WindowActor.Instance.ResumeWindow())
            {
                WindowManager.Instance.showWindow("MainWindow", true);
            }
            // Shown on every Main load. If already registered they are just reactivated.
            WindowManager.Instance.showWindow("RollingNoticeWindow", true);
            WindowManager.Instance.showWindow("ChatMiniWindow", true);
        }
        else
        {
            // Any scene name not handled above is treated as battle.
            GGameLogic.curState = GGameLogic.GameState.Battle;
        }
    }
}
