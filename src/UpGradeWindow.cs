/*
 * Runs one window with several pages: equipment level-up, equipment upgrade by composing, hero
 * upgrade, gem level-up, equipment recast and gem inlay. Callers go through ShowUpgradeWindow,
 * which stores the action and the chosen hero or item under string keys in the shared window data.
 * Init and InitWindowInfo then read those keys back, switch on one page root and call its Init.
 * When the server answers, OnEquipLvUp, OnComposeOver, OnLevelUpGemOver or EquipRecastOver locks
 * input and starts a coroutine. The coroutine flies copies of the material icons to a target,
 * ticks the cost labels down with the mTab arrays, then unlocks input and refreshes or navigates
 * away. Static fields hold the current action, the opener's name and the last check result across
 * instances, and the static Check helpers decide which equipment can be worked on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;


public class UpGradeWindow : WindowActor
{
    /// <summary>
    /// The pages the window can show. Values are cast to int when stored under ACTIONTYPE_NAME and
    /// cast back when read, so a stored number only matches a case if it equals one of these
    /// members.
    /// </summary>
    public enum ActionType
    {
        None = 0,                              //没有动作
        Equip = 240068,                        //装备升级
        HeroUpGrade = 110042,                  //英雄升阶
        HeroUpLv = 110038,                     //英雄升级
        Synthesis = 240003,                    //物品合成
        Compose = 240019,                      //宝石合成
        PetLvUp = 110041,                      //宠物升星 
        Enchant = 240241,                      //附魔
        GemUpLv = 120562,                      //宝石升级
        EquipUpGrade = 240539,                 //装备升阶
        EquipRecast = 120571,                  //装备重铸
        GemInlay = 240571,                    // 宝石镶嵌 
    }

    public enum ShortDescInfo
    {
        ComposeEquip = 120042, //"宝物合成综合说明" 
        Synthesis = 120043,   //"宝物合成物品说明"
        EquipLvUp = 240590, //"宝物升级物品说明"
        HeroUpGrade = 120045,            //英雄升阶
        ComposeHero = 120046,            //英雄合成
        PetEvolution = 120048,           //宠物进阶
        Enchant = 240243,                //附魔
        GemLvUp = 120328,                //宝石升级
        EquipUpgrade = 240540,           //装备升阶
        EquipRecast = 120573,            //装备重铸
        ComposeCitta = 120881,           //倚天变身的合成说明
    }

    /// <summary>
    /// ShowTweenEffect maps an action to one of these. Only members at or above Lock (4) change
    /// anything: they hide every function transform and show the JinJie or TuPo transform. Equip
    /// and EquipRecast leave the function transforms as they are.
    /// </summary>
    private enum FunctionIdx
    {
        Equip = 0,              //装备功能
        EquipRecast,            //装备重铸
        Lock = 4,               //据点
        Fragement,              //碎片功能
        Stone,                  //特殊石合并
    }

    /// <summary>
    /// One remembered page: the action it showed and the item or hero it was opened with.
    /// BtnMainClose_Click replays it to rebuild that page.
    /// </summary>
    private struct LastWindowInfo
    {
        public ActionType mActionType;
        public object mData;
    }

    public override string SelfName { get { return WINDOW_NAME; } }

    /// <summary>
    /// CheckEquipLvUp stores this in mChaLevelType when the equipment level has already reached the
    /// player level.
    /// </summary>
    public const int ERR_COMPLETE = 228;                  //已升级至所能升级的最高级别
    public const int ERR_NO_HAVE_GEM = 5244;
    public const int ERR_GEM_NOT_MATCH = 5245;
    /// <summary>
    /// ShowUpgradeWindow returns this for HeroUpGrade when the hero's star is at
    /// GameDefines.HERO_MAX_STAR.
    /// </summary>
    public const int ERR_HERO_MAX_GRADE = 65537;          //英雄幻兽已经升阶到最高    
    /// <summary>
    /// ShowUpgradeWindow returns this for HeroUpLv when the hero's level is at or above
    /// MainToolkit.ConstInteger(26).
    /// </summary>
    public const int ERR_HERO_MAX_LEVEL = 65538;          //英雄|宠物达到最高级别  
    public const int FB_MULTIPLE_QUIT_BEFORE_PROGRESS_COMPLETE = 240079;//副本正处于战斗状态，请等战斗结束或退出副本后进行该操作    

    public const int UPGRADESTART = 503;                 //scHeroLevelUpStar
    public const int UPGRADEEND = 504;                   //scHeroLevelUpStarEnd

    public const int UPCITTASTART = 513;                 //scTalentCittaLvUp
    public const int UPCITTAEND = 514;                   //scTalentCittaLvUpEnd
    public const int COMPOSECITTASTART = 515;            //scTalentCittaAttach

    public const string WINDOW_NAME = "UpGradeWindow";

    public const string ACTIONTYPE_NAME = "ACTIONTYPE_NAME";                   //传递操作类型的变量名

    /// <summary>
    /// Keys for the equipment, hero and gem that ShowUpgradeWindow stores and the pages read.
    /// EQUIPINFO also supplies the item kept in the GemInlay queue entry.
    /// </summary>
    public const string EQUIPINFO = "EQUIPINFO";
    public const string HEROINFO = "HEROINFO";
    public const string PETINFO = "PETINFO";
    public const string GEMLVUPINFO = "GEMLVUPINFO";

    public const string Synthesis_Return = "Synthesis.Return";

    /// <summary>
    /// Local record key under which PlaySynthesisEffect saves the hero ID that comes out of
    /// composing an item of type 7.
    /// </summary>
    public const string FB_COMPLETE_KEY = "ComposeCittaHero";

    /// <summary>
    /// Wrap width that GetDescriptionString passes to Strings.WrapString.
    /// </summary>
    public const int DESCRIPTION_WIDTH = 64;
    public const float SPEED_FACTOR = 0.6f;

    /// <summary>
    /// Static, so it outlives a single window instance, which is why Start clears it.
    /// InitWindowInfo clears it and enqueues one entry whenever the GemInlay page opens, so it
    /// holds at most that entry.
    /// </summary>
    private static Queue<LastWindowInfo> mWindowQueue = new Queue<LastWindowInfo>();

    /// <summary>
    /// 当前升级窗口的类型
    /// </summary>
    public static ActionType mCurUpgradeType = ActionType.None;

    /// <summary>
    /// The action of this instance. InitWindowInfo reloads it from ACTIONTYPE_NAME, and
    /// ChooseDefaultEquipInfo can overwrite it through its out parameter. The effect coroutines
    /// read both this field and the static mCurUpgradeType, which InitWindowInfo sets to the same
    /// value.
    /// </summary>
    private ActionType mActionType;

    /// <summary>
    /// Replaced by the array that EffectManager.play returns for effect 1071. Each entry is stopped
    /// before the next play, so only one set runs.
    /// </summary>
    private Effect[] mlvEffects = new Effect[5];

    /// <summary>
    /// Effects from each PlayUpGradeEffect run, collected here so PlayEquipLvUpEffect can stop them
    /// all once the last run has had time to finish.
    /// </summary>
    private List<Effect> mLvUpEffects = new List<Effect>();

    /// <summary>
    /// Arrival effects of gem level-up icons from EffectQueue. They stay alive until
    /// PlaySynthesisEffect stops and clears them on the standalone gem path.
    /// </summary>
    private List<Effect> uplvEffects = new List<Effect>();

    /// <summary>
    /// Set on onCreated and cleared on onDestroy. ShowUpgradeWindow uses it to rebuild the page in
    /// place when this window is already the current one.
    /// </summary>
    private static UpGradeWindow s_upgradeWin = null;
    // The window stack that this window jumps through.
    static WindowStack mActiveJumpWin { get { return WindowStack.instance; } }
    /// <summary>
    /// Caps how many icons fly per material slot and how many passes the effect loops make. For
    /// example, a slot needing 12 items flies min(12, 5) = 5 icons.
    /// </summary>
    public int IconCount = 5;
    public int EquipLvUpCount = 10;
    private bool mIsEquipUpGradeCompose;
    /// <summary>
    /// Equipment kept for pages that need it after their Init: the recast effect, the follow-up
    /// CheckEquipLvUp after an upgrade, and the retry cost after a failed enchant.
    /// </summary>
    private BagData.Item mCacheEquip;
	[NonSerialized]
    public int[] mTabCount = new int[5];
    [NonSerialized]
    public int[] mTabLeftUnit = new int[5];
    [NonSerialized]
    public int[] mTabLeftCost = new int[5];
    [NonSerialized]
    public int[] mEffectCount = new int[5];
    public UILabel m_TxtTitle;
    public UILabel m_TxtUseGold;
    public GameObject m_FlagIcon;
    public Transform m_SharedRoot;
    public Transform m_SharedMagic;
    public UILabel m_TxtDescription;
    public Transform m_TransJinJie;
    public Transform m_TransTuPo;
    public Transform[] m_TransFunction;
    public Transform[] m_TransEffect;
    public GameObject mStuffTip;
    private TweenAlpha mTweenAlpha;
    private TweenScale mTweenScale;
    private Transform mTransTweenScale;
    private UISprite mScaleSprite;
    private TweenCtrl mRoundTween;
    //控制播放升级或者升阶的特效
    private Effect mEffect;
    private ActorData mHero;
    //特效目标
    public Transform[] effectTarget;
    // Equip lv up
    public Transform m_EquipRoot;
    public EquipLvUp mLvUp;
    /// <summary>
    /// Base distance per movement step in EffectQueue. It is doubled, and for slots above 1 it is
    /// also scaled by the slot index times 0.6.
    /// </summary>
    public float speedMax = 0.10f;
    public float stayTime = 0.0001f;
    public float DelayTime = 0.25f;
    public float iconInterval = 0.05f;
    /// <summary>
    /// Divisor of the wait after effect 1071 in PlaySynthesisEffect: with the defaults that is 0.25
    /// × 5 / 5 = 0.25 s.
    /// </summary>
    public int factor = 5;
    public float effectStayTime = 1.5f;
    public float GemLvUpStaytime = 0.6f;
    public float close_Synsesis = 1f;
    public float close_LvUp = 1f;
	[NonSerialized]
    public bool isCloseWindow;
    /// <summary>
    /// Set by PlayUpGradeEffect for Equip with the one-key toggle on. It cuts the icon loop to one
    /// pass and suppresses the arrival effect 1074 in EffectQueue.
    /// </summary>
    private bool mIsOneKeyLvUp;
    private int mLvUpCount;

    // Hero upgrade
    public Transform m_HeroUpGradeRoot;
    /// <summary>
    /// Copy of the hero's first fight attribute set, taken before the upgrade so the destroy
    /// handler can compare the old values with the new ones.
    /// </summary>
    private ActorData.FightAttribute mHeroFightAtt;
    /// <summary>
    /// Chooses between the success and the failure sounds and effects in PlayUpGradeEffect, and
    /// triggers the cost recount after a failure.
    /// </summary>
    private bool mIsEnchantSuccess;
    public UpgradeCompose mUpgradeCompose;

    //宝石升级
    public GemUpGrade m_GemUpGradeRoot;
    public EquipRecast m_RecastRoot;
    public GemInlay mGemInlay;
    private int mBaseMoney = 0;                   //需要消耗的基础货币
    private int mMoneyDecr = 0;                   //消耗的基础货币减少量
    /// <summary>
    /// Total coin cost of the current action; the gold labels show it as the denominator.
    /// </summary>
    private int mCost;
    public GameObject m_UseGold;
    public GameObject m_Use;
    public ButtonAgent mBtnMainClose;
    public static bool mDontCreatGuildTip = false;
    /// <summary>
    /// One-shot flag: Init consumes it by setting mGemInlay.mIsProceTip and clearing it.
    /// </summary>
    public static bool mNeedGemInlayTip = false;
    public UILabel mTxtTip;
    public UIToggle[] mFuncToggles;
    /// <summary>
    /// The toggle whose page is showing; FuncationClick ignores a click on it.
    /// </summary>
    private GameObject mPrevToggleObj = null;
    /// <summary>
    /// Grid index of the hero that holds the chosen equipment. ChooseDefaultEquipInfo writes it and
    /// ResetEquipInfo scrolls to it, so they must run in that order.
    /// </summary>
    private int mSelectEquipIdx = 0;
    /// <summary>
    /// 上一个打开本窗口的来源
    /// </summary>
    public static string mLastWindowName = string.Empty;

    /// <summary>
    /// Reason left by the last CheckEquipLvUp, CheckEquipUpgrade or CheckGemLevelUp call: 0 when
    /// cleared, 5242 for a null item, ERR_COMPLETE for equipment at the player level.
    /// </summary>
    public static int mChaLevelType = 0;

    // The window's state under the names callers use.
    public static ActionType Action { get { return mCurUpgradeType; } set { mCurUpgradeType = value; } }
    public static new ActionType m_Current { get { return mCurUpgradeType; } set { mCurUpgradeType = value; } }
    public static ActionType actionType { get { return mCurUpgradeType; } set { mCurUpgradeType = value; } }
    public static ActionType gm_jtype { get { return mCurUpgradeType; } set { mCurUpgradeType = value; } }
    public static string ParentWindowName { get { return mLastWindowName; } set { mLastWindowName = value; } }
    public static string s_customJumpTag { get { return mLastWindowName; } set { mLastWindowName = value; } }
    public static string m_CurrentRet { get { return mLastWindowName; } set { mLastWindowName = value; } }
    public static int errorCode { get { return mChaLevelType; } set { mChaLevelType = value; } }
    public static int m_checkEquipsuccess { get { return mChaLevelType; } set { mChaLevelType = value; } }
    public int[] m_iconCount { get { return mTabCount; } }
    public int[] m_IconCounts { get { return mTabCount; } }
    public int[] m_constBagItem { get { return mTabLeftUnit; } }
    public int[] m_remainderBagItem { get { return mTabLeftCost; } }
    public int[] m_localCount { get { return mEffectCount; } }
    public bool m_IsActiveNow { get { return gameObject.activeInHierarchy; } }

    /// <summary>
    /// Set by the equipment tips: the tip check runs over the lineup's equipment.
    /// </summary>
    public static bool isCheckEquipTips;
    /// <summary>
    /// The selection keys that other windows clear before they open this one.
    /// </summary>
    public static string currentAttrID = string.Empty;
    public static string textureID = string.Empty;
    public static string cachedSelectSite = string.Empty;
    public static string openType = string.Empty;
    public static string ࢺ = string.Empty;
    public static int s_lastBtnResult;
    [NonSerialized]
    public bool IsMaterialComParent;
    [NonSerialized]
    public GameObject SelectGameObject;
    [NonSerialized]
    public bool isGemtype;
    [NonSerialized]
    public bool m_BlInit;
    [NonSerialized]
    public bool needRefresh;
    // Set by the handlers of a successful recast or gem compose (m_BlInit).
    public bool hadUpgraded { get { return m_BlInit; } }
    [NonSerialized]
    public bool Initiating;
    [NonSerialized]
    public bool locked;
    [NonSerialized]
    public bool m_IsFromMall;
    [NonSerialized]
    public bool m_PlayJzxm;

    public Transform mTransHeroList;
    public GridSupport mGrid;

    /// <summary>
    /// Setting it true turns off the colliders of every function toggle, and FuncationClick also
    /// returns early, so the page cannot change while an effect plays.
    /// </summary>
    public bool IsEquipUpGradeCompose
    {
        get { return mIsEquipUpGradeCompose; }
        set
        {
            mIsEquipUpGradeCompose = value;
            EnableFunToggle(!value);
        }
    }

    /// <summary>
    /// Record key scoped to the server and user, for example "3.1001.EquipLvUpChoose" for server 3
    /// and user 1001. It remembers whether one-key level-up was chosen.
    /// </summary>
    public static string RecordKey
    {
        get
        {
            return string.Format("{0}.{1}.EquipLvUpChoose", PlayerManager.GetInstance().mServerID, PlayerManager.GetInstance().mUserID);
        }
    }

    /// <summary>
    /// Order matters here: the queue is cleared, the base starts, the buttons and toggles are wired
    /// and gated, and the hero and player notifications are subscribed. The saved one-key choice is
    /// restored last, before Init builds the first page, because that page reads the one-key
    /// toggle.
    /// </summary>
    protected override void Start()
    {
        mWindowQueue.Clear();

        base.Start();

        mBtnMainClose.mBtnClickHandle = BtnMainClose_Click;
        m_SharedRoot.gameObject.SetActive(false);
        for (int i = 0; i < mFuncToggles.Length; i++)
        {
            UIEventListener.Get(mFuncToggles[i].gameObject).onClick = FuncationClick;
        }

        InitFuncInfo();
        HeroManager.GetInstance().mHeroChangeNotifyList.Add(new HeroManager.HeroChangeNotify(OnHeroDataChanged));
        PlayerManager.GetInstance().mDataChangeNotifyList.Add(new IData.OnDataChanged(onHeroListChanged));

        // With no saved record the default is true, so one-key level-up starts selected.
        bool record = RecordManager.Instance.LocalUserDataTable.GetBoolean(RecordKey, true);
        mLvUp.m_EquipOneKey.Set(record);
        mLvUp.m_EquipOnce.Set(!record);
        Init();
    }

    /// <summary>
    /// 禁止功能按钮，e.g. 当玩家进行功能操作时
    /// </summary>
    /// <param name="isEnable"></param>
    private void EnableFunToggle(bool isEnable)
    {
        for (int i = 0; i < mFuncToggles.Length; i++)
        {
            mFuncToggles[i].GetComponent<BoxCollider>().enabled = isEnable;
        }
    }

    /// <summary>
    /// Shows toggle 0, 1 or 2 only when the player has function flag 1024u, 2048u or 4096u. These
    /// are the same flags FuncationClick checks before it switches to the Equip, EquipRecast or
    /// GemInlay page. The check runs again whenever this window regains focus.
    /// </summary>
    private void InitFuncInfo()
    {
        mFuncToggles[0].gameObject.SetActive(PlayerManager.GetInstance().HasAnyFunc(1024u));
        mFuncToggles[1].gameObject.SetActive(PlayerManager.GetInstance().HasAnyFunc(2048u));
        mFuncToggles[2].gameObject.SetActive(PlayerManager.GetInstance().HasAnyFunc(4096u));
    }

    /// <summary>
    /// Runs in one of two modes. With no opener name, the hero list is hidden, the magic panel is
    /// shown and the stored action's page is built directly. With an opener name, the hero list is
    /// rebuilt, the toggle for the stored action is selected, and the equipment is picked from the
    /// heroes when none was given.
    /// </summary>
    public void Init()
    {
        mActionType = (ActionType)DataManager.Instance.mWindowData.GetValue<int>(ACTIONTYPE_NAME);
        if (string.IsNullOrEmpty(mLastWindowName))
        {
            mTransHeroList.gameObject.SetActive(false);
            m_SharedMagic.gameObject.SetActive(true);
            InitWindowInfo();
        }
        else
        {
            //如果是从主界面进入到宝石装备界面
            if (mLastWindowName.Equals("MainWindow")
                && TipView.TipManager.HasTip("DemonPotWithLineupCan"))
            {
                mDontCreatGuildTip = false;
                TipView.TipManager.SetTip("DemonPotWithLineupCan", false);
            }

            BagData.Item equipinfo = DataManager.Instance.mWindowData.GetValue<BagData.Item>(UpGradeWindow.EQUIPINFO);
            m_SharedMagic.gameObject.SetActive(false);
            mTransHeroList.gameObject.SetActive(true);
            // The grid is rebuilt before each hero item's equipment is filled in, and before
            // ChooseDefaultEquipInfo scans it.
            InitHeroLists();
            for (int i = 0; i < mGrid.Count; ++i)
            {
                HeroShowGridItem item = mGrid.GetActiveItem(i) as HeroShowGridItem;
                if (null != item)
                {
                    item.InitEquips();
                }
            }
            //首先获取进入方式，根据进入方式选择按钮选中 -- 0:装备打造 1:装备重铸 2:宝石镶嵌
            int index = 0;
            switch (mActionType)
            {
                case ActionType.EquipRecast:
                    index = 1;
                    break;
                case ActionType.GemInlay:
                    index = 2;
                    break;
            }
            //选中对应按钮后，开启本功能界面
            mFuncToggles[index].value = true;
            mPrevToggleObj = mFuncToggles[index].gameObject;
            m_TxtTitle.gameObject.SetActive(true);
            UIParamsPool.Values.Declare("funId", index);
            m_TxtTitle.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240581));
            if (null == equipinfo)
            {
                // 进入装备功能界面，筛选可以操作的装备
                equipinfo = ChooseDefaultEquipInfo(out mActionType, true);
                if (equipinfo)
                {
                    ResetEquipInfo(equipinfo);                  
                }
                else
                {
                    // No equipment qualifies, so the empty tip is shown, the gold row is hidden,
                    // and InitWindowInfo is skipped below because equipinfo stays null.
                    mTxtTip.gameObject.SetActive(true);
                    m_TxtUseGold.transform.parent.gameObject.SetActive(false);
                }
            }

            if (equipinfo)
            {
                if (mNeedGemInlayTip)
                {
                    mGemInlay.mIsProceTip = true;
                    mNeedGemInlayTip = false;
                }
                InitWindowInfo();
            }
        }
    }
    /// <summary>
    /// 返回按钮
    /// </summary>
    /// <param name="go"></param>
    private void BtnMainClose_Click(GameObject go)
    {
        if (mWindowQueue.Count != 0
            && mWindowQueue.Peek().mActionType == ActionType.GemInlay
            && mActionType == ActionType.GemUpLv)
        {
            //返回上一次操作的窗口
            LastWindowInfo lastWindowInfo = mWindowQueue.Dequeue();
            // Under the guard above, the dequeued entry is always GemInlay, so its item goes back
            // under EQUIPINFO; the other cases map each action to its own key.
            switch (lastWindowInfo.mActionType)
            {
                case ActionType.HeroUpLv:
                case ActionType.HeroUpGrade:
                    UIStat.Instance.SetValue<ActorData>(UpGradeWindow.HEROINFO, lastWindowInfo.mData as ActorData);
                    break;
                case ActionType.EquipRecast:
                case ActionType.Synthesis:
                case ActionType.Compose:
                case ActionType.Equip:
                case ActionType.GemInlay:
                    UIStat.Instance.SetValue<BagData.Item>(UpGradeWindow.EQUIPINFO, lastWindowInfo.mData as BagData.Item);
                    break;
                case ActionType.GemUpLv:
                    UIStat.Instance.SetValue<BagData.Item>(UpGradeWindow.GEMLVUPINFO, lastWindowInfo.mData as BagData.Item);
                    break;
            }

            UIStat.Instance.SetValue<int>(UpGradeWindow.ACTIONTYPE_NAME, (int)lastWindowInfo.mActionType);

            // Setting an opener name keeps the rebuilt page in hero list mode, the same way Init
            // treats a named opener.
            mLastWindowName = "GemPlanWindow";
            mTransHeroList.gameObject.SetActive(true);
            m_SharedMagic.gameObject.SetActive(false);
            mGemInlay.mIsProceTip = true;
            InitWindowInfo(); 
        }
        else
        {
            GemPlanWindow win = WindowManager.Instance.findWindow("GemPlanWindow") as GemPlanWindow;
            if (null != win)
            {
                WindowManager.Instance.closeWindow("GemPlanWindow");
            }
            mActiveJumpWin.RemoveWinFromSequence("GemPlanWindow");
            mWindowQueue.Clear();
            DataManager.Instance.mWindowData.RemoveValue<BagData.Item>(EQUIPINFO);
            DataManager.Instance.mWindowData.RemoveValue<int>(ACTIONTYPE_NAME);
            mActiveJumpWin.JumpToWindow(null, JumpType.forback);

            mLastWindowName = string.Empty;
        }
    }

    /// <summary>
    /// Switches between the three function pages. A locked function only shows message 126, with
    /// fbName taken from the dungeon schedule tied to the function's opening condition. An unlocked
    /// one stores the new action, checks whether the stored equipment suits the new page, falls
    /// back to the best equipment across all heroes, and clears the right side when none is found.
    /// </summary>
    private void FuncationClick(GameObject go)
    {
        if (IsEquipUpGradeCompose)
        {
            return;
        }

        if (mPrevToggleObj == go)
        {
            return;
        }

        bool isChecked = false;
        int index = 0;
        ElviTix.TableUtility.FunctionOpen funcOpen = null;
        // 装备打造选中
        if (go == mFuncToggles[0].gameObject)
        {
            if (PlayerManager.GetInstance().HasAnyFunc(1024u))
            {
                // 可打造的初始化
                mActionType = ActionType.Equip;
                index = 0;
                UIStat.Instance.SetValue<int>(ACTIONTYPE_NAME, (int)ActionType.Equip);
                isChecked = true;
            }
            else
            {
                funcOpen = MainToolkit.FoundFuncIDCondition(1024u);
            }
        }
        else if (go == mFuncToggles[1].gameObject)
        {
            if (PlayerManager.GetInstance().HasAnyFunc(2048u))
            {
                mActionType = ActionType.EquipRecast;
                index = 1;
                UIStat.Instance.SetValue<int>(ACTIONTYPE_NAME, (int)ActionType.EquipRecast);
                isChecked = true;
            }
            else
            {
                funcOpen = MainToolkit.FoundFuncIDCondition(2048u);
            }
        }
        else if (PlayerManager.GetInstance().HasAnyFunc(4096u))
        {
            mActionType = ActionType.GemInlay;
            index = 2;
            UIStat.Instance.SetValue<int>(ACTIONTYPE_NAME, (int)ActionType.GemInlay);
            isChecked = true;
        }
        else
        {
            funcOpen = MainToolkit.FoundFuncIDCondition(4096u);
        }

        if (isChecked)
        {
            for (int i = 0; i < mGrid.Count; ++i)
            {
                HeroShowGridItem item = mGrid.GetActiveItem(i) as HeroShowGridItem;
                if (null != item)
                {
                    item.InitEquips();
                }
            }

            mPrevToggleObj = go;
            mFuncToggles[index].value = true;
            m_TxtTitle.gameObject.SetActive(true);
            UIParamsPool.Values.Declare("funId", index);
            m_TxtTitle.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240581));

            bool isUpdateInfo = true;
            BagData.Item equipinfo = UIStat.Instance.GetValue<BagData.Item>(UpGradeWindow.EQUIPINFO);
            if (null != equipinfo)
            {
                //装备
                if (index == 0)
                {
                    // Equip page rule: below the player level and not at orginStar means level-up.
                    // At orginStar and below ConstInteger(3) means upgrade. For example, lv 30
                    // with player level 40 and orginStar 40 opens Equip. Lv 40 with orginStar 40
                    // opens EquipUpGrade while 40 is below that limit.
                    if (equipinfo.mEquipData.lv < (int)PlayerManager.GetInstance().mLevel &&
                        equipinfo.mEquipData.lv != equipinfo.mEquipData.mEnchantSorce.orginStar)
                    {
                        UIStat.Instance.SetValue<int>(ACTIONTYPE_NAME, (int)ActionType.Equip);
                        InitWindowInfo();
                    }
                    else if (equipinfo.mEquipData.lv == equipinfo.mEquipData.mEnchantSorce.orginStar)
                    {
                        if (equipinfo.mEquipData.lv < MainToolkit.ConstInteger(3))
                        {
                            UIStat.Instance.SetValue<int>(ACTIONTYPE_NAME, (int)ActionType.EquipUpGrade);
                            InitWindowInfo();
                        }
                        else
                        {
                            isUpdateInfo = false;
                        }
                    }
                    else
                    {
                        isUpdateInfo = false;
                    }

                }//装备重铸
                else if (index == 1)
                {
                    // Recast needs an item grade above 1; ChooseDefaultEquipInfo uses the same
                    // bound for its fallback candidate.
                    if (equipinfo.mItemData.grade <= 1)
                    {
                        isUpdateInfo = false;
                    }
                    else
                    {
                        InitWindowInfo();
                    }
                }//镶嵌
                else 
                {
                    // Inlay needs at least one non-zero gem hole; filled holes still count.
                    if (!CheckEquipHasGemHoles(equipinfo))
                    {
                        isUpdateInfo = false;
                    }
                    else
                    {
                        InitWindowInfo();
                    }
                }
            }
            else
            {
                isUpdateInfo = false;
            }

            if (!isUpdateInfo)
            {
                // The stored equipment does not fit the new page, so the first suitable equipment
                // across the hero grid is used instead, and its action replaces mActionType.
                equipinfo = ChooseDefaultEquipInfo(out mActionType, true);
                isUpdateInfo = !(null == equipinfo);
                if (isUpdateInfo)
                {
                    ResetEquipInfo(equipinfo);
                    InitWindowInfo();
                }
            }

            if (!isUpdateInfo)
            {
                ResetRightContent();
            }
        }
        else
        {
            if (null != funcOpen)
            {
                // The fbName parameter has to be declared before the message shows so the message
                // can fill it in.
                ElviTix.TableUtility.DungeonSchedule ds = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.DungeonSchedule>(funcOpen.dsId);
                if (null != ds)
                {
                    UIParamsPool.Values.Declare("fbName", Strings.LookUpDictionary(ds.name));
                }
            }
            MsgCenter.ShowMessageIgnoreSame(126);
        }
    }

    /// <summary>
    /// Stores the action and the equipment that ChooseDefaultEquipInfo picked, then scrolls the
    /// grid to the hero at mSelectEquipIdx and moves its selection mark to this equipment. It
    /// relies on mSelectEquipIdx from that same search.
    /// </summary>
    private void ResetEquipInfo(BagData.Item equip)
    {
        DataManager.Instance.mWindowData.SetValue<int>(ACTIONTYPE_NAME, (int)mActionType);
        DataManager.Instance.mWindowData.SetValue<BagData.Item>(EQUIPINFO, equip);
        mGrid.SpringItemToVisible(mSelectEquipIdx, 10f);
        // 找到当前目标英雄，选中对应英雄的装备
        HeroShowGridItem item = mGrid.GetActiveItem(mSelectEquipIdx) as HeroShowGridItem;
        if (null != item)
        {
            item.ResetSelectPoint(equip);
        } 
    }

    /// <summary>
    /// Hides the page root of the static current action and, except for GemInlay, the gold row. It
    /// then hides the selected hero's tooltip mark and shows the empty tip. For actions without a
    /// case, such as GemUpLv or HeroUpLv, only the mark and the tip change.
    /// </summary>
    private void ResetRightContent()
    {
        switch (mCurUpgradeType)
        {
            case ActionType.Equip:
            case ActionType.Enchant:
                m_EquipRoot.gameObject.SetActive(false);
                m_UseGold.gameObject.SetActive(false);
                break;
            case ActionType.HeroUpGrade:
            case ActionType.Compose:
            case ActionType.EquipUpGrade:
                m_HeroUpGradeRoot.gameObject.SetActive(false);
                m_UseGold.gameObject.SetActive(false);
                break;
            case ActionType.EquipRecast:
                m_RecastRoot.gameObject.SetActive(false);
                m_UseGold.gameObject.SetActive(false);
                break;
            case ActionType.GemInlay:
                mGemInlay.gameObject.SetActive(false);
                break;
        }

        if (mGrid.mCurTarget)
        {
            HeroShowGridItem item = mGrid.mCurTarget as HeroShowGridItem;
            item.mIndTooltipPoint.gameObject.SetActive(false);
        }

        mTxtTip.gameObject.SetActive(true);
    }
    /// <summary>
    /// Unsubscribes with new delegate instances, which works because C# delegate removal matches on
    /// target and method. It saves the one-key toggle state under RecordKey so Start can restore it
    /// next time.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        HeroManager.GetInstance().mHeroChangeNotifyList.Remove(new HeroManager.HeroChangeNotify(OnHeroDataChanged));
        PlayerManager.GetInstance().mDataChangeNotifyList.Remove(new IData.OnDataChanged(onHeroListChanged));
        DataManager.Instance.mWindowData.RemoveValue<int>("GEMINDEXHOLE");
        RecordManager.Instance.LocalUserDataTable.SetBoolean(RecordKey, mLvUp.m_EquipOneKey.value);
    }

    /// <summary>
    /// Takes a JSON message with NowChangeGemItem, an item ID, and ChangeIndex. Index 1 makes the
    /// item the gem to level and index 2 makes it the upgrade stone. Then, if the index fits
    /// m_Material, that slot's icon, frame and hint text are updated. With three materials, index 3
    /// sets the fields above but returns before any slot changes.
    /// </summary>
    protected override void OnRecievedMsg(string json)
    {
        Newtonsoft.Json.Linq.JToken jo = (Newtonsoft.Json.Linq.JToken)Newtonsoft.Json.JsonConvert.DeserializeObject(json);

        m_GemUpGradeRoot.mGemStone = BagData.Instance.AnyItem(jo.Value<int>("NowChangeGemItem"));
        m_GemUpGradeRoot.mChangeIndex = jo.Value<int>("ChangeIndex");

        // Index 0 changes neither stone field but still redraws material slot 0.
        if (m_GemUpGradeRoot.mChangeIndex == 1)
        {
            m_GemUpGradeRoot.mGemStoneLv = m_GemUpGradeRoot.mGemStone;
        }
        else if (m_GemUpGradeRoot.mChangeIndex == 2)
        {
            m_GemUpGradeRoot.mUpGradeStone = m_GemUpGradeRoot.mGemStone;
        }

        if(m_GemUpGradeRoot.mChangeIndex < 0 || m_GemUpGradeRoot.mChangeIndex >= m_GemUpGradeRoot.m_Material.Length)
        {
            return;
        }
        m_GemUpGradeRoot.m_Material[m_GemUpGradeRoot.mChangeIndex].m_Icon.gameObject.SetActive(true);
        m_GemUpGradeRoot.m_Material[m_GemUpGradeRoot.mChangeIndex].m_SubIcon.gameObject.SetActive(true);
        GHelper.setSprite(m_GemUpGradeRoot.m_Material[m_GemUpGradeRoot.mChangeIndex].m_Icon, m_GemUpGradeRoot.mGemStone.mItemData.icon);
        GHelper.setSprite(m_GemUpGradeRoot.m_Material[m_GemUpGradeRoot.mChangeIndex].m_SubIcon,
            Formatter.ReflectItemBoxSpr(m_GemUpGradeRoot.mGemStone));
        m_GemUpGradeRoot.m_Material[m_GemUpGradeRoot.mChangeIndex].m_Label.text = ElviTix.TableUtility.TableManager.GetInstance()
            .GetData<ElviTix.TableUtility.Dictionary>(120330).content.ToString();//提示信息
    }

    private void OnStuffClick(GameObject go)
    {
    }

    protected override void Update()
    {
    }

    /// <summary>
    /// Actions without a case, such as GemInlay, Enchant and HeroUpLv, stay at FunctionIdx.Equip.
    /// Like EquipRecast, they then fall below Lock and leave the function transforms alone.
    /// </summary>
    private void ShowTweenEffect(ActionType action)
    {
        FunctionIdx index = FunctionIdx.Equip;
        switch (action)
        {
            //装备合成-被合成的装备只有一个
            case ActionType.Equip:
            case ActionType.EquipUpGrade:
                index = FunctionIdx.Equip;
                break;
            case ActionType.EquipRecast:
                 index = FunctionIdx.EquipRecast;
                 break;
            case ActionType.HeroUpGrade:
            case ActionType.Compose:
                index = FunctionIdx.Fragement;
                break;
            case ActionType.GemUpLv:
                index = FunctionIdx.Stone;
                break;
        }
        if ((int)index >= (int)FunctionIdx.Lock)
        {
            for (int i = 0; i < m_TransFunction.Length; i++)
            {
                m_TransFunction[i].gameObject.SetActive(false);
            }
            switch (index)
            {
                case FunctionIdx.Fragement:
                    m_TransJinJie.gameObject.SetActive(true);
                    break;
                case FunctionIdx.Stone:
                    m_TransTuPo.gameObject.SetActive(true);
                    break;
            }
        }
    }

    /// <summary>
    /// Spreads the coin cost evenly over every flying icon so the gold label counts down one share
    /// per arrival. For example, cost 1000 with slot counts 5, 5 and 2 gives 12 icons and a share
    /// of 83. The remainder of 4 is taken off the start, so after 12 arrivals the label shows coins
    /// − 4 − 996 = coins − 1000.
    /// </summary>
    public void SetCoinsConsume(int cost)
    {
        mCost = cost;
        int totle = 0;
        for (int i = 0; i < mTabCount.Length; i++)
        {
            totle += mTabCount[i];
        }
        // With no icons the share stays 0, which avoids dividing by zero.
        mMoneyDecr = totle == 0 ? 0 : cost / totle;
        mBaseMoney = (int)PlayerManager.GetInstance().mCoins;
        if (totle != 0)
        {
            mBaseMoney -= cost % totle;
        }
    }

    /// <summary>
    /// Rebuilds the page from the stored ACTIONTYPE_NAME value and sets mCurUpgradeType to match.
    /// It hides the effect transforms, shows the common rows, and switches exactly one page root on
    /// before calling its Init. HeroUpLv shows a confirm message instead of a page.
    /// </summary>
    private void InitWindowInfo()
    {
        mTxtTip.gameObject.SetActive(false);
        for (int i = 0; i < m_TransEffect.Length; ++i)
        {
            m_TransEffect[i].gameObject.SetActive(false);
        }
        m_TransJinJie.gameObject.SetActive(false);
        m_TransTuPo.gameObject.SetActive(false);
        mActionType = (ActionType)UIStat.Instance.GetValue<int>(ACTIONTYPE_NAME);

        m_TxtTitle.gameObject.SetActive(true);
        m_TxtUseGold.gameObject.SetActive(true);
        m_Use.gameObject.SetActive(true);
        m_UseGold.gameObject.SetActive(true);
        mCurUpgradeType = mActionType;
        ShowTweenEffect(mCurUpgradeType);
		mLvUp.mLvMaxTip.gameObject.SetActive(false);
		mStuffTip.gameObject.SetActive(true);

        // Opening the inlay page remembers it, so that a gem level-up opened from here can return
        // to it through BtnMainClose_Click.
        if (mActionType == ActionType.GemInlay)
        {
            mWindowQueue.Clear();
            LastWindowInfo tempInfo = new LastWindowInfo();
            tempInfo.mActionType = mActionType;
            tempInfo.mData = UIStat.Instance.GetValue<BagData.Item>(UpGradeWindow.EQUIPINFO);
            mWindowQueue.Enqueue(tempInfo);
        }

        switch (mActionType)
        {
            case ActionType.Equip:
            case ActionType.Enchant:
                m_EquipRoot.gameObject.SetActive(true);
                m_HeroUpGradeRoot.gameObject.SetActive(false);
                m_GemUpGradeRoot.gameObject.SetActive(false);
                m_RecastRoot.gameObject.SetActive(false);
                mGemInlay.gameObject.SetActive(false);
                m_UseGold.gameObject.SetActive(true);
                mUpgradeCompose.mTransUpdChoose.gameObject.SetActive(false);
                mLvUp.Init();
                break;
            case ActionType.HeroUpGrade:
            case ActionType.Compose:
            case ActionType.EquipUpGrade:
                m_EquipRoot.gameObject.SetActive(false);
                m_HeroUpGradeRoot.gameObject.SetActive(true);
                m_GemUpGradeRoot.gameObject.SetActive(false);
                m_RecastRoot.gameObject.SetActive(false);
                mGemInlay.gameObject.SetActive(false);
                m_UseGold.gameObject.SetActive(true);
                mUpgradeCompose.mTransUpdChoose.gameObject.SetActive(false);
                InitHeroUpGradeInfo();
                break;
            case ActionType.GemUpLv:
                m_EquipRoot.gameObject.SetActive(false);
                m_HeroUpGradeRoot.gameObject.SetActive(false);
                m_GemUpGradeRoot.gameObject.SetActive(true);
                m_RecastRoot.gameObject.SetActive(false);
                mGemInlay.gameObject.SetActive(false);
                m_UseGold.gameObject.SetActive(false);
                mUpgradeCompose.mTransUpdChoose.gameObject.SetActive(false);
                m_GemUpGradeRoot.Init();
                break;
            case ActionType.EquipRecast:
                m_EquipRoot.gameObject.SetActive(false);
                m_HeroUpGradeRoot.gameObject.SetActive(false);
                m_GemUpGradeRoot.gameObject.SetActive(false);
                mGemInlay.gameObject.SetActive(false);
                mUpgradeCompose.mTransUpdChoose.gameObject.SetActive(false);
                m_RecastRoot.gameObject.SetActive(true);
                m_UseGold.gameObject.SetActive(true);
                m_TxtDescription.gameObject.SetActive(false);
                mCacheEquip = DataManager.Instance.mWindowData.GetValue<BagData.Item>(EQUIPINFO);
                m_RecastRoot.Init();
                break;
            case ActionType.GemInlay:
                m_EquipRoot.gameObject.SetActive(false);
                m_HeroUpGradeRoot.gameObject.SetActive(false);
                m_GemUpGradeRoot.gameObject.SetActive(false);
                m_RecastRoot.gameObject.SetActive(false);
                m_UseGold.gameObject.SetActive(false);
                mGemInlay.gameObject.SetActive(true);
                mUpgradeCompose.mTransUpdChoose.gameObject.SetActive(false);
                mGemInlay.Init();
                break;
            case ActionType.HeroUpLv:
                // A hero level costs the soul jade (item 501) of its LevelUp row, as CheckHeroLevelUp
                // counts it; the hero detail's confirm sends the level-up. No page of this window shows.
                m_EquipRoot.gameObject.SetActive(false);
                m_HeroUpGradeRoot.gameObject.SetActive(false);
                m_GemUpGradeRoot.gameObject.SetActive(false);
                m_RecastRoot.gameObject.SetActive(false);
                mGemInlay.gameObject.SetActive(false);
                mHero = UIStat.Instance.GetValue<ActorData>(HEROINFO);
                UIParamsPool.PUBLIC.Declare("itemNum", ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.LevelUp>(HeroToolkit.FixHeroLv((int)mHero.mHeroNextLv)).soulJadeCost);
                UIParamsPool.PUBLIC.Declare("haveItemNum", BagData.Instance.CountItem(501));
                // The confirm message 34 hands its answer to OnLevelUpConfirm of the hero detail
                // window, which is looked up by name.
                HeroDetailWindow detail = WindowManager.Instance.findWindow("HeroDetailWindow") as HeroDetailWindow;
                MsgCenter.ShowMessage(34, detail.OnLevelUpConfirm);
                break;
        }
    }

    /// <summary>
    /// 获取NGUI的用来显示 道具信息的组件
    /// </summary>
    public void GetItemUseComponents(Transform parent, out UISprite icon, out UISprite grade, out UILabel itemCost)
    {
		icon = parent.Find("m_ItemIcon").GetComponent<UISprite>();
		grade = parent.Find("m_GradeBg").GetComponent<UISprite>();
        itemCost = parent.Find("m_Consume").GetComponent<UILabel>();
    }

    /// <summary>
    /// Parents a copy of the hidden shared slot template under the given transform, then sets up
    /// the parent's first child. That first child is the new copy only when the parent had no
    /// children before.
    /// </summary>
    public void CloneItem(Transform parent)
    {
        GameObject dupSharedRoot = Instantiate(m_SharedRoot.gameObject) as GameObject;
        dupSharedRoot.transform.parent = parent;
        parent.GetChild(0).localScale = Vector3.one;
        parent.GetChild(0).localPosition = Vector3.zero;
        parent.GetChild(0).gameObject.SetActive(true);
        UIEventListener.Get(parent.GetChild(0).gameObject).onClick = OnStuffClick;
    }

    /// <summary>
    /// For most pages the flying object is a copy of the slot, with its cost label hidden so the
    /// count does not travel. For GemUpLv it is the existing m_MaterialUse object itself, with its
    /// Label hidden, which is why EffectQueue does not destroy it.
    /// </summary>
    private GameObject EffectCloneItem(Transform parent, int effectIndex)
    {
        GameObject dupSharedRoot = null;
        if (mActionType != ActionType.GemUpLv)
        {
            dupSharedRoot = ComponentToolkit.Copy(parent.gameObject);
            dupSharedRoot.transform.GetChild(0).Find("m_Consume").gameObject.SetActive(false);
        }
        else
        {
            dupSharedRoot = m_GemUpGradeRoot.m_MaterialUse[effectIndex].gameObject;
            dupSharedRoot.transform.Find("Label").gameObject.SetActive(false);
        }
        return dupSharedRoot;
    }

    /// <summary>
    /// Looks up the dictionary text for the key and wraps it at DESCRIPTION_WIDTH, using "..."
    /// where it cuts.
    /// </summary>
    public string GetDescriptionString(int key)
    {
        string des = Strings.LookUpDictionary(key);
        return Strings.WrapString(des, DESCRIPTION_WIDTH, "...");
    }

    /// <summary>
    /// Checks whether the player has the materials and coins for the given compose ID of the
    /// equipment. A null equipment gives empty arrays of 4 and 5 slots, 0 coins and false.
    /// Otherwise CheckCompose fills the needed items and coins, and only if it succeeds does
    /// GetComposeCost turn them into the cost list and final coin amount, which can still make the
    /// result false.
    /// </summary>
    public static bool CheckEquipCompose(BagData.Item equip, out BagData.Item[] items,out BagData.Item[] cost,out int coin, int composeIndex = 0)
    {
        if (equip == null)
        {
            items = new BagData.Item[4];
            cost = new BagData.Item[5];
            coin = 0;
            return false;
        }
        int cid = equip.mItemData.composeID[composeIndex];
        bool isHaveStuff = HeroToolkit.CheckCompose(cid, out items, out coin);
        if (isHaveStuff)
        {
            isHaveStuff =  HeroToolkit.GetComposeCost(items, coin, out cost, out coin);
        }
        else
        {
            cost = new BagData.Item[5];
        }
        return isHaveStuff;
    }

    /// <summary>
    /// Packs the non-null materials into consecutive slots. For example, 12 needed items with 20
    /// owned give 5 icons of 2 each, and the shown stock starts at 20 − 12 % 5 = 18. The five
    /// arrivals then show 16, 14, 12, 10 and 8, which is 20 − 12.
    /// </summary>
    public void SetHeroUpGradeCost()
    {
        int index = 0;
        BagData.Item[] items = mUpgradeCompose.mStuff;
        for (int i = 0; i < items.Length; ++i)
        {
            if (items[i] != null)
            {
                mTabCount[index] = Mathf.Min((int)items[i].count, IconCount);
                mTabLeftUnit[index] = mTabCount[index] != 0 ? (int)items[i].count / mTabCount[index] : 0;
                if (mTabCount[index] != 0)
                {
                    mTabLeftCost[index] = BagData.Instance.CountItem(items[i].ID) - (int)items[i].count % mTabCount[index];
                }
                mEffectCount[index] = (int)items[i].count;
                index++;
            }
        }

        SetCoinsConsume(mUpgradeCompose.mCoin);
    }

    /// <summary>
    /// For HeroUpGrade it keeps the hero and a copy of its first fight attributes, so the destroy
    /// handler can show what changed. Other actions cache the stored equipment. Both must be in
    /// place before mUpgradeCompose.Init runs.
    /// </summary>
    void InitHeroUpGradeInfo()
    {
        if (mActionType == ActionType.HeroUpGrade)
        {
            mHero = UIStat.Instance.GetValue<ActorData>(HEROINFO);
            mHeroFightAtt = mHero.mFightAttributeList[0].Copy();
        }
        else
        {
            mCacheEquip = DataManager.Instance.mWindowData.GetValue<BagData.Item>(EQUIPINFO);
        }

        mUpgradeCompose.Init();
    }

    /// <summary>
    /// Unlike SetHeroUpGradeCost, slots keep their own indices here. In one-key mode the icon count
    /// follows the number of levels, mMaxLvUpCount. For example, 30 needed items over 3 levels give
    /// 3 icons of 10 each, and the first shown stock is the owned count minus 30 % 3 = 0.
    /// </summary>
    public void SetEquipLvUpCostInfo()
    {
        for (int i = 0; i < mLvUp.mStuff.Length; i++)
        {
            if (mLvUp.mStuff[i] != null)
            {
                mTabCount[i] = Mathf.Min((int)mLvUp.mStuff[i].count, IconCount);
                mEffectCount[i] = (int)mLvUp.mStuff[i].count;
                if (mLvUp.m_EquipOneKey.value)
                {
                    mTabCount[i] = Mathf.Min(mLvUp.mMaxLvUpCount, IconCount);
                }
                mTabLeftUnit[i] = mTabCount[i] != 0 ? mEffectCount[i] / mTabCount[i] : 0;
                mTabLeftCost[i] = mTabCount[i] != 0 ? BagData.Instance.CountItem(mLvUp.mStuff[i].ID) - mEffectCount[i] % mTabCount[i] : 0;
            }
        }
        SetCoinsConsume(mLvUp.mCost);
    }

    /// <summary>
    /// On success it locks the page and the close button and plays one effect run per level gained,
    /// at most IconCount. On failure it only turns the grid's slider back on if it is off.
    /// </summary>
    public void OnEquipLvUp(int errorcode, object content)
    {
        if (errorcode == 0)
        {
            IsEquipUpGradeCompose = true;
            mBtnMainClose.GetComponent<BoxCollider>().enabled = false;
            mLvUp.EnableBoxColider(false);
            mLvUpCount = mLvUp.mMaxLvUpCount;

            StartCoroutine(PlayEquipLvUpEffect(mLvUpCount));
        }
        else
        {
            if (!mGrid.ScrollView.SliderItem.enabled)
            {
                mGrid.ScrollView.SliderItem.enabled = true;
            }
        }
    }

    /// <summary>
    /// 合成成功后，返回值。设置cost的初始值，play特效
    /// </summary>
    /// <param name="errorcode"></param>
    /// <param name="content"></param>
    public void OnComposeOver(int errorcode, object content)
    {
        if (errorcode == 0)
        {
            //限制合成时操作
            IsEquipUpGradeCompose = true;
            if (mActionType == ActionType.Compose
                || mActionType == ActionType.EquipUpGrade)
            {
                EffectHandle();
            }  
            mBtnMainClose.GetComponent<BoxCollider>().enabled = false;
            mUpgradeCompose.EnableBoxColider(false);
            isCloseWindow = true;
            StartCoroutine(PlaySynthesisEffect());

            foreach (BagData.Item stuff in mUpgradeCompose.mStuff)
            {
                if (stuff && stuff.mItemData.ItemType != 7)
                    DataManager.Instance.mItemUseTable.UseItem(stuff.mItemData.ID, null, (int)stuff.count, true);
            }
            PlayerManager pm = PlayerManager.GetInstance();
            pm.mCoins = (MyInt)((int)pm.mCoins - mUpgradeCompose.mCoin);
            // mHero is only set on the hero paths; for equipment compose it may still hold a hero
            // from an earlier page.
            if (mHero != null && mHero.mStar >= GameDefines.HERO_MAX_STAR)
            {
                MsgCenter.ShowMessage(313);
            }
        }
        else
        {
            if (!mGrid.ScrollView.SliderItem.enabled)
            {
                mGrid.ScrollView.SliderItem.enabled = true;
            }
        }
    }


    /// <summary>
    /// Waits 2 s, then steps the jump stack back.
    /// </summary>
    IEnumerator WaitForWindowClose()
    {
        yield return new WaitForSeconds(2f);
        mActiveJumpWin.JumpToWindow(null, JumpType.forback);
    }

    /// <summary>
    /// On success it disables the gem button, every material slot and the close button. Only
    /// GemUpLv goes on from there: the compose effect plays when the resulting stone has item type
    /// 6, and the bag window, if it is open, scrolls to the gem.
    /// </summary>
    public void OnLevelUpGemOver(int errorcode, object context)
    {
        if (errorcode == 0)
        {
            m_GemUpGradeRoot.m_GemUpLvBtn.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < m_GemUpGradeRoot.m_Material.Length; i++)
            {
                m_GemUpGradeRoot.m_Material[i].GetComponent<BoxCollider>().enabled = false;
            }
            mBtnMainClose.GetComponent<BoxCollider>().enabled = false;
            if (mActionType == ActionType.GemUpLv)
            {
                if (m_GemUpGradeRoot.mReceiveStone.mItemData.ItemType == 6)
                {
                    StartCoroutine(PlaySynthesisEffect());
                }
                BagWindow win = WindowManager.Instance.findWindow("BagWindow") as BagWindow;

                if (win)
                {
                    win.RepositionToGemLvUp();
                }
            }
        }
    }

    /// <summary>
    /// Plays the compose effect in phases. First come the sound and the target icon, then IconCount
    /// passes of flying material icons, then for recast the rewritten attribute rows. After that
    /// come the glow effects 1071, 1072, 1073 and 1283 and the waits between them. It ends by
    /// unlocking input and either refreshing this page or navigating away, depending on whether the
    /// window was opened from another window.
    /// </summary>
    IEnumerator PlaySynthesisEffect()
    {
        // The first checks use the static mCurUpgradeType while the HeroUpGrade check uses
        // mActionType; InitWindowInfo keeps the two equal.
        if (mCurUpgradeType == ActionType.Compose || mCurUpgradeType == ActionType.EquipUpGrade)
        {
            AudioSystem.Instance.play(105, null, AudioSystem.SwitchType.Fade);

            mUpgradeCompose.m_HeroUpGradeIcon.alpha = 1;
        }
        else if (mCurUpgradeType == ActionType.GemUpLv)
        {
            if (m_GemUpGradeRoot.mReceiveStone.mItemData.ItemType == 6)
            {
                AudioSystem.Instance.play(105, null, AudioSystem.SwitchType.Fade);
            }
            m_GemUpGradeRoot.m_GemUpGradeIcon.alpha = 1;
        }
        else if (mActionType == ActionType.HeroUpGrade)
        {
            AudioSystem.Instance.play(112, null, AudioSystem.SwitchType.Fade);
            GHelper.setSprite(mUpgradeCompose.m_HeroUpGradeGradeBg, Formatter.ReflectLevelBoxSpr(mHero.mStar, true));
        }
        else if (mCurUpgradeType == ActionType.EquipRecast)
        {
            if (mCacheEquip.mItemData.ItemType == 1)
            {
                AudioSystem.Instance.play(105, null, AudioSystem.SwitchType.Fade);
            }
            m_RecastRoot.m_EquipRecastIcon.alpha = 1;
        }

        GameObject[] target = new GameObject[effectTarget.Length];

        for (int k = 0; k < effectTarget.Length; k++)
        {
            target[k] = effectTarget[k].gameObject;
        }

        List<int> flag = new List<int>();
        GameObject obj = null;
        Transform[] tran = null;
        // The flying icons need a destination (obj) and their source slots (tran), which are
        // chosen here for each kind of compose.
        if (mActionType == ActionType.HeroUpGrade
            || mActionType == ActionType.Compose
            || mActionType == ActionType.EquipUpGrade)
        {
            var tempList = new List<Transform>();

            if (mActionType == ActionType.EquipUpGrade)
            {
                obj = m_FlagIcon;
            }
            else
            {
                 obj = mUpgradeCompose.m_HeroUpGradeIcon.gameObject;
            }

            for (int i = 0; i < mUpgradeCompose.mStuff.Length; i++)
            {
                tempList.Add(mUpgradeCompose.m_HeroUpGradeUse[i]);
            }

            tran = tempList.ToArray();
        }
        else if (mActionType == ActionType.GemUpLv)
        {
            obj = m_GemUpGradeRoot.m_GemUpGradeIcon.gameObject;
            tran = m_GemUpGradeRoot.m_MaterialUse;
        }
        else if (mActionType == ActionType.EquipRecast)
        {
            obj = m_FlagIcon;
            tran = m_RecastRoot.m_EquipRecastItem;
        }
        // Each pass visits every source slot once in random order: indices are drawn again until
        // an unused one comes up. A slot flies an icon in passes 1 to mTabCount of that slot. For
        // example, counts {5, 3} launch both slots in passes 1 to 3 and only slot 0 in passes 4
        // and 5.
        for (int i = 1; i <= IconCount; i++)
        {
            for (int j = 0; j < tran.Length; j++)
            {
                int mark = 0;
                do
                {
                    mark = GRandom.rand(0, tran.Length);
                } while (flag.Contains(mark));

                flag.Add(mark);

                if (mTabCount[mark] - i >= 0)
                {
                    GameObject dupObj = EffectCloneItem(tran[mark], mark);

                    StartCoroutine(EffectQueue(dupObj, obj.transform, tran[mark], IconCount, mark));
                    // The wait only follows a launch, so slots with nothing left cost no time.
                    yield return new WaitForSeconds(iconInterval);
                }
            }
            flag.Clear();
        }

        // Builds one coloured line per attribute, in the order of the attribute dictionary. An
        // attribute counts as important for the equipment's first role type gets the highlight
        // colour, the others gray. Row i then shows line i.
        if (mCurUpgradeType == ActionType.EquipRecast)
        {
            int selectcount = 0;
            string[] attinfos = new string[m_RecastRoot.m_EquipRecastContent.Length];
            TweenCtrl[] tween = new TweenCtrl[m_RecastRoot.m_EquipRecastContent.Length];
            foreach (var attkey in mCacheEquip.mEquipData.attrs.Values)
            {
                if (m_RecastRoot.IsImportanceAttr((int)attkey.attr, mCacheEquip.mEquipData.mEnchantSorce.roleType[0]))
                {
                    attinfos[selectcount] = string.Format(GameDefines.output_HighlightColor + "{0}:[-]" + GameDefines.output_attrcolor + "+{1}", Strings.LookUpDictionary((int)attkey.attr), (Formatter.FormatAttValue(attkey.attr, (float)attkey.val)));

                }
                else
                {
                    attinfos[selectcount] = string.Format(GameDefines.output_GrayColor + "{0}:[-]" + GameDefines.output_attrcolor + "+{1}", Strings.LookUpDictionary((int)attkey.attr), (Formatter.FormatAttValue(attkey.attr, (float)attkey.val)));
                }
                selectcount++;
            }

            for (int i = 0; i < m_RecastRoot.m_EquipRecastContent.Length; ++i)
            {
                if (m_RecastRoot.m_EquipRecastContent[i].gameObject.activeSelf)
                {
                    // Only rows whose checkmark is off are rerolled: each of their tweens plays,
                    // and the new text replaces the old after 0.15 s.
                    if (!m_RecastRoot.m_RecastCheckmark[i].value)
                    {
                        var jtween = m_RecastRoot.m_EquipRecastContent[i].GetComponents<TweenCtrl>();
                        if (jtween != null)
                        {
                            for (int j = 0; j < jtween.Length; ++j)
                            {
                                jtween[j].Play(new TweenCtrl.PlayMode[1]);
                                yield return new WaitForSeconds(0.15f);
                                m_RecastRoot.m_EquipRecastContent[i].text = attinfos[i] != null ? attinfos[i] : string.Empty;
                            }
                        }
                    }
                    yield return new WaitForSeconds(0.03f);

                    // Rows that have not reached totalCheckMarkCount show their add label and play
                    // its tween forward.
                    if(m_RecastRoot.mCheckMarkCount[i] < m_RecastRoot.totalCheckMarkCount)
                    {    
                        m_RecastRoot.m_AddLabel[i].gameObject.SetActive(true);
                        tween[i] = m_RecastRoot.m_AddLabel[i].gameObject.GetComponent<TweenCtrl>();
                        if (tween[i])
                        {
                            tween[i].PlayForward();
                        }
                    }                   
                }
            }
        }

        yield return new WaitForSeconds(DelayTime);

        // Recast skips effect 1071 and the later glow; the other pages restart 1071 on every
        // effect target.
        if (mCurUpgradeType != ActionType.EquipRecast)
        {
            for (int i = 0; i < mlvEffects.Length; i++)
            {
                if (mlvEffects[i] != null)
                {
                    EffectManager.Instance.stop(mlvEffects[i]);
                }
            }
            mlvEffects = EffectManager.Instance.play(1071, null, target);
            yield return new WaitForSeconds(DelayTime * IconCount / factor);
        }

        Effect tempEffect2 = null;
        if (mCurUpgradeType == ActionType.GemUpLv)
        {
            tempEffect2 = EffectManager.Instance.play(1073, null, obj);
        }
        else if (mCurUpgradeType != ActionType.EquipRecast)
        {
            tempEffect2 = EffectManager.Instance.play(1072, null, obj);
            if (mCurUpgradeType == ActionType.EquipUpGrade || mCurUpgradeType == ActionType.HeroUpGrade)
            {
                mEffect = EffectManager.Instance.play(1283, null, obj);
            }
        }
        if (mCurUpgradeType == ActionType.Compose)
        {
            mUpgradeCompose.m_HeroUpGradeIcon.alpha = 1;
        }
        else if (mCurUpgradeType == ActionType.GemUpLv)
        {
            m_GemUpGradeRoot.m_GemUpGradeIcon.alpha = 1;
            IsEquipUpGradeCompose = false;
        }

        if (mCurUpgradeType != ActionType.EquipRecast)
        {
            if (mCurUpgradeType == ActionType.GemUpLv)
            {
                yield return new WaitForSeconds(GemLvUpStaytime);
            }
            else
            {
                yield return new WaitForSeconds(effectStayTime);
            }
            EffectManager.Instance.stop(mlvEffects);
            EffectManager.Instance.stop(tempEffect2);
        }

        // With close_Synsesis at 1, this waits 0.5 s before stopping the extra effect 1283.
        yield return new WaitForSeconds(close_Synsesis / 2);
        if (mEffect != null)
        {
            mEffect.stop();
            mEffect = null;
        }

        // Recast stays on its page: its buttons and the close button come back, the info is
        // redrawn from the cached equipment, and after DelayTime the item and checkmark colliders
        // are turned on again for the visible rows.
        if (mActionType == ActionType.EquipRecast)
        {
            IsEquipUpGradeCompose = false;
            m_RecastRoot.m_RecastBtn.GetComponent<BoxCollider>().enabled = true;
            m_RecastRoot.m_RecastTenTimesBtn.GetComponent<BoxCollider>().enabled = true;
            mBtnMainClose.GetComponent<BoxCollider>().enabled = true;
            m_RecastRoot.ShowEquipRecastInfo(mCacheEquip);
            if (!mGrid.ScrollView.SliderItem.enabled)
            {
                mGrid.ScrollView.SliderItem.enabled = true;
            }
            yield return new WaitForSeconds(DelayTime);
            for (int i = 0; i < m_RecastRoot.m_EquipRecastItem.Length; i++)
            {
                if (m_RecastRoot.m_EquipRecastItem[i].gameObject.activeSelf)
                {
                    m_RecastRoot.m_EquipRecastItem[i].GetChild(0).GetComponent<BoxCollider>().enabled = true;
                    m_RecastRoot.m_RecastCheckmark[i].GetComponent<BoxCollider>().enabled = true;
                }
            }
            updateEquipInfo(false);
        }
        else
        {
            mBtnMainClose.GetComponent<BoxCollider>().enabled = true;
            // With a named opener the window stays open. After an upgrade the equipment is checked
            // again: if it can now level up, the Equip page opens; otherwise another candidate is
            // searched for, and the empty tip shows when there is none.
            if (!String.IsNullOrEmpty(mLastWindowName))
            {
                if (mCurUpgradeType == ActionType.EquipUpGrade)
                {
                    updateEquipInfo(true);
                    if (CheckEquipLvUp(mCacheEquip))
                    {
                        UIStat.Instance.SetValue<int>(ACTIONTYPE_NAME, (int)ActionType.Equip);
                        InitWindowInfo();
                    }
                    else
                    {
                        // ChooseDefaultEquipInfo switches on mActionType, so setting Equip first
                        // makes it look for equipment to level before equipment to upgrade.
                        mActionType = ActionType.Equip;
                        BagData.Item equipinfo = ChooseDefaultEquipInfo(out mActionType, true);
                        if (equipinfo)
                        {
                            ResetEquipInfo(equipinfo);
                            InitWindowInfo();
                        }
                        else
                        {
                            if (mGrid.mCurTarget)
                            {
                                HeroShowGridItem item = mGrid.mCurTarget as HeroShowGridItem;
                                item.mIndTooltipPoint.gameObject.SetActive(false);
                            }

                            mTxtTip.gameObject.SetActive(true);
                            m_HeroUpGradeRoot.gameObject.SetActive(false);
                            m_UseGold.gameObject.SetActive(false);
                        }
                    }
                }

                if (!mGrid.ScrollView.SliderItem.enabled)
                {
                    mGrid.ScrollView.SliderItem.enabled = true;
                }
                IsEquipUpGradeCompose = false;
                mUpgradeCompose.EnableBoxColider(true);
            }
            else
            {
                // Without a named opener the window leaves. From chat it steps back first. A gem
                // level-up on equipment a hero still wears goes back through BtnMainClose_Click to
                // the inlay page; otherwise the gem plan window is closed and the jump stack steps
                // back.
                IsEquipUpGradeCompose = false;
                if (mActiveJumpWin.mPrevSelectWin.SelfName.Equals("ChatWindow"))
                {
                    mActiveJumpWin.JumpToWindow(null, JumpType.forback);
                }
                bool needreturn = true;
                if (mCurUpgradeType == ActionType.GemUpLv)
                {
                    for (int i = 0; i < uplvEffects.Count; i++)
                    {
                        if (uplvEffects[i] != null)
                        {
                            uplvEffects[i].stop();
                        }
                    }
                    uplvEffects.Clear();
                    m_GemUpGradeRoot.m_GemUpLvBtn.GetComponent<BoxCollider>().enabled = true;

                    BagData.Item equipinfo = UIStat.Instance.GetValue<BagData.Item>(UpGradeWindow.EQUIPINFO);
                    if (null != equipinfo && null != equipinfo.mCarrier)
                    {
                        needreturn = false;
                        BtnMainClose_Click(null);
                    }
                }

                if (needreturn)
                {
                    GemPlanWindow win = WindowManager.Instance.findWindow("GemPlanWindow") as GemPlanWindow;
                    if (null != win)
                    {
                        WindowManager.Instance.closeWindow("GemPlanWindow");
                    }
                    mActiveJumpWin.RemoveWinFromSequence("GemPlanWindow");
                    if (null == mUpgradeCompose.mEquip)
                    {
                        mActiveJumpWin.JumpToWindow(null, JumpType.forback);
                    }
                    else
                    {
                        if (mUpgradeCompose.mEquip.mItemData.ItemType != 7)
                        {
                            mActiveJumpWin.JumpToWindow(null, JumpType.forback);
                        }
                        else
                        {
                            // A type 7 item resolves its first compose ID to the Compose row's
                            // result, then to the CittaBase row's composeHero. That hero ID is
                            // recorded locally, and the hero detail opens for it.
                            int goods = mUpgradeCompose.mEquip.mItemData.composeID[0];
                            int composeID = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Compose>(goods).resultID;
                            ElviTix.TableUtility.CittaBase citta = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.CittaBase>(composeID);
                            int heroID = citta.composeHero;
                            RecordManager.Instance.LocalUserDataTable.SetInt(FB_COMPLETE_KEY, heroID);
                            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(heroID);
                            if (hero != null)
                            {
                                HeroManager.NotifyHeroChanged(hero, HeroDataType.citta_compose);
                            }
                            HeroDetailWindow.ShowHeroDetail(hero, JumpType.exchange);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs once per icon arrival. It finds the slot's cost label (m_Consume under the first child,
    /// or Label for gems) and, while stock remains, shows stock minus one unit over the full need
    /// before lowering the stock. The gold labels go down by one coin share, on the recast label
    /// for EquipRecast and on the main gold label when it is active.
    /// </summary>
    private void UpdateConsumeInfo(Transform parent, int effectIndex)
    {
        UILabel itemLabel = null;
        if (mActionType != ActionType.GemUpLv)
        {
            itemLabel = parent.GetChild(0).Find("m_Consume").GetComponent<UILabel>();
        }
        else
        {
            itemLabel = parent.Find("Label").GetComponent<UILabel>();
        }
        int currentLeft = mTabLeftCost[effectIndex];

        if (currentLeft > 0)
        {
            itemLabel.text = string.Format(Formatter.ConsumeFormat(currentLeft - mTabLeftUnit[effectIndex],
                mEffectCount[effectIndex]), currentLeft - mTabLeftUnit[effectIndex], mEffectCount[effectIndex]);
        }
        mTabLeftCost[effectIndex] -= mTabLeftUnit[effectIndex];

        if (mActionType == ActionType.EquipRecast)
        {
            mCost = m_RecastRoot.mRecastMoney;
            m_RecastRoot.m_RecastUseGold.GetChild(0).GetComponent<UILabel>().text = string.Format(Formatter.ConsumeFormat(mBaseMoney - mMoneyDecr,
                            mCost), (mBaseMoney - mMoneyDecr), mCost);
            mBaseMoney -= mMoneyDecr;
        }
        if (mActionType != ActionType.HeroUpLv && mActionType != ActionType.GemUpLv && m_TxtUseGold.gameObject.activeSelf)
        {
            m_TxtUseGold.text = string.Format(Formatter.ConsumeFormat(mBaseMoney - mMoneyDecr, mCost), (mBaseMoney - mMoneyDecr), mCost);
            mBaseMoney -= mMoneyDecr;
        }
       
    }

    /// <summary>
    /// Plays the trail effect 1063 on the flying object and moves it toward the target by a fixed
    /// distance per wait until it is within 1e-7. The distance is speedMax × 2, so 0.2 for slots 0
    /// and 1; slot 2 multiplies it by 1.2 and slot 3 by 1.8. On arrival it updates the counts and,
    /// for recast, the sliders, then swaps the trail for the arrival effect.
    /// </summary>
    IEnumerator EffectQueue(GameObject dupObj, Transform obj, Transform element, int loopTime, int effectIndex)
    {
        if (mActionType == ActionType.GemUpLv)
        {
            // For gems only the icon child flies, because the object is the real slot rather than
            // a copy.
            dupObj = dupObj.transform.Find("m_ItemIcon").gameObject;
        }
        var tempGuid = EffectManager.Instance.play(1063, null, dupObj);
        float temp = speedMax*2;

        if (effectIndex > 1)
        {
            temp *= effectIndex * 0.6f;
        }

        while (Vector3.Distance(dupObj.transform.position, obj.transform.position) > 1e-07f)
        {
            int step = 1;
            dupObj.transform.position = Vector3.MoveTowards(dupObj.transform.position, obj.transform.position, temp * step);
            step += 4;
            yield return new WaitForSeconds(stayTime);
        }

        if (mActionType != ActionType.GemUpLv)
        {
            dupObj.transform.GetChild(0).Find("m_FragIcon").GetComponent<UISprite>().alpha = 0;
        }
        UpdateConsumeInfo(element, effectIndex);

        if (mActionType == ActionType.EquipRecast)
        {
            for (int i = 0; i < m_RecastRoot.m_EquipRecastContent.Length; ++i)
            {
                if (m_RecastRoot.m_EquipRecastContent[i].gameObject.activeSelf)
                {
                    if (m_RecastRoot.totalCheckMarkCount != 0)
                    {
                        // Each arrival fills a row's slider to (checkmarks + accumulated effect) /
                        // total and then adds the row's final effect. For example, 2 checkmarks of
                        // 10 with nothing accumulated show 0.2 on the first arrival.
                        m_RecastRoot.m_EquipRecastSlider[i].sliderValue = (1.0f * m_RecastRoot.mCheckMarkCount[i] + m_RecastRoot.totalCheckMarkEffects[i]) / m_RecastRoot.totalCheckMarkCount;
                        m_RecastRoot.totalCheckMarkEffects[i] += m_RecastRoot.finalEffect[i];
                    }
                }
            }
        }

        EffectManager.Instance.stop(tempGuid);
        Effect tempEffect = null;
        if (!mIsOneKeyLvUp)
        {
            tempEffect = EffectManager.Instance.play(1074, null, dupObj);
        }

        if (mActionType != ActionType.GemUpLv)
        {
            // Copies are destroyed 0.2 s later. The gem object is the real slot, so it is kept and
            // only its arrival effect is stored for later cleanup.
            Destroy(dupObj, 0.2f);
        }
        else
        {
            uplvEffects.Add(tempEffect);
        }
    }

    /// <summary>
    /// Starts one PlayUpGradeEffect run per level, spaced by iconInterval and capped at IconCount:
    /// 3 levels give 3 runs and 8 give 5. After ShowUpdateTime it unlocks the page, refreshes the
    /// equipment for Equip, and stops the effects the runs collected.
    /// </summary>
    IEnumerator PlayEquipLvUpEffect(int leftCount)
    {
        int offset = Mathf.Min(leftCount, IconCount);
        for(int k = 0; k < offset; k++)
        {
            StartCoroutine(PlayUpGradeEffect());
            yield return new WaitForSeconds(iconInterval);
        }
        yield return new WaitForSeconds(ShowUpdateTime);
        if (!mGrid.ScrollView.SliderItem.enabled)
        {
            mGrid.ScrollView.SliderItem.enabled = true;
        }
        mLvUp.EnableBoxColider(true);
        if (mActionType == ActionType.Equip)
        {
            updateEquipInfo(false);
            mLvUp.UpdateEquipLvUpInfo(false);
        }
        mBtnMainClose.GetComponent<BoxCollider>().enabled = true;
        IsEquipUpGradeCompose = false;
        for (int i = 0;i < mLvUpEffects.Count ;i++ )
        {
            Effect tempEffect = mLvUpEffects[i];
            EffectManager.Instance.stop(tempEffect);
        }
        mLvUpEffects.Clear();
    }

    /// <summary>
    /// Plays one level's worth of flying materials and glows. For Equip and Enchant it gathers up
    /// to three material slots that have children, picks the sound, and flies icons for IconCount
    /// passes, or one pass in one-key mode. It then plays the level glow and adds its effect to
    /// mLvUpEffects.
    /// </summary>
    IEnumerator PlayUpGradeEffect()
    {
        GameObject[] target = new GameObject[effectTarget.Length];
        mIsOneKeyLvUp = mActionType == ActionType.Equip && mLvUp.m_EquipOneKey.value;
        Transform[] stuffs = new Transform[3];
        GameObject obj = null;

        if (mActionType == ActionType.Equip || mActionType == ActionType.Enchant)
        {
            for (int i = 0; i < mLvUp.mTransStuffs.Length; i++)
            {
                if (mLvUp.mTransStuffs[i].childCount != 0)
                {
                    stuffs[i] = mLvUp.mTransStuffs[i];
                }
            }
            obj = m_FlagIcon;
            for (int k = 0; k < effectTarget.Length; k++)
            {
                target[k] = effectTarget[k].gameObject;
            }
        }

        if (mActionType == ActionType.Enchant)
        {
            if (mIsEnchantSuccess)
            {
                AudioSystem.Instance.play(109, null, AudioSystem.SwitchType.Fade);
            }
            else
            {
                AudioSystem.Instance.play(111, null, AudioSystem.SwitchType.Fade);
            }
        }
        else if (mActionType == ActionType.Equip)
        {
            AudioSystem.Instance.play(108, null, AudioSystem.SwitchType.Fade);
        }
        else
        {
            AudioSystem.Instance.play(113, null, AudioSystem.SwitchType.Fade);
        }

        int loopCount = IconCount;
        if (mIsOneKeyLvUp)
        {
            loopCount = 1;
        }

        for (int i = 1; i <= loopCount; i++)
        {
            // The loop ends at the first slot without children, so no slot after that one flies.
            for (int j = 0; j < stuffs.Length && stuffs[j] != null; j++)
            {
                if (mTabCount[j] - i >= 0)
                {
                    GameObject dupObj = EffectCloneItem(stuffs[j], j);

                    StartCoroutine(EffectQueue(dupObj, obj.transform, stuffs[j], IconCount, j));
                    yield return new WaitForSeconds(iconInterval);
                }

                // The runs share mTabCount, so lowering slot 1 here limits the later runs. For
                // example, with slot 1 at 3 in one-key mode, runs 1 to 3 each fly one icon (3, 2,
                // 1 left) and a fourth run would fly none.
                if (j == 1 && mActionType == ActionType.Equip)
                {
                    mTabCount[j]--;
                }
            }
        }

        yield return new WaitForSeconds(DelayTime);

        for (int i = 0; i < mlvEffects.Length; i++)
        {
            if (mlvEffects[i] != null)
            {
                EffectManager.Instance.stop(mlvEffects[i]);
            }
        }

        Effect tempEffect = null;
        mlvEffects = EffectManager.Instance.play(1071, null, target);
        if (mActionType == ActionType.Enchant)
        {
            if (mIsEnchantSuccess)
            {
                tempEffect = EffectManager.Instance.play(1133, null, obj);
            }
            else
            {
                tempEffect = EffectManager.Instance.play(1134, null, obj);
            }
        }
        else
        {
            tempEffect = EffectManager.Instance.play(1076, null, obj);
        }
        mLvUpEffects.Add(tempEffect);

        yield return new WaitForSeconds(DelayTime);

        EffectManager.Instance.stop(mlvEffects);
        // After a failed enchant, the stock and the coin shares are counted again from the enchant
        // table, so the next try starts from the current bag. Other non-Equip pages without a
        // named opener step back.
        if (mActionType != ActionType.Equip)
        {
            if (mActionType == ActionType.Enchant && !mIsEnchantSuccess)
            {
                ElviTix.TableUtility.EquipEnchant enchant = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.EquipEnchant>(mCacheEquip.mEquipData.enchantID);
                mTabLeftCost[0] = BagData.Instance.CountItem(enchant.itemID) - enchant.itemCount % mTabLeftUnit[0];
                SetCoinsConsume(enchant.coin);
            }
            else if (string.IsNullOrEmpty(mLastWindowName))
            {
                mActiveJumpWin.JumpToWindow(null, JumpType.forback);
            }
        }
    }

    /// <summary>
    /// On destroy, a hero upgrade sends the attribute changes to the hero detail window. A hero
    /// level-up with the window scaled to zero starts that window's HeroLevelUp coroutine at this
    /// position. On focus, the toggle gating runs again if this window is current. On creation, the
    /// instance is registered. Every event returns true.
    /// </summary>
    protected override bool OnWindowEvent(WindowEvent e)
    {
        switch (e)
        {
            case WindowEvent.onDestroy:
                {
                    //升阶英雄列表里的属性数值对比
                    if (isCloseWindow && mActionType == ActionType.HeroUpGrade)
                    {
                        Dictionary<int, float> sendAttrChange = HeroDetailWindow.CompareAttributeChange(this.mHero, this.mHeroFightAtt);
                        HeroDetailWindow win = WindowManager.Instance.findWindow("HeroDetailWindow") as HeroDetailWindow;
                        if (null != win)
                        {
                            win.UpdateHeroUpGradeInfo(sendAttrChange);
                        }
                    }

                    if (isCloseWindow && mCurUpgradeType == ActionType.HeroUpLv
                        && Vector3.zero == transform.localScale)
                    {
                        HeroDetailWindow win = WindowManager.Instance.findWindow("HeroDetailWindow") as HeroDetailWindow;
                        if (null != win)
                        {
                            win.StartCoroutine("HeroLevelUp", this.transform.position);
                        }
                        isCloseWindow = false;
                    }
                    s_upgradeWin = null;
                }
                break;
            case WindowEvent.onGainedFocus: 
                {
                    if(mActiveJumpWin.mCurSelectWin.SelfName == WINDOW_NAME)
                    {
                        InitFuncInfo();
                    }
                }
                break;
            case WindowEvent.onCreated:
                {
                    s_upgradeWin = this;
                }
                break;
        }

        return true;
    }

    private void onRoundOver(TweenCtrl.PlayMode mode, bool complete)
    {
        if (complete)
        {
            mRoundTween.onFinished = null;
            ShowTweenEffect(mCurUpgradeType);
        }
    }
    /// <summary>
    /// Does nothing until mTweenScale is set; otherwise it stops both tweens and shows the scale
    /// sprite at full alpha.
    /// </summary>
    private void EffectHandle()
    {
        if (null == mTweenScale)
        {
            return;
        }
        mTweenScale.enabled = false;
        mTweenAlpha.enabled = false;
        mScaleSprite.alpha = 1f;
        mTransTweenScale.gameObject.SetActive(true);
    }
    /// <summary>
    /// On success it locks the recast buttons, the close button and every visible item and
    /// checkmark. On the recast page it finds the equipment by the reply's client unique ID; for
    /// item type 1 it resets the slider accumulators and starts the effect, which unlocks
    /// everything again at its end.
    /// </summary>
    public void EquipRecastOver(int errorcode, object context)
    {
        if (errorcode == 0)
        {
            m_RecastRoot.m_RecastBtn.GetComponent<BoxCollider>().enabled = false;
            m_RecastRoot.m_RecastTenTimesBtn.GetComponent<BoxCollider>().enabled = false;
            mBtnMainClose.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < m_RecastRoot.m_EquipRecastItem.Length;i++)
            {
                if (m_RecastRoot.m_EquipRecastItem[i].gameObject.activeSelf)
                {
                    m_RecastRoot.m_EquipRecastItem[i].GetChild(0).GetComponent<BoxCollider>().enabled = false;
                    m_RecastRoot.m_RecastCheckmark[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
            if (mActionType == ActionType.EquipRecast)
            {
                var temp = context as SCEquipRecast;
                var equipInfo = temp.equip;
                BagData.Item equip = BagData.Instance.FindEquipmentByUniqueID(equipInfo.idForClient);
                if (equip.mItemData.ItemType == 1)
                {
                    m_RecastRoot.totalCheckMarkEffects = new float[m_RecastRoot.m_EquipRecastContent.Length];
                    StartCoroutine(PlaySynthesisEffect());
                }
            }
        }
        else
        {
            if (!mGrid.ScrollView.SliderItem.enabled)
            {
                mGrid.ScrollView.SliderItem.enabled = true;
            }
        }
    }

    /// <summary>
    /// check whether the equip can comsume synthesis
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static bool CheckEquipCanLvUp(BagData.Item equip)
    {
        if (!PlayerManager.GetInstance().HasAnyFunc(1024u))
        {
            return false;
        }

        ElviTix.TableUtility.EquipmentLevelUp element = null;
        int lColornum = 0;
        int tableStrength = 0;

        if (equip.mEquipData.lv >= (int)PlayerManager.GetInstance().mLevel)
        {
            return false;
        }

        if (equip.mEquipData.lv == equip.mEquipData.mEnchantSorce.orginStar)
        {
            return false;
        }

        element = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.EquipmentLevelUp>(equip.mEquipData.lv);
        if (element == null)
        {
            return false;
        }

        lColornum = element.itemCount;

        tableStrength = element.strength;
        //查找强化石数量是否满足
        if ((int)PlayerManager.GetInstance().mCoins < tableStrength || BagData.Instance.CountItem(element.itemID) < lColornum)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// check whether the equip can be upgraded
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static bool CheckEquipCanUpgrade(BagData.Item equip)
    {
        int cost = 0;
        BagData.Item[] stuffItems = null;
        BagData.Item[] costItems = null;
        if (!PlayerManager.GetInstance().HasAnyFunc(1024u))
        {
            return false;
        }
        if (equip.mEquipData.lv != equip.mEquipData.mEnchantSorce.orginStar)
        {
            return false;
        }
        int maxupgraemark = (int)PlayerManager.GetInstance().mLevel;
        if (equip.mEquipData.lv > maxupgraemark)
        {
            return false;
        }

        for (int i = 0; i < equip.mItemData.composeID.Length;i++ )
        {
            if(equip.mItemData.composeID[i] == 0)
            {
                continue;
            }
            bool isHaveStuff = CheckEquipCompose(equip,out stuffItems,out costItems,out cost, i);
            if (isHaveStuff)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// check whether the equip can be upgraded by the composeindex
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static bool CheckEquipCanUpgrade(BagData.Item equip,int composeindex)
    {
        int cost = 0;
        BagData.Item[] stuffItems = null;
        BagData.Item[] costItems = null;
        if (!PlayerManager.GetInstance().HasAnyFunc(1024u))
        {
            return false;
        }
        if (equip.mEquipData.lv != equip.mEquipData.mEnchantSorce.orginStar)
        {
            return false;
        }
        int maxupgraemark = (int)PlayerManager.GetInstance().mLevel;
     
        if (equip.mEquipData.lv > maxupgraemark)
        {
            return false;
        }

        if (equip.mItemData.composeID[composeindex] == 0)
        {
            return false;
        }
        return CheckEquipCompose(equip, out stuffItems, out costItems, out cost, composeindex);
    }

    /// <summary>
    /// True when any gem hole is non-zero, filled or not; no function check.
    /// </summary>
    public static bool CheckEquipHasGemHoles(BagData.Item equip)
    {
        for (int i = 0; i < equip.mEquipData.mEnchantSorce.gemHoles.Length; ++i)
        {
            if (equip.mEquipData.mEnchantSorce.gemHoles[i] != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True when the function is open and some non-zero hole has an empty slot. gemSlotList is read
    /// at the same indices as gemHoles.
    /// </summary>
    public static bool CheckEquipGemInlay(BagData.Item equip)
    {
        if (!PlayerManager.GetInstance().HasAnyFunc(4096u))
        {
            return false;
        }

        for (int i = 0; i < equip.mEquipData.mEnchantSorce.gemHoles.Length; ++i)
        {
            if (null == equip.mEquipData.gemSlotList[i]
                && equip.mEquipData.mEnchantSorce.gemHoles[i] != 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Gathers every item from the item use table, keeps the gems with GemFilter(0), then for each
    /// empty open hole filters by that hole's value. It returns true at the first hole some owned
    /// gem fits.
    /// </summary>
    public static bool CheckEquipCanGemInlay(BagData.Item equip)
    {
        if (!PlayerManager.GetInstance().HasAnyFunc(4096u))
        {
            return false;
        }

        List<BagData.Item> itemList = new List<BagData.Item>();
        foreach(var itemValList in DataManager.Instance.mItemUseTable.mItemListDic.Values)
        {
            itemList.AddRange(itemValList);
        }
        List<BagData.Item> tempItemList = null;
        var filter = new GemFilter(0);
        tempItemList = Filter<BagData.Item>.FilterTargets(itemList, new Filter<BagData.Item>[] { filter });

        for (int i = 0; i < equip.mEquipData.mEnchantSorce.gemHoles.Length; ++i)
        {
            if (null == equip.mEquipData.gemSlotList[i]
                && equip.mEquipData.mEnchantSorce.gemHoles[i] != 0)
            {
                filter = new GemFilter(equip.mEquipData.mEnchantSorce.gemHoles[i]);
                var res = Filter<BagData.Item>.FilterTargets(tempItemList, new Filter<BagData.Item>[] { filter });
                if (res.Count != 0)
                {
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// 是否存在可以替代的宝石
    /// </summary>
    /// <param name="equip"></param>
    /// <returns></returns>
    public static int[] CheckEquipGemCanReplace(BagData.Item equip)
    {
        int[] replacegems;
        replacegems = new int[equip.mEquipData.mEnchantSorce.gemHoles.Length];
        if (!PlayerManager.GetInstance().HasAnyFunc(4096u) || equip.mCarrier == null)
        {
            return replacegems;
        }
        List<BagData.Item> itemList = new List<BagData.Item>();
        foreach (var itemValList in DataManager.Instance.mItemUseTable.mItemListDic.Values)
        {
            itemList.AddRange(itemValList);
        }
        List<BagData.Item> tempItemList = null;
        var filter = new GemFilter(0);
        tempItemList = Filter<BagData.Item>.FilterTargets(itemList, new Filter<BagData.Item>[] { filter });

        for (int i = 0; i < equip.mEquipData.mEnchantSorce.gemHoles.Length; ++i)
        {
            if (null != equip.mEquipData.gemSlotList[i])
            {
                filter = new GemFilter(equip.mEquipData.mEnchantSorce.gemHoles[i]);
                var res = Filter<BagData.Item>.FilterTargets(tempItemList, new Filter<BagData.Item>[] { filter });
                if (res.Count != 0)
                {
                    res.Sort(new GemLvCompare());
                    for (int j = 0; j < res.Count; j++)
                    {
                        if (res[j].gemLevel >  equip.mEquipData.gemSlotList[i].gemLevel
                            && (int)PlayerManager.GetInstance().mLevel >=  res[j].mTableData.allowLevel)
                        {
                            replacegems[i] = res[j].ID;
                            break;
                        }
                    }
                }
            }
        }

        return replacegems;
    }

    /// <summary>
    /// Sorts higher gemLevel first.
    /// </summary>
    private class GemLvCompare : IComparer<BagData.Item>
    {
        public int Compare(BagData.Item item1, BagData.Item item2)
        {
            return item1.gemLevel <= item2.gemLevel ? 1 : -1;
        }
    }

    /// <summary>
    /// True when any held equipment of any hero in HeroManager's bag passes CheckEquipCanLvUp.
    /// </summary>
    public static bool CheckHeroEquipsLvUp()
    {
        if (!PlayerManager.GetInstance().HasAnyFunc(1024u))
        {
            return false;
        }

        bool result = false;
        foreach (ActorData ad in HeroManager.GetInstance().mHeroDic.Values)
        {
            if (HeroManager.GetInstance().bag.Contains(ad.mHeroID))
            {
                for (int i = 0; i < ad.mHoldEquipArr.Length; i++)
                {
                    if (ad.mHoldEquipArr[i] != null)
                    {
                        result = CheckEquipCanLvUp(ad.mHoldEquipArr[i]);

                        if (result)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True when any held equipment of any hero in HeroManager's bag passes CheckEquipCanUpgrade.
    /// </summary>
    public static bool CheckHeroEquipsUpgrade()
    {
        if (!PlayerManager.GetInstance().HasAnyFunc(1024u))
        {
            return false;
        }

        bool result = false; 
        foreach (ActorData ad in HeroManager.GetInstance().mHeroDic.Values)
        {
            if (HeroManager.GetInstance().bag.Contains(ad.mHeroID))
            {
                for (int i = 0; i < ad.mHoldEquipArr.Length; i++)
                {
                    if (ad.mHoldEquipArr[i] != null)
                    {
                        result = CheckEquipCanUpgrade(ad.mHoldEquipArr[i]);

                        if (result)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Parses ConstString(139) into ascending level steps and returns the larger of orginStar and
    /// the first step above the current level. Past the last step it returns the smaller of
    /// orginStar and that step. For example, steps 20, 40, 60: lv 25 with orginStar 30 gives 40,
    /// and lv 65 with orginStar 80 gives 60.
    /// </summary>
    public static int GetCanLvUpMax(BagData.Item equip)
    {
        int[] jkLmt = MainToolkit.StringToIntArray(MainToolkit.ConstString(139), ',', true);
        for (int i = 0; i < jkLmt.Length; i++)
        {
            if (equip.mEquipData.lv < jkLmt[i])
            {
                return Mathf.Max(equip.mEquipData.mEnchantSorce.orginStar, jkLmt[i]);
            }
        }

        return Mathf.Min(equip.mEquipData.mEnchantSorce.orginStar, jkLmt[jkLmt.Length - 1]);
    }

    /// <summary>
    /// With no items of this ID it returns false and sets isitemnull false. Otherwise isitemnull is
    /// true and unmaxCount is the lowest equipment level, capped at player level + 1. For example,
    /// player 40 with levels 35 and 50 gives 35; with all levels above 40 it gives 41.
    /// </summary>
    public static bool GetItemHasLvCount(int id, int composeindex, out bool isitemnull, out int unmaxCount)
    {
        unmaxCount = 0;
        List<BagData.Item> equipList = BagData.Instance.GetItems(id);
        if (equipList == null || equipList.Count == 0)
        {
            isitemnull = false;
            return false;
        }
        isitemnull = true;
        int maxlevel = (int)PlayerManager.GetInstance().mLevel + 1;
        for (int i = 0; i < equipList.Count; ++i)
        {
            if (equipList[i].mEquipData.lv < maxlevel)
            {
                maxlevel = equipList[i].mEquipData.lv;
            }
        }
        unmaxCount = maxlevel;

        return true;
    }

    // Opens the window on the page of this action with no hero or item given (callers clear the
    // stored item first), so the per-action checks that need one are skipped.
    public static int ShowUpgradeWindow(ActionType action)
    {
        return ShowUpgradeWindow(action, 0, null, true);
    }

    /// <summary>
    /// Stores the action first, then checks it and stores its hero or item. It returns 0 on
    /// success, or 5004, 5242 or the max-grade or max-level codes without opening anything. If this
    /// window is already current, only the page is rebuilt; otherwise an existing instance re-runs
    /// Init and the jump stack moves forward to it.
    /// </summary>
    public static int ShowUpgradeWindow(ActionType action, int objectID, BagData.Item equip, bool isFromChat=false)
    {
        mCurUpgradeType = action;
        UIStat.Instance.SetValue<int>(UpGradeWindow.ACTIONTYPE_NAME, (int)action);
        // Chat callers skip every check and keep whatever hero or item is already stored.
        if(isFromChat)
        {
        }
        else if (action == ActionType.HeroUpGrade || action == ActionType.HeroUpLv)
        {
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(objectID);
            if (hero == null)
            {
                return 5004;
            }

            if (action == ActionType.HeroUpGrade && hero.mStar >= GameDefines.HERO_MAX_STAR)
            {
                return ERR_HERO_MAX_GRADE;
            }
            if (action == ActionType.HeroUpLv && hero.mLevel >= MainToolkit.ConstInteger(26))
            {
                return ERR_HERO_MAX_LEVEL;
            }

            UIStat.Instance.SetValue<ActorData>(UpGradeWindow.HEROINFO, hero);
        }
        else if (action == ActionType.GemUpLv)
        {
            if (null == equip)
            {
                return 5242;
            }
            UIStat.Instance.SetValue<BagData.Item>(UpGradeWindow.GEMLVUPINFO, equip);
        }
        else if (action != ActionType.None)
        {
            if (null == equip)
            {
                return 5242;
            }

            UIStat.Instance.SetValue<BagData.Item>(UpGradeWindow.EQUIPINFO, equip);
        }

        // Rebuilding in place keeps the hero list and opener mode as they are; only InitWindowInfo
        // runs.
        if(mActiveJumpWin.mCurSelectWin == s_upgradeWin && null != s_upgradeWin)
        {
            s_upgradeWin.InitWindowInfo();
        }
        else
        {
            UpGradeWindow win = WindowManager.Instance.findWindow(UpGradeWindow.WINDOW_NAME) as UpGradeWindow;
            if (win)
            {
                win.Init();
            }
            mActiveJumpWin.JumpToWindow(UpGradeWindow.WINDOW_NAME, JumpType.forward);
        }
        
        return 0;
    }

    /// <summary>
    /// A cheaper form of CheckEquipCanLvUp without the table and material checks, which also
    /// records why it failed. Equipment at orginStar gives false with reason 0; equipment at or
    /// above the player level gives ERR_COMPLETE.
    /// </summary>
    public static bool CheckEquipLvUp(BagData.Item item)
    {
        if (!PlayerManager.GetInstance().HasAnyFunc(1024u))
        {
            return false;
        }

        mChaLevelType = 0;

		if (null == item) {
			mChaLevelType = 5242;
            return false;
		}

        if (item.mEquipData.lv == item.mEquipData.mEnchantSorce.orginStar)
        {
            return false;
        }

		if(item.mEquipData.lv >= (int)PlayerManager.GetInstance().mLevel)
		{
			mChaLevelType = ERR_COMPLETE;
			return false;
		}
        return true;
    }

    /// <summary>
    /// True for equipment at orginStar that has any non-zero compose ID; unlike
    /// CheckEquipCanUpgrade it checks neither the player level nor the materials.
    /// </summary>
    public static bool CheckEquipUpgrade(BagData.Item item)
    {
        if (!PlayerManager.GetInstance().HasAnyFunc(1024u))
        {
            return false;
        }
        mChaLevelType = 0;
        if (null == item)
        {
            mChaLevelType = 5242;
            return false;
        }
        for (int i = 0; i < item.mItemData.composeID.Length; i++)
        {
            if (item.mItemData.composeID[i] == 0)
            {
                continue;
            }
            bool flag;
            flag = item.mEquipData.lv == item.mEquipData.mEnchantSorce.orginStar && 0 != item.mItemData.composeID[i];

            if (flag)
            {
                return true;
            }
        }
        return false;
    }
   

    /// <summary>
    /// Clears the reason, then answers from the item's own canGemLvUp, or false for null.
    /// </summary>
    public static bool CheckGemLevelUp(BagData.Item item)
    {
        mChaLevelType = 0;
        if (null == item)
        {
            return false;
        }
		return item.canGemLvUp;
    }

    /// <summary>
    /// Clears every grid item, adds one per hero sorted by location, and repositions with the
    /// display order. It then scrolls to the hero wearing the stored equipment, or to the first
    /// item when none is stored.
    /// </summary>
    private void InitHeroLists()
    {
        BagData.Item equipinfo = UIStat.Instance.GetValue<BagData.Item>(UpGradeWindow.EQUIPINFO);
        Filter<GridItem> filter = null;
        mGrid.DestroyItem(filter);
        List<ActorData> l = new List<ActorData>();
        l.AddRange(HeroManager.GetInstance().mHeroDic.Values);
        l.Sort(new HeroShowGridItem.HeroLocationCompare());
        foreach (ActorData hero in l)
        {
            HeroShowGridItem gridItem = mGrid.AddItem(MainToolkit.NameAs(hero.mHeroID, hero.mLevel)) as HeroShowGridItem;
            gridItem.item = hero;
        }

        mGrid.Reposition(false, new HeroShowGridItem.HeroShowCompare(), true, false);
        if (null != equipinfo)
        {
            for (int i = 0; i < mGrid.Count; ++i)
            {
                HeroShowGridItem item = mGrid.GetActiveItem(i) as HeroShowGridItem;
                if (null != item && item.item.mHeroID == equipinfo.mCarrier.mHeroID)
                {
                    mGrid.SpringItemToVisible(i, 10f);
                    break;
                }
            }
        }
        else
        {
            mGrid.SpringItemToVisible(0, 10f);
        }
    }

    /// <summary>
    /// Scans the grid's heroes and their held equipment in order. The first piece that can be
    /// worked on right now is returned at once. Failing that, the first piece that qualifies apart
    /// from materials is returned, with type set to EquipUpGrade when it came from the upgrade
    /// test. For example, on Equip a sword at orginStar without materials becomes the candidate,
    /// but a later ring that can level is returned with type Equip. Actions without a case return
    /// null.
    /// </summary>
    private BagData.Item ChooseDefaultEquipInfo(out ActionType type, bool hasUpgrade = false)
    {
        ActionType ret = mActionType;
        type = mActionType;
        BagData.Item bestCandidat = null;
        for (int i = 0; i < mGrid.Count; ++i)
        {
            HeroShowGridItem item = mGrid.GetActiveItem(i) as HeroShowGridItem;
            if (null == item)
            {
                continue;
            }

            for (int j = 0; j < item.item.mHoldEquipArr.Length; j++)
            {
                var equip = item.item.mHoldEquipArr[j];
                if (equip == null)
                {
                    continue;
                }
                switch (mActionType)
                {
                    case ActionType.Equip:
                        if (CheckEquipCanLvUp(equip))
                        {
                            mSelectEquipIdx = i;
                            return equip;
                        }

                        if (hasUpgrade && CheckEquipCanUpgrade(equip))
                        {
                            type = ActionType.EquipUpGrade;
                            mSelectEquipIdx = i;
                            return equip;
                        }

                        if (bestCandidat == null && CheckEquipLvUp(equip))
                        {
                            mSelectEquipIdx = i;
                            bestCandidat = equip;
                        }

                        if (hasUpgrade && bestCandidat == null && CheckEquipUpgrade(equip))
                        {
                            ret = ActionType.EquipUpGrade;
                            mSelectEquipIdx = i;
                            bestCandidat = equip;
                        }
						break;
                    case ActionType.EquipUpGrade:
                        if (CheckEquipCanUpgrade(equip))
                        {
                            mSelectEquipIdx = i;
                            return equip;
                        }

                        if (bestCandidat == null && CheckEquipUpgrade(equip))
                        {
                            mSelectEquipIdx = i;
                            bestCandidat = equip;
                        }
                        break;
                    case ActionType.GemInlay:
                        if (CheckEquipCanGemInlay(equip))
                        {
                            mSelectEquipIdx = i;
                            return equip;
                        }

                        if (bestCandidat == null && CheckEquipGemInlay(equip))
                        {
                            mSelectEquipIdx = i;
                            bestCandidat = equip;
                        }
                        break;
                    case ActionType.EquipRecast:
                        if (EquipRecast.CheckAnyEquipRecast(equip, true))
                        {
                            mSelectEquipIdx = i;
                            return equip;
                        }

                        if (bestCandidat == null && equip.mItemData.grade > 1)
                        {
                            mSelectEquipIdx = i;
                            bestCandidat = equip;
                        }
	                    break;
                }
            }
        }
        type = ret;
        return bestCandidat;
    }

    /// <summary>
    /// A newly joined hero gets a grid item and the list scrolls to the top. After an equipment
    /// change in hero list mode, the right side is cleared if the stored equipment is no longer
    /// worn.
    /// </summary>
    private void OnHeroDataChanged(ActorData ad, HeroDataType type)
    {
        if (type == HeroDataType.new_join)
        {
            HeroShowGridItem gridItem = mGrid.AddItem(MainToolkit.NameAs(ad.mHeroID, ad.mLevel)) as HeroShowGridItem;
            gridItem.item = ad;
            mGrid.Reposition(false, new HeroShowGridItem.HeroShowCompare(), true, false);
            mGrid.SpringItemToVisible(0, 10f);
        }
        
        if (type == HeroDataType.equip)
        {
            BagData.Item equipinfo = UIStat.Instance.GetValue<BagData.Item>(UpGradeWindow.EQUIPINFO);
            if (!string.IsNullOrEmpty(mLastWindowName) && null != equipinfo && null == equipinfo.mCarrier)
            {
                ResetRightContent();
            }
        }

    }

    /// <summary>
    /// Data change types 1019 and 1018 re-sort the grid and scroll it back to the top.
    /// </summary>
    private void onHeroListChanged(int type, object context)
    {
        if (type == 1019 || type == 1018)
        {
            mGrid.Reposition(false, new HeroShowGridItem.HeroShowCompare(), true, false);
            mGrid.SpringItemToVisible(0, 10f);
        }
    }

    /// <summary>
    /// 被合成装备升级后刷新装备显示
    /// </summary>
    private void updateEquipInfo(bool effect = false)
    {
        HeroShowGridItem item = mGrid.mCurTarget as HeroShowGridItem;
        if (null != item)
        {
            if (effect)
            {
                item.PlayEquipUpgradeEffect();
            }
            item.InitEquips();
        }
    }

    /// <summary>
    /// 显示宝物共鸣属性
    /// </summary>
    /// <param name="hero"></param>
    public void InitEquipResonate(ActorData hero)
    {
        if (null != hero)
        {
            ElviTix.TableUtility.HeroExtra herolv = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.HeroExtra>(hero.mHeroID);
            if (herolv == null)
            {
                return;
            }
            int color = hero.GetEquipmentCommonColor();
            color = color - 1;
            for (int i = 0; i < mTxtEquipResonates.Length; i++)
            {
                if (i + 1 < herolv.equipDelta.Length)
                {
                    mTxtEquipResonates[i].text = Strings.LookUpDictionary(herolv.equipDelta[i + 1]) + ":" + Formatter.FormatAttValue(
                        (HeroAttType)herolv.equipDelta[i + 1], herolv.deltaValues[i + 1]);
                }
                if (color >= (i + 1))
                {
                    mTxtEquipResonates[i].color = highlightPowerColor;
                }
                else
                {
                    mTxtEquipResonates[i].color = grayPowerColor;
                }
            }
        }
        if(!mTransGemResonateRoot.gameObject.activeSelf)
        {
            mTransGemResonateRoot.gameObject.SetActive(true);
        }
    }

    public Transform mTransGemResonateRoot;
    public UILabel[] mTxtEquipResonates;
    /// <summary>
    /// Gray at about 61% brightness for resonance steps not reached yet.
    /// </summary>
    private Color grayPowerColor = new Color(0.60784316f, 0.60784316f, 0.60784316f);
    private Color highlightPowerColor = new Color(1f, 1f, 1f);
    /// <summary>
    /// Wait in PlayEquipLvUpEffect between the last run starting and the page unlocking.
    /// </summary>
    public float ShowUpdateTime = 1.5f;
}
