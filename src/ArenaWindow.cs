/*
 * Drives the arena lobby: it shows the player's arena profile, rank, points and lineup, runs the
 * match and cancel exchange with the server, and lists claimable rewards and recent battle
 * records. StartProcess fills the labels from PlayerManager, BagData and local records and
 * registers the notifications that OnDestroy removes. The onCreated window event resyncs dan
 * attributes, and GetArenaDanInfo then fetches race info and lets SyncArenaInfo choose, from local
 * flags, which lists to reload. A match goes through SendMsgToArena, optional confirm dialogs,
 * ShowArenaMatchInfo and SendArenaOpCommand; OnArenaMatchHandle and the watchdog in Update bring
 * the lobby back to idle. The reward list and the live instance are static, so
 * HandleGetRewardRecord can refresh an open window and a reopened window can redraw from cached
 * rewards.
 */
using UnityEngine;
using System.Collections;
using obvatra;
using System;
using UModule.Net;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.Store;
using ElviTix.TableUtility;
using Newtonsoft.Json.Linq;
using ElviTix.Manager;
using static MsgTip;
public class ArenaWindow : WindowActor {
        public enum ArenaBattleState
        {
                None,
                EnterRoom,
                PayOff
        }
        /// <summary>
        /// The values double as match opcodes: arena_match is 0, the match request, and
        /// arena_cancel is 1, the cancel request. This is why SendArenaOpCommand(1) and the checks
        /// against mMatchType mix plain numbers with these members.
        /// </summary>
        public enum ArenaMatchState
        {
                arena_match,
                arena_cancel
        }
        
        /// <summary>
        /// Orders rewards for claiming. Records of different types sort by descending SortIdx, so a
        /// dan reward comes before a historical one, then a daily one, then any other type. Records
        /// of the same type sort newest recordTime first. The first element is the one
        /// UpdateRewardInfo displays and BtnPageRewardGet_Click claims.
        /// </summary>
        public class RewardCompare : IComparer<RewardRecordInfo>
        {
                public int Compare(RewardRecordInfo _x, RewardRecordInfo _y)
                {
                        // Returning 1 when x's index is lower or equal places x after y, which
                        // gives descending order. For example, DAY (2) against DAN (8) returns 1,
                        // so the DAN record sorts first.
                        if (_x.type != _y.type)
                                return (SortIdx(_x) <= SortIdx(_y)) ? 1 : -1;
                        // The same rule applies to time: an older or equal recordTime returns 1,
                        // so the latest record of a type comes first.
                        return _x.recordTime <= _y.recordTime ? 1 : -1;
                }
        }

        public const string LastTimeReplayTicks = "Arenawindow.ReplayTicks";
        private const int HttpWaitTime = 26;
        /// <summary>
        /// Goods id bought to clear the challenge cooldown, through BtnArenaReset_Click and
        /// onArenaFlushCDConfirm. A full reset of the challenge count buys goods 20 instead.
        /// </summary>
        public const int ARENA_FASTFLUSHCD_ITEMID = 21;
        public UILabel m_TxtUserName;
        public UILabel m_TxtUserLV;
        public UILabel m_TxtMyForce;
        public UILabel m_TxtArenaCoin;
        public UILabel m_TxtUsingTime;
        public UILabel m_TxtRaceTitle;              //比赛时间标题
        public UILabel m_TxtArenaRank;
        public UILabel m_TxtArenaPoints;
        public UILabel m_TxtTitle;
        public UILabel m_TxtNotice;
        public UILabel m_TxtErrorNotice;
        public TweenCtrl mTweenNotice;
        
        /// <summary>
        /// Force shown at start: the larger of the force saved under
        /// ChooseHeroWindow.LastForceTicksKey and the current fighting value. OnSetLineup compares
        /// it with the current value to decide whether to resync the max-fight attribute.
        /// </summary>
        private int m_dwForce = 0;
        /// <summary>
        /// A static flag set to 1 at the end of the start routine. Nothing in this class resets it,
        /// so it stays 1 for any later instance.
        /// </summary>
        public static int ACTION_TYPE = 0;
        public static string CLASS_NAME = "ArenaWindow";
        /// <summary>
        /// All of these static names return CLASS_NAME, so any of them gives the same lookup string
        /// for this window.
        /// </summary>
        public static string WND_NAME { get { return CLASS_NAME; } }
        public static string strName { get { return CLASS_NAME; } }
        public static string windowFlag { get { return CLASS_NAME; } }
        public static string NAME { get { return CLASS_NAME; } }
        public static string WindowId { get { return CLASS_NAME; } }
        public static string PackageName { get { return CLASS_NAME; } }
        public static string _WindowUiName { get { return CLASS_NAME; } }
        public static string StaticName { get { return CLASS_NAME; } }
        //本地记录的键
        public const string RECORD_NEED_JUMP_BACK = "Arenawindow.RECORD_NEED_JUMP_BACK";
        public const string RECORD_NEED_BACK_RECORD = "Arenawindow.RECORD_NEED_BACK_RECORD";
        public const string QUIT_FLAG_KEY = "Arenawindow.QUIT_FLAG_KEY";
        public const string LocalFightFlagKey = "Arenawindow.LocalFightFlagKey";
        public const string LocalFightRoomKey = "Arenawindow.LocalFightRoomKey";
        public const string AregionConfirmFirstFlag = "Arenawindow.AregionConfirmFirstFlag";
        public const string AlimitCountDown = "Arenawindow.AlimitCountDown";
        public const string ExchangeNumKey = "Arenawindow.ExchangeNumKey";
        public const string _secondTabKey = "Arenawindow.secondTabKey";
        public const string related = "Arenawindow.related";
        //阵容排序与类型的标记
        public const string SORT_DEFINE_MAIN = "Arenawindow.SortMain";
        public const string LESSION_ARENA = "Arenawindow.Lession";
        public bool isReplay_ = false;

        public override string SELF_CLASS_NAME {
                get {
                        return CLASS_NAME;
                }
        }
        
        public UISprite m_SprUserIcon;
        public UISprite m_SprUserBox;
        public UISprite[] mSprHeroIcon;
        public UISprite[] mSprHeroBox;
    
        public UIToggle[] m_RightToggles;
        public Transform m_TimeRoot;
        public Transform m_TransFight;
        
        public Transform[] m_PageRightRoots;
        public Transform[] mTransHeroHeadRoots;
        
        public UILabel m_TxtMyGroup;                //分组
        public UILabel m_TxtMyRank;                 //排名
        public UILabel m_TxtWinPer;                 //胜率
        public UISprite mSprFightType;
        public UISprite m_SprArenaLVIcon;
        
        public UILabel m_TxtPageRewardTitle;
        public Transform mTransRaceWait;            //等待时间
        public Transform[] m_PageRewardRoot;
        public UISprite[] m_SprPageRewardIcon;
        public UISprite[] m_SprPageRewardBox;
        public UISprite[] mSprRewardLock;
        public UILabel[] m_TxtPageReward;
        public UILabel m_TxtRewardNum;
        public UILabel m_TxtMsgNum;
        public UILabel m_TxtRaceRemainTime;         //剩余时间
        public UILabel m_TxtLockDesc;
        public UILabel m_TxtArenaDan;
        public ButtonAgent m_BtnCancel;
        public ButtonAgent m_BtnArenaShop;
        public ButtonAgent m_BtnRaceFight;          //帝国之争按钮
        public ButtonAgent m_BtnPlayoff;            //季后赛按钮
        public ButtonAgent m_BtnNormalFight;
        public ButtonAgent m_BtnChangeUsa;
        public ButtonAgent m_BtnPageRewardGet;
        public ButtonAgent m_BtnRankList;
        public ButtonAgent m_BtnTeach;
        
        public TweenCtrl mTCStrong;                 //切换积分状态的TC
        public TweenCtrl mTxtPointNameChange;       //积分文字切换
        public UILabel mTxtStrongState;             //专精状态
        public UILabel mTxtStrongCoin;              //专精币数量
        public UILabel mTxtPointName;               //积分文字
        public ButtonAgent mBtnStrong;              //专精按钮
        public Transform mTransDoubleReward;
        public Transform mTransTired;               //竞技场疲劳度
        public Transform mTransStrongEffect;        //专精竞技场Effect
        public Transform mTransStrongPointEffect;   //专精积分榜Effect
        /// <summary>
        /// Set by ShowArenaMatchInfo and cleared by a match result, an error, the watchdog or
        /// regaining focus. While it is true, the lineup, rank list, teaching and strong-mode
        /// buttons refuse with message 305, and OnCloseThisClick blocks closing. NonSerialized
        /// keeps Unity from saving this public field with the object.
        /// </summary>
        [NonSerialized]
        public bool matchLock = false;
        public CenterChildren m_CenterChildren;
        public UILabel mArenaMsgNum;
       
        private bool mShowNoReward = false;          //是否显示无可领取奖励万能图

        public TweenCtrl mTCDanChg;
        public UISprite mSprDanIcon;
        public UISprite[] m_SprDataIcon;
        public Transform m_NoRewardView;


        private ChatData mChatData;
        /// <summary>
        /// Number of non-null records drawn by the last UpdateRecentRecord. OnGetRecentRecords
        /// ignores any reply whose dwTimes is smaller than this.
        /// </summary>
        private int mRecordCounter = 0;
        /// <summary>
        /// Today's tired flags: bit 1 marks normal mode and bit 2 marks strong mode (trigger_init).
        /// InitArenaTiredState loads them at start, and UpdateRecentRecord replaces them from a
        /// recent point-race record.
        /// </summary>
        private int mPlayerArenaTiredState = 0;
        public UILabel m_TxtArenaChgNum;
        public UILabel m_TxtArenaChgTime;
        public ButtonAgent m_BtnArenaReset;
        /// <summary>
        /// Maximum number of challenge resets, read from a config constant in StartProcess. It
        /// feeds the remaining/max text and decides between a full reset and a cooldown clear in
        /// BtnArenaReset_Click.
        /// </summary>
        private int mArenaResetTimes = 0;
        /// <summary>
        /// The strong state seen last. onPlayerFightChanged compares it with the new state before
        /// overwriting it, so message 337 appears only when the old and new states are both
        /// trigger_init.
        /// </summary>
        private ArenaStrongerState mStongerState;
        /// <summary>
        /// Channel of the current match. The point-race and practice buttons set it before
        /// SendMsgToArena, and SendArenaOpCommand sends it as the pvp channel. The playoff button
        /// also sets it but opens another window instead of matching.
        /// </summary>
        private ArenaType mCurMatchType;
        /// <summary>
        /// Index of the visible right page. SelectRightTab swaps pages relative to it, and the
        /// reward code treats index 1 as the reward page.
        /// </summary>
        private int mCurRightIndex = 0;
        private int mPlayerArenaDanId;
        /// <summary>
        /// Opcode of the last request, as an ArenaMatchState value. The watchdog and the match
        /// reply read it to tell a cancel from a match.
        /// </summary>
        private int mMatchType;
        /// <summary>
        /// Deadline for the daily attribute resync in Update. It starts 100 years ahead and is
        /// pushed 100 years ahead again each time it fires, so each deadline triggers one resync.
        /// </summary>
        private DateTime mArenaDayFlushTime;
        /// <summary>
        /// True while a cancel the user clicked is outstanding. It blocks repeated cancel clicks,
        /// keeps the cancel button disabled in Update, and tells the match handlers that a reply
        /// answers that cancel.
        /// </summary>
        private bool mIsWaitingMatch = false;
        /// <summary>
        /// Server time when matching started. Update shows the elapsed time from it and keeps
        /// cancel disabled for mCancelDelay seconds after it.
        /// </summary>
        private DateTime mBattleStartTime;
        /// <summary>
        /// Local time the challenge cooldown ends, converted from mArenaChgFlushTime milliseconds.
        /// UpdateChgCDInfo counts down to it.
        /// </summary>
        private DateTime mArenaFlushTime;
        
        /// <summary>
        /// Race info from the last SCGetArenaRaceInfo reply. It is static, so it outlives the
        /// window, and SyncArenaInfo treats null as the first open in this run of the client.
        /// </summary>
        public static ArenaRaceInfo mRaceInfo;
        // The race (season) the playoff lineups are saved under.
        public static ArenaRaceInfo excessMode { get { return mRaceInfo; } }
        /// <summary>
        /// Match watchdog state: mRecvTime is the realtimeSinceStartup when the timer started, and
        /// mRecvddTime is the allowed number of seconds. A value of 0 means no timer is running.
        /// Update fires the timeout once the gap exceeds mRecvddTime.
        /// </summary>
        private float mRecvTime = 0.0F;
        private int mRecvddTime = 0;       
        /// <summary>
        /// Config constant read in Start. While daily point victories are below it, the daily point
        /// reward stays locked and counts one extra in the reward badge.
        /// </summary>
        private int mStrongerConstPoint = 0;
        public GridSupport m_RecordGrid;

        /// <summary>
        /// Today's point-race windows as [startHour, endHour] pairs in fractional hours.
        /// UpdatePointRaceState parses them from mArenaLimitTime, and UpdateRaceInfo checks them
        /// every second.
        /// </summary>
        List<float[]> mPointRaceTimeList=new List<float[]>();
        /// <summary>
        /// Set to mRewardList[0] by UpdateRewardInfo. ShowRewardInfo reads its JSON data when it
        /// shows a strong daily reward.
        /// </summary>
        private RewardRecordInfo mCurGetRewardInfo;
        /// <summary>
        /// Type of the displayed reward, set by ShowRewardInfo. HandleGetRewardNG checks it after a
        /// claim to decide whether to offer a head change.
        /// </summary>
        private RewardType mCurGetRewardID;
        /// <summary>
        /// Head id taken from the displayed reward's head item. After a historical reward is
        /// claimed, onConfirm sends it as the new head.
        /// </summary>
        private int mCurSelectHeadId;
        private VipBase mCurVipBase;
        /// <summary>
        /// Set when dan info is synced on window creation. UpdatePointRaceState clears it, so the
        /// settlement error notice plays only for the first race info after the window opens.
        /// </summary>
        private bool mIsFirstSecondOpen = false;
        private bool mIsRaceError = false;
        /// <summary>
        /// Timeout passed to RankManager for rank requests, taken from the network manager's HTTP
        /// timeout when the field initializes.
        /// </summary>
        private float mRankWaitTime = NetworkManager.Instance.HttpTimeout;
        /// <summary>
        /// Seconds after a match starts during which Update keeps the cancel button disabled.
        /// </summary>
        private float mCancelDelay = 0.5f;
        /// <summary>
        /// True once a match has been found and the client is connecting to the arena server.
        /// Update then stops the elapsed timer and restores the fight buttons, and regaining focus
        /// resets the lobby to idle.
        /// </summary>
        private bool mHasSelectArenaChoose = false;
        /// <summary>
        /// Turns on the elapsed-time display in Update while matching is under way.
        /// </summary>
        private bool mIsNotice = false;
        /// <summary>
        /// State used for display: the arena state, or the settle state when a settlement is
        /// pending.
        /// </summary>
        private ArenaState mPrepareRaceState=ArenaState.ARENA_NONE;
        /// <summary>
        /// Claimable rewards, kept sorted by RewardCompare. The list is static, so it outlives the
        /// window, and SyncArenaInfo reuses it when it redraws from cache.
        /// </summary>
        private static List<RewardRecordInfo> mRewardList = new List<RewardRecordInfo>();
        /// <summary>
        /// The live window, set in StartProcess and cleared in OnDestroy. The static reward handler
        /// refreshes it only while it is set.
        /// </summary>
        private static ArenaWindow mSelfInstance = null;

        /// <summary>
        /// Per-player local key of the form guid.name.ArenaRunWay. A value of 1 makes SyncArenaInfo
        /// reload player stats, rewards and records. OnArenaMatchHandle sets it to 1 on a
        /// multi-match error and to 0 when a match is found.
        /// </summary>
        public static string ArenaRunWayTicksKey {
                get {
                        string keyName = string.Format("{0}.{1}.ArenaRunWay", PlayerManager.GetInstance().mGuid, PlayerManager.GetInstance().mName);
                        return keyName;
                }
        }
        
        /// <summary>
        /// Same per-player pattern. It holds the payoff flag that SyncArenaInfo reads and
        /// HandlePayOff sets to 2.
        /// </summary>
        public static string ArenaPayOffTicksKey {
                get {
                        string keyName = string.Format("{0}.{1}.ArenaPayOff", PlayerManager.GetInstance().mGuid, PlayerManager.GetInstance().mName);
                        return keyName;
                }
        }
        
        /// <summary>
        /// First-open flag. A missing key reads as true, so a player without stored data loads
        /// everything once.
        /// </summary>
        public static string ArenaFirstOpenKey {
                get {
                        string keyName = string.Format("{0}.{1}.ArenaFirstOpen", PlayerManager.GetInstance().mGuid, PlayerManager.GetInstance().mName);
                        return keyName;
                }
        }
        
        public static string ArenaRoomIDKey {
                get {
                        string keyName = string.Format("{0}.{1}.ArenaRoomID", PlayerManager.GetInstance().mGuid, PlayerManager.GetInstance().mName);
                        return keyName;
                }
        }
        
        /// <summary>
        /// Prefix for per-season keys. onGetPlayoffGroup appends the season number, so season 3
        /// gives a key ending in EntryArenaPlayoff3.
        /// </summary>
        public static string EntryArenaPlayoffKey
        {
                get 
                {
                        return string.Format("{0}.{1}.EntryArenaPlayoff", PlayerManager.GetInstance().mGuid, PlayerManager.GetInstance().mName);
                }
        }

        /// <summary>
        /// Holds "season,dan,group", written in OnDestroy and compared on the next race info to
        /// decide whether to animate a dan change.
        /// </summary>
        public string LocalRaceInfoKey {
                get {
                        return string.Format("{0}.{1}.LocalRaceInfo", PlayerManager.GetInstance().mGuid, PlayerManager.GetInstance().mName);
                }
        }

        /// <summary>
        /// Key under which IsCanNotify reads and writes its stored date.
        /// </summary>
        public string ExcepQuitNotifyKey 
        {
                get {
                        return string.Format("{0}.{1}.ExcepQuitNotifyTime", PlayerManager.GetInstance().mGuid, PlayerManager.GetInstance().mName);
                }
        }
        
        /// <summary>
        /// Holds "date,tired" so InitArenaTiredState can restore today's tired bits.
        /// </summary>
        public string ArenaTiredStateKey 
        {
                get {
                        return string.Format("{0}.{1}.ArenaTiredState", PlayerManager.GetInstance().mGuid, PlayerManager.GetInstance().mName);
                }
        }
        
        public string ArenaTiredNotifyKey 
        {
                get {
                        return string.Format("{0}.{1}.TiredNotifyTime", PlayerManager.GetInstance().mGuid, PlayerManager.GetInstance().mName);
                }
        }

        /// <summary>
        /// Returns true when nothing is stored under ExcepQuitNotifyKey, or when the stored text
        /// parses to a time before server now. A failed parse leaves DateTime.MinValue, which also
        /// counts as before now. Each true result stores today's date. Both callers place this call
        /// last in an &amp;&amp; chain, so it runs, and writes, only when their other conditions
        /// already hold.
        /// </summary>
        private bool IsCanNotify(string key) {
                bool cannotify = false;
                string ncdatetime = RecordManager.Instance.mPlayerData.GetString(ExcepQuitNotifyKey, string.Empty);
                if (string.IsNullOrEmpty(ncdatetime))
                {
                        cannotify = true;
                } else {
                        DateTime recordDt;
                        DateTime.TryParse(ncdatetime, out recordDt);
                        if (recordDt < MoDateUtil.ServerNow) {
                                cannotify = true;
                        } else {
                                cannotify = false;
                        }
                }
                 
                if (cannotify)
                        RecordManager.Instance.mPlayerData.SetString(ExcepQuitNotifyKey, MoDateUtil.Today.ToString());
                return cannotify;
        }

        /// <summary>
        /// Draws the dan icon, dan name and avatar frame for the given dan id from its ArenaCfg
        /// row. An unknown id leaves the display as it was. onGetRaceInfoHandle calls it with the
        /// previous dan so a dan-change animation starts from the old look.
        /// </summary>
        void InitPlayerInfo(int mcurArenaDanId) {
                ArenaCfg curArenaCfg = TableManager.GetInstance().GetData<ArenaCfg>(mcurArenaDanId);
                if (curArenaCfg != null) {
                        mPlayerArenaDanId = curArenaCfg.maxDan;
                        GHelper.setSprite(mSprDanIcon,curArenaCfg.icon);
                        mSprDanIcon.gameObject.SetActive(true);

                        // The "type" parameter is declared right before the text is filled in.
                        // This follows the declare-then-format order used for every UIParamsPool
                        // text in this class.
                        UIParamsPool.Champion.Declare("type", PlayerManager.GetInstance().mArenaDanCurId);
                        if(m_TxtArenaDan)
                                m_TxtArenaDan.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(241167));
                        GHelper.setSprite(m_SprUserBox,Formatter.ReflectLevelBoxSpr(curArenaCfg.type,true));
                }
        }

        /// <summary>
        /// Each right tab toggle is bound to OnRightTabChanged through an NGUI EventDelegate that
        /// names the method as a string, so the binding depends on that method keeping its name.
        /// Buttons are wired only when they are assigned.
        /// </summary>
        void InitUIEvents() {
                for (int i = 0; i < m_RightToggles.Length; i++) {
                        m_RightToggles[i].onChange.Add(new EventDelegate(this, "OnRightTabChanged"));
                }
                
                if (m_BtnArenaShop) {
                        m_BtnArenaShop.onClick = this.BtnArenaShop_Click;
                }
                
                if (m_BtnChangeUsa) {
                        m_BtnChangeUsa.onClick = this.BtnChangeUsa_Click;
                }

                if (m_BtnRaceFight) {
                        m_BtnRaceFight.onClick = this.BtnFight_Click;
                }
                
                if (m_BtnCancel) {
                        m_BtnCancel.onClick = this.BtnCancel_Click;
                }
                
                if(m_BtnPageRewardGet) {
                        m_BtnPageRewardGet.onClick = this.BtnPageRewardGet_Click;
                }
                
                if (m_BtnArenaReset) {
                        m_BtnArenaReset.onClick = this.BtnArenaReset_Click;
                }

                if (m_BtnNormalFight) {
                        m_BtnNormalFight.onClick = this.BtnNormalFight_Click;
                }
                
                if (m_BtnRankList) {
                        m_BtnRankList.onClick = this.BtnRankList_Click;
                }
                
                if (m_BtnPlayoff)
                {
                        m_BtnPlayoff.onClick = this.BtnPlayoff_Click;
                }

                if (m_BtnTeach)
                {
                        // The teaching button takes an interrupt callback instead of onClick.
                        // BtnTeach_Click returns matchLock.
                        m_BtnTeach.mDelegate = new TabPage.InterruptCallback(BtnTeach_Click);
                }
                if(mBtnStrong)
                {
                        mBtnStrong.onClick = BtnStrong_Click;
                }

        }

        /// <summary>
        /// Reads the daily victory threshold before the start routine, so the reward checks have
        /// it. The rest of initialization, including base.Start, runs inside StartProcess.
        /// </summary>
        protected override void Start() {
                
                mStrongerConstPoint = MainToolkit.ConstInteger(297);
                StartCoroutine(StartProcess());
        }

        /// <summary>
        /// Fills the lobby from PlayerManager, BagData and local records, builds a default lineup
        /// when the arena lineup is empty, and registers the callbacks that OnDestroy removes. It
        /// yields only once, at the end, so all of this runs in the coroutine's first step.
        /// </summary>
        IEnumerator StartProcess() {
                // The tired bits must be loaded before the tired marker is toggled further down.
                InitArenaTiredState();
                mCurVipBase = GetVipBase;
                AudioSystem.Instance.play(2, null, AudioSystem.SwitchType.Fade, null);
                InitHeroHeadInfo();
                // Set early so HandleGetRewardRecord can refresh this window as soon as any reward
                // reply arrives.
                mSelfInstance = this;
                m_RecordGrid.mEmptyObject.SetActive(false);
                m_BtnArenaReset.IsEnabled = false;
                mMatchType = (int)ArenaMatchState.arena_match;
                mIsNotice = false;
                // Parks the daily resync far in the future so Update does not fire it at start.
                mArenaDayFlushTime = MoDateUtil.ServerNow.AddYears(100);
                // base.Start runs after the static instance and match type are set and before the
                // buttons are wired.
                base.Start();
                InitUIEvents();
                m_TimeRoot.gameObject.SetActive(false);

                m_TxtUserName.text = PlayerManager.GetInstance().mNickName;
                if (m_NoRewardView) {
                        m_NoRewardView.gameObject.SetActive(false);
                }
                UIParamsPool.Champion.Declare("Player_LV", (int)PlayerManager.GetInstance().mLevel);
                m_TxtUserLV.text = Strings.DefaultComplateStr( Strings.LookUpDictionary(240133) );

                int chooseHeroForce = RecordManager.Instance.mPlayerData.GetInt( ChooseHeroWindow.LastForceTicksKey, 0 );
                // Example: a saved force of 12000 and a current force of 11500 show 12000. If the
                // default lineup is saved later, OnSetLineup resyncs the max fight because 12000 >
                // 11500.
                m_dwForce = UnityEngine.Mathf.Max(chooseHeroForce, PlayerManager.GetInstance().mFighting);
                m_TxtMyForce.text = m_dwForce.ToString();
                m_TxtArenaCoin.text = ElviTix.Manager.BagData.GetInstance().CountItem(684).ToString();
                mArenaResetTimes = MainToolkit.ConstInteger(62);

                // The win rate counts flees together with wins and losses. For example, 1 win out
                // of 3 battles gives 33.3, rounded up to 34%. With no battles or no wins it shows
                // 0% without dividing.
                int battletimes = ( PlayerManager.GetInstance().mArenaTimesWin + 
                                                     PlayerManager.GetInstance().mArenaTimesFlee + 
                                                     PlayerManager.GetInstance().mArenaTimesFail );
                int winTimes = PlayerManager.GetInstance().mArenaTimesWin;
                m_TxtWinPer.text = ( battletimes != 0 && winTimes != 0) ?  string.Format("{0}%", UnityEngine.Mathf.CeilToInt(winTimes*1.0f/battletimes*100)) : "0%";
                int curStageIndex = PlayerManager.GetInstance().mArenaDailyStageNo;
                GetMyRankInfo(curStageIndex);
                // mArenaDailyStageNo also serves as the strong state in this class. It chose the
                // rank list above and picks the points display below.
                mStongerState = (ArenaStrongerState)PlayerManager.GetInstance().mArenaDailyStageNo;
                mTxtPointName.text = Strings.LookUpDictionary(240822);
                // Normal mode shows arena points in blue, with "--" for zero. The strong branch
                // below replaces this with strong points in purple.
                if(PlayerManager.GetInstance().mArenaPoints == 0)
                        m_TxtArenaPoints.text = "--";
                else
                        m_TxtArenaPoints.text = PlayerManager.GetInstance().mArenaPoints.ToString();
                m_TxtArenaPoints.color = new Color( (float)56/255, (float)96/255, (float)135/255);
                // Bit 1 of the tired flags marks normal-mode fatigue.
                mTransTired.gameObject.SetActive((mPlayerArenaTiredState & 1) > 0);
                
                // trigger_off leaves the strong controls as they are. trigger_open plays the
                // switch tween and sends a strong-point request of type -1 with no reply handler.
                // Any other state just shows the tween's children.
                if (PlayerManager.GetInstance().mArenaDailyStageNo != (int)ArenaStrongerState.trigger_off){
                        if(PlayerManager.GetInstance().mArenaDailyStageNo == (int)ArenaStrongerState.trigger_open) {
                                mTCStrong.Play(default(TweenCtrl.PlayMode));
                                CSOpenStrongerPoint dataInfo = PacketDistributed.CreatePacket(MessageID.CSOpenStrongerPoint) as CSOpenStrongerPoint;
                                dataInfo.SetType(-1);
                                MainToolkit.InternalSender.Request(dataInfo, MessageID.SCOpenStrongerPoint, null);
                        }else{
                                for (int i = 0; i < mTCStrong.transform.childCount; i++) {
                                        mTCStrong.transform.GetChild(i).gameObject.SetActive(true);
                                }
                        }
                        // The strong coin count uses currency 9, the same id onBagDataChange
                        // watches to keep this label current.
                        mTxtStrongCoin.text = BagData.GetInstance().CountItem(Currency.Currency2ItemId(9)).ToString();
                        mTxtStrongCoin.gameObject.SetActive(true);
                        if(PlayerManager.GetInstance().mArenaDailyStageNo == (int)ArenaStrongerState.trigger_init){
                                mTxtStrongState.text = Strings.LookUpDictionary(241195);
                                mTxtPointName.text = Strings.LookUpDictionary(241191);
                                m_TxtArenaPoints.text = PlayerManager.GetInstance().mStrongPoints.ToString();
                                m_TxtArenaPoints.color = new Color( (float)177/255, (float)60/255, (float)220/255);
                                // Bit 2 marks fatigue in strong mode.
                                mTransTired.gameObject.SetActive((mPlayerArenaTiredState & 2) > 0);
                                mTransStrongEffect.gameObject.SetActive(false);
                                mTransStrongPointEffect.gameObject.SetActive(true);
                        }else{
                                mTxtStrongState.text = Strings.LookUpDictionary(241192);
                        }
                }
                mCurRightIndex = 0;
                ACTION_TYPE = 1;
                GHelper.setSprite(m_SprUserIcon,PlayerManager.GetInstance().mHeadPicture);
                
                // Requests task data under that name; this window registers no handler for the
                // reply.
                CSGetDataByName cGetDataInfo = TaskDataProvider.GetDatasPacket("HS_31");
                MainToolkit.InternalSender.Request(cGetDataInfo,MessageID.SCGetDataByName);

                // Builds a default lineup for a player without an arena lineup. Heroes are sorted
                // by job and at most four are picked, with no more than one tank. They are added
                // to mLinupList_Arena itself because CanSelectHero counts that list. The list is
                // then copied out and cleared, and the picked heroes go to HeroToolkit.SetLineup,
                // which reports to OnSetLineup.
                if (HeroManager.GetInstance().mLinupList_Arena.Count == 0) {
                        
                        //机器人随机角色
                        List<int> heroKeys = new List<int>();
                        foreach (int key in HeroManager.GetInstance().mDicActorData.Keys) {
                                heroKeys.Add(key);
                        }
                        MainToolkit.SortHeroListByJob (heroKeys);

                        List<int> linupList_tmp = new List<int>();
                        for (int i = 0; i < heroKeys.Count; i++) {
                                // Example: for sorted heroes tank, tank, near warrior, assistant,
                                // far warrior, the second tank fails CanSelectHero. The lineup
                                // ends as tank, near warrior, assistant, far warrior.
                                if (HeroManager.GetInstance().mLinupList_Arena.Count < 4 && CanSelectHero(heroKeys[i])) {
                                        HeroManager.GetInstance().mLinupList_Arena.Add(heroKeys[i]);
                                }
                        }
                        linupList_tmp.AddRange (HeroManager.GetInstance().mLinupList_Arena);
                        HeroManager.GetInstance().mLinupList_Arena.Clear ();
                        int petId = 0;
                        int petCount = PetManager.GetInstance().mDicPetTrainData.Count;
                        PetData pData = null;
                        // Looks up mDicPetTrainData with a value from GRandom.rand(0, petCount).
                        // With no pets the pet id stays 0.
                        if (petCount > 0) {
                                int index = GRandom.rand (0, petCount);
                                pData = PetManager.GetInstance().mDicPetTrainData[index];
                        }
                        if (pData != null) {
                                petId = pData.mConfigId;
                        }
                        HeroToolkit.SetLineup (linupList_tmp, petId, LineupType.LINEUP_ARENA, this.OnSetLineup);
                }
                m_TxtArenaCoin.text = ElviTix.Manager.BagData.GetInstance().CountItem(684).ToString();
                // ArenaProcessManager delivers match replies to OnArenaMatchHandle. OnDestroy
                // clears this callback and removes both notifications added below.
                ArenaProcessManager.Instance.AMCallback = this.OnArenaMatchHandle;
                ElviTix.Manager.BagData.GetInstance().mCountNotify.Add(this.onBagDataChange);
                PlayerManager.GetInstance().mFightNotify.Add(this.onPlayerFightChanged);

                // Shows remaining resets over the maximum inside text 240281. For example, a
                // maximum of 5 with 2 used shows 3/5.
                string temptick = string.Format("{0}/{1}", mArenaResetTimes - PlayerManager.GetInstance().mArenaChgTimes,mArenaResetTimes);
                m_TxtArenaChgNum.text = string.Format(Strings.LookUpDictionary(240281), temptick);
                // The cooldown end is stored for UpdateChgCDInfo.
                mArenaFlushTime = JDateTime.MillisecondsToLocalTime( PlayerManager.GetInstance().mArenaChgFlushTime );
                m_BtnRaceFight.transform.parent.gameObject.SetActive(true);
                m_BtnArenaReset.Text = Strings.LookUpDictionary(240285);
                m_BtnArenaReset.transform.parent.gameObject.SetActive(false);
                m_BtnRaceFight.IsEnabled = true;
                m_TxtArenaChgTime.gameObject.SetActive(false);

                // Refreshes race info every 600 seconds of real time, repeating without limit.
                // OnDestroy unregisters it under the same name.
                TimeManager.GetInstance().RegistAffairs("ArenaRaceInfoRefresh", new TimeManager.TimeAffairs(GetArenaRaceInfo), TimeManager.TimeType.real_time, 600f,600f,-1,true);
                yield return null;
        }
        
        /// <summary>
        /// Requests page 0 of the player's rank list: the strong list for trigger_init, the season
        /// list otherwise. The request is forced when RankManager has no timestamp (a negative
        /// value) or the cached one is over 300 seconds old. For example, a stamp of 100 and a
        /// current time of 450 give 350, so it refetches. Replies go to OnGetRankList and timeouts
        /// to onTimeoutCallBack.
        /// </summary>
        void GetMyRankInfo(int strongstate) {
                RankMethod rank = RankMethod.arena_rank_season;
                switch (strongstate) {
                        case (int)ArenaStrongerState.trigger_init : 
                                rank = RankMethod.arena_rank_strong;
                                break;
                        case (int)ArenaStrongerState.trigger_close :
                                rank = RankMethod.arena_rank_season;
                                break;
                }
                float delttime = RankManager.GetInstance().CheckTimeStamp(rank, 0);
                bool force = delttime < 0?true:(((Time.realtimeSinceStartup-delttime) > 300f)?true:false);
                RankManager.GetInstance().GetRankList(rank, 0, force, OnGetRankList,mRankWaitTime,new RankManager.TimeOutCallback(onTimeoutCallBack));
        }

        /// <summary>
        /// When the rank request times out, both rank and group show "--".
        /// </summary>
        void onTimeoutCallBack(RankMethod method,int page) {
                m_TxtMyRank.text = "--";
                m_TxtMyGroup.text = "--";
        }

        /// <summary>
        /// In strong mode only the strong rank is shown. Otherwise the season rank, the page's
        /// defend value as the playoff rank, and the server-assigned playoff group go to
        /// UpdateMyRankInfo.
        /// </summary>
        void OnGetRankList(RankManager.RankListPage page) {
                if(PlayerManager.GetInstance().mArenaDailyStageNo == (int)ArenaStrongerState.trigger_init) {
                        int myRank = RankManager.GetInstance().SelfRank.GetRank(RankMethod.arena_rank_strong);
                        if ( myRank == 0 ) {
                                m_TxtMyRank.text = "--";
                        } else{
                                m_TxtMyRank.text = myRank.ToString();
                                m_TxtMyGroup.text = "--";
                        }
                }else {
                        int myRank = RankManager.GetInstance().SelfRank.GetRank(RankMethod.arena_rank_season);
                        int playoffRank = page.defend;
                        PlayOffGroup busingess = RankManager.GetInstance().SelfRank.PlayoffGroup;
                        UpdateMyRankInfo(myRank,busingess,playoffRank);
                }
        }

        /// <summary>
        /// Shows rank and playoff group. When either rank is 0, both labels show "--" and it
        /// returns false. A server group other than GROUP_NONE is shown as it is; otherwise
        /// RankManager derives a group from the two ranks. The leading [rrggbb] tags are NGUI color
        /// codes, one per group.
        /// </summary>
        public bool UpdateMyRankInfo(int myRank,PlayOffGroup busingess,int playoffRank) {
                if ( playoffRank == 0 || myRank == 0) {
                        m_TxtMyGroup.text = "--";
                        m_TxtMyRank.text = "--";
                        return false;
                }
                
                m_TxtMyRank.text = myRank.ToString();
                
                if ( busingess == PlayOffGroup.GROUP_NONE ) {
                        PlayOffGroup group = RankManager.GetInstance().GetPlayOffGroup(myRank, playoffRank);
                        switch (group) {
                                case PlayOffGroup.GROUP_REWARD :
                                        m_TxtMyGroup.text = "[875d20]"+MainToolkit.LookUpDictionary(240730);
                                        break;
                                case PlayOffGroup.GROUP_PROMOTE :
                                        m_TxtMyGroup.text = "[414b64]"+MainToolkit.LookUpDictionary(240731);
                                        break;
                                case PlayOffGroup.GROUP_INSURANCE :
                                        m_TxtMyGroup.text = "[7e3362]"+MainToolkit.LookUpDictionary(240732);
                                        break;
                        }
                }else {
                        switch (busingess) {
                                case PlayOffGroup.GROUP_REWARD :
                                        m_TxtMyGroup.text = "[875d20]"+MainToolkit.LookUpDictionary(240730);
                                        break;
                                case PlayOffGroup.GROUP_PROMOTE :
                                        m_TxtMyGroup.text = "[414b64]"+MainToolkit.LookUpDictionary(240731);
                                        break;
                                case PlayOffGroup.GROUP_INSURANCE :
                                        m_TxtMyGroup.text = "[7e3362]"+MainToolkit.LookUpDictionary(240732);
                                        break;
                        }
                }
                return true;
        }
        /// <summary>
        /// Asks the server for current race info, which onGetRaceInfoHandle applies. It runs after
        /// the dan sync, on the 600-second timer, and after a times-limit match error.
        /// </summary>
        private void GetArenaRaceInfo() {
                CSGetArenaRaceInfo cdataInfo = PacketDistributed.CreatePacket(MessageID.CSGetArenaRaceInfo) as CSGetArenaRaceInfo;
                MainToolkit.InternalSender.Request(cdataInfo, MessageID.SCGetArenaRaceInfo, new MainToolkit.RecieveNetMsgBrodcast(onGetRaceInfoHandle));
        }
        
        /// <summary>
        /// Keeps the two coin labels current: currency 3 updates the arena coin and currency 9 the
        /// strong coin. Other items are ignored.
        /// </summary>
        void onBagDataChange(int id,int Count) {
                if(id == ElviTix.Manager.Currency.Currency2ItemId(3))
                        m_TxtArenaCoin.text = ElviTix.Manager.BagData.GetInstance().CountItem(id).ToString();
                else if(id == ElviTix.Manager.Currency.Currency2ItemId(9))
                        mTxtStrongCoin.text = ElviTix.Manager.BagData.GetInstance().CountItem(id).ToString();
        }
        
        /// <summary>
        /// Reacts to player attribute changes. Max force updates the force label, a dan change
        /// recomputes the next VIP step, a strong-state change updates mStongerState, and a
        /// win-count change refetches reward records.
        /// </summary>
        void onPlayerFightChanged(int id,object value) {
                if (id == (int)PlayerAttType.player_fight_max) {
                        m_TxtMyForce.text = PlayerManager.GetInstance().mFighting.ToString();
                }else if(id == (int)PlayerAttType.player_arena_dan) {
                        mCurVipBase = GetVipBase;
                }else if(id == (int)PlayerAttType.player_arena_stronger_state) {      //专精状态
                        // Message 337 with the strong points appears only when the state was
                        // already trigger_init and still is, so switching into that state does not
                        // show it.
                        if(mStongerState == ArenaStrongerState.trigger_init && PlayerManager.GetInstance().mArenaDailyStageNo == (int)ArenaStrongerState.trigger_init)
                        {
                                MsgCenter.ShowMessage(337,"strongPoint=" + PlayerManager.GetInstance().mStrongPoints);
                        }
                        mStongerState = (ArenaStrongerState)PlayerManager.GetInstance().mArenaDailyStageNo;
                }else if(id == (int)PlayerAttType.player_arena_winningNum && PlayerManager.GetInstance().mIsInitialize == false){
                        GetRewardRecordInfo();
                }
        }
        
        /// <summary>
        /// When the lineup saves successfully, it resyncs the max fight if the force shown at start
        /// exceeds the current value, then redraws the hero heads. A failed save changes nothing.
        /// </summary>
        void OnSetLineup(int ret, object value) {
                if (ret == 0) {
                        if (m_dwForce > PlayerManager.GetInstance().mFighting) {
                                HeroToolkit.SyncPlayerAtt(null, PlayerAttType.player_fight_max);
                        }

                        this.InitHeroHeadInfo ();
                }
        }
        
        /// <summary>
        /// Result handler for message 56, the empty-lineup prompt. It opens the helper hero window
        /// with this window as the return target.
        /// </summary>
        bool OnArenaChooseHero(int id) {
                //重定向到竞技场助战英雄界面 并且设置返回路径
                ArenaUsualHeroWindow.input_back_window_class_name = CLASS_NAME;
                sWindowManager.JumpToWindow("ArenaUsualHeroWindow");
                return false;
        }
        
        /// <summary>
        /// Runs every frame. It gates the cancel button, updates the elapsed match timer, checks
        /// the daily resync deadline and runs the match watchdog.
        /// </summary>
        protected override void Update() {
                // Example: with a delay of 0.5 s, a frame 0.3 s after the match started keeps
                // cancel disabled. From 0.5 s on, the button follows mIsWaitingMatch.
                if (mBattleStartTime.AddSeconds(mCancelDelay) > MoDateUtil.ServerNow) {
                        m_BtnCancel.IsEnabled = false;
                }else {
                        m_BtnCancel.IsEnabled = !mIsWaitingMatch;
                }
                
                if (mIsNotice) {
                        // Before a match is found, this shows elapsed time as HH:MM:SS. Once one
                        // is found, it restores the fight and lineup buttons, hides the timer, and
                        // stops updating.
                        if(!mHasSelectArenaChoose) {
                                TimeSpan timelength = MoDateUtil.ServerNow - mBattleStartTime;
                                m_TxtUsingTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timelength.Hours, timelength.Minutes, timelength.Seconds);
                        }else {
                                m_BtnRaceFight.gameObject.SetActive(true);
                                m_TimeRoot.gameObject.SetActive(false);
                                m_BtnChangeUsa.gameObject.SetActive(true);
                                mIsNotice = false;
                        }
                }
                
                if(mArenaDayFlushTime <= MoDateUtil.ServerNow) {
                        mArenaDayFlushTime = MoDateUtil.ServerNow.AddYears(100);
                        SyncPlayerRunWayInfo();
                }

                // Watchdog example: with mRecvddTime 10 and mRecvTime 100, a frame at 110.5 fires
                // the timeout. The message depends on the phase: 343 after a match was found but
                // nothing later reset the timer, 329 for a cancel, and 328 for a match request.
                // The lobby then returns to idle.
                if (mRecvddTime != 0 && Time.realtimeSinceStartup-mRecvTime > mRecvddTime) {
                        mIsWaitingMatch = false;
                        mRecvddTime = 0;
                        
                        if (mHasSelectArenaChoose) {
                                MsgCenter.ShowMessage( 343 );
                        }else{
                                if (mMatchType == (int)ArenaMatchState.arena_cancel) {
                                        MsgCenter.ShowMessage( 329 );
                                }else{
                                        MsgCenter.ShowMessage( 328 );
                                }
                        }
                        matchLock = false;
                        mIsNotice = false;
                        mHasSelectArenaChoose = false;
                        m_TransFight.gameObject.SetActive(true);
                        m_TimeRoot.gameObject.SetActive(false);
                        m_BtnArenaShop.gameObject.SetActive(true);
                        m_BtnCancel.IsEnabled = true;
                }
        }

        /// <summary>
        /// Selects the first toggle that is active and switched on; if none is, nothing happens.
        /// </summary>
        void OnRightTabChanged() {
                int active = -1;
                for (int i = 0; i < m_RightToggles.Length; i++) {
                        if (m_RightToggles[i] && m_RightToggles[i].gameObject.activeSelf && m_RightToggles[i].value) {
                                active = i;
                                break;
                        }
                }
                
                if (active >= 0 && active < m_RightToggles.Length) {
                        SelectRightTab(active);
                }
        }
        
        /// <summary>
        /// Swaps right pages only on a real change. On the reward page (index 1) with no rewards,
        /// the no-reward view replaces the page. The exception is a daily point reward that is
        /// still locked: the page then stays up to show the locked preview.
        /// </summary>
        void SelectRightTab(int index) {
                if (index != mCurRightIndex) {
                        m_PageRightRoots[index].gameObject.SetActive(true);
                        m_PageRightRoots[mCurRightIndex].gameObject.SetActive(false);
                        mCurRightIndex = index;

                        if (m_NoRewardView)
                        {
                                m_NoRewardView.gameObject.SetActive(false);
                        }
                        
                        if(index == 1) {
                                // banRewardGet is false only during the point race with fewer
                                // daily victories than the constant. For example, state
                                // ARENA_POINT with 2 victories against a constant of 3 gives
                                // false.
                                bool banRewardGet = !((mRaceInfo.mArenaState == (int)ArenaState.ARENA_POINT) 
                                                     && (PlayerManager.GetInstance().mArenaDailyPointVictoryTimes < mStrongerConstPoint));

                                if(mRewardList.Count == 0 ) {
                                        if (banRewardGet)
                                        {
                                                if (m_NoRewardView)
                                                {
                                                        m_NoRewardView.gameObject.SetActive(true);
                                                        if (!mShowNoReward)
                                                        {
                                                                mShowNoReward = true;
                                                        }
                                                }
                                                m_PageRightRoots[1].gameObject.SetActive(false);
                                        }
                                }
                        }
                }
        }
        
        /// <summary>
        /// Sends a match (0) or cancel (1) over socket 2 and starts the watchdog. A cancel allows
        /// twice config 313 seconds; a match allows that plus config 215. mMatchType is set here so
        /// the timeout and the reply know which request is outstanding.
        /// </summary>
        void SendArenaOpCommand(int opcode) {
                //竞技场冷却时间
                //由本地先保存一个值
                mRecvTime = Time.realtimeSinceStartup;
                
                if (opcode == 1) {
                        mRecvddTime = 2*MainToolkit.ConstInteger(313);
                }else {
                        mRecvddTime = 2*MainToolkit.ConstInteger(313)+MainToolkit.ConstInteger(215);
                }
                
                CSArenaMatch dataInfo = PacketDistributed.CreatePacket(MessageID.CSArenaMatch) as CSArenaMatch;
                mMatchType = opcode;
                ArenaInfo info = new ArenaInfo();
                info.SetPvpChannel((int)mCurMatchType);
                dataInfo.SetOpCode(mMatchType);
                dataInfo.SetArenaInfo(info);
                NetworkManager.Instance.SendSocketMessage(2, 11110, dataInfo);
        }
        
        /// <summary>
        /// Ignores clicks while a cancel is outstanding. mIsWaitingMatch is cleared by the match
        /// reply, the watchdog or a disconnect.
        /// </summary>
        void BtnCancel_Click(GameObject button) {
                if (mIsWaitingMatch) {
                        return;
                }
                mIsWaitingMatch = true;
                SendArenaOpCommand(1);
        }
        void BtnArenaShop_Click(GameObject button) {
                GameStore.OpenStore( (int)StoreType.arena1_store, JumpType.forward, 0);
        }

        /// <summary>
        /// Starts a point-race match. The type is recorded for ArenaSummaryWindow and shown as an
        /// icon, then SendMsgToArena runs the lineup and confirm checks.
        /// </summary>
        void BtnFight_Click(GameObject obj) {
                mCurMatchType = ArenaType.POINTRACE;
                ArenaSummaryWindow.mGetResultType = mCurMatchType;
                GHelper.setSprite(mSprFightType,ArenaRecordGridItem.GetArenaChgTypeIcon((int)mCurMatchType));
                SendMsgToArena(0);
        }
        
        /// <summary>
        /// Playoffs pick an opponent in ArenaPlayoffChooseEnemyWindow instead of matching here.
        /// </summary>
        void BtnPlayoff_Click(GameObject button) {
                mCurMatchType = ArenaType.PLAYOFF;
                ArenaSummaryWindow.mGetResultType = mCurMatchType;
                sWindowManager.JumpToWindow("ArenaPlayoffChooseEnemyWindow",WindowActor.JumpType.forward,this);
        }

        /// <summary>
        /// Shows message 305 and returns true while a match is locked; returns false otherwise.
        /// </summary>
        bool BtnTeach_Click(GameObject button)
        {
                if (matchLock)
                {
                        MsgCenter.ShowMessageIgnoreSame(305);
                }                

                return matchLock;
        }

        /// <summary>
        /// Toggles strong mode. A player in trigger_init asks for trigger_off, and anyone else asks
        /// for trigger_open. onChangeStrongState redraws the points with the state the player has
        /// afterwards.
        /// </summary>
        void BtnStrong_Click(GameObject obj)
        {
                if(matchLock) {
                        MsgCenter.ShowMessageIgnoreSame(305);
                        return;
                }
                CSOpenStrongerPoint cOpenStrongState = PacketDistributed.CreatePacket(MessageID.CSOpenStrongerPoint) as CSOpenStrongerPoint;
                if(PlayerManager.GetInstance().mArenaDailyStageNo == (int)ArenaStrongerState.trigger_init) {
                        cOpenStrongState.SetType((int)ArenaStrongerState.trigger_off);
                }else {
                        cOpenStrongState.SetType((int)ArenaStrongerState.trigger_open);
                }
                MainToolkit.InternalSender.Request(cOpenStrongState,MessageID.SCOpenStrongerPoint,new MainToolkit.RecieveNetMsgBrodcast(onChangeStrongState));
        }
        
        /// <summary>
        /// On success, redraws points, fatigue marker, effects and rank for the strong state
        /// PlayerManager now reports, then refetches the matching rank list. A nonzero code is
        /// shown as a message.
        /// </summary>
        void onChangeStrongState(int nRetCode, object info) {
                if(nRetCode == 0) {
                        mTxtPointNameChange.Play(default(TweenCtrl.PlayMode));
                        if(PlayerManager.GetInstance().mArenaDailyStageNo == (int)ArenaStrongerState.trigger_init) {
                                mTxtStrongState.text = Strings.LookUpDictionary(241195);
                                mTxtPointName.text = Strings.LookUpDictionary(241191);
                                m_TxtArenaPoints.text = PlayerManager.GetInstance().mStrongPoints.ToString();
                                m_TxtArenaPoints.color = new Color( (float)177/255, (float)60/255, (float)220/255);
                                mTransTired.gameObject.SetActive((mPlayerArenaTiredState & 2) > 0);
                                mTransStrongEffect.gameObject.SetActive(false);
                                mTransStrongPointEffect.gameObject.SetActive(true);
                                GetMyRankInfo((int)ArenaStrongerState.trigger_init);
                        }else {
                                mTxtStrongState.text = Strings.LookUpDictionary(241192);
                                mTxtPointName.text = Strings.LookUpDictionary(240822);
                                m_TxtArenaPoints.text = PlayerManager.GetInstance().mArenaPoints.ToString();
                                m_TxtArenaPoints.color = new Color( (float)56/255, (float)96/255, (float)135/255);
                                mTransTired.gameObject.SetActive((mPlayerArenaTiredState & 1) > 0);
                                mTransStrongEffect.gameObject.SetActive(true);
                                mTransStrongPointEffect.gameObject.SetActive(false);
                                GetMyRankInfo((int)ArenaStrongerState.trigger_close);
                        }
                }else {
                        MsgCenter.ShowMessage(nRetCode);
                }
        }

        /// <summary>
        /// Restores the tired bits from a "date,bits" string. A missing value, a date other than
        /// today, or an unparsable date gives 0. For example, today's date followed by ",3"
        /// restores 3, so either mode's fatigue marker can show.
        /// </summary>
        private void InitArenaTiredState() {
                string local = RecordManager.Instance.mPlayerData.GetString(ArenaTiredStateKey,string.Empty);
                if (!string.IsNullOrEmpty(local)) {
                        string[] localinfo = local.Split(new char[]{','});
                        DateTime recordDt;
                        DateTime.TryParse(localinfo[0], out recordDt);
                        if (recordDt == MoDateUtil.Today) {
                                mPlayerArenaTiredState = int.Parse(localinfo[1]);
                        }else {
                                mPlayerArenaTiredState = 0;
                        }
                }else {
                        mPlayerArenaTiredState = 0;
                }
        }

        /// <summary>
        /// Picks the bit for the current mode (2 in trigger_init, 1 otherwise). It returns true
        /// only if that bit is set and IsCanNotify also returns true.
        /// </summary>
        private bool CheckArenaTired() {
                bool retvalue = false;
                bool tvalue = false;
                if(PlayerManager.GetInstance().mArenaDailyStageNo == (int)ArenaStrongerState.trigger_init) {
                        tvalue = (mPlayerArenaTiredState & 2) > 0;
                }else {
                        tvalue = (mPlayerArenaTiredState & 1) > 0;
                }
                if (tvalue && IsCanNotify(ArenaTiredNotifyKey))
                        retvalue = true;
                return retvalue;
        }

        /// <summary>
        /// With an empty arena lineup, shows message 56, which leads to the hero window, and sends
        /// nothing. Otherwise it records the opcode and either opens the confirm chain or starts
        /// matching directly.
        /// </summary>
        private void SendMsgToArena(int state) {
                if (HeroManager.GetInstance().mLinupList_Arena.Count == 0 ) {
                        MsgCenter.ShowMessage(56, new MsgCenter.MsgResult(this.OnArenaChooseHero));
                        return ;
                }
                mMatchType = state;

                // The extra confirmation applies only to a point-race match once daily point
                // battles reach config 326, and only when IsCanNotify agrees.
                if (state == (int)ArenaMatchState.arena_match && mCurMatchType == ArenaType.POINTRACE && PlayerManager.GetInstance().mArenaDailyPointBattleTimes >= MainToolkit.ConstInteger(326) 
                    && IsCanNotify(ExcepQuitNotifyKey)) {
                        // Dialog chain: 338, then onMatchConfirm, then an optional 335 through
                        // onTiredConfirm, and finally ShowArenaMatchInfo.
                        MsgCenter.ShowMessage(338, new MsgCenter.MsgResult(this.onMatchConfirm));
                }else {
                        ShowArenaMatchInfo();
                }
        }
        
        /// <summary>
        /// Locks the lobby, sends the request, hides the fight controls and the shop, and shows the
        /// timer. mBattleStartTime is stamped last; Update uses it both for the elapsed time and
        /// for the cancel delay.
        /// </summary>
        void ShowArenaMatchInfo() {
                matchLock = true;
                m_BtnArenaShop.gameObject.SetActive(false);
                mHasSelectArenaChoose = false;
                SendArenaOpCommand(mMatchType);
                m_BtnCancel.IsEnabled = false;
                m_TransFight.gameObject.SetActive(false);
                m_TimeRoot.gameObject.SetActive(true);
                mIsNotice = true;
                mBattleStartTime = MoDateUtil.ServerNow;
        }
        
        /// <summary>
        /// Ok or Bt2 continues. For a point-race match, a pending fatigue notice adds dialog 335
        /// first. Any other button stops the flow without sending a request.
        /// </summary>
        bool onMatchConfirm(int retCode) {
                if ((retCode == (int)BtnMsgResult.Ok || retCode == (int)BtnMsgResult.Bt2)) {
                        if (mMatchType == (int)ArenaMatchState.arena_match && mCurMatchType == ArenaType.POINTRACE && CheckArenaTired()) {
                                MsgCenter.ShowMessage(335, new MsgCenter.MsgResult(this.onTiredConfirm));  
                        }else {
                                ShowArenaMatchInfo();
                        }
                }
                return true;
        }
        
        /// <summary>
        /// Cancel or Normal on the fatigue dialog starts matching; any other button stops the flow.
        /// </summary>
        bool onTiredConfirm(int retCode) {
                if ((retCode == (int)BtnMsgResult.Cancel || retCode == (int)BtnMsgResult.Normal)) {
                        ShowArenaMatchInfo();
                }

                return true;
        }
        
        /// <summary>
        /// Starts a practice match through the same path as the point race, with the practice
        /// channel and icon.
        /// </summary>
        void BtnNormalFight_Click(GameObject obj) {
                mCurMatchType = ArenaType.PRACTICE;
                ArenaSummaryWindow.mGetResultType = mCurMatchType;
                GHelper.setSprite(mSprFightType,ArenaRecordGridItem.GetArenaChgTypeIcon((int)mCurMatchType));
                SendMsgToArena(0);
        }
        
        /// <summary>
        /// Opens the lineup window with this window as the return target, unless a match is locked.
        /// </summary>
        void BtnChangeUsa_Click(GameObject button) {
                if (matchLock) {
                        MsgCenter.ShowMessageIgnoreSame(305);
                }else {
                        ArenaUsualHeroWindow.input_back_window_class_name = CLASS_NAME;
                        ArenaUsualHeroWindow.SortTypeDef = SORT_DEFINE_MAIN;
                        sWindowManager.JumpToWindow("ArenaUsualHeroWindow");
                }
        }
        
        /// <summary>
        /// Opens the season rank charts, unless a match is locked.
        /// </summary>
        void BtnRankList_Click(GameObject button) {
                if (matchLock) {
                        MsgCenter.ShowMessageIgnoreSame(305);
                }else {
                        ChartsMainWindow.OpenSelectCharts(RankMethod.arena_rank_season);
                }
        }
        
        /// <summary>
        /// Claims the first reward in the sorted list; HandleGetRewardNG removes it on success. An
        /// empty list does nothing.
        /// </summary>
        void BtnPageRewardGet_Click(GameObject button) {
                if (mRewardList.Count == 0) {
                        return;
                }
                CSGetRewardNG ngInfo = PacketDistributed.CreatePacket(MessageID.CSGetRewardNG) as CSGetRewardNG;
                ngInfo.SetRecord(mRewardList[0]);
                MainToolkit.InternalSender.Request(ngInfo,MessageID.SCGetRewardNG, new MainToolkit.RecieveNetMsgBrodcast(HandleGetRewardNG));
        }

        /// <summary>
        /// Requests a dan attribute resync without a reply handler.
        /// </summary>
        public void GetArenaChgInfo() {
                CSSyncAtt cInfo = HeroToolkit.PackageSyncAttrs(new PlayerAttType[]{ PlayerAttType.player_arena_dan });
                MainToolkit.InternalSender.Request( cInfo, MessageID.SCSyncAttRet, null );
        }
        
        /// <summary>
        /// Resyncs every arena stat; UpdateArenaInfo redraws them. It runs when the daily deadline
        /// in Update fires, on the flags in SyncArenaInfo, and from HandlePayOff.
        /// </summary>
        public void SyncPlayerRunWayInfo() {
                CSSyncAtt cInfo = HeroToolkit.PackageSyncAttrs(new PlayerAttType[]{
                        PlayerAttType.player_arena_dan,
                        PlayerAttType.player_arena_drawNum,
                        PlayerAttType.player_arena_failureNum,
                        PlayerAttType.player_arena_abend,
                        PlayerAttType.player_arena_winningNum,
                        PlayerAttType.player_arena_point,
                        PlayerAttType.player_arena_point_daywin,
                        PlayerAttType.player_arena_point_dayfail,
                        PlayerAttType.player_arena_stronger_points,
                        PlayerAttType.player_arena_practise_failureNum,
                        PlayerAttType.player_arena_practise_winningNum,
                        PlayerAttType.player_arena_practise_dayfail,
                        PlayerAttType.player_arena_practise_daywin
                });
                MainToolkit.InternalSender.Request(cInfo, MessageID.SCSyncAttRet, new MainToolkit.RecieveNetMsgBrodcast(UpdateArenaInfo));
        }

        /// <summary>
        /// Redraws the win rate, points and dan after a stat sync. The win rate uses a percent
        /// format with up to two decimals, so 1 win in 3 battles shows 33.33%.
        /// </summary>
        void UpdateArenaInfo(int ret,object value) {
                if (ret == 0) {
                        int battletimes = ( PlayerManager.GetInstance().mArenaTimesWin + 
                                           PlayerManager.GetInstance().mArenaTimesFlee + 
                                           PlayerManager.GetInstance().mArenaTimesFail );
                        int winTimes = PlayerManager.GetInstance().mArenaTimesWin;
                        m_TxtWinPer.text = ( battletimes != 0 && winTimes != 0 ) ? string.Format("{0:0.##%}", winTimes*1.0f/battletimes) : "0%";
                        if(PlayerManager.GetInstance().mArenaDailyStageNo == (int)ArenaStrongerState.trigger_init) {
                                m_TxtArenaPoints.color = new Color( (float)177/255, (float)60/255, (float)220/255);
                                m_TxtArenaPoints.text = PlayerManager.GetInstance().mStrongPoints.ToString();
                        }else {
                                m_TxtArenaPoints.color = new Color( (float)56/255, (float)96/255, (float)135/255);
                                if (PlayerManager.GetInstance().mArenaPoints != 0)
                                        m_TxtArenaPoints.text = PlayerManager.GetInstance().mArenaPoints.ToString();
                                else
                                        m_TxtArenaPoints.text = "--";
                        }
                        InitPlayerInfo(PlayerManager.GetInstance().mArenaDanCurId);
                }else {
                        MsgCenter.ShowMessage(ret);
                }
        }
        
        /// <summary>
        /// Requests recent arena battle records; OnGetRecentRecords stores them in the ranker and
        /// redraws.
        /// </summary>
        public void GetRecentRecords() {
                CSGetBR cdataInfo = PacketDistributed.CreatePacket(MessageID.CSGetBR) as CSGetBR;
                cdataInfo.SetArenaType((int)BattleType.ARENA);
                MainToolkit.InternalSender.Request(cdataInfo,MessageID.SCGetBR,new MainToolkit.RecieveNetMsgBrodcast(OnGetRecentRecords));
        }
        
        void OnGetRecentRecords(int ret, object info) {
                if (ret == 0) {
                        RankManager.Ranker ranker = RankManager.GetInstance().SelfRank;
                        SCGetBR rinfo = info as SCGetBR;
                        // A reply that reports fewer records than are already drawn is dropped.
                        if (mRecordCounter > rinfo.dwTimes) {
                                return ;
                        }
                        
                        ranker.SetRecentWarSituation(rinfo.records,RankManager.Ranker.BattleRecordType.arena);
                        UpdateRecentRecord();
                }
        }
        
        /// <summary>
        /// Rebuilds the record grid from the ranker, takes today's tired bits from a qualifying
        /// point-race record, and hands the result of record 0 to the effects component.
        /// </summary>
        public void UpdateRecentRecord() {
                RankManager.Ranker ranker = RankManager.GetInstance().SelfRank;

                int arenaRecordNum = 0;
                // If every stored arena record slot is null, the ranker loads the records saved on
                // this machine instead.
                for (int i = 0; i < ranker.BattleRecord(RankManager.Ranker.BattleRecordType.arena).Length; i++) {
                        if (ranker.BattleRecord(RankManager.Ranker.BattleRecordType.arena)[i] == null) {
                                arenaRecordNum++;
                        }
                }

                if (arenaRecordNum == ranker.BattleRecord(RankManager.Ranker.BattleRecordType.arena).Length) {
                        ranker.GetRecordFromLocalMachine(RankManager.Ranker.BattleRecordType.arena);
                }

                m_RecordGrid.DisableAllGridItem();
                mRecordCounter = 0;
                bool matchTiredGet = false;
                for (int i = 0; i < ranker.RecentWarSituation(RankManager.Ranker.BattleRecordType.arena).Length; i++) {
                        BRInfo info = ranker.RecentWarSituation(RankManager.Ranker.BattleRecordType.arena)[i];
                        if (info == null) {
                                continue;
                        }

                        // Looks for a point-race record inside the current day window, whose
                        // boundary is config 25 minutes after midnight. Only records under 24
                        // hours old qualify, and once one matches, later records are not checked
                        // for tiredness.
                        if (info.eventTypeNo == (int)ArenaType.POINTRACE && !matchTiredGet) {
                                DateTime recordTime = JDateTime.MillisecondsToLocalTime(info.beginTime);
                                if (recordTime.AddDays(1) > MoDateUtil.ServerNow) {
                                        // Same calendar day: the record must be after today's
                                        // boundary. Earlier day: the record must be after its own
                                        // day's boundary, and now must still be before today's.
                                        // Example with a boundary at 05:00: a record at 23:00
                                        // yesterday matches at 03:00 today but not at 06:00.
                                        if (recordTime.Day == MoDateUtil.ServerNow.Day) {
                                                if (recordTime > recordTime.Date.AddMinutes(MainToolkit.ConstInteger(25))) {
                                                        matchTiredGet = true;
                                                }
                                        }else {
                                                if (recordTime > recordTime.Date.AddMinutes(MainToolkit.ConstInteger(25))) {
                                                        if (MoDateUtil.ServerNow < MoDateUtil.ServerNow.Date.AddMinutes(MainToolkit.ConstInteger(25))) {
                                                                matchTiredGet = true;
                                                        }
                                                }
                                        }

                                        if (matchTiredGet) {
                                                // battleData is JSON. Its "tired" integer replaces
                                                // the tired bits and is saved with today's date,
                                                // which is the form InitArenaTiredState reads back.
                                                JObject testv = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(info.battleData);
                                                int tired = testv.Value<int>("tired");
                                                mPlayerArenaTiredState = tired;
                                                string stub = string.Format("{0},{1}",MoDateUtil.Today.ToString(),tired);
                                                RecordManager.Instance.mPlayerData.SetString(ArenaTiredStateKey,stub);
                                                if (PlayerManager.GetInstance().mArenaDailyStageNo == (int)ArenaStrongerState.trigger_init) {
                                                        mTransTired.gameObject.SetActive((mPlayerArenaTiredState & 2) > 0);
                                                }else {
                                                        mTransTired.gameObject.SetActive((mPlayerArenaTiredState & 1) > 0);
                                                }
                                        }
                                }
                        }

                        // Each grid item is keyed by its slot index in the ranker's list. Null
                        // slots create no item, so keys can skip numbers.
                        mRecordCounter++;
                        ArenaRecordGridItem barItem = m_RecordGrid.AddItem(i.ToString()) as ArenaRecordGridItem;
                        barItem.SetRecordInfo(i);
                }

                m_RecordGrid.Reposition(false,new GridSupport.DefaultCompare(),true,false);
                m_RecordGrid.Select(0);
                
                //判断是否要为第一场战报添加胜负的特效
                if(ArenaWindowEffects.mInstance) {
                        ArenaRecordGridItem item = m_RecordGrid.GetActiveItem(0) as ArenaRecordGridItem;
                        if(item) {
                                ArenaWindowEffects.mInstance.m_HonorPusher = item.mTxtHonor.transform.GetComponent<PushEffect>();
                                ArenaWindowEffects.mInstance.NotifyMatchResult(item.mTxtHonor, ranker.RecentWarSituationResult(0, RankManager.Ranker.BattleRecordType.arena));
                        }
                }
        }

        protected override bool OnWindowEvent(WindowActor.WindowEvent we) {
                switch (we) {
                        case WindowEvent.onDestroy : 
                                break;
                        case WindowEvent.onGainedFocus : 
                                // Back from a match found but left before its fight: idle again.
                                if (mHasSelectArenaChoose) {
                                        matchLock = false;
                                        mRecvddTime = 0;
                                        m_TransFight.gameObject.SetActive(true);
                                        m_BtnArenaShop.gameObject.SetActive(true);
                                        m_BtnCancel.IsEnabled = true;
                                }
                                mHasSelectArenaChoose = false;
                                break;
                        // On creation, any running fight is stopped and the dan and abend
                        // attributes are resynced. GetArenaDanInfo continues with race info and
                        // the list sync.
                        case WindowEvent.onCreated:
                                ArenaProcessManager.Instance.StopFight();
                                HeroToolkit.SyncPlayerAtt(this.GetArenaDanInfo, PlayerAttType.player_arena_dan,PlayerAttType.player_arena_abend);
                                break;
                }
                return true;
        }
        
        /// <summary>
        /// Runs only after a successful dan sync. It fetches race info, syncs the lists, and arms
        /// the one-time settlement notice for the next race info.
        /// </summary>
        void GetArenaDanInfo(int ret,object value) {
                if (ret == 0) {
                        GetArenaRaceInfo();
                        SyncArenaInfo();
                        mIsFirstSecondOpen = true;
                        mHasSelectArenaChoose = false;
                }
        }
        
        /// <summary>
        /// Applies new race info. When the season changed since the window last closed, it animates
        /// the dan change stored at that close. It fetches the playoff group when the playoff
        /// phases begin without a pending settlement, then redraws the race state and restarts the
        /// one-second countdown.
        /// </summary>
        void onGetRaceInfoHandle(int ret,object info) {
                if (ret == 0) {
                        bool needviewdana = false;
                        SCGetArenaRaceInfo ainfo = info as SCGetArenaRaceInfo;
                        mRaceInfo = ainfo.raceInfo;
                        if(RecordManager.Instance.mPlayerData.HasKey(LocalRaceInfoKey) && 
                           !string.IsNullOrEmpty(RecordManager.Instance.mPlayerData.GetString(LocalRaceInfoKey,string.Empty))) {
                                // Stored as "season,dan,group" by OnDestroy: index 0 is the
                                // season, 1 the dan id, and 2 the playoff group.
                                int[] localRecordInfo = MainToolkit.StringToIntArray(RecordManager.Instance.mPlayerData.GetString(LocalRaceInfoKey,string.Empty),',');
                                // Example: a current dan id of 12 and a stored 10 give 2, a rise;
                                // 10 against a stored 12 gives -2.
                                int deltaScore = PlayerManager.GetInstance().mArenaDanCurId - localRecordInfo[1]; 
                                if (localRecordInfo[0] != mRaceInfo.mCurSeason) {
                                        //显示胜负状态
                                        StrFilter fliter = new StrFilter(null);
                                        fliter.mType = StrFilter.FilterType.equals_ignoreCase;
                                        fliter.targetKey = "E";
                                        TweenCtrl.Tweener ttw = mTCDanChg.GetCurve(fliter);
                                        int dataid = 0;
                                        int soundid = 0;
                                        // Each group picks the first or the second data/sound
                                        // pair. The reward group always takes the first; the
                                        // promote group takes the first only when the dan id rose;
                                        // the insurance group takes the first unless it fell. Any
                                        // other group leaves dataid at 0, and no animation plays.
                                        switch (localRecordInfo[2])
                                        {
                                        case (int)PlayOffGroup.GROUP_REWARD: //奖励组，排名未变
                                                dataid = 1320;
                                                soundid = 559;
                                                break;
                                        case (int)PlayOffGroup.GROUP_PROMOTE: //晋级组，排名提升
                                                if(deltaScore > 0)
                                                {
                                                        dataid = 1320;
                                                        soundid = 559;
                                                }else
                                                {
                                                        dataid = 1321;
                                                        soundid = 560;
                                                }
                                                break;
                                        case (int)PlayOffGroup.GROUP_INSURANCE: //保级组，排名下降
                                                if (deltaScore >= 0)
                                                {
                                                        dataid = 1320;
                                                        soundid = 559;
                                                }
                                                else
                                                {
                                                        dataid = 1321;
                                                        soundid = 560;
                                                }
                                                break;
                                        }
                                        if (dataid != 0) {
                                                needviewdana = true;
                                                // The old dan is drawn first so the animation starts
                                                // from it. The "E" and "Sound" curves receive the
                                                // chosen values before the tween plays.
                                                InitPlayerInfo(localRecordInfo[1]);
                                                ttw.m_Integer = dataid;
                                                fliter.targetKey= "Sound";
                                                ttw = mTCDanChg.GetCurve(fliter);
                                                ttw.m_Integer = soundid;
                                                mTCDanChg.Play(default(TweenCtrl.PlayMode));
                                        }
                                }
                        }
                        
                        // Without an animation, the current dan is drawn directly.
                        if (!needviewdana) {
                                InitPlayerInfo(PlayerManager.GetInstance().mArenaDanCurId);
                        }
                        // Entering the playoff preparation or the playoffs without a pending
                        // settlement fetches the playoff group.
                        if (mRaceInfo.mSettleState == (int)ArenaState.ARENA_NONE && (mRaceInfo.mArenaState == (int)ArenaState.PLAYOFF_PRE || mRaceInfo.mArenaState == (int)ArenaState.ARENA_PLAYOFF)) {
                                //获取季后赛积分组
                                HeroToolkit.SyncPlayerAtt(this.onGetPlayoffGroup, PlayerAttType.player_arena_playeroff_group);
                        }
                        // Redraws the race state, then restarts the one-second UpdateRaceInfo
                        // loop. CancelInvoke comes first so repeated replies, such as those from
                        // the 600-second timer, do not stack extra loops.
                        UpdatePointRaceState();
                        CancelInvoke("UpdateRaceInfo");
                        InvokeRepeating("UpdateRaceInfo", 0, 1);
                }else {
                        MsgCenter.ShowMessage(ret);
                }
        }

        /// <summary>
        /// After the playoff group arrives, it prunes entry flags from earlier seasons and, on the
        /// first entry this season, opens the playoff window.
        /// </summary>
        void onGetPlayoffGroup(int ret,object info){
                if (ret == 0) {
                        // delete le old record
                        string key;
                        // Deletes the entry flags for seasons 1 through current-1. For season 4,
                        // that removes the keys ending in 1, 2 and 3.
                        for (int i = 1; i < mRaceInfo.mCurSeason; i++ ) {
                                key = EntryArenaPlayoffKey + i;
                                RecordManager.Instance.mPlayerData.DeleteKey(key);
                        }
                        // update le new record
                        key = EntryArenaPlayoffKey + mRaceInfo.mCurSeason;
                        bool hadSelect = RecordManager.Instance.mPlayerData.GetBoolean(key,false);
                        // The first time this season, it sets the connect flag named by
                        // ArenaPlayoffChooseEnemyWindow and saves before opening the playoff
                        // window. The saved season flag keeps the window from opening again this
                        // season.
                        if (!hadSelect) {
                                RecordManager.Instance.mPlayerData.SetBoolean(ArenaPlayoffChooseEnemyWindow.ArenaPlayoffConnectID,true);
                                RecordManager.Instance.mPlayerData.SetBoolean(key,true);
                                RecordManager.Instance.mPlayerData.Save();
                                sWindowManager.JumpToWindow("ArenaPlayoffWindow",WindowActor.JumpType.forward,this);
                        }
                        TipView.TipManager.SetTip("Arena.Playoff",false);
                }
        }
        
        /// <summary>
        /// Redraws the current dan's icon and frame; this is the same state onGetRaceInfoHandle
        /// draws directly when no animation plays.
        /// </summary>
        void ShowDanInfo(TweenCtrl.Tweener owner) {
                InitPlayerInfo(PlayerManager.GetInstance().mArenaDanCurId);
        }
        
        /// <summary>
        /// Local flags decide what to refetch: first open (on this device, or in this run of the
        /// client, which holds no race info, rewards or records yet) or run-way flag 1 or payoff
        /// flag 1 reload everything, payoff flag 2 reloads rewards and records, 0 redraws from
        /// cached data.
        /// </summary>
        void SyncArenaInfo() {
                // GetBoolean defaults to true, so a missing key also counts as a first open.
                bool isFirstOpen = mRaceInfo == null || RecordManager.Instance.mPlayerData.GetBoolean(ArenaFirstOpenKey,true);
                int paydwn = RecordManager.Instance.mPlayerData.GetInt(ArenaPayOffTicksKey,0 );
                if (isFirstOpen) {
                        GetRewardRecordInfo();
                        GetRecentRecords();
                        RecordManager.Instance.mPlayerData.SetBoolean(ArenaFirstOpenKey,false);
                        RecordManager.Instance.mPlayerData.SetInt(ArenaPayOffTicksKey,0);
                        RecordManager.Instance.mPlayerData.SetInt(ArenaRunWayTicksKey,0);
                }
                else {
                        int rtkey = RecordManager.Instance.mPlayerData.GetInt(ArenaRunWayTicksKey,0);
                        // Payoff values other than 0, 1 and 2 trigger nothing.
                        if (rtkey == 1 || paydwn == 1) {
                                SyncPlayerRunWayInfo();
                                GetRewardRecordInfo();
                                GetRecentRecords();
                                RecordManager.Instance.mPlayerData.SetInt(ArenaRunWayTicksKey,0);
                                RecordManager.Instance.mPlayerData.SetInt(ArenaPayOffTicksKey,0);
                        }else if(paydwn == 2) {
                                GetRewardRecordInfo();
                                GetRecentRecords();
                                RecordManager.Instance.mPlayerData.SetInt(ArenaPayOffTicksKey,0);
                        }else if(paydwn == 0) {
                                UpdateRewardInfo();
                                UpdateRecentRecord();
                        }

                }
        }

        /// <summary>
        /// If socket 2 exists and is down, closing is allowed at once. Otherwise a locked match
        /// blocks closing with message 249.
        /// </summary>
        protected override bool OnCloseThisClick() {
                SocketObject so = NetworkManager.Instance.GetSocketServer(2);

                if (so != null && !so.isNetOk()) {
                        return true;
                }

                if (matchLock) {
                        MsgCenter.ShowMessageIgnoreSame(249);
                        return false;
                }
                return true;
        }
        
        /// <summary>
        /// Dialog result handler. Normal or Cancel sends a cancel without setting mIsWaitingMatch,
        /// so a successful cancel reply makes OnArenaMatchHandle step out of the window.
        /// </summary>
        bool OnCloseWindow(int btn) {
                if (btn == (int)MsgTip.BtnMsgResult.Normal || btn == (int)MsgTip.BtnMsgResult.Cancel) {
                        SendArenaOpCommand(1);
                }
                return false;
        }
        
        public void OnArenaMatchHandle(SCArenaMatch info) {
                // Any reply stops the watchdog; a found match restarts it below for the
                // connection.
                mRecvddTime = 0;
                if (info.ret == 0) {
                        if (info.opcode == 0) {
                                // If a match is found while the player's cancel is outstanding,
                                // message 306 appears and the cancel is dropped.
                                if (mIsWaitingMatch) {
                                        MsgCenter.ShowMessage(306);
                                        mIsWaitingMatch = false;
                                }

                                RecordManager.Instance.mPlayerData.SetInt(ArenaRunWayTicksKey,0);
                                mHasSelectArenaChoose = true;                       
                                ArenaProcessManager.Instance.ConnectToArenaServer(info.ip, info.port);
                                mRecvTime = Time.realtimeSinceStartup;
                                // The watchdog now allows CONNECT_ARENA_TIMES seconds for the
                                // arena server connection.
                                mRecvddTime = ArenaProcessManager.CONNECT_ARENA_TIMES;
                        }else {
                                // A confirmed cancel returns the lobby to idle and stops any
                                // fight. A cancel the user clicked only clears its flag; any other
                                // cancel steps back out of the window.
                                if (mMatchType == (int)ArenaMatchState.arena_cancel) {
                                        matchLock = false;
                                        mIsNotice = false;
                                        mHasSelectArenaChoose = false;
                                        m_TransFight.gameObject.SetActive(true);
                                        m_TimeRoot.gameObject.SetActive(false);
                                        m_BtnArenaShop.gameObject.SetActive(true);
                                        m_BtnCancel.IsEnabled = true;      
                                        MsgCenter.ShowMessage(307);
                                        ArenaProcessManager.Instance.StopFight();
                                        if (mIsWaitingMatch) {
                                                mIsWaitingMatch = false;
                                        }else {
                                                WindowActor.WindowStack.Instance.JumpToWindow(null, WindowActor.JumpType.forback);
                                        }
                                }
                        }
                }else {
                        matchLock = false;
                        mIsWaitingMatch = false;
                        if (info.opcode == 0) { //竞技场匹配
                                // A times-limit error refreshes race info. A multi-match error
                                // sets the run-way flag so the next SyncArenaInfo reloads
                                // everything.
                                if (info.ret == (int)ARN_API_AccessReturn.ERR_CLIENT_PVP_timesLimit) {
                                        GetArenaRaceInfo();
                                }else if(info.ret == (int)ARN_API_AccessReturn.ERR_CLIENT_PVP_MULTI_MATCH) {
                                        RecordManager.Instance.mPlayerData.SetInt(ArenaRunWayTicksKey,1);
                                }
                                MsgCenter.ShowMessage(info.ret);
                                m_TransFight.gameObject.SetActive(true);
                                m_TimeRoot.gameObject.SetActive(false);
                                m_BtnArenaShop.gameObject.SetActive(true);
                                m_BtnCancel.IsEnabled = true; 
                                mIsNotice = false;
                        }else {
                                MsgCenter.ShowMessageIgnoreSame(329);
                                matchLock = false;
                                mIsNotice = false;
                                mHasSelectArenaChoose = false;
                                m_TransFight.gameObject.SetActive(true);
                                m_TimeRoot.gameObject.SetActive(false);
                                m_BtnArenaShop.gameObject.SetActive(true);
                                m_BtnCancel.IsEnabled = true;
                        }
                }
        }
        
        /// <summary>
        /// Unhooks everything StartProcess registered and stores "season,dan,group" for the
        /// dan-change check on the next open. mRaceInfo is static, so the season stored is the last
        /// one received.
        /// </summary>
        protected override void OnDestroy() {
                mSelfInstance = null;
                base.OnDestroy();

                ArenaProcessManager.Instance.AMCallback = null;
                PlayerManager.GetInstance().mFightNotify.Remove(this.onPlayerFightChanged);
                ElviTix.Manager.BagData.GetInstance().mCountNotify.Remove(this.onBagDataChange);
                TimeManager.GetInstance().UnRegistAffairs("ArenaRaceInfoRefresh");

                RecordManager.Instance.mPlayerData.SetString(LocalRaceInfoKey, 
                                                    string.Format("{0},{1},{2}",mRaceInfo.mCurSeason,PlayerManager.GetInstance().mArenaDanCurId,PlayerManager.GetInstance().mPlayoffGroup));
        }

        /// <summary>
        /// Acts only while a cancel is outstanding: it restores the lobby and shows message 101.
        /// </summary>
        void onArenaDisconnectHandle(int ret) {
                if (mIsWaitingMatch) {
                        m_TransFight.gameObject.SetActive(true);
                        m_BtnArenaShop.gameObject.SetActive(true);
                        m_TimeRoot.gameObject.SetActive(false);
                        m_BtnChangeUsa.gameObject.SetActive(true);
                        mIsNotice = false;
                        MsgCenter.ShowMessage(101);
                        mIsWaitingMatch = false;
                }
        }
        
        /// <summary>
        /// When all resets are used, it offers a full reset for goods 20 if that goods has a price,
        /// or else points to the next VIP step. While resets remain, it offers to clear the
        /// cooldown with goods 21. If the goods lookup fails, nothing happens.
        /// </summary>
        void BtnArenaReset_Click(GameObject button) {
                GoodsObject good = null;
                if (PlayerManager.GetInstance().mArenaChgTimes == mArenaResetTimes) {
                        good = GoodsManager.GetInstance ().FindGoods (20);
                        if (good == null) {
                                return;
                        }else if (good.mChargePrice > 0) {
                                MsgCenter.ShowMessage(128, new MsgCenter.MsgResult(this.onArenaResetConfirm),"diamNum=" + good.mGoodData.mGoodPrice);
                        }else if (mCurVipBase != null) {
                                UIParamsPool.Champion.Declare("incNum", mCurVipBase.incPointArenaChallenge - HeroToolkit.curVipData.incPointArenaChallenge);
                                UIParamsPool.Champion.Declare("nextVip", mCurVipBase.mId);
                                MsgCenter.ShowMessage(227, new MsgCenter.MsgResult(this.onIncVip));
                        }
                }else {
                        good = GoodsManager.GetInstance ().FindGoods (ARENA_FASTFLUSHCD_ITEMID);
                        if (good == null) {
                                return;
                        }                      
                        MsgCenter.ShowMessage(130, new MsgCenter.MsgResult(this.onArenaFlushCDConfirm),"diamNum=" + good.mGoodData.mGoodPrice);
                }
        }
        
        /// <summary>
        /// Cancel or Normal opens the recharge window as a popup.
        /// </summary>
        bool onIncVip(int bsresult) {
                if (bsresult == (int)BtnMsgResult.Cancel || bsresult == (int)BtnMsgResult.Normal) {
                        sWindowManager.RedirectToWindow("RechargeWindow", WindowActor.JumpType.popup, null);       
                }
                return true;
        }
        
        /// <summary>
        /// Cancel or Normal buys goods 20, and onArenaReset redraws the counter.
        /// </summary>
        bool onArenaResetConfirm(int bsRet) {
                if (bsRet == (int)BtnMsgResult.Cancel || bsRet == (int)BtnMsgResult.Normal) {
                        ElviTix.Manager.GoodsManager.GetInstance().BuyGoods (20, onArenaReset);
                }
                return false;
        }
        
        /// <summary>
        /// On success, shows the remaining count and the fight button again and hides the reset
        /// control; otherwise it shows the error.
        /// </summary>
        void onArenaReset(int ret, object info) {
                if (ret == (int)ErrorCode.NROR_OK) {
                        m_TxtArenaChgNum.gameObject.SetActive(true);
                        m_TxtArenaChgTime.gameObject.SetActive(false);
                        string temptick = string.Format("{0}/{1}",mArenaResetTimes - PlayerManager.GetInstance().mArenaChgTimes,mArenaResetTimes);
                        m_TxtArenaChgNum.text = string.Format(Strings.LookUpDictionary(240281), temptick);
                        m_BtnArenaReset.Text = Strings.LookUpDictionary(240285);
                        m_BtnArenaReset.IsEnabled = false;
                        m_BtnRaceFight.IsEnabled = true;
                        m_BtnArenaReset.transform.parent.gameObject.SetActive(false);
                        m_BtnRaceFight.transform.parent.gameObject.SetActive(true);
                }else {
                        MsgCenter.ShowMessage(ret);
                }
        }
        
        /// <summary>
        /// Cancel or Normal buys the cooldown goods, and onArenaFlushCD redraws the counter.
        /// </summary>
        bool onArenaFlushCDConfirm(int bsRet) {
                if (bsRet == (int)BtnMsgResult.Cancel || bsRet == (int)BtnMsgResult.Normal) {
                        ElviTix.Manager.GoodsManager.GetInstance().BuyGoods (ARENA_FASTFLUSHCD_ITEMID, onArenaFlushCD);
                }
                return false;
        }
        
        /// <summary>
        /// Works like onArenaReset, except that when all resets are used, the reset button text
        /// switches to 240286.
        /// </summary>
        void onArenaFlushCD(int ret, object info) {
                if (ret == (int)ErrorCode.NROR_OK) {
                        m_TxtArenaChgNum.gameObject.SetActive(true);
                        m_TxtArenaChgTime.gameObject.SetActive(false);
                        string temptick = string.Format("{0}/{1}",mArenaResetTimes - PlayerManager.GetInstance().mArenaChgTimes,mArenaResetTimes);
                        m_TxtArenaChgNum.text = string.Format(Strings.LookUpDictionary(240281), temptick);
                        if (PlayerManager.GetInstance().mArenaChgTimes == mArenaResetTimes) {
                                m_BtnArenaReset.Text = Strings.LookUpDictionary(240286);
                        }
                        m_BtnArenaReset.IsEnabled = false;
                        m_BtnRaceFight.IsEnabled = true;
                        m_BtnArenaReset.transform.parent.gameObject.SetActive(false);
                        m_BtnRaceFight.transform.parent.gameObject.SetActive(true);
                }else {
                        MsgCenter.ShowMessage(ret);
                }
        }
        
        /// <summary>
        /// Static so it can run without a window. It requests day, dan and historical reward
        /// records, and HandleGetRewardRecord rebuilds the list from the reply.
        /// </summary>
        public static void GetRewardRecordInfo() {
                CSGetRewardRecord rewardRecordInfo = PacketDistributed.CreatePacket(MessageID.CSGetRewardRecord) as CSGetRewardRecord;
                rewardRecordInfo.AddTypes((int)RewardType.RW_ARENA_DAY);
                rewardRecordInfo.AddTypes((int)RewardType.RW_ARENA_DAN);
                rewardRecordInfo.AddTypes((int)RewardType.RW_ARENA_HIS);
                MainToolkit.InternalSender.Request(rewardRecordInfo, MessageID.SCGetRewardRecord,new MainToolkit.RecieveNetMsgBrodcast(HandleGetRewardRecord));
        }
        
        /// <summary>
        /// Replaces the static list with the reply's dwNum records, sorts it, and redraws only if a
        /// window is open. A failed reply leaves the old list in place.
        /// </summary>
        public static void HandleGetRewardRecord(int ret, object info) {
                if (ret == (int)ErrorCode.NROR_OK) {
                        mRewardList.Clear();
                        SCGetRewardRecord rewards = info as SCGetRewardRecord;
                        for (int i = 0; i < rewards.dwNum; i++) {
                                mRewardList.Add(rewards.records[i]);
                        }
                        mRewardList.Sort(new RewardCompare());

                        if (null != mSelfInstance) {
                                mSelfInstance.UpdateRewardInfo();
                        }
                }else {
                        MsgCenter.ShowMessage(ret);
                }
        }
        
        /// <summary>
        /// Sets a bit for the matching type and shifts after each test, so DAN ends as 8, HIS as 4,
        /// DAY as 2 and any other type as 0.
        /// </summary>
        public static int SortIdx(RewardRecordInfo info) {
                int idx = 0;
                if (info.type == (int) RewardType.RW_ARENA_DAN) {
                        idx |= 1;
                }
                idx <<= 1;

                if (info.type == (int) RewardType.RW_ARENA_HIS) {
                        idx |= 1;
                }
                idx <<= 1;

                if (info.type == (int) RewardType.RW_ARENA_DAY) {
                        idx |= 1;
                }
                idx <<= 1;
                
                return idx;
        }
        
        /// <summary>
        /// After a successful claim, a historical reward whose head item differs from the current
        /// head offers a head change through message 326. The claimed record is then removed from
        /// the front, and the next one is drawn.
        /// </summary>
        void HandleGetRewardNG(int ret, object info) {
                if (ret == (int)ErrorCode.NROR_OK) {
                        if (mCurGetRewardID == RewardType.RW_ARENA_HIS && PlayerManager.GetInstance().mHead != mCurSelectHeadId) {
                                MsgCenter.ShowMessage(326, new MsgCenter.MsgResult(this.onConfirm));
                        }
                        mRewardList.RemoveAt(0);
                        UpdateRewardInfo();
                }else {
                        MsgCenter.ShowMessage(ret);
                }
        }
        
        /// <summary>
        /// Normal or Cancel sends the reward's head id as the new head, and OnChangeOver applies
        /// it.
        /// </summary>
        bool onConfirm(int bsRet) {
                if (bsRet == (int)BtnMsgResult.Normal || bsRet == (int)BtnMsgResult.Cancel) {
                        CSChangePlayerInfo score = PacketDistributed.CreatePacket(MessageID.CSChangePlayerInfo) as CSChangePlayerInfo;
                        score.head = mCurSelectHeadId;
                        MainToolkit.InternalSender.Request(score, MessageID.SCChangePlayerInfoRet, new MainToolkit.RecieveNetMsgBrodcast(OnChangeOver));
                }
                return true;
        }
        
        /// <summary>
        /// On success, stores the new head locally and redraws the avatar; otherwise it shows the
        /// error.
        /// </summary>
        void OnChangeOver(int ret, object info) {
                if (ret == (int)ErrorCode.NROR_OK) {
                        PlayerManager.GetInstance().mHead = mCurSelectHeadId;
                        GHelper.setSprite(m_SprUserIcon,PlayerManager.GetInstance().mHeadPicture);
                }else {
                        MsgCenter.ShowMessageIgnoreSame(ret);
                }
        }
        
        /// <summary>
        /// State 0 reloads stats, records, dan and rewards directly and clears all three flags. Any
        /// other state sets the payoff flag to 2 and lets SyncArenaInfo decide.
        /// </summary>
        public void HandlePayOff(int state) {
                if (state == 0) {
                        SyncPlayerRunWayInfo();
                        GetRecentRecords();
                        InitPlayerInfo(PlayerManager.GetInstance().mArenaDanCurId);
                        GetRewardRecordInfo();
                        RecordManager.Instance.mPlayerData.SetBoolean(ArenaFirstOpenKey, false);
                        RecordManager.Instance.mPlayerData.SetInt(ArenaPayOffTicksKey, 0);
                        RecordManager.Instance.mPlayerData.SetInt(ArenaRunWayTicksKey,0);
                        // The badge uses mRewardList as it stands now; UpdateRewardInfo redraws it
                        // when HandleGetRewardRecord runs. A count of 9 or more shows "N".
                        m_TxtRewardNum.gameObject.SetActive(mRewardList.Count > 0);
                        m_TxtRewardNum.text = mRewardList.Count < 9? mRewardList.Count.ToString():"N";
                }else {
                        // Flag 2 makes SyncArenaInfo refetch only rewards and records, unless it
                        // treats this as a first open.
                        RecordManager.Instance.mPlayerData.SetInt(ArenaPayOffTicksKey, 2);
                        SyncArenaInfo();
                }
        }
        
        /// <summary>
        /// With no rewards left, it hides the reward page and badge and, on the reward tab, shows
        /// the no-reward view with its tween. The locked daily point reward is the exception: its
        /// preview stays up.
        /// </summary>
        public void NotifyRewardUpdate() {
                if (mRewardList.Count == 0) {
                        if (mRaceInfo.mArenaState == (int)ArenaState.ARENA_POINT 
                            && mRewardList.Count == 0 && PlayerManager.GetInstance().mArenaDailyPointVictoryTimes < mStrongerConstPoint) {
                                return;
                        }
                        m_PageRightRoots[1].gameObject.SetActive(false);
                        m_TxtRewardNum.gameObject.SetActive(false);

                        if(mCurRightIndex == 1 && m_NoRewardView && !m_NoRewardView.gameObject.activeSelf)
                        {
                                m_NoRewardView.gameObject.SetActive(true);
                                        
                                TweenCtrl tc = m_NoRewardView.GetComponent<TweenCtrl>();
                                if (tc)
                                        tc.PlayForward();
                        }
                }
        }
        
        /// <summary>
        /// Fills the reward slots for one reward type from config, sets the double-reward marker,
        /// and sets the lock overlay from the isWin parameter.
        /// </summary>
        void ShowRewardInfo(RewardType rankType, ArenaCfg arenaCfg, bool isWin = false) {
                JsonRward rankReward = null;
                mCurGetRewardID = rankType;
                int i = 0;
                for (i = 0; i < mSprRewardLock.Length; i++) {
                        if (null == mSprRewardLock[i]) {
                                continue;
                        }

                        // When isWin is true, the lock overlays show along with the remaining
                        // victories in text 240861, and the get button is hidden. For example, a
                        // constant of 3 with 1 victory shows 2.
                        mSprRewardLock[i].gameObject.SetActive(isWin);
                }

                if (isWin) {
                        m_TxtLockDesc.text = string.Format(Strings.LookUpDictionary(240861),
                                                           mStrongerConstPoint - PlayerManager.GetInstance().mArenaDailyPointVictoryTimes);
                        m_TxtLockDesc.gameObject.SetActive(true);
                        m_BtnPageRewardGet.gameObject.SetActive(false);
                }else {
                        m_TxtLockDesc.gameObject.SetActive(false);
                        m_BtnPageRewardGet.gameObject.SetActive(true);
                }
                
                if (rankType == RewardType.RW_ARENA_HIS) {
                        rankReward = TableManager.GetInstance().GetData<JsonRward>(arenaCfg.hisRewardId);
                }else {
                        // Double rewards apply until config 323 days after next Sunday's boundary,
                        // which lies config 25 minutes past that day's midnight.
                        DateTime mServerData = JDateTime.MillisecondsToLocalTime(DataManager.Instance.mActivityData.mNextSundayTime);
                        mServerData = mServerData.Date.AddMinutes(MainToolkit.ConstInteger(25));
                        bool bsDouble = mServerData.AddDays(MainToolkit.ConstInteger(323)) > MoDateUtil.ServerNow;
                        mTransDoubleReward.gameObject.SetActive(bsDouble);
                        
                        // A strong daily reward takes its reward id and rank from the record's
                        // JSON.
                        if (rankType == RewardType.RW_STRONG_DAY) {
                                JObject strongd = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(mCurGetRewardInfo.dwRewardData);
                                int rewardid = strongd.Value<int>("RW_rewardID");
                                int rank = strongd.Value<int>("RW_rank");
                                rankReward = TableManager.GetInstance().GetData<JsonRward>(rewardid);
                                int ranktype = 0;
                                if (bsDouble) {
                                        ranktype = 339;
                                }else{
                                        ranktype = 338;
                                }
                                // The config string chosen by the double flag starts with
                                // comma-separated rank thresholds before the first ";".
                                // RankToStage returns the stage index into that list.
                                string levelinfo = MainToolkit.ConstString(ranktype);
                                string[] levelInfos = levelinfo.Split(new char[]{';'});
                                int[] levelIds = MainToolkit.StringToIntArray(levelInfos[0],',',true);
                                int curLevel = MachineBeastBossSummary.RankToStage(rank,ranktype);
                                // The last stage shows one value, its threshold minus 1.
                                // Otherwise, if rank+1 is below the next threshold, it shows a
                                // range from this threshold to the next one minus 1; if not, it
                                // shows the single threshold. Example: thresholds 1,4,11 with
                                // stage 1 and rank 5 give 6 < 11, so the range is 4 to 10. The
                                // "rank" parameter is declared before each format.
                                if (curLevel == (levelIds.Length - 1)) {
                                        UIParamsPool.Champion.Declare("rank", 3);
                                        m_TxtPageRewardTitle.text = string.Format(Strings.DefaultComplateStr(Strings.LookUpDictionary(241207)),(levelIds[curLevel]-1));
                                } else {
                                        if (rank+1 < levelIds[curLevel+1]) {
                                                UIParamsPool.Champion.Declare("rank", 2);
                                                m_TxtPageRewardTitle.text = string.Format(Strings.DefaultComplateStr(Strings.LookUpDictionary(241207)),levelIds[curLevel],(levelIds[curLevel+1]-1));
                                        } else {
                                                UIParamsPool.Champion.Declare("rank", 1);
                                                m_TxtPageRewardTitle.text = string.Format(Strings.DefaultComplateStr(Strings.LookUpDictionary(241207)),levelIds[curLevel]);
                                        }
                                }
                        } else {
                                if (bsDouble) {
                                        rankReward = TableManager.GetInstance().GetData<JsonRward>(arenaCfg.rewardDup);
                                }else {
                                        rankReward = TableManager.GetInstance().GetData<JsonRward>(arenaCfg.rewardId);
                                }
                        }
                }
                
                // A missing reward row logs the type and the config id, and the slots are left
                // unchanged.
                if (rankReward == null) {
                        LogManager.GetInstance().LogError("奖励类型：" + rankType + ",竞技场配表ID:" + arenaCfg.id, LogManager.ModuleFilter.Default, null);
                        return;
                }

                // Fills one slot per reward entry, then hides the remaining slots. A head reward
                // hides its count label and records its id for the head-change offer.
                for (i = 0; i < rankReward.rewards.Count; i++) {
                        TaskReward reward = TaskReward.NewReward(rankReward.rewards[i]);
                        string[] iconbox = TaskReward.GetIconAndBox(reward);
                        GHelper.setSprite(m_SprPageRewardIcon[i],iconbox[0]);
                        GHelper.setSprite(m_SprPageRewardBox[i],iconbox[1]);
                        if (reward.attType == PlayerAttType.player_heads) {
                                mCurSelectHeadId = reward.id;
                                m_TxtPageReward[i].gameObject.SetActive(false);
                        }else {
                                m_TxtPageReward[i].gameObject.SetActive(true);
                        }
                        m_TxtPageReward[i].text = reward.count.ToString();
                        
                        m_PageRewardRoot[i].gameObject.SetActive(true);
                        ItemView iv = m_PageRewardRoot[i].GetComponent<ItemView>();
                        if (null != iv)
                                iv.SetReward(reward, false, true);
                }
                
                for (; i < m_PageRewardRoot.Length; i++) {
                        m_PageRewardRoot[i].gameObject.SetActive(false);
                }

                m_CenterChildren.allowAligned = true;
        }
        
        /// <summary>
        /// Shows the first claimable reward, or the locked daily point reward, or the empty state.
        /// It also sets the red tip and the badge count.
        /// </summary>
        void UpdateRewardInfo() {
                int dan = 0;
                ArenaCfg arenaCfg = null;
                int gradeRank = 0;
                mTransDoubleReward.gameObject.SetActive(false);
                // During the point race with no records and too few victories, the red tip is set
                // and the locked daily reward preview is shown instead.
                if (mRaceInfo.mArenaState == (int)ArenaState.ARENA_POINT 
                    && mRewardList.Count == 0 && PlayerManager.GetInstance().mArenaDailyPointVictoryTimes < mStrongerConstPoint) {
                        TipView.TipManager.SetTip("Arena.Red",true);
                        ShowArenaPointDayRewardInfo();
                        return;
                }

                TipView.TipManager.SetTip("Arena.Red",mRewardList.Count > 0);
                
                // The no-reward view appears only if the reward slot is not already showing and
                // the reward tab is the current one.
                if (mRewardList.Count == 0 && !m_PageRewardRoot[1].gameObject.activeInHierarchy) {
                        if(mCurRightIndex == 1 && m_NoRewardView && !m_NoRewardView.gameObject.activeSelf) {
                                m_NoRewardView.gameObject.SetActive(true);
                                        
                                TweenCtrl tc = m_NoRewardView.GetComponent<TweenCtrl>();
                                if (tc)
                                        tc.PlayForward();
                        }
                        m_PageRightRoots[1].gameObject.SetActive(false);
                }
                
                if (mRewardList.Count == 0) {
                        m_TxtRewardNum.gameObject.SetActive(false);
                        UIParamsPool.Champion.Declare("Arena_GetReward",1);
                        m_BtnPageRewardGet.Text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240135));
                        m_BtnPageRewardGet.IsEnabled = false;
                        return;
                }

                mCurGetRewardInfo = mRewardList[0];

                // Each record's dwRewardData is JSON carrying the dan id and rank.
                JObject curReward = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(mCurGetRewardInfo.dwRewardData);
                dan = curReward.Value<int>("RW_danID");
                gradeRank = curReward.Value<int>("RW_rank");

                if (m_NoRewardView) {
                        m_NoRewardView.gameObject.SetActive(false);
                }
                        
                // Dan and daily rewards set their title from the dan name, while historical
                // rewards keep the current title. For any of the three, a missing config row stops
                // the redraw here.
                if (mCurGetRewardInfo.type == (int)RewardType.RW_ARENA_DAN) {
                        arenaCfg = TableManager.GetInstance().GetData<ArenaCfg>(dan);
                        if(arenaCfg == null)
                                return;
                        m_TxtPageRewardTitle.text = string.Format(Strings.LookUpDictionary(240131),Strings.LookUpDictionary(arenaCfg.name));
                }else if(mCurGetRewardInfo.type == (int)RewardType.RW_ARENA_DAY) {
                        arenaCfg = TableManager.GetInstance().GetData<ArenaCfg>(dan);
                        if(arenaCfg == null)
                                return;
                        m_TxtPageRewardTitle.text = string.Format(Strings.LookUpDictionary(240132),Strings.LookUpDictionary(arenaCfg.name));
                }else if(mCurGetRewardInfo.type == (int)RewardType.RW_ARENA_HIS) {
                        arenaCfg = TableManager.GetInstance().GetData<ArenaCfg>(dan);
                        if(arenaCfg == null)
                                return;
                }
                
                if(arenaCfg != null) {
                        GHelper.setSprite(m_SprArenaLVIcon,Formatter.ReflectArenaDanIconSpr(arenaCfg));
                        if(ArenaWindowEffects.mInstance) {
                                ArenaWindowEffects.mInstance.AttachDanStatEffect(arenaCfg.type);
                        }
                }

                // The badge adds one for a locked daily point reward. For example, 2 records plus
                // the locked reward show 3, and 9 or more show "N".
                int showCnt = mRewardList.Count;

                if (mRaceInfo.mArenaState == (int)ArenaState.ARENA_POINT 
                    && PlayerManager.GetInstance().mArenaDailyPointVictoryTimes < mStrongerConstPoint) {
                        ++showCnt;
                }

                m_TxtRewardNum.gameObject.SetActive(true);
                m_TxtRewardNum.text = showCnt < 9? showCnt.ToString():"N";
                UIParamsPool.Champion.Declare("Arena_GetReward",0);
                m_BtnPageRewardGet.IsEnabled = true;
                m_BtnPageRewardGet.Text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240135));
                ShowRewardInfo((RewardType)(mCurGetRewardInfo.type), arenaCfg);
        }
        
        /// <summary>
        /// Counts the current mLinupList_Arena and allows at most one tank and up to four of each
        /// other listed career. Career types outside these four are refused.
        /// </summary>
        bool CanSelectHero(int idx) {
                int tankiCnt, warriorCnt, gunerCnt, doterCnt; 
                ActorData unlockActor = HeroManager.GetInstance().GetUnlockedActor(idx);
                CountChoseHero (out tankiCnt, out warriorCnt, out gunerCnt, out doterCnt);
                switch (unlockActor.mCareerType) {
                        case JobType.Tank:
                                return tankiCnt < 1;
                        case JobType.NearWarrior:
                                return warriorCnt < 4;
                        case JobType.Assistant:
                                return doterCnt < 4;
                        case JobType.FarWarrior:
                                return gunerCnt < 4;
                }
                return false;
        }
        
        /// <summary>
        /// Tallies lineup heroes by career; ids with no unlocked actor are skipped.
        /// </summary>
        void CountChoseHero(out int tankiCnt, out int warriorCnt, out int gunerCnt, out int doterCnt) {
                tankiCnt = 0;
                warriorCnt = 0;
                gunerCnt = 0;
                doterCnt = 0;
                foreach (int idx in HeroManager.GetInstance().mLinupList_Arena) {
                        ActorData unlockActor = HeroManager.GetInstance().GetUnlockedActor(idx);
                        if (unlockActor == null) {
                                continue;
                        }

                        switch (unlockActor.mCareerType) {
                                case JobType.Tank:
                                        tankiCnt++;
                                        break;
                                case JobType.NearWarrior:
                                        warriorCnt++;
                                        break;
                                case JobType.Assistant:
                                        doterCnt++;
                                        break;
                                case JobType.FarWarrior:
                                        gunerCnt++;
                                        break;
                        }
                }
        }
        
        /// <summary>
        /// Slot i shows lineup hero i. A lineup entry without an unlocked actor hides its slot, and
        /// slots past the end of the lineup are hidden.
        /// </summary>
        void InitHeroHeadInfo() {
                int i = 0;
                for (i = 0; i < HeroManager.GetInstance().mLinupList_Arena.Count; i++) {
                        ActorData cHero = HeroManager.GetInstance().GetUnlockedActor(HeroManager.GetInstance().mLinupList_Arena[i]);
                        if (cHero == null) {
                                mTransHeroHeadRoots[i].gameObject.SetActive(false);
                                continue;
                        }
                        
                        mTransHeroHeadRoots[i].gameObject.SetActive(true);
                        GHelper.setSprite(mSprHeroIcon[i],cHero.mHeroBaseInfo.miniPicture);
                        GHelper.setSprite(mSprHeroBox[i],Formatter.ReflectLevelBoxSpr(cHero.mLevelType,true));
                }
                for (; i < mTransHeroHeadRoots.Length; i++) {
                        mTransHeroHeadRoots[i].gameObject.SetActive(false);
                }
        }
        
        /// <summary>
        /// Walks VIP rows upward from the player's level and returns the first one whose arena
        /// challenge bonus is above the current VIP's. It returns null when no further row exists.
        /// Example: VIP 3 with bonus 2, VIP 4 with 2 and VIP 5 with 3 gives VIP 5.
        /// </summary>
        public VipBase GetVipBase {
                get {
                        int curId = PlayerManager.GetInstance().mVipLevel;
                        int addpoints = HeroToolkit.curVipData.incPointArenaChallenge;
                        VipBase retInfo = null;
                        do {
                                retInfo = TableManager.GetInstance().GetData<VipBase>(++curId);
                                if (retInfo != null && retInfo.incPointArenaChallenge > addpoints) {
                                        return retInfo;
                                }
                        }while(retInfo != null);

                        return retInfo;
                }
        }
        
        /// <summary>
        /// While the cooldown runs, it shows the minutes and seconds left, disables fighting and
        /// offers the reset button. When the cooldown ends, it restores the fight button and
        /// cancels its own repeating invoke.
        /// </summary>
        private void UpdateChgCDInfo() {
                if (mArenaFlushTime > MoDateUtil.ServerNow) {
                        TimeSpan ts = mArenaFlushTime - MoDateUtil.ServerNow;
                        m_TxtArenaChgNum.gameObject.SetActive(false);
                        m_TxtArenaChgTime.text = string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
                        m_TxtArenaChgTime.gameObject.SetActive(true);
                        if (m_BtnRaceFight.IsEnabled) {
                                m_BtnRaceFight.IsEnabled = false;
                        }
                        m_BtnArenaReset.IsEnabled = true;
                        m_BtnArenaReset.transform.parent.gameObject.SetActive(true);
                        m_BtnRaceFight.transform.parent.gameObject.SetActive(false);
                }else {
                        m_BtnRaceFight.IsEnabled = true;
                        m_BtnRaceFight.transform.parent.gameObject.SetActive(true);
                        m_BtnArenaReset.transform.parent.gameObject.SetActive(false);
                        m_TxtArenaChgNum.gameObject.SetActive(true);
                        m_TxtArenaChgTime.gameObject.SetActive(false);
                        CancelInvoke("UpdateChgCDInfo");
                }
        }
        
        /// <summary>
        /// Chooses the display state (the settle state overrides the arena state), shows the
        /// settlement notice once per open, shows the playoff or point-race button, and writes the
        /// wait notice and race title.
        /// </summary>
        private void UpdatePointRaceState() {
                mIsRaceError = false;
                mPrepareRaceState = (ArenaState)mRaceInfo.mArenaState;
                if(mRaceInfo.mSettleState != (int)ArenaState.ARENA_NONE) {
                        mPrepareRaceState = (ArenaState)mRaceInfo.mSettleState;
                        mIsRaceError = true;
                        if(mIsFirstSecondOpen)
                        {
                                mIsFirstSecondOpen = false;
                                m_TxtErrorNotice.text = mRaceInfo.mErrorMsg;
                                mTweenNotice.gameObject.SetActive(true);
                                mTweenNotice.Play(default(TweenCtrl.PlayMode));
                        }
                }

                m_BtnPlayoff.gameObject.SetActive(mPrepareRaceState == ArenaState.ARENA_PLAYOFF);
                m_BtnRaceFight.gameObject.SetActive(mPrepareRaceState == ArenaState.ARENA_POINT);
                int tag = 1;
                string locLimitInfo = string.Empty;
                if (mPrepareRaceState == ArenaState.ARENA_POINT) {
                        mPointRaceTimeList.Clear();
                        string limitInfo = mRaceInfo.mArenaLimitTime;
                        // mArenaLimitTime holds ";"-separated "start,end" pairs in fractional
                        // hours. For example, "12.5,14" becomes 12:30-14:00 in the notice.
                        string[] limitTimes = limitInfo.Split(new char[]{';'});
                        for (int i = 0;i < limitTimes.Length;i++)
                                mPointRaceTimeList.Add(MainToolkit.StringToFloatArray(limitTimes[i], ',', false));

                        tag = 0;
                        string[] tarlimitInfo = new string[mPointRaceTimeList.Count];
                        for (int i = 0; i < tarlimitInfo.Length; ++i) {
                                int hours = (int)(mPointRaceTimeList[i][0]);
                                int minuites = (int) ((mPointRaceTimeList[i][0] - hours) * 60);
                                int endhours = (int)(mPointRaceTimeList[i][1]);
                                int endminties = (int) ((mPointRaceTimeList[i][1] - endhours) * 60);
                                tarlimitInfo[i] = string.Format("{0:00}:{1:00}-{2:00}:{3:00}",hours,minuites,endhours,endminties);
                                locLimitInfo += tarlimitInfo[i];
                                if (i != (tarlimitInfo.Length - 1))
                                        locLimitInfo += "\n";
                        }
                }

                // With the playoff button showing, no wait panel appears. Otherwise the notice
                // text depends on the state, numbered 0 to 4 as the reason for text 240843.
                if (m_BtnPlayoff.gameObject.activeSelf) {
                        mTransRaceWait.gameObject.SetActive(false);
                }else{ 
                        mTransRaceWait.gameObject.SetActive(!(mPrepareRaceState == ArenaState.ARENA_POINT));
                        DateTime startTime = JDateTime.MillisecondsToLocalTime(mRaceInfo.mNextOpenTime);
                        DateTime endTime = JDateTime.MillisecondsToLocalTime(mRaceInfo.mResoltTime);
                        int reason = 0;
                        if(mPrepareRaceState == 0) {
                                reason=0;
                                m_TxtNotice.text = string.Format("{0:00}:{1:00}-{2:00}:{3:00}", startTime.Hour, startTime.Minute, 
                                                                 endTime.Hour, endTime.Minute);
                        }else if(mPrepareRaceState == ArenaState.ARENA_POINT) {
                                reason=1;
                                m_TxtNotice.text = locLimitInfo;
                        }else if(mPrepareRaceState == ArenaState.PLAYOFF_PRE) {
                                reason=2;
                                m_TxtNotice.text = string.Format("{0:00}:{1:00}-{2:00}:{3:00}", startTime.Hour, startTime.Minute, 
                                                                 endTime.Hour, endTime.Minute);
                        }else if(mPrepareRaceState == ArenaState.OFF_SEASON) {
                                reason=3;
                                if(startTime.Month == endTime.Month && startTime.AddDays(1) > endTime) {
                                        m_TxtNotice.text = string.Format("{0:00}:{1:00}-{2:00}:{3:00}", startTime.Hour, startTime.Minute, 
                                                                         endTime.Hour, endTime.Minute);
                                }else{ 
                                        m_TxtNotice.text = string.Format(Strings.LookUpDictionary(240844), startTime.Month + "." + startTime.Day, endTime.Month + "." + endTime.Day);
                                }
                        }else if(mPrepareRaceState == ArenaState.NO_JOIN) {
                                reason=4;
                                m_TxtNotice.text = string.Format(Strings.LookUpDictionary(240844), startTime.Month + "." + startTime.Day,
                                                                 endTime.Month + "." + endTime.Day);
                        }
                        // "type" is declared as the reason before 240843 is built, and then as the
                        // tag before 240857, so each string uses its own value.
                        UIParamsPool.Champion.Declare("type", reason);
                        m_TxtTitle.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240843));
                        mTransRaceWait.gameObject.SetActive(true);
                }
                UIParamsPool.Champion.Declare("type", tag);
                m_TxtRaceTitle.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240857));
        }
        
        /// <summary>
        /// Runs every second through InvokeRepeating. It shows the time left until the point race's
        /// result time, or otherwise until the settle time plus mSelectTime hours, and during the
        /// point race it enables fighting only inside today's windows.
        /// </summary>
        void UpdateRaceInfo() {
                DateTime endtime;
                TimeSpan timegap;
                float remainTime;
                int cnt;
                if (mPrepareRaceState == ArenaState.ARENA_POINT) {
                        endtime = JDateTime.MillisecondsToLocalTime(mRaceInfo.mResoltTime);
                }else{
                        DateTime settleTime = JDateTime.MillisecondsToLocalTime(mRaceInfo.mSettleTime);
                        endtime = settleTime.AddHours(mRaceInfo.mSelectTime);
                }
                if (endtime > MoDateUtil.ServerNow) {
                        timegap = endtime - MoDateUtil.ServerNow;
                        remainTime = 0.0f;
                        cnt =0;
                        // Keeps at most two nonzero units. 2 days 5 hours counts days and hours; 2
                        // days 0 hours 30 minutes counts days and minutes; 3 hours 20 minutes 15
                        // seconds counts hours and minutes; 4 minutes 10 seconds counts minutes
                        // and seconds.
                        if(timegap.Days > 0) {
                                remainTime+= (timegap.Days * 3600 * 24);
                                cnt++;
                        }
                        if(timegap.Hours > 0) {
                                remainTime+= (timegap.Hours * 3600);
                                cnt++;
                        }
                        if(cnt < 2 && timegap.Minutes > 0) {
                                remainTime+= (timegap.Minutes * 60);
                                cnt++;
                        }
                        if(cnt < 2) {
                                remainTime += timegap.Seconds;
                        }
                        m_TxtRaceRemainTime.text=Strings.FormatNatureTime(remainTime, true, false);
                }else{ 
                        m_TxtRaceRemainTime.text = "00:00:00";
                }

                // Fighting is enabled only inside one of today's windows, bounds included; outside
                // them the wait panel shows.
                if (mPrepareRaceState == ArenaState.ARENA_POINT) {
                        bool inRace = false;
                        DateTime curtdt = MoDateUtil.ServerNow;
                        for (int i = 0; i < mPointRaceTimeList.Count; i++) {
                                if(curtdt >= MoDateUtil.ServerNow.Date.AddHours(mPointRaceTimeList[i][0])) {
                                        if(curtdt <= MoDateUtil.ServerNow.Date.AddHours(mPointRaceTimeList[i][1])) {
                                                inRace = true;
                                                break;
                                        }
                                }
                        }

                        m_BtnRaceFight.IsEnabled = inRace;
                        if(inRace) {
                                mTransRaceWait.gameObject.SetActive(false);
                        }else {
                                mTransRaceWait.gameObject.SetActive(true);
                        }
                }
        }
        
        /// <summary>
        /// Preview of the daily point reward that is not yet earned. The badge shows 1 and the get
        /// button is disabled, the title uses the current dan's name, and ShowRewardInfo draws it
        /// locked.
        /// </summary>
        void ShowArenaPointDayRewardInfo() {
                mTransDoubleReward.gameObject.SetActive(false);
                m_NoRewardView.gameObject.SetActive(false);
                ArenaCfg arenaCfg = TableManager.GetInstance().GetData<ArenaCfg>(PlayerManager.GetInstance().mArenaDanCurId);

                m_TxtRewardNum.text = "1";
                m_TxtRewardNum.gameObject.SetActive(true);
                UIParamsPool.Champion.Declare("Arena_GetReward",0);
                m_BtnPageRewardGet.IsEnabled = false;
                m_BtnPageRewardGet.Text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240135));
                m_TxtPageRewardTitle.text = string.Format(Strings.LookUpDictionary(240132),Strings.LookUpDictionary(arenaCfg.name));
                ShowRewardInfo(RewardType.RW_ARENA_DAY, arenaCfg, true);  
        }

        [ContextMenu("Debug Info")]
        private void DebugInfo() {
        }
};
