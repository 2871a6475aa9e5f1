/*
 * Drives the guild battle map window. It decides whether the map may open, loads join, poem,
 * battle info and match data from the guild battle server, and redraws six state regions with
 * their vote, attack, occupation and destruction marks. Loading is a callback chain: Start sends
 * join, the join reply asks for the poem, and the poem reply requests battle info and, when
 * needed, the match; only then does InitInfo draw the status, talks and cities. After that, phase
 * changes arrive through the manager's onDataChange event and are routed by DataChange, which
 * always ends by refreshing the status line and countdown. Vote, attack and destruction state
 * lives in the GuildBattleManager singleton, and every per-state array here is indexed in the same
 * order as mStateID.
 */
using Obj = UnityEngine.Object;
using msg = com.elvitix.mo.message;
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using UModule.Net;
using UnityEngine;

/// <summary>
/// 据威战领域（地图）.
/// </summary>
/// <remarks>
/// 逻辑:
/// 	1) 未到匹配战斗
/// 		可以投票且更新据威城的投票情况
/// 	2) 到了匹配战斗进入了领域
/// 		1) 显示自己所属据点的状态的分台和状态攻击图标
/// 		2) 并且刷新自己的据点对应的状态的攻击城市的攻击数量
/// 	3) 自当达到匹配战斗就不能投票
/// 	4) 据点控制
/// 		1) 本据点区域
/// 			1) 攻击时可选据点
/// 			2) 据点被攻取之后需要终止战斗，直至10s之后结束
/// 			3) 当按钮变为可选时标记自己，投票，其他据点找匹配，匹配到相同状态的其他据点都是灰色按即不能选择
/// 			4) 已占领据点不能再选
/// 		2) 非本据点区域
/// 			1) 攻打时只能选择当前状态的据点
/// 			2) 据点被攻取之后需要终止战斗，直至10s之后结束
/// 			3) 已占领据点不能再选
/// 			4) 不能对宣战中的城级进行操作
/// </remarks>
public class GuildBattleMap : WindowActor
{
	/// <summary>
	/// Shortcut to the shared window stack, which this window uses for every close, jump and
	/// redirect.
	/// </summary>
	static WindowStack s_Mgr { get { return WindowStack.instance; } }
	/// <summary>
	/// Gate the window stack runs before opening the map. It tests the gang, phase, loaded guild
	/// data, levels and socket in that order, then shows a message, opens the city shop instead, or
	/// connects to the battle server first and redirects once connected.
	/// </summary>
	public class GuildBattleMapRedirector : IWindowRedirect
	{
		// 跳转到军团领域窗体
		public bool RedirectToWindow( string windowName, JumpType type )
		{
			// Without a gang (id 0) the redirect is refused with message 1011 and false is
			// returned.
			if( SociatyManager.Instance.MyGang.id == 0 )
			{
				MsgCenter.ShowMessageIgnoreSame( 1011 );
				return false;
			}

			// In the wait, nobattle, nojoin and stop phases the map is not shown. The city shop
			// opens instead, and true is returned so the jump counts as handled.
			if( GuildBattleManager.GetInstance().state == msg::GangBattleStatus.wait || GuildBattleManager.GetInstance().state == msg::GangBattleStatus.nobattle
					|| GuildBattleManager.GetInstance().state == msg::GangBattleStatus.nojoin || GuildBattleManager.GetInstance().state == msg::GangBattleStatus.stop )
			{
				GuildBattleShopWindow.OpenCityShop();
				return true;
			}

			// If guild data is not loaded yet, it is requested and the pending redirection is
			// interrupted. True is returned, but the map is not opened on this call.
			if( SociatyManager.Instance.MainData == null )
			{
				SociatyManager.Instance.PrepareSociatyDatas( true );
				s_Mgr.InterruptRedirection();
				MsgCenter.ShowMessageIgnoreSame( 237 );
				return true;
			}

			// Both limits come from the battle config. The lev field must reach levelLimit and the
			// level field must reach memberLevel; otherwise message 1010 is shown and false is
			// returned.
			if( SociatyManager.Instance.MainData.lev < GuildBattleManager.GetInstance().cfg.levelLimit
					|| SociatyManager.Instance.MainData.level < GuildBattleManager.GetInstance().cfg.memberLevel )
			{
				MsgCenter.ShowMessageIgnoreSame( 1010 );
				return false;
			}

			// With no open socket for the battle server type, a connection is started and the
			// redirect is deferred to onConnected. True is returned at once, even though the
			// window opens later.
			if( NetworkManager.Instance.GetSocketServer( NetworkManager.GetServerType( 4 ) ) == null )
			{
				NetworkManager.Instance.OnConnectCallBack = onConnected;
				// 给据天战进程器发登陆请求
				NetworkManager.Instance.TryConnectToSocketServer( 3 , false );
			}
			else
			{
				s_Mgr.RedirectBy( this , fileName );
			}

			return true;
		}

		/// <summary>
		/// Connection callback. It unhooks itself first so later connections do not redirect again.
		/// It redirects only when the reported state is 3; any other state leaves the map closed.
		/// </summary>
		void onConnected( int state )
		{
			NetworkManager.Instance.OnConnectCallBack = null;
			if( state == 3 )
			{
				s_Mgr.RedirectBy( this , fileName );
			}
		}
	}

	public UILabel mTxtCurStatus;													// 状态信息
	public UILabel mTxtTime;
	public UILabel mTxtPoem1;
	public UILabel mTxtPoem2;
	public UILabel mTxtTalk;
	/// <summary>
	/// InitInfo enables this only for match result 0 outside voteready. The startFight event and
	/// onMatchHandle can enable it, while startVote, finished, endFight and match results 1 and 2
	/// disable it.
	/// </summary>
	public ButtonAgent mBtnGotoFight;
	public ButtonAgent mBtnCharts;
	/// <summary>
	/// One button per state region, at the same index as mStateID. isEnabled false marks a
	/// destroyed state, and the click handlers read that flag back.
	/// </summary>
	public ButtonAgent[] mBtnBigCity;
	/// <summary>
	/// City buttons inside the selected state's panel; index i shows mCityList[state][i]. This
	/// array and the per-city arrays below must be at least as long as the largest city list.
	/// </summary>
	public ButtonAgent[] mBtnCity;
	public ButtonAgent scoreBtn;
	public ButtonAgent sociatyConBtn;
	public ButtonAgent personConBtn;
	public UILabel scoreTxt;
	public UILabel sociatyConTxt;
	public UILabel personConTxt;
	public UISprite[] mSproccupy;													// 占用图标
	public UISprite[] mSprVote;																// 投票图标
	public UILabel[] mTxtVoteNum;														// 投票值
	public UISprite[] mSprAttack;														// 攻击图标
	public UISprite[] mSprIcon;											// 据点图标
	public UISprite[] mSprStateAttack;														// 状态攻击图标
	public UILabel[] mTxtScore;														// 分数图标
	public UILabel[] mTxtStateVote;														// 状态的投票值
	public Transform[] mTransCanVote;													// 可投票的图标
	public GameObject mBtnGroup;															// 投票或攻击按钮组
	public ButtonAgent mBtnAttack;                                                      // 攻击按钮
	public ButtonAgent mBtnVote;                                                        // 投票按钮
	public ParticleSystem mPSFight;                                               		// 领域战第一名边的粒子效果
	public Transform mEffectFirst;                                                      // 无敌立方体
	public Transform mEffectSecond;                                                     // 无敌立方体中上方的冒泡第一名
	public Transform mPSDestory;                                                 		// 摧毁的粒子特效
	public UISprite[] mSprCityYm;                                                       // 颜目雕像
	public UISprite[] mSprCityLw;                                                       // 莲舞雕像
	public UISprite[] mSprCityFl;                                                       // 飞流雕像
	public UISprite[] mSprCityCs;                                                       // 长歌雕像
	public UISprite[] mSprCityKj;                                                       // 狂辄雕像
	public UISprite[] mSprCityDl;                                                       // 动岚雕像           
	public TweenCtrl AddScoreCtrl;                                               		// 获得积分
	/// <summary>
	/// InitStatusInfo plays this forward whenever the status text differs from the last one shown.
	/// </summary>
	public TweenCtrl StateChangeCtrl;

    /// <summary>
    /// Filled in InitUIEvents from the six statue arrays; slot i holds the statues drawn for state
    /// index i. Child 0 of each statue is the selection highlight toggled by the click handlers.
    /// </summary>
    private UISprite[][] mSprCity = new UISprite[6][];                                   // 6个状态的城市

    /// <summary>
    /// Target time of the countdown shown in Update. InitStatusInfo sets it per phase, and
    /// onGetDestoryInfoHandle also reads it to decide whether to replay the destruction.
    /// </summary>
    private DateTime mEndTime;                                                         // 倒计时结束时间
    /// <summary>
    /// State ids in display order. Its index is shared by mBtnBigCity, mSprCity, mSprStateAttack,
    /// mTxtStateVote and mTransCanVote.
    /// </summary>
    public int[] mStateID;                                                              // 每个按钮对应的id
    /// <summary>
    /// Big city index read only by the A-key branch in Update, to place the destruction effect.
    /// </summary>
    public int mIdx;
    /// <summary>
    /// -1 means no state panel is open. BtnBigCity_Click sets it and OnClick resets it.
    /// </summary>
    private int mCurIdx = -1;                                                           // 品字阵型索引
    /// <summary>
    /// Start-up position of the mTCYWT talk panel. MoveToTarget slides the panel back here after
    /// the destruction animation.
    /// </summary>
    private Vector3 mTalkOriginPos;
    public Transform mTransCitySel;                                              		// 城市选择图
    public Transform mTransTalkGroup;                                            		// 谈话组
    /// <summary>
    /// Position in gwTalks. The previous and next buttons are hidden at the ends, which keeps it
    /// within range.
    /// </summary>
    private int mTalkIdx;                                                       		// 谈话下标
    public GameObject mSeize;															// 抢夺prefab
    public TweenCtrl mTCLSM;
    public TweenCtrl mTCYWT;
    public ButtonAgent mBtnNext;                                                 		// 下一个谈话按钮
    public ButtonAgent mBtnPre;                                                  		// 上一个谈话按钮   
    /// <summary>
    /// speed is the distance MoveToTarget moves per step, and stayTime is the wait between steps.
    /// </summary>
    public float speed = 0.10f;                                                  		// 速度
    public float stayTime = 0.0001f;                                             		// 暂停时间
    /// <summary>
    /// Stays false until the first talk is shown, so the first ShowTalkInfo call plays its panel
    /// tween whatever the panel's current mode.
    /// </summary>
    private bool isFirst = false;                                                		// 是否第一次播放谈话
    /// <summary>
    /// Talks for the current phase, reloaded from the manager by InitTalkInfo.
    /// </summary>
    List<GwTalk> gwTalks;
    /// <summary>
    /// Prefab name of this window. The redirector and the CloseWindowTotally calls use it as the
    /// target.
    /// </summary>
    public static string fileName = "GuildBattleMap";
    public static string NAME { get { return fileName; } }
    public static string WindowPath { get { return fileName; } }
    public static string m_name { get { return fileName; } }
    public override string PrefabName
    {
        get
        {
            return fileName;
        }
    }

    /// <summary>
    /// Key under which the enemy state of the current vote is saved, per server and player.
    /// </summary>
    public static string mapIDName
    {
        get
        {
            return string.Format("{0}.{1}.MapID", PlayerManager.GetInstance().mSvrId, PlayerManager.GetInstance().PlayerId);
        }
    }
    /// <summary>
    /// Per server and player key; for example, server 7 and player 1001 give 7.1001.AddScore.
    /// PlayAddScoreEffect consumes the int stored under it.
    /// </summary>
    public static string SCORE_KEY
    {
        get
        {
            string key = string.Format(
                "{0}.{1}.AddScore",
                PlayerManager.GetInstance().mSvrId, PlayerManager.GetInstance().PlayerId );
            return key;
        }
    }
    /// <summary>
    /// Rechecks the redirector's gates. Failing any of them closes the window before the network
    /// chain starts or any listener is attached; removing an unattached handler from a C# event in
    /// OnDestroy is then a no-op.
    /// </summary>
    protected override void Start()
    {
        if (SociatyManager.Instance.MyGang.id == 0)
        {
            s_Mgr.CloseWindowTotally(PrefabName);
            return;
        }
        if (GuildBattleManager.GetInstance().state == msg.GangBattleStatus.wait || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.nobattle
            || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.nojoin || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.stop)
        {
            s_Mgr.CloseWindowTotally( PrefabName );
            GuildBattleShopWindow.OpenCityShop();
            return;
        }
        if ( SociatyManager.Instance.MainData.lev < GuildBattleManager.GetInstance().cfg.levelLimit
            || SociatyManager.Instance.MainData.level < GuildBattleManager.GetInstance().cfg.memberLevel)
        {
            MsgCenter.ShowMessageIgnoreSame(1010);
            s_Mgr.CloseWindowTotally(PrefabName);
            return;
        }


        // Starts the load chain. Drawing waits for onGetJoinInfo and the replies after it.
        GuildBattleManager.GetInstance().SendJoin(onGetJoinInfo);
        // Saved before any tween moves the panel, so MoveToTarget has a fixed home to return to.
        mTalkOriginPos = mTCYWT.transform.position;
        // The seize template stays hidden; UpdOccupyInfo activates only its clones.
        mSeize.gameObject.SetActive(false);
        InitUIEvents();
        base.Start();

        AudioSystem.Instance.play(12, null, AudioSystem.SwitchType.Fade, null);

        if (SociatyManager.Instance != null)
        {
            SociatyManager.Instance.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
        }
        // Plays a pending score effect if one is stored. Reading deletes the key, so the later
        // call in onGetGuildBattleInfo does nothing unless a new value was written in between.
        PlayAddScoreEffect();
        // Subscribed last. OnDestroy removes it so the singleton stops calling into this window
        // after it is destroyed.
        GuildBattleManager.GetInstance().onDataChange += DataChange;
    }

    /// <summary>
    /// Join reply. If the manager now reports nojoin, the map closes and the shop opens; otherwise
    /// the chain continues with the poem request.
    /// </summary>
    void onGetJoinInfo(int sender , object param)
    {
        if (GuildBattleManager.GetInstance().state == msg.GangBattleStatus.nojoin)
        {
            s_Mgr.CloseWindowTotally(PrefabName);
            GuildBattleShopWindow.OpenCityShop();
        }
        else
        {
            GuildBattleManager.GetInstance().SendGetPoem(onGetPoem);
        }
    }

    // 初始化谈话、状态、按钮等信息
    void InitInfo()
    {
        // Status goes first because it sets mEndTime, which onGetDestoryInfoHandle compares
        // against the server time.
        InitStatusInfo();
        // The fight button needs a match with result 0 and any phase except voteready. With no
        // matchInfo it stays disabled.
        mBtnGotoFight.isEnabled = GuildBattleManager.GetInstance().state != msg.GangBattleStatus.voteready && GuildBattleManager.GetInstance().matchInfo != null && 0 == GuildBattleManager.GetInstance().matchInfo.result;    // 17935:攻击条件：当前轮次未匹配到的盟会不允许进入攻击

        mPSFight.gameObject.SetActive(GuildBattleManager.GetInstance().state == msg.GangBattleStatus.fight || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.voteready);

        // In the destroy phase, drawing is handed to onGetDestoryInfoHandle, which decides whether
        // to replay the destruction before drawing talks and cities.
        if (GuildBattleManager.GetInstance().state == msg.GangBattleStatus.destroy)
        {
            GuildBattleManager.GetInstance().SendDestory(onGetDestoryInfoHandle);
        }
        else
        {
            InitTalkInfo();
            InitCityInfo();
        }

        
    }

    // 继续请求别的协议
    void onGetPoem(int sender, object param)
    {
        // Battle info is requested alongside the rest. Its reply only fills the score labels, so
        // InitInfo does not wait for it.
        msg.CSGangBattleInfo m_Request = PacketDistributed.CreatePacket( msg.MessageID.CSGangBattleInfo ) as msg.CSGangBattleInfo;
        MainToolkit.Network.Request( m_Request , msg.MessageID.SCGangBattleInfo , NetworkManager.ServerType.GuildBattle , onGetGuildBattleInfo );
        // A match is fetched only when none is cached and the phase is broadcast, fight or
        // voteready; otherwise drawing starts right away.
        if (GuildBattleManager.GetInstance().matchInfo == null)
        {
            if (GuildBattleManager.GetInstance().state == msg.GangBattleStatus.broadcast || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.fight || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.voteready)
            {
                GuildBattleManager.GetInstance().SendMatch(onHandleMatchResult);
            }
            else
            {
                InitInfo();
            }
        }
        else
        {
            InitInfo();
        }
    }
    /// <summary>
    /// Match result 2 shows message 369 with a jump to the shop and leaves the map undrawn; any
    /// other result draws it.
    /// </summary>
    void onHandleMatchResult(int sender, object param)
    {
        if (GuildBattleManager.GetInstance().matchInfo.result == 2)  //没有军团
        {
            MsgCenter.ShowMessage(369, onGoToShop);
            mBtnGotoFight.isEnabled = false;
        }
        else
        {
            InitInfo();
        }
    }

    /// <summary>
    /// Fills the three score labels from mInfoData, or sets them to zero and logs a warning when
    /// the reply left it null.
    /// </summary>
    void onGetGuildBattleInfo( int sender , object param )
    {
        PlayAddScoreEffect();
        if ( GuildBattleManager.GetInstance().mInfoData != null )
        {
            scoreTxt.text = GuildBattleManager.GetInstance().mInfoData.selfGangPoint.ToString();
            personConTxt.text = GuildBattleManager.GetInstance().mInfoData.personScore.ToString();
            sociatyConTxt.text = GuildBattleManager.GetInstance().mInfoData.gangScore.ToString();
        }
        else
        {
            personConTxt.text = "0";
            sociatyConTxt.text = "0";
            scoreTxt.text = "0";
            LogManager.GetInstance().LogWarning( "警告：SCGangBattleInfo为空" );
        }
    }
    /// <summary>
    /// The stored value is passed to PlayEffect, which treats it as a city id. A missing key or a
    /// value of 0 plays nothing.
    /// </summary>
    void PlayAddScoreEffect()
    {
        // 可能因为播放特效重发了协议
        if (!RecordManager.Instance.mEditor.HasKey(SCORE_KEY))
        {
            return;
        }
        int score = RecordManager.Instance.mEditor.GetInt(SCORE_KEY, 0);
        RecordManager.Instance.mEditor.DeleteKey(SCORE_KEY);
        PlayEffect(score);
    }

    /// <summary>
    /// The countdown runs only outside stop, nobattle and wait, and only while mEndTime is still
    /// ahead. Once it passes, the label keeps its last text.
    /// </summary>
    protected override void Update()
    {
        // 更新时间
        if (GuildBattleManager.GetInstance().state != msg.GangBattleStatus.stop && GuildBattleManager.GetInstance().state != msg.GangBattleStatus.nobattle && GuildBattleManager.GetInstance().state != msg.GangBattleStatus.wait && mEndTime > MoDateUtil.GetSerTime())
        {
            TimeSpan time = mEndTime - MoDateUtil.GetSerTime();
            // Only the Minutes and Seconds parts are shown, so 1h 05m 09s left displays as 05:09.
            mTxtTime.text = string.Format("{0:00}:{1:00}" , time.Minutes , time.Seconds);
        }

        
        //  输入摧毁城市
        if (Input.GetKeyDown(KeyCode.A))
        {
            // The A key replays the destruction on big city mIdx, using the same steps as
            // onGetDestoryInfoHandle: the effect is parented to that button, the talk panels hide,
            // and onRoundOver fires when the destroy tween ends.
            mPSDestory.parent = mBtnBigCity[mIdx].transform;
            mPSDestory.localPosition = Vector3.zero;
            mTransTalkGroup.gameObject.SetActive(true);
            mTCLSM.gameObject.SetActive(false);
            mTxtTalk.transform.parent.gameObject.SetActive(false);
            mTCYWT.onFinished = onRoundOver;
            mTCYWT.Play(new SampleStrFilter("destory", false), TweenCtrl.PlayMode.forward);
        }
    }

    #region 初始化 领域（地图界面）
    /// <summary>
    /// UI初始化
    /// </summary>
    void InitUIEvents()
    {
        // Null entries in the button arrays are skipped, so prefab slots may be left empty.
        for (int i = 0; i < mBtnBigCity.Length; i++)
        {
            if (mBtnBigCity[i])
            {
                mBtnBigCity[i].onClick = BtnBigCity_Click;
            }
        }

        for (int i = 0; i < mBtnCity.Length; i++)
        {
            if (mBtnCity[i])
            {
                mBtnCity[i].onClick = BtnCity_Click;
            }
        }

        if (mBtnGotoFight)
        {
            mBtnGotoFight.onClick = BtnGoFight_Click;
        }
        if (mBtnCharts)
        {
            mBtnCharts.onClick = BtnCharts_Click;
        }

        // The attack and vote buttons start hidden and share one handler, so both send the same
        // vote request for the selected city.
        mBtnAttack.gameObject.SetActive(false);
        mBtnVote.gameObject.SetActive(false);
        mBtnAttack.onClick = BtnVote_Click;
        mBtnVote.onClick = BtnVote_Click;

        // This order decides which statue set belongs to each state index, so it must follow
        // mStateID's order.
        mSprCity[0] = mSprCityYm;
        mSprCity[1] = mSprCityLw;
        mSprCity[2] = mSprCityFl;
        mSprCity[3] = mSprCityCs;
        mSprCity[4] = mSprCityKj;
        mSprCity[5] = mSprCityDl;

        mBtnPre.onClick = BtnPre_Click;
        mBtnNext.onClick = BtnNext_Click;

        scoreBtn.onClick = onScoreBtn_Click;
        sociatyConBtn.onClick = onSociatyConBtn_Click;
        personConBtn.onClick = onPersonConBtn_Click;
    }

    void onGetDestoryInfoHandle(int sender , object param)
    {
        // With under 30 seconds left on mEndTime, the destruction is not replayed and the map is
        // drawn directly. mEndTime must already be set by InitStatusInfo.
        if ((mEndTime - MoDateUtil.GetSerTime()).TotalSeconds < 30)    // 配置中摧毁时长，第一期没有配置，先估计一个值
        {
            InitTalkInfo();
            InitCityInfo();
        }
        else
        {
            // 摧毁之后的效果
            int idx = -1;
            // Finds the display index of the destroyed enemy state; it stays -1 if that state is
            // not in mStateID.
            for (int i = 0; i < mStateID.Length; i++)
            {
                if (GuildBattleManager.GetInstance().enemyState == mStateID[i])
                {
                    idx = i;
                    break;
                }
            }
            // The destruction replays only for a state not yet animated, and only while
            // destroyStateList holds fewer entries than rounds so far. At curRound 1, for example,
            // it plays when the list has 0 or 1 entries.
            if (idx != -1 && !GuildBattleManager.GetInstance().destroyedStateList.Contains(mStateID[idx]) && GuildBattleManager.GetInstance().destroyStateList.Count < GuildBattleManager.GetInstance().curRound + 1)
            {
                // Cities are drawn before the state joins destroyStateList, so the region still
                // looks enabled during the animation. Greying it is left to the endDestory case of
                // DataChange.
                InitCityInfo();
                if (!GuildBattleManager.GetInstance().destroyStateList.Contains(mStateID[idx]))
                {
                    GuildBattleManager.GetInstance().destroyStateList.Add(mStateID[idx]);
                }
                // destroyedStateList records that the animation already ran, so this handler does
                // not play it again for the same state.
                GuildBattleManager.GetInstance().destroyedStateList.Add(mStateID[idx]);

                mPSDestory.parent = mBtnBigCity[idx].transform;
                mPSDestory.localPosition = Vector3.zero;
                mTransTalkGroup.gameObject.SetActive(true);
                mTCLSM.gameObject.SetActive(false);
                mTxtTalk.transform.parent.gameObject.SetActive(false);
                mTCYWT.onFinished = onRoundOver;
                mTCYWT.Play(new SampleStrFilter("destory", false), TweenCtrl.PlayMode.forward);
            }
            else
            {
                InitTalkInfo();
                InitCityInfo();
            }
        }
    }

    void onPersonConBtn_Click(GameObject go )
    {
        ChartsMainWindow.OpenSelectCharts( msg.RankMethod.person_rank_contribution );
    }

    void onSociatyConBtn_Click(GameObject go )
    {
        ChartsMainWindow.OpenSelectCharts( msg.RankMethod.gang_rank_point );
    }

    /// <summary>
    /// The score button and the guild contribution button open the same ranking method.
    /// </summary>
    void onScoreBtn_Click(GameObject go )
    {
        ChartsMainWindow.OpenSelectCharts( msg.RankMethod.gang_rank_point );
    }

    void InitTalkInfo()
    {
        // Closes any open city panel first, so the talk group is what the player sees.
        OnClick();
        mTransTalkGroup.gameObject.SetActive(true);
        mTCLSM.gameObject.SetActive(true);
        mTCYWT.gameObject.SetActive(true);
        mTxtTalk.transform.parent.gameObject.SetActive(true);
        mTalkIdx = 0;
        // Talks come from the manager for the current phase. A null or empty list hides both
        // arrows and leaves the previous text in place.
        gwTalks = GuildBattleManager.GetInstance().GetCurTalk();
        if (gwTalks != null && gwTalks.Count > 0)
        {
            if (gwTalks.Count == 1)
            {
                mBtnPre.gameObject.SetActive(false);
                mBtnNext.gameObject.SetActive(false);
            }
            else
            {
                mBtnPre.gameObject.SetActive(true);
                mBtnNext.gameObject.SetActive(true);
            }
            // These two lines settle the arrows: previous is hidden at the first talk, and next
            // shows only when there is more than one talk.
            mBtnPre.gameObject.SetActive(false);
            mBtnNext.gameObject.SetActive(gwTalks.Count > 1);
            ShowTalkInfo(gwTalks[0]);
        }
        else
        {
            mBtnPre.gameObject.SetActive(false);
            mBtnNext.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示谈话信息
    /// </summary>
    /// <param name="gwTalk"></param>
    void ShowTalkInfo(GwTalk gwTalk)
    {
        // Type 1 shows the mTCLSM panel and tweens mTCYWT away; any other type does the reverse.
        // Each tween plays only when its panel is in the opposite mode, or on the very first talk.
        if (gwTalk.type == 1)
        {
            if (mTCYWT.mode == TweenCtrl.PlayMode.forward)
            {
                mTCYWT.Play(new SampleStrFilter("talk_y", false), TweenCtrl.PlayMode.forback);
            }
            if (!isFirst || mTCLSM.mode == TweenCtrl.PlayMode.forback)
            {
                isFirst = true;
                mTCLSM.Play(TweenCtrl.PlayMode.forward);
            }
        }
        else
        {
            if (mTCLSM.mode == TweenCtrl.PlayMode.forward)
            {
                mTCLSM.Play(TweenCtrl.PlayMode.forback);
            }
            if (!isFirst || mTCYWT.mode == TweenCtrl.PlayMode.forback)
            {
                isFirst = true;
                mTCYWT.Play(new SampleStrFilter("talk_y", false), TweenCtrl.PlayMode.forward);
            }
        }

        // Text choice: an empty beTalk shows the poem. In broadcast, fight and voteready, gangName
        // is filled with the enemy name, and the text is unchanged without matchInfo. In destroy,
        // cityName gets the enemy state's table name; otherwise beTalk is shown as is.
        if (string.IsNullOrEmpty(gwTalk.beTalk))  // 对话2，无对话内容
        {
            mTxtTalk.text = GuildBattleManager.GetInstance().poem;
        }
        else if (GuildBattleManager.GetInstance().state == msg.GangBattleStatus.broadcast || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.fight || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.voteready)
        {
            if (GuildBattleManager.GetInstance().matchInfo != null)
            {
                mTxtTalk.text = Strings.DefaultComplateStr(gwTalk.beTalk, "gangName", GuildBattleManager.GetInstance().matchInfo.enemyName);
            }
        }
        else if (GuildBattleManager.GetInstance().state == msg.GangBattleStatus.destroy)
        {
            GwStateList gwState = TableManager.GetInstance().GetData<GwStateList>(GuildBattleManager.GetInstance().enemyState);
            if (gwState != null)
            {
                mTxtTalk.text = Strings.DefaultComplateStr(gwTalk.beTalk, "cityName", gwState.name);
            }
        }
        else
        {
            mTxtTalk.text = gwTalk.beTalk;
        }

        

    }

    /// <summary>
    /// 更新抢夺据点
    /// </summary>
    void UpdOccupyInfo()
    {
        // Counts occupied cities per state index by looking up each occupied city in GwCityList.
        // The array size of 6 matches mSprCity.
        int[] seize = new int[6];
        for (int j = 0; j < mStateID.Length; j++)
        {
            foreach (var key in GuildBattleManager.GetInstance().occupyCity)
            {
                GwCityList cityData = TableManager.GetInstance().GetData<GwCityList>(key);
                if (cityData != null && cityData.state == mStateID[j])
                {
                    seize[j]++;
                }
            }
        }

        // The order from Formatter.UnexpectedOrders, seeded with the gang id, picks which statues
        // get marked, and its values are used as 1-based statue numbers. If change starts 3, 1 and
        // a state has two occupied cities, statues 2 and 0 are marked.
        int[] change = Formatter.UnexpectedOrders(SociatyManager.Instance.MyGang.id, 6);
        for (int i = 0; i < seize.Length; i++) // 第几状态
        {
            for (int j = 0; j < seize[i]; j++)  // 占领的具体数量
            {
                // A clone is added only while the statue has exactly one child. A statue with any
                // extra child is left as is.
                if (mSprCity[i][change[j] - 1].transform.childCount == 1)
                {
                    GameObject clone = ComponentToolkit.Instantiate(mSprCity[i][change[j] - 1].transform, "m_Seize", mSeize);
                    clone.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 初始化城市信息
    /// </summary>
    void InitCityInfo()
    {
        // Occupation marks are placed first. isVote becomes true once the guild has an attack
        // city, and it hides every can-vote marker.
        UpdOccupyInfo();
        bool isVote = GuildBattleManager.GetInstance().attackCity != 0;

        for (int i = 0; i < mStateID.Length; i++)
        {
            // A state in destroyStateList is disabled, and all its statues lose the highlight and
            // take the fx0 sprite.
            mBtnBigCity[i].isEnabled = !GuildBattleManager.GetInstance().destroyStateList.Contains(mStateID[i]);
            if (!mBtnBigCity[i].isEnabled)
            {
                for (int j = 0; j < mSprCity[i].Length; j++)
                {
                    mSprCity[i][j].transform.GetChild(0).gameObject.SetActive(false);
                    GHelper.setSprite(mSprCity[i][j], "GuideWarMap.fx0");
                }
            }
            else
            {
                // Voting is closed in destroy, broadcast and match, and in the last round
                // (curRound equals maxRound - 1, such as round 4 of 5).
                bool isMatch = GuildBattleManager.GetInstance().state == msg.GangBattleStatus.destroy || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.broadcast
                               || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.match || GuildBattleManager.GetInstance().curRound == GuildBattleManager.GetInstance().maxRound - 1;   // 17933:第五轮结束之后不可再投票
                mTransCanVote[i].gameObject.SetActive(!isMatch && !isVote && !GuildBattleManager.GetInstance().onFight);

                // 状态攻击
                if (GuildBattleManager.GetInstance().SelState(mStateID[i]))
                {
                    // When SelState accepts this state, the attack icon replaces the vote total.
                    mSprStateAttack[i].gameObject.SetActive(true);
                    mTxtStateVote[i].transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    mSprStateAttack[i].gameObject.SetActive(false);
                    mTxtStateVote[i].transform.parent.gameObject.SetActive(false);

                    // In destroy and broadcast the total stays hidden. Otherwise the votes of
                    // every city whose table state is this state are summed, so 3 and 4 show 7,
                    // and a sum of 0 keeps the label hidden.
                    bool cannotShowNum = GuildBattleManager.GetInstance().state == msg.GangBattleStatus.destroy || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.broadcast;
                    if (!cannotShowNum)
                    {
                        // 状态投票数
                        int voteNum = 0;
                        for (int k = 0; k < GuildBattleManager.GetInstance().voteInfoList.Count; k++)
                        {
                            GwCityList gwCity = TableManager.GetInstance().GetData<GwCityList>(GuildBattleManager.GetInstance().voteInfoList[k].cityid);
                            if (gwCity.state == mStateID[i])
                            {
                                voteNum += GuildBattleManager.GetInstance().voteInfoList[k].vote;
                                mSprVote[i].gameObject.SetActive(true);
                            }
                        }
                        mTxtStateVote[i].transform.parent.gameObject.SetActive(voteNum != 0);
                        mTxtStateVote[i].text = voteNum.ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化状态信息
    /// </summary>
    void InitStatusInfo()
    {
        // Each phase takes its end time from the manager. The time arrays are read at index
        // curRound*2+1, so round 2 reads index 5; phases outside the switch keep the previous text
        // and end time.
        switch (GuildBattleManager.GetInstance().state)
        {
            case msg.GangBattleStatus.broadcast:    // 35:比赛准备
                mEndTime = GuildBattleManager.GetInstance().statusTime[GuildBattleManager.GetInstance().curRound * 2 + 1];
                // The Round placeholder is 1-based, so curRound 0 shows round 1.
                mTxtCurStatus.text = Strings.DefaultComplateStr(GuildBattleManager.GetInstance().broadcastTip.desc, "Round", GuildBattleManager.GetInstance().curRound + 1); 
                break;
            case msg.GangBattleStatus.fight:        // 36:比赛进行时
			case msg.GangBattleStatus.voteready:
			// Fight and voteready end fightTime minutes after that same statusTime entry.
			mEndTime = GuildBattleManager.GetInstance().statusTime[GuildBattleManager.GetInstance().curRound * 2 + 1].AddMinutes( GuildBattleManager.GetInstance().fightTime );
                mTxtCurStatus.text = Strings.DefaultComplateStr(GuildBattleManager.GetInstance().fightTip.desc, "Round", GuildBattleManager.GetInstance().curRound + 1);
                break;
            case msg.GangBattleStatus.voteFirst:    // 37:投票时匹配战斗
                mEndTime = GuildBattleManager.GetInstance().xunhuanMatchOver;
                mTxtCurStatus.text = Strings.DefaultComplateStr(GuildBattleManager.GetInstance().voteFirstTip.desc, "Round", GuildBattleManager.GetInstance().curRound + 1);
                break;
            case msg.GangBattleStatus.match:        // 38:投票中除匹配战斗之外的时间
                mEndTime = GuildBattleManager.GetInstance().xunhuanMatchResult;
                mTxtCurStatus.text = Strings.DefaultComplateStr(GuildBattleManager.GetInstance().matchTip.desc, "Round", GuildBattleManager.GetInstance().curRound + 1);
                break;
            case msg.GangBattleStatus.vote:         // 39:投票结束到比赛准备
                mEndTime = GuildBattleManager.GetInstance().roundTime[GuildBattleManager.GetInstance().curRound * 2 + 1];
                mTxtCurStatus.text = Strings.DefaultComplateStr(GuildBattleManager.GetInstance().voteTip.desc, "Round", GuildBattleManager.GetInstance().curRound + 1);
                break;
            case msg.GangBattleStatus.destroy:      // 40:摧毁状态
                // Destroy ends destroyTime minutes after the roundTime entry at curRound*2+1.
                mEndTime = GuildBattleManager.GetInstance().roundTime[GuildBattleManager.GetInstance().curRound * 2 + 1].AddMinutes( GuildBattleManager.GetInstance().destroyTime );
                mTxtCurStatus.text = Strings.DefaultComplateStr( GuildBattleManager.GetInstance().destroyTip.desc , "Round" , GuildBattleManager.GetInstance().curRound + 1 );
                break;
        }

        // The first call only records the text. Later calls play StateChangeCtrl when the phase
        // text changes.
        if (Strings.IsEmpty(curState))
        {
            curState = mTxtCurStatus.text;
        }
        else
        {
            string newState = mTxtCurStatus.text;
            if (newState != curState)
            {
                StateChangeCtrl.PlayForward();
                curState = newState;
            }
        }
        showPoem();
    }

    void showPoem()
    {
        // The first poem line is hidden in the last round and in the destroy phase of the round
        // before it. With maxRound 5, that is round 4, or round 3 during destroy.
        if (GuildBattleManager.GetInstance().curRound == GuildBattleManager.GetInstance().maxRound - 1 || (GuildBattleManager.GetInstance().curRound == GuildBattleManager.GetInstance().maxRound - 2 && GuildBattleManager.GetInstance().state == msg.GangBattleStatus.destroy))
        {
            mTxtPoem1.gameObject.SetActive(false);
        }
        else
        {
            mTxtPoem1.gameObject.SetActive(true);
        }

        if (!string.IsNullOrEmpty(GuildBattleManager.GetInstance().poem))
        {
            // The poem is split at the full-width stop, and each of the first two parts gets the
            // stop back.
            string[] str = GuildBattleManager.GetInstance().poem.Split( '。' );
            mTxtPoem1.text = str[0] + "。";
            mTxtPoem2.text = str[1] + "。";
        }
    }

    /// <summary>
    /// Opens a state's city panel. It records the clicked index and refuses in destroy, broadcast
    /// and match. It then moves the statue highlight from the previous enabled state to this one
    /// and fills the panel.
    /// </summary>
    void BtnBigCity_Click(GameObject go)
    {
        // 如果当前显示了别的城市的小图标，点击其他的城市，则重置
        int lastIdx = mCurIdx;
        for (int i = 0; i < mBtnBigCity.Length; i++)
        {
            if (mBtnBigCity[i].gameObject == go)
            {
                mCurIdx = i;
                break;
            }
        }
        if (GuildBattleManager.GetInstance().state == msg.GangBattleStatus.destroy || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.broadcast || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.match)
        {
            MsgCenter.ShowMessageIgnoreSame(1009);
            return;
        }
        // The previous state's highlight is cleared only when that state is still enabled, because
        // a destroyed state's statues already had theirs hidden.
        if (lastIdx != -1 && mBtnBigCity[lastIdx].isEnabled)
        {
            for (int j = 0; j < mSprCity[lastIdx].Length; j++)
            {
                mSprCity[lastIdx][j].transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < mSprCity[mCurIdx].Length; i++)
        {
            mSprCity[mCurIdx][i].transform.GetChild(0).gameObject.SetActive(true);
        }
        lastIdx = mCurIdx;

        if (mCurIdx >= 0 && mCurIdx < mBtnBigCity.Length)
        {
            ShowStateAllCity();
        }
    }

    #endregion
    #region 击颜目
    int voteIndex;
    /// <summary>
    /// Relies on mCurIdx from BtnBigCity_Click, because the city is looked up in mCityList for
    /// mStateID[mCurIdx]. The checks run in this order, each with its own message: city occupied,
    /// blocked phase, last round, attack city already chosen, fight in progress.
    /// </summary>
    void BtnCity_Click(GameObject go)
    {
        voteIndex = -1;
        for (int i = 0; i < mBtnCity.Length; i++)
        {
            if (mBtnCity[i].gameObject == go)
            {
                voteIndex = i;
            }
        }

        if (GuildBattleManager.GetInstance().occupyCity.Contains(GuildBattleManager.GetInstance().mCityList[mStateID[mCurIdx]][voteIndex].cityid))
        {
            MsgCenter.ShowMessageIgnoreSame(1013);
            return;
        }
        if (GuildBattleManager.GetInstance().state == msg.GangBattleStatus.destroy || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.broadcast || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.match)
        {
            MsgCenter.ShowMessageIgnoreSame(1009);
            return;
        }

        if (GuildBattleManager.GetInstance().curRound == GuildBattleManager.GetInstance().maxRound - 1)
        {
            MsgCenter.ShowMessageIgnoreSame(368);
            return;
        }

        if (GuildBattleManager.GetInstance().attackCity != 0)
        {
            MsgCenter.ShowMessageIgnoreSame(1007);
            return;
        }
        if (GuildBattleManager.GetInstance().onFight)
        {
            MsgCenter.ShowMessageIgnoreSame(1008);
            return;
        }

        bool cannotVote = GuildBattleManager.GetInstance().state == msg.GangBattleStatus.destroy || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.broadcast || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.match;

        // The attack and vote button group is reparented under the clicked city and reset to unit
        // scale and no rotation, so it sits on that button.
        mBtnGroup.transform.parent = mBtnCity[voteIndex].transform;
        mBtnGroup.transform.localScale = Vector3.one;
        mBtnGroup.transform.localRotation = Quaternion.identity;

        // The vote request goes out directly on click, and onVoteHandle applies the reply.
        msg.CSGangBattleVote request = PacketDistributed.CreatePacket(msg.MessageID.CSGangBattleVote) as msg.CSGangBattleVote;
        request.SetCityid(GuildBattleManager.GetInstance().mCityList[mStateID[mCurIdx]][voteIndex].cityid);
        MainToolkit.Network.Request(request, msg.MessageID.SCGangBattleVote, NetworkManager.ServerType.GuildBattle, onVoteHandle);
    }
    #endregion
    /// <summary>
    /// 去领域
    /// </summary>
    /// <param name="go"></param>
    void BtnGoFight_Click(GameObject go)
    {
        s_Mgr.RedirectToWindow( GuildBattleWindow.fileName, JumpType.forward, null );
    }
    #region 排行榜
    void BtnCharts_Click(GameObject go)
    {
        ChartsMainWindow.OpenSelectCharts(msg.RankMethod.gang_rank_point);
    }

    #endregion

    #region 攻击
    /// <summary>
    /// Both the attack and vote buttons resend the vote for the city last chosen in BtnCity_Click.
    /// </summary>
    void BtnVote_Click(GameObject go)
    {
        msg.CSGangBattleVote request = PacketDistributed.CreatePacket( msg.MessageID.CSGangBattleVote ) as msg.CSGangBattleVote;
        request.SetCityid( GuildBattleManager.GetInstance().mCityList[ mStateID[ mCurIdx ] ][ voteIndex ].cityid );
        MainToolkit.Network.Request( request , msg.MessageID.SCGangBattleVote , NetworkManager.ServerType.GuildBattle , onVoteHandle );
    }
    #endregion
    #region 谈话按钮
    void BtnPre_Click(GameObject go)
    {
        // Hides previous at the first talk and always re-shows next. With 3 talks, going from
        // index 2 to 1 keeps both arrows, and going from 1 to 0 hides previous.
        mTalkIdx--;
        if (mTalkIdx == 0)
        {
            mBtnPre.gameObject.SetActive(false);
        }
        mBtnNext.gameObject.SetActive(true);
        ShowTalkInfo(gwTalks[mTalkIdx]);
    }
    void BtnNext_Click(GameObject go)
    {
        // Hides next at the last talk, index Count - 1, and always re-shows previous.
        mTalkIdx++;
        if (mTalkIdx == gwTalks.Count - 1)
        {
            mBtnNext.gameObject.SetActive(false);
        }
        mBtnPre.gameObject.SetActive(true);
        ShowTalkInfo(gwTalks[mTalkIdx]);
    }

    /// <summary>
    /// Only a result of 0 changes the map; any other reply is ignored here.
    /// </summary>
    void onVoteHandle(int sender , object param)
    {
        msg.SCGangBattleVote response = param as msg.SCGangBattleVote;

        if (response.result == 0)
        {
            // For the guild president, the vote sets the attack: the selected state gets the
            // attack icon, and the city shows attack instead of a vote count.
            if (SociatyManager.Instance.MyGang.title == GangTitle.PRESIDENT)
            {
                for (int i = 0; i < mStateID.Length; i++)
                {
                    if (i == mCurIdx)
                    {
                        mSprStateAttack[i].gameObject.SetActive(true);
                    }
                }
                mSprAttack[voteIndex].gameObject.SetActive(true);
                mSprVote[voteIndex].gameObject.SetActive(false);
            }
            else
            {
                // Other members see the city's vote count from the reply and the state total
                // recomputed from voteInfoList, which is hidden when it is 0.
                mSprVote[voteIndex].gameObject.SetActive(true);
                mTxtVoteNum[voteIndex].text = response.vote.vote.ToString();   // 价值

                int num = 0;
                for (int i = 0; i < GuildBattleManager.GetInstance().voteInfoList.Count; i++)
                {
                    GwCityList gwCity = TableManager.GetInstance().GetData<GwCityList>(GuildBattleManager.GetInstance().voteInfoList[i].cityid);
                    if (gwCity.state == mStateID[mCurIdx])
                    {
                        num += GuildBattleManager.GetInstance().voteInfoList[i].vote;
                    }
                }

                mTxtStateVote[mCurIdx].transform.parent.gameObject.SetActive(0 != num);
                mTxtStateVote[mCurIdx].text = num.ToString();
            }
            // After any accepted vote, every can-vote marker is hidden.
            for (int i = 0; i < mStateID.Length; i++)
            {
                mTransCanVote[i].gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region 城市界面
    /// <summary>
    /// Swaps the talk group for the city panel and fills one slot per city of the selected state.
    /// </summary>
    void ShowStateAllCity()
    {
        int voteTotal = 0;
        mTransTalkGroup.gameObject.SetActive(false);
        mTransCitySel.gameObject.SetActive(true);
        List<GwCityList> cityList = GuildBattleManager.GetInstance().mCityList[mStateID[mCurIdx]];
        for (int i = 0; i < cityList.Count; i++)
        {
            mBtnCity[i].extraTag = cityList[i].name;                                      // 城市名称

            // The score comes from GwRandomGroup keyed by the city's mapId. Without a matching
            // row, the previous label text stays.
            GwRandomGroup randomGroup = TableManager.GetInstance().GetData<GwRandomGroup>(cityList[i].mapId);
            if (randomGroup != null)
            {
                mTxtScore[i].text = randomGroup.score.ToString();                             // 分数
            }


            // 摧毁和广播阶段不能投票
            bool cannotVote = GuildBattleManager.GetInstance().state == msg.GangBattleStatus.destroy || GuildBattleManager.GetInstance().state == msg.GangBattleStatus.broadcast;
            GHelper.setSprite(mSprIcon[i], "GuideWarMap.city" + cityList[i].mapId);// 据点图标

            // Icon priority: an occupied city hides attack and vote. Otherwise the attack city
            // shows attack. Otherwise the vote icon shows only outside destroy and broadcast, and
            // only when voteInfoList has an entry for this city.
            mSproccupy[i].gameObject.SetActive(GuildBattleManager.GetInstance().occupyCity.Contains(cityList[i].cityid));                                      // 据点占领是否占领
            if (mSproccupy[i].gameObject.activeSelf)
            {
                mSprAttack[i].gameObject.SetActive(false);
                mSprVote[i].gameObject.SetActive(false);
            }
            else
            {
                mSprAttack[i].gameObject.SetActive(cityList[i].cityid == GuildBattleManager.GetInstance().attackCity);            // 攻击
                if (mSprAttack[i].gameObject.activeSelf)
                {
                    mSprVote[i].gameObject.SetActive(false);
                }
                else
                {
                    // 是否可以投票
                    mSprVote[i].gameObject.SetActive(!cannotVote);
                    if (mSprVote[i].gameObject.activeSelf)
                    {
                        mSprVote[i].gameObject.SetActive(false);
                        // 投票数量
                        for (int j = 0; j < GuildBattleManager.GetInstance().voteInfoList.Count; j++)
                        {
                            if (GuildBattleManager.GetInstance().voteInfoList[j].cityid == cityList[i].cityid)
                            {
                                mTxtVoteNum[i].text = GuildBattleManager.GetInstance().voteInfoList[j].vote.ToString();
                                voteTotal += GuildBattleManager.GetInstance().voteInfoList[j].vote;
                                mSprVote[i].gameObject.SetActive(true);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns from the city panel to the talk group. It hides the panel with its buttons and
    /// clears the selected state's highlight, resetting mCurIdx only when that state is enabled.
    /// </summary>
    void OnClick()
    {
        if (mTransCitySel.gameObject.activeSelf)
        {
            mTransCitySel.gameObject.SetActive(false);
            mBtnAttack.gameObject.SetActive(false);
            mBtnVote.gameObject.SetActive(false);
        }
        if (mCurIdx != -1 && mBtnBigCity[mCurIdx].isEnabled)
        {
            for (int i = 0; i < mSprCity[mCurIdx].Length; i++)
            {
                mSprCity[mCurIdx][i].transform.GetChild(0).gameObject.SetActive(false);
            }
            mCurIdx = -1;
        }
        
        mTransTalkGroup.gameObject.SetActive(true);
    }
    #endregion

    #region 委托处理
    /// <summary>
    /// Handles phase events from the manager. Each case updates only what changed, and the
    /// InitStatusInfo call at the end refreshes the status line and timer for every event.
    /// </summary>
    void DataChange(GuildBattleManager.StatusChangeType type, object param = null)
    {
        switch (type)
        {
            // endDestory greys the enemy state the same way InitCityInfo greys a destroyed one.
            case GuildBattleManager.StatusChangeType.endDestory:             // 摧毁结束
                for (int i = 0; i < mStateID.Length; i++)
                {
                    if (mStateID[i] == GuildBattleManager.GetInstance().enemyState)
                    {
                        mBtnBigCity[i].isEnabled = false;
                        mSprStateAttack[i].gameObject.SetActive(false);
                        mTxtStateVote[i].transform.parent.gameObject.SetActive(false);
                        for (int j = 0; j < mSprCity[i].Length; j++)
                        {
                            mSprCity[i][j].transform.GetChild(0).gameObject.SetActive(false);
                            GHelper.setSprite(mSprCity[i][j], "GuideWarMap.fx0");
                        }
                        break;
                    }
                }
                break;
            // startVote closes fighting, reloads talks and battle info, and shows can-vote markers
            // on states that are not destroyed.
            case GuildBattleManager.StatusChangeType.startVote:              // 开始投票

                mBtnGotoFight.isEnabled = false;
                mPSFight.gameObject.SetActive(false);
                InitTalkInfo();

                msg.CSGangBattleInfo request = PacketDistributed.CreatePacket( msg.MessageID.CSGangBattleInfo ) as msg.CSGangBattleInfo;
                MainToolkit.Network.Request( request , msg.MessageID.SCGangBattleInfo , NetworkManager.ServerType.GuildBattle , onGetGuildBattleInfo );

                for (int i = 0; i < mStateID.Length; i++)
                {
                    if (!GuildBattleManager.GetInstance().destroyStateList.Contains(mStateID[i]))
                    {
                        mTransCanVote[i].gameObject.SetActive(true);
                    }
                }
                break;
            case GuildBattleManager.StatusChangeType.startBroadcast:         // 开始广播匹配
                // The event parameter is unboxed as an int and kept in lastStateID for the
                // startBroadcast case of UpdStateInfo, which runs after the match reply.
                lastStateID = (int)param;
                GuildBattleManager.GetInstance().SendMatch(onMatchHandle);
                break;
            case GuildBattleManager.StatusChangeType.startFight:             // 开始战斗
                // startFight clears the state marks and reopens can-vote markers unless this is
                // the last round. It enables fighting only for match result 0, so matchInfo must
                // already be set.
                bool isLastRound = GuildBattleManager.GetInstance().curRound == GuildBattleManager.GetInstance().maxRound - 1;// 17933:第五轮结束之后不可再投票
                for (int i = 0; i < mStateID.Length; i++)
                {
                    mSprStateAttack[i].gameObject.SetActive(false);
                    mTxtStateVote[i].transform.parent.gameObject.SetActive(false);
                    if (!GuildBattleManager.GetInstance().destroyStateList.Contains(mStateID[i]))
                    {
                        mTransCanVote[i].gameObject.SetActive(!isLastRound);
                    }
                }

                if (GuildBattleManager.GetInstance().matchInfo.result == 0)
                {
                    mBtnGotoFight.isEnabled = true;
                    UpdStateInfo(type, param);
                }

                mPSFight.gameObject.SetActive(true);
                InitTalkInfo();

                break;
            // finished shows message 370. Confirming it closes this window and the battle window
            // and swaps to the shop.
            case GuildBattleManager.StatusChangeType.finished:
                InitTalkInfo();
                mBtnGotoFight.isEnabled = false;
                mPSFight.gameObject.SetActive(false);
                MsgCenter.ShowMessage(370, onClickOk);
                break;
            case GuildBattleManager.StatusChangeType.getPoem:
                showPoem();
                break;
            // endFight refreshes the occupation marks and the state's attack icon, then closes
            // fighting.
            case GuildBattleManager.StatusChangeType.endFight:   // 攻击结束
                UpdOccupyInfo();
                UpdStateInfo(type, param);
                mBtnGotoFight.isEnabled = false;
                mPSFight.gameObject.SetActive(false);
                GwCityList gwCity = TableManager.GetInstance().GetData<GwCityList>(GuildBattleManager.GetInstance().cityid);
                int index;
                for (index = 0; index < mStateID.Length; index++)
                {
                    if (gwCity.state == mStateID[index])
                    {
                        break;
                    }
                }


                break;
            case GuildBattleManager.StatusChangeType.updVoteInfo:   // 更改投票信息
                UpdStateInfo(type, param);
                break;
            case GuildBattleManager.StatusChangeType.matching:      // 匹配阶段投票信息
                for (int i = 0; i < mStateID.Length; i++)
                {
                    mTransCanVote[i].gameObject.SetActive(false);
                }
                InitTalkInfo();
                break;
            // startDestory closes the city panel and hides can-vote markers before requesting the
            // destroyed state; onGetDestoryArena then plays the effect.
            case GuildBattleManager.StatusChangeType.startDestory:         // 开启摧毁阶段
                OnClick();

                for (int i = 0; i < mStateID.Length; i++)
                {
                    mTransCanVote[i].gameObject.SetActive(false);
                }

                GuildBattleManager.GetInstance().SendDestory(onGetDestoryArena);

                break;
        }

        InitStatusInfo();
    }

    /// <summary>
    /// Unlike onGetDestoryInfoHandle, this plays the destruction whenever the enemy state is in
    /// mStateID, with no time or round checks.
    /// </summary>
    void onGetDestoryArena(int sender, object param)
    {
        int idx = -1;
        for (int i = 0; i < mStateID.Length; i++)
        {
            if (GuildBattleManager.GetInstance().enemyState == mStateID[i])
            {
                idx = i;
                break;
            }
        }

        if (idx == -1)  // 不存在摧毁的城市
        {
            return;
        }

        if (!GuildBattleManager.GetInstance().destroyStateList.Contains(mStateID[idx]))
        {
            GuildBattleManager.GetInstance().destroyStateList.Add(mStateID[idx]);
        }
        GuildBattleManager.GetInstance().destroyedStateList.Add(mStateID[idx]);
        mPSDestory.parent = mBtnBigCity[idx].transform;
        mPSDestory.localPosition = Vector3.zero;

        mTCLSM.gameObject.SetActive(false);
        mTxtTalk.transform.parent.gameObject.SetActive(false);
        mTCYWT.onFinished = onRoundOver;

        // mTCYWT is tweened back first if it is out, and then the destroy tween plays; onRoundOver
        // is hooked before both.
        if (mTCYWT.mode == TweenCtrl.PlayMode.forward)
        {
            mTCYWT.Play(new SampleStrFilter("talk_y", false), TweenCtrl.PlayMode.forback);
        }

        mTCYWT.Play(new SampleStrFilter("destory", false), TweenCtrl.PlayMode.forward);
    }

    bool onClickOk(int sender)
    {
        s_Mgr.CloseWindowTotally(PrefabName);
        s_Mgr.CloseWindowTotally(GuildBattleWindow.fileName);
        s_Mgr.JumpToWindow("GuildBattleShopWindow", JumpType.exchange, this);
        return true;
    }
    /// <summary>
    /// Finds the state of the given city and brings this window to the front. It then places
    /// AddScoreCtrl on that state's big city and plays its position tween, and onScoreRoundOver
    /// refreshes the labels when it ends.
    /// </summary>
    void PlayEffect(int cityId)
    {
        if (cityId != 0)
        {
            GwCityList gwCity = TableManager.GetInstance().GetData<GwCityList>(cityId);
            for (int j = 0; j < mStateID.Length; j++)
            {
                if (gwCity.state == mStateID[j])
                {
                    s_Mgr.TryBackToWindow(PrefabName, -1);
                    AddScoreCtrl.transform.position = mBtnBigCity[j].transform.position;
                    AddScoreCtrl.onFinished = onScoreRoundOver;

                    int res = AddScoreCtrl.Play(
                        (SampleStrFilter)"position"
                    ,TweenCtrl.PlayMode.forward 
                    );
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Runs when the destroy tween finishes. Only a completed pass (isForeach) raises endDestory
    /// and starts sliding the talk panel home, but the handler unhooks itself either way.
    /// </summary>
    void onRoundOver(TweenCtrl.PlayMode md, bool isForeach)
    {
        if (isForeach)
        {
            GuildBattleManager.GetInstance().notify(GuildBattleManager.StatusChangeType.endDestory);
            StartCoroutine(MoveToTarget());
        }
        mTCYWT.onFinished = null;
    }
    /// <summary>
    /// Refreshes the scores from mInfoData and unhooks, only on a completed pass.
    /// </summary>
    void onScoreRoundOver(TweenCtrl.PlayMode md, bool isForeach)
    {
        if (isForeach)
        {
            scoreTxt.text = GuildBattleManager.GetInstance().mInfoData.selfGangPoint.ToString();
            sociatyConTxt.text = GuildBattleManager.GetInstance().mInfoData.gangScore.ToString();
            personConTxt.text = GuildBattleManager.GetInstance().mInfoData.personScore.ToString();
            AddScoreCtrl.onFinished = null;
        }
    }
    /// <summary>
    /// Moves mTCYWT toward mTalkOriginPos by speed each step, waiting stayTime between steps; 1
    /// unit at 0.1 takes 10 steps. It then requests the poem, whose reply redraws the talks.
    /// </summary>
    IEnumerator MoveToTarget()
    {
        Vector3 target = mTalkOriginPos;
        while (Vector3.Distance(mTCYWT.transform.position, target) > 0.0000001f)
        {
            mTCYWT.transform.position = Vector3.MoveTowards(mTCYWT.transform.position, target, speed);
            yield return new WaitForSeconds(stayTime);
        }

        GuildBattleManager.GetInstance().SendGetPoem(OnGetPoem);
    }

    void OnGetPoem(int sender, object param)
    {
        InitTalkInfo();
    }


    /// <summary>
    /// Result 1 disables the fight button, requests no-match info and refreshes occupation. Result
    /// 2 shows message 369 and stops. Any other result enables fighting. The talks and state icon
    /// are then refreshed, with the result passed as the event parameter.
    /// </summary>
    void onMatchHandle(int sender, object param)
    {
        if (GuildBattleManager.GetInstance().matchInfo.result == 1)  //直接获胜
        {
            mBtnGotoFight.isEnabled = false;
            GuildBattleManager.GetInstance().SendNoMatchInfo(onGetNoMatchInfo);
            UpdOccupyInfo();
        }
        else
        {
            if (GuildBattleManager.GetInstance().matchInfo.result == 2) //没有军团
            {
                MsgCenter.ShowMessage(369, onGoToShop);
                mBtnGotoFight.isEnabled = false;
                return;
            }
            mBtnGotoFight.isEnabled = true;
        }

        InitTalkInfo();
        UpdStateInfo(GuildBattleManager.StatusChangeType.startBroadcast, GuildBattleManager.GetInstance().matchInfo.result);
    }

    void onGetNoMatchInfo(int sender, object param)
    {
        int currentCity = GuildBattleManager.GetInstance().cityid;
        GwCityList gwCity = TableManager.GetInstance().GetData<GwCityList>(currentCity);
    }


    /// <summary>
    /// Exchange jump to the shop window, used after match result 2.
    /// </summary>
    bool onGoToShop(int sender)
    {
        s_Mgr.JumpToWindow("GuildBattleShopWindow", JumpType.exchange , null );
        return true;
    }

    int lastStateID;                                                     // 对每个状态都响应两次事件，故做个缓存做判断
    /// <summary>
    /// Last status text, compared in InitStatusInfo; it stays empty until the first call.
    /// </summary>
    string curState = string.Empty;
    /// <summary>
    /// Updates one state's icons for an event. The city comes from the manager, or from the vote
    /// info for updVoteInfo. Its table state picks idx, which stays 0 when the city id is 0 or its
    /// state is not in mStateID.
    /// </summary>
    void UpdStateInfo(GuildBattleManager.StatusChangeType type, object param)
    {
        int cityId = GuildBattleManager.GetInstance().cityid;
        if (type == GuildBattleManager.StatusChangeType.updVoteInfo)
        {
            msg.GangBattleVoteInfo pno = param as msg.GangBattleVoteInfo;
            cityId = pno.cityid;
        }

        int idx = 0;
        GwCityList gwCity = null;

        if (cityId != 0)
        {
            gwCity = TableManager.GetInstance().GetData<GwCityList>(cityId);
            // 找城市状态索引
            for (int i = 0; i < mStateID.Length; i++)
            {
                if (mStateID[i] == gwCity.state)
                {
                    idx = i;
                    break;
                }
            }
        }

        switch (type)
        {
            case GuildBattleManager.StatusChangeType.startFight://  攻擊开始
                mSprStateAttack[idx].gameObject.SetActive(false);
                mTxtStateVote[idx].transform.parent.gameObject.SetActive(false);

                // startFight hides as many city attack icons as the state has cities.
                List<GwCityList> citys = GuildBattleManager.GetInstance().mCityList[mStateID[idx]];
                for (int i = 0; i < citys.Count; i++)
                {
                    mSprAttack[i].gameObject.SetActive(false);
                }

                break;
            case GuildBattleManager.StatusChangeType.startBroadcast:           // 匹配开始
                // When the manager's city differs from lastStateID and lastStateID names a table
                // city, every state showing a vote total loses that total and its attack icon.
                if (GuildBattleManager.GetInstance().cityid != lastStateID)
                {
                    gwCity = TableManager.GetInstance().GetData<GwCityList>(lastStateID);
                    if (gwCity != null)
                    {
                        for (int i = 0; i < mStateID.Length; i++)
                        {
                            if (mTxtStateVote[i].transform.parent.gameObject.activeSelf)
                            {
                                mSprStateAttack[i].gameObject.SetActive(false);
                                mTxtStateVote[i].transform.parent.gameObject.SetActive(false);
                            }

                        }
                    }
                }

                // The parameter is the match result: 0 shows the attack icon and 1 hides it. The
                // vote total is hidden either way.
                int response = (int)param;

                if (response == 0)
                {
                    mSprStateAttack[idx].gameObject.SetActive(true);
                }
                else if (response == 1)
                {
                    mSprStateAttack[idx].gameObject.SetActive(false);
                }
                mTxtStateVote[idx].transform.parent.gameObject.SetActive(false);
                break;
            case GuildBattleManager.StatusChangeType.endFight:              // 攻击结束
                mSprStateAttack[idx].gameObject.SetActive(false);
                break;
            case GuildBattleManager.StatusChangeType.updVoteInfo:          // 更新投票信息
                msg.GangBattleVoteInfo info = param as msg.GangBattleVoteInfo;
                // With the city panel open, the city's slot shows attack if it is the attack city,
                // and otherwise its new vote count.
                if (mTransCitySel.gameObject.activeSelf)
                {
                    for (int i = 0; i < GuildBattleManager.GetInstance().mCityList[mStateID[mCurIdx]].Count; i++)
                    {
                        if (GuildBattleManager.GetInstance().mCityList[mStateID[mCurIdx]][i].cityid == cityId)
                        {
                            if (cityId == GuildBattleManager.GetInstance().attackCity)
                            {
                                mSprAttack[i].gameObject.SetActive(true);
                                mSprVote[i].gameObject.SetActive(false);
                            }
                            else
                            {
                                mSprVote[i].gameObject.SetActive(true);
                                mTxtVoteNum[i].text = info.vote.ToString();   // 价值
                            }
                            break;
                        }
                    }
                }

                // A vote for the attack city marks its state and hides every can-vote marker.
                // Other votes recompute the state's total from voteInfoList.
                if (info.cityid == GuildBattleManager.GetInstance().attackCity)
                {
                    for (int i = 0; i < mStateID.Length; i++)
                    {
                        if (i == idx)
                        {
                            mSprStateAttack[i].gameObject.SetActive(true);
                        }
                        mTransCanVote[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    int num = 0;
                    for (int i = 0; i < GuildBattleManager.GetInstance().voteInfoList.Count; i++)
                    {
                        gwCity = TableManager.GetInstance().GetData<GwCityList>(GuildBattleManager.GetInstance().voteInfoList[i].cityid);
                        if (gwCity.state == mStateID[idx])
                        {
                            num += GuildBattleManager.GetInstance().voteInfoList[i].vote;
                        }
                    }

                    mTxtStateVote[idx].transform.parent.gameObject.SetActive(0 != num);
                    mTxtStateVote[idx].text = num.ToString();

                }

                break;
        }

    }
    #endregion



    /// <summary>
    /// Unsubscribes from the manager event and the guild quit event, so neither calls into this
    /// window after it is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        GuildBattleManager.GetInstance().onDataChange -= DataChange;
        base.OnDestroy();
        if ( SociatyManager.Instance != null )
        {
            SociatyManager.Instance.RemoveEventListener( SociatyMemberQuitEvent , GangEvent.quit_member );
        }
    }

    /// <summary>
    /// When the quitting member is this player, message 1017 is shown with onQuitConfirm as its
    /// handler.
    /// </summary>
    void SociatyMemberQuitEvent( GangEvent type , object sender , params object[] args )
    {
        GangMember member = args[ 0 ] as GangMember;
        if ( member.id == PlayerManager.GetInstance().mPlayerId )
        {
            MsgCenter.ShowMessage( 1017 , onQuitConfirm );
        }
    }

    /// <summary>
    /// Returns true for every button; only styles 1 and 3 jump back out of the window.
    /// </summary>
    bool onQuitConfirm( int btnStyle )
    {
        if ( btnStyle == 1 || btnStyle == 3 )
        {
            s_Mgr.JumpToWindow( null , JumpType.forback , this );
            return true;
        }

        return true;
    }
}
