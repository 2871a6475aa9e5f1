/*
 * Drives the in-battle HUD. Start builds four hero skill buttons and picks a layout and timer mode
 * from GGameLogic.s_dungeonType. It also hooks settlement data, ruins data and gang events, which
 * OnDestroy later detaches. While the clock flag is set, Update advances the battle time and
 * redraws either a whole-second countdown or count-up, or, in ruins dungeons, a wall-clock
 * countdown built from the ruins data and TimeUtils, aliased here to MoDateUtil. Other battle code
 * pushes state in through public methods such as setSkillButtonCD, setTotalTick, showQTE and
 * enableAutoFight, which find a hero's button by the actor stored as its click parameter.
 */
global using TimeUtils = MoDateUtil;
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.SkillSystem.TimeLine;
using com.game.SkillSystem.TimeLine.AnimationAction;
using com.game.SkillSystem.TimeLine.StaticAction;
using com.game.SkillSystem.TimeLine.Track;
using com.game.SkillSystem.TimeLine.TrackData;
using com.game.SkillSystem.TimeLine.TrackData.StaticTrack;
using com.game.SkillSystem.TimeLine.XmlTemplate;
using com.game.SkillSystem.Trigger;
using com.game.SkillSystem.Trigger.Trigger;
using com.elvitix.mo.message;
using ElviTix;
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using UnityEngine;

public class BattleWindow : Window
{
	public const string StaticName = "BattleWindow";
	public GameObject skillItemPrefab;

	public Transform skillItemMount;

	public UIImageButton settingBt;

	public UILabel timeLb;
	public UILabel moneyLb;
	public UILabel equipLb;

	public UILabel fbnameLb;
	public UILabel fbnumLb;

	public GameObject fbnameframe1;
	public GameObject fbnameframe2;
	public GameObject fbnameframe3;

	public TweenCtrl readyTip;

	public GameObject moneyItem;
	public GameObject equipItem;
	public GameObject newMount;
	public GameObject newMountSub;
	public GameObject moneyIcon;
	public GameObject equipIcon;

	public BeheadUI beheadUI;

	public UISlider stackSd;
	public UILabel stackSdLb;

	public GameObject mSlashEffectPivot;
	public GameObject mAbyssSlashButtonPivot;
	public GameObject mAbyssQTEPivot;

	public GameObject mHeroIcons;
	public GameObject mHeroIconsBack;
	public GameObject mAutoFight;
	public GameObject mAutoFightSp;
	public UISprite mAutoFightNameSp;
	public UISprite mAutoFightLockSp;
	public GameObject mAutoFightTip;
	public GameObject mSlashBall;

	private AbyssButton mAbyssSlashButton;
	private QTECtrl mAbyssQTE;

	public UIBossBlood bossBlood;
	public UILabel bossName;
	public UISprite bossIcon;

	public ButtonAgent skipNewPlayerBt;

	public ArenaBattleView arenaLayout;

	public Transform comboItem;
	public Transform beheadItem;

	/// <summary>
	/// Time.timeScale multipliers indexed by m_speedIdxToggle; the current VIP row's speedMaxIdx
	/// caps which of the four entries onChangeGameSpeed can reach.
	/// </summary>
	private static float[] speedFactors =
		{
			1,
			1.2f,
			1.4f,
			1.5f
		};

	/// <summary>
	/// Four fixed slots filled in Start; only slots 0 to heroCount-1 hold an actor, and the
	/// per-actor lookups below scan just those.
	/// </summary>
	public SkillButton[] skillBt = new SkillButton[4];

	public UISlider SliderRuinsTime;
	public UILabel m_TxtRuinsTime;
	int m_RuinsTotalTime;

	/// <summary>
	/// Wall-clock time of the last ruins poll; it starts at DateTime.MinValue, so the first Update
	/// in a ruins dungeon polls at once.
	/// </summary>
	System.DateTime m_LastTime;

	/// <summary>
	/// Full slash wait read from BeheadSystem in Start; setTotalTick divides by it to fill the
	/// stack slider.
	/// </summary>
	float mSlashGapsTime;

	/// <summary>
	/// Elapsed battle seconds, advanced by Time.deltaTime in Update, so it follows Time.timeScale
	/// and stops while the clock flag is off.
	/// </summary>
	MyFloat mBattleTime;

	//副本限定时间
	MyFloat mSheduleLimitTime;

	/// <summary>
	/// Countdown length in seconds, set only in the arena case of Start; at zero updateTime counts
	/// elapsed time upward instead.
	/// </summary>
	int m_max_bout_count;
	/// <summary>
	/// Whole seconds of mBattleTime; m_bout_count keeps the value last drawn, so updateTime runs
	/// once per change of second.
	/// </summary>
	int m_cur_bout_count;
	int m_bout_count;
	bool m_bBattleClock;
	bool bStackShowing;
	/// <summary>
	/// Set once a leave-the-ruins prompt is shown; it stops the ruins countdown polling in Update.
	/// </summary>
	public bool bQuitConfirm;
	public bool bClockRunning { get { return m_bBattleClock; } set { m_bBattleClock = value; } }
	public bool b_end_continue;             //! the ruins payoff came in
	/// <summary>
	/// Set by setSkillButtonCD when it tries the skill1 guide; the next successful hero skill click
	/// consumes it to schedule showBackground.
	/// </summary>
	bool ConditionBackground;
	/// <summary>
	/// Index into speedFactors; m_beginSpeedBuying marks that the VIP prompt was already shown at
	/// the cap, so the next click wraps instead of prompting again.
	/// </summary>
	int m_speedIdxToggle;
	bool m_beginSpeedBuying;

	public UISprite speedSp;
	public ButtonAgent speedBt;
	public GameObject m_GuideFinger;
	public UIFollowTarget m_GuideFingerFollow;
	public iTweenEvent m_GuideFingerTween;

	int heroCount;

	protected override void Start()
	{
		bStackShowing = false;
		mSlashGapsTime = BeheadSystem.GetInstance().m_slash_wait_time;
		m_bBattleClock = true;
		mBattleTime = 0;
		int num;
		m_cur_bout_count = num = 0;
		m_bout_count = num;
		m_speedIdxToggle = 0;
		UIEventListener.Get(settingBt.gameObject).onClick += onExitBattle;
		UIEventListener.Get(speedBt.gameObject).onClick = onChangeGameSpeed;

		UIEventListener.Get(mAutoFight.gameObject).onClick = onAutoFight;
		// Without FUNC_AUTO_MIDGROUP the auto-fight button is hidden and its tip left as it is;
		// with it, the tip is hidden.
		if (!PlayerManager.GetInstance().HasAnyFunc((uint)Function.FUNC_AUTO_MIDGROUP))
		{
			mAutoFight.SetActive(false);
		}
		else
		{
			mAutoFightTip.SetActive(false);
		}

		// isShowSpeedBt returns false, so the speed button starts hidden.
		speedBt.gameObject.SetActive(isShowSpeedBt());
		// showNameUI runs after showFBName and resets the name frames by dungeon type, so its
		// choices win over the ones made in showFBName.
		showFBName();
		showNameUI();

		moneyLb.text = "0";
		equipLb.text = "0";

		// Removed again in OnDestroy; money and equipment drops update the two counters through
		// showNormalItemEffct.
		DataManager.GetInstance().settlementData.onDataChanged += onDataChanged;
		List<ActorDummy> heroList = null;
		if (GGameLogic.s_dungeonType == (int)DungeonType.eDaTaoHuang)
		{
			heroList = PVPArenaBattleCtrl.GetPVPInstance().heroList;
		}
		else
		{
			heroList = HeroManager.GetInstance().m_HeroList;
		}
		heroCount = heroList.Count;
		// Heroes fill slots in reverse: with heroCount 2, slot 0 gets heroList[1], slot 1 gets
		// heroList[0], and slots 2 and 3 get null and no click handler.
		for (int i = 0; i < 4; i++)
		{
			int idx = heroCount - i - 1;
			ActorDummy actor = idx >= 0 ? heroList[idx] : null;

			var item =
				(GameObject)UnityEngine.Object.Instantiate(skillItemPrefab);
			item.transform.parent = skillItemMount.GetChild(i);
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			skillBt[i] = item.GetComponent<SkillButton>();
			skillBt[i].m_actor = actor;
			if (actor != null)
			{
				UIEventListener.Get(skillBt[i].gameObject).onClick = onHeroSkill;
				// The actor stored here is how onHeroSkill and the per-actor lookups find a
				// button.
				UIEventListener.Get(skillBt[i].gameObject).parameter = actor;
			}
		}

		Invoke("showReady", 2f);
		switch (GGameLogic.s_dungeonType)
		{
			case (int)DungeonType.eRuins:
				bossBlood.gameObject.SetActive(false);
				// The ruins data reports timeout and errors back through these two handlers; the
				// countdown here comes from updateRuinsTime, not timeLb.
				RuinsData ruins = DataManager.GetInstance().mRuinsList[DataManager.curRuinsID];
				ruins.handleGetReward = OnRuinsTimeout;
				ruins.handleError = OnRuinsError;
				ruins.EnterRuincFB();
				timeLb.gameObject.SetActive (false);
				SliderRuinsTime.gameObject.SetActive (true);
				break;
			case (int)DungeonType.eExpOnline:
				// Setting mSheduleLimitTime turns on the slider branch of updateTime and makes
				// isOverTime meaningful.
				mSheduleLimitTime = (MyFloat)GraveManager.GetInstance ().getActivityByType (ActivityType.EXP_ONLINE).limitConst;
				mBattleTime = 0;
				SliderRuinsTime.gameObject.SetActive (true);
				timeLb.gameObject.SetActive (false);
				bossBlood.gameObject.SetActive (false);
				break;
			case (int)DungeonType.eNormal:
				AddSlashButton ();
				bossBlood.gameObject.SetActive (false);
				break;
			case (int)DungeonType.eDaTaoHuang:
				{
					// The arena clock stays stopped until showArenaBattleView schedules
					// showArenaUI; timeLb is redirected so updateTime writes to the arena clock
					// label.
					m_bBattleClock = false;
					arenaLayout.battleUI.SetActive (false);
					readyTip.gameObject.SetActive (false);
					speedBt.gameObject.SetActive (false);
					timeLb = arenaLayout.clockLb;
					if (ArenaSummaryWindow.mArenaType == ArenaType.GODSWARS)
					{
						mAutoFightSp.gameObject.SetActive(true);
						mAutoFightLockSp.gameObject.SetActive(true);
						GameDefines.strPerfectWinID = MainToolkit.ConstInteger(255);
						GameDefines.strPerfectName = MainToolkit.ConstInteger(257);
						// A nonzero m_max_bout_count makes updateTime count down; which config
						// value supplies it depends on the arena type.
						m_max_bout_count = MainToolkit.ConstInteger(256);
					}
					else
					{
						mAutoFightSp.gameObject.SetActive(false);
						mAutoFightLockSp.gameObject.SetActive(false);
						GameDefines.strPerfectWinID = MainToolkit.ConstInteger(292);
						GameDefines.strPerfectName = MainToolkit.ConstInteger(293);

						if (ArenaSummaryWindow.mArenaType == ArenaType.PLAYOFF)
						{
							m_max_bout_count = MainToolkit.ConstInteger(288);
						}
						else
						{
							m_max_bout_count = MainToolkit.ConstInteger(287);
						}
					}
					comboItem.position = arenaLayout.comboMount.position;
					beheadItem.position = arenaLayout.skillStackMount.position;
					// These two objects leave this window's hierarchy, so OnDestroy destroys them
					// explicitly.
					arenaLayout.go_waiting.transform.parent = transform.parent;
					arenaLayout.go_back_button.transform.parent = transform.parent;
					arenaLayout.go_back_button.onClick = BtnBack_Click;
					if (ArenaProcessManager.mInstance.bShowWindow)
					{
						arenaLayout.gameObject.SetActive(true);
						ArenaProcessManager.mInstance.InsertPacketResult();
					}
				}
				break;
			case (int)DungeonType.eBracing:
				mSheduleLimitTime = (MyFloat)TableManager.GetInstance().GetData<DungeonSchedule>
					((int)DataManager.GetInstance().mSecretArea.mDungeonID).limitConst;
				mBattleTime = 0;
				SliderRuinsTime.gameObject.SetActive(true);
				timeLb.gameObject.SetActive(false);
				bossBlood.gameObject.SetActive(false);
				break;
			default:
				bossBlood.gameObject.SetActive (false);
				break;
		}

		// Draws the starting time; mBattleTime is 0 here, so the slider text is written as well in
		// timed modes.
		updateTime();

		// A ruins run needs the player in a gang and the leader still a member; otherwise the game
		// pauses and a prompt offers the way back to Main. Only when both hold does it listen for
		// members quitting.
		if (GGameLogic.s_dungeonType == (int)DungeonType.eRuins)
		{
			RuinsData curRuins = DataManager.GetInstance().mRuinsList[DataManager.curRuinsID];
			if (ElviTix.Sociaty.SociatyManager.GetInstance().SelfData.mGangID == 0)
			{
				WindowManager.Instance.pause();
				bQuitConfirm = true;
				// The player's ruins entry is dropped before the prompt; the leader-missing branch
				// keeps the entry and sets mbLeaderOut instead.
				DataManager.GetInstance().mRuinsList.Remove(DataManager.curRuinsID);
				MsgCenter.ShowMessage(160, onQuitConfirm);
			}
			else if (ElviTix.Sociaty.SociatyManager.GetInstance().FindMember((int)curRuins.mLeaderID) == null)
			{
				WindowManager.Instance.pause();
				curRuins.mbLeaderOut = true;
				bQuitConfirm = true;
				MsgCenter.ShowMessage(161, onQuitConfirm);
			}
			else
			{
				ElviTix.Sociaty.SociatyManager.GetInstance().AddEventListener(SociatyMemberQuitEvent, ElviTix.Sociaty.GangEvent.quit_member);
			}
		}
	}
			
	bool isShowSpeedBt()
	{
		return false;
	}

	public void showArenaBattleView()
	{
		// Sound and effect play only while the arena window flag is off; the clock starts 0.7
		// seconds later through showArenaUI.
		if (!ArenaProcessManager.mInstance.bShowWindow)
		{
			AudioSystem.GetInstance().play(216);
			EffectManager.Instance.play(1108, null, WindowManager.Instance.LastWindow.gameObject);
		}
		arenaLayout.gameObject.SetActive(true);
		Invoke("showArenaUI", 0.7f);
	}

	void showReady()
	{
		readyTip.PlayForward();
	}

	void showNameUI()
	{
		// Only normal and secret-area dungeons show the name label, with at most one frame, picked
		// by the secret area's FB type 1, 2 or 3; every other type hides the label, the count and
		// all frames.
		switch (GGameLogic.s_dungeonType)
		{
			case (int)DungeonType.eNormal:
			case (int)DungeonType.eSecretArea:
				fbnameLb.gameObject.SetActive(true);
				fbnumLb.gameObject.SetActive(false);
				int num = DataManager.GetInstance().mSecretArea.mDungeonFB.mFBType;
				fbnameframe1.gameObject.SetActive(false);
				fbnameframe2.gameObject.SetActive(false);
				fbnameframe3.gameObject.SetActive(false);
				switch (num)
				{
						case 1:
						fbnameframe1.gameObject.SetActive(true);
						break;
						case 2:
						fbnameframe2.gameObject.SetActive(true);
						break;
						case 3:
						fbnameframe3.gameObject.SetActive(true);
						break;
				}
				break;
			default:
				fbnameLb.gameObject.SetActive(false);
				fbnumLb.gameObject.SetActive(false);
				fbnameframe1.gameObject.SetActive(false);
				fbnameframe2.gameObject.SetActive(false);
				fbnameframe3.gameObject.SetActive(false);
				break;
		}
	}

	public void setBattleNum(int cur, int max)
	{
		// Shows a count only for a multi-wave range: (2, 3) shows "2/3", while (1, 1) or (0, 3)
		// return early and leave the label as it was.
		if (cur < 1 || cur > max || max < 2)
		{
			return;
		}
		fbnumLb.gameObject.SetActive(true);
		fbnumLb.text = string.Format("{0}/{1}", cur, max);
	}

	void showArenaUI()
	{
		startClock();
	}

	void onTweenReady()
	{
		readyTip.gameObject.SetActive(false);
	}

	protected override void OnDestroy()
	{
		SkillTipItem.clearCach();

		// Resets the global time scale the speed button may have changed, then detaches what Start
		// attached for the same dungeon type.
		Time.timeScale = 1;
		DataManager.GetInstance().settlementData.onDataChanged -= onDataChanged;
		if (GGameLogic.s_dungeonType == (int)DungeonType.eRuins)
		{
			ElviTix.Sociaty.SociatyManager.GetInstance().RemoveEventListener(SociatyMemberQuitEvent, ElviTix.Sociaty.GangEvent.quit_member);
		}
		else if (GGameLogic.s_dungeonType == (int)DungeonType.eDaTaoHuang)
		{
			GameObject.Destroy(arenaLayout.go_waiting);
			GameObject.Destroy(arenaLayout.go_back_button.gameObject);
		}
	}

    private void Update() 
    {
		if (m_bBattleClock)
		{
			// Time accrues only while the clock flag is set, so stopClock freezes both displays.
			mBattleTime += Time.deltaTime;
			m_cur_bout_count = (int)mBattleTime;

			// The arena skip button appears once elapsed time reaches the configured threshold, in
			// a GODSWARS arena without a perfect win.
			if (mBattleTime >= MainToolkit.ConstInteger(254) && !ArenaSummaryWindow.bPerfectWin
				&& ArenaSummaryWindow.mArenaType == ArenaType.GODSWARS)
			{
				arenaLayout.mSkipBtn.gameObject.SetActive(true);
			}

			// The ruins countdown polls the wall clock at most once a second and stops after a
			// quit prompt; every other mode redraws when the whole second changes, for example
			// from 59.8 to 60.1.
			if (GGameLogic.s_dungeonType == (int)DungeonType.eRuins && !bQuitConfirm)
			{
				if (TimeUtils.now >= m_LastTime.AddSeconds(1))
					updateRuinsTime();
			}
			else if (m_bout_count != m_cur_bout_count)
			{
				updateTime();
				m_bout_count = m_cur_bout_count;
			}
		}
    }

	void updateTime()
	{
		// With a 90-second limit and 75 elapsed this shows 00:15, clamped at 00:00; with no limit,
		// 125 elapsed shows 02:05.
		int leftTime = m_max_bout_count <= 0 ? m_cur_bout_count
			: m_max_bout_count - m_cur_bout_count;
		if (leftTime < 0)
			leftTime = 0;
		
		int seconds = leftTime % 60;
		int minutes = leftTime / 60;

		timeLb.text = string.Format("{0:00}:{1:00}", minutes, seconds);

		if (mSheduleLimitTime > 0 && SliderRuinsTime.gameObject.activeSelf)
		{
			// The slider shows the fraction of the limit left: a limit of 120 with 30 elapsed
			// leaves 90, giving 0.75.
			float leftShowTime = Mathf.Clamp((float)mSheduleLimitTime - (float)mBattleTime, 0, (float)mSheduleLimitTime);
			SliderRuinsTime.value = leftShowTime / (float)mSheduleLimitTime;

			// When called from Update the counters differ by one, and in Start mBattleTime is 0,
			// so the text is refreshed on those calls.
			if (Mathf.Abs(m_cur_bout_count - m_bout_count) >= 1.0f || mBattleTime == 0)
			{
				m_TxtRuinsTime.text = Strings.FormatTime (leftShowTime);
			}
		}
	}

	void updateRuinsTime()
	{
		// Remaining time is the ruins data's mRemoteTime minus now; once now is past it, the label
		// shows 00:00 and the slider keeps its last value.
		RuinsData ruins = DataManager.GetInstance().mRuinsList[DataManager.curRuinsID];
		m_LastTime = TimeUtils.now;
		var remoteTime = ruins.mRemoteTime;

		if (m_LastTime > remoteTime)
		{
			m_TxtRuinsTime.text = string.Format("{0:00}:{1:00}", 0, 0);
		}
		else
		{
			var remainTime = remoteTime - m_LastTime;
			// Only the Minutes and Seconds parts of the span are shown.
			m_TxtRuinsTime.text = string.Format ("{0:00}:{1:00}", remainTime.Minutes, remainTime.Seconds);

			// m_RuinsTotalTime is taken from the remaining time at the first poll, so the bar
			// shows the fraction left since entering.
			if (m_RuinsTotalTime <= 0)
				m_RuinsTotalTime = Mathf.Max(1, (int)Math.Ceiling(remainTime.TotalSeconds));
			SliderRuinsTime.value = (float)remainTime.TotalSeconds / m_RuinsTotalTime;

			// Under ten seconds left, the label's TweenCtrl, if it has one, plays forward then
			// back on every poll.
			if (remainTime.TotalSeconds < 10)
			{
				var tween = m_TxtRuinsTime.GetComponent<TweenCtrl> ();
				if (tween)
					tween.Play (new TweenCtrl.PlayMode[] { TweenCtrl.PlayMode.forward, TweenCtrl.PlayMode.forback });
			}
		}
	}
	
	/// <summary>
	/// 得到战斗的秒数
	/// </summary>
	public float GetBattleSecond()
	{
		return mBattleTime;
	}
	/// <summary>
	/// 得到战斗的倒计时时间
	/// </summary>
	/// <returns></returns>
	public float GetBattleRestSecond()
	{
		// Not clamped: the result goes negative once elapsed time passes m_max_bout_count, and
		// with no limit it is minus the elapsed time.
		return m_max_bout_count - mBattleTime;
	}
	public bool isOverTime {
		get {
			// mSheduleLimitTime is assigned only in Start's eExpOnline and eBracing cases.
			return mSheduleLimitTime > 0 && mBattleTime >= mSheduleLimitTime;
		}
	}

	public void SetBattleTime(float second)
	{
		// The displays catch up on the next Update whose whole-second count differs from the one
		// last drawn.
		mBattleTime = second;
	}

	void onExitBattle(GameObject go)
	{
		// pauseOrPlay toggles pause and its result picks the sprite; BattleSetWindow opens only
		// when the toggle left Time.timeScale at 0 and mStrLockType is positive.
		settingBt.target.normalSprite = WindowManager.Instance.pauseOrPlay() ? "Spr_Start" : "Spr_Stop";

		if (Time.timeScale == 0 && PlayerManager.GetInstance().mStrLockType > 0)
		{//起锁的时候，先把技能全部停止
			for (int i = 0; i < HeroManager.GetInstance().m_HeroList.Count; ++i)
			{
				HeroManager.GetInstance().m_HeroList[i].PauseSkillSE(true);
			}
			for (int i = 0; i < MonsterManager.GetInstance().m_lstMonster.Count; ++i)
			{
				MonsterManager.GetInstance().m_lstMonster[i].PauseSkillSE(true);
			}
			WindowActor.wactor.JumpToWindow("BattleSetWindow", WindowActor.JumpType.forward, null);
		}
	}

	public void onDataChanged(int type, object data = null)
	{
		// Unity's overloaded equality makes a destroyed window compare equal to null, so a late
		// settlement event is ignored.
		if (this == null)
		{
			return;
		}
		showNormalItemEffct(type);
	}

	public void hideEffect()
	{
		// Scans only the slots that hold actors.
		for (int i = 0; i < heroCount; i++)
		{
			if (skillBt[i].gameObject.activeSelf)
			{
				skillBt[i].hideEffect();
			}
		}
	}

	public void stopClock()
	{
		m_bBattleClock = false;
	}

	public void startClock()
	{
		m_bBattleClock = true;
	}

	void onHeroSkill(GameObject go)
	{
		// Clicks are ignored during a swipe, and after the player has left the arena battlefield.
		if (SkillButton.swiping)
		{
			return;
		}
		if (ArenaProcessManager.mInstance.bQuitBattleField && GGameLogic.s_dungeonType == (int)DungeonType.eDaTaoHuang)
		{
			return;
		}
		ActorDummy actor = (ActorDummy)UIEventListener.Get(go).parameter;
		if (actor.IsSkillReady())
		{
			AudioSystem.GetInstance().play(158);
			GuideSystem.GetInstance().closeGuide();
			// A pending skill1 guide schedules the guide background seven seconds on; clearing the
			// flag keeps it to one time.
			if (ConditionBackground)
			{
				Invoke("showBackground", 7f);
				ConditionBackground = false;
			}
			actor.PlayMannualSkill(SkillManager.GetHeroTag());
			SkillButton.fingerUpTime = 5f;
			EffectManager.Instance.play(1110, null, go.GetComponent<SkillButton>().iconSp.gameObject);
		}
		else
		{
			LogManager.GetInstance().LogWarning(actor.name +	"为什么能点到这里呢？", LogManager.ModuleFilter.Battle);
		}
	}

	void showBackground()
	{
		GuideSystem.GetInstance().showBackground(true);
	}

	public void FingerOutSkillButton(ActorDummy actorl, bool isActive)
	{
		SkillButton btn = null;
		// Matches the slot whose stored click parameter is this actor; an unknown actor leaves btn
		// null and nothing happens.
		for (int i = 0; i < heroCount; i++)
		{
			if ((ActorDummy)UIEventListener.Get(skillBt[i].gameObject).parameter == actorl)
			{
				btn = skillBt[i];
				break;
			}
		}
		if (null != btn && null != btn.finger)
		{
			btn.finger.SetActive(isActive);
		}
	}

	public void showSkillTip(ActorDummy skillUser, int state, int result)
	{
		SkillButton btn = null;
		for (int i = 0; i < heroCount; i++)
		{
			if ((ActorDummy)UIEventListener.Get(skillBt[i].gameObject).parameter == skillUser)
			{
				btn = skillBt[i];
				break;
			}
		}
		if (null != btn)
		{
			btn.showSkillTip(state, result);
		}
	}

	public void setSkillButtonCD(ActorDummy actor, float cd)
	{
		SkillButton btn = null;
		for (int i = 0; i < heroCount; i++)
		{
			if ((ActorDummy)UIEventListener.Get(skillBt[i].gameObject).parameter == actor)
			{
				btn = skillBt[i];
				break;
			}
		}
		if (btn != null)
		{
			btn.setCD(cd, actor);
			// The loop runs at most once and acts as a breakable block: try the skill1 guide with
			// ConditionBackground set; if it does not show, clear the flag and try skill2.
			while (cd == 0f)
			{
				ConditionBackground = true;
				if (GuideSystem.GetInstance().showGuide(GuideNode.skill1, true, btn.gameObject))
				{
					break;
				}
				ConditionBackground = false;
				if (GuideSystem.GetInstance().showGuide(GuideNode.skill2, true, btn.gameObject))
				{
					break;
				}
				break;
			}
			if (cd == 0f)
			{
				// Runs whenever the cooldown is zero, whichever guide did or did not show.
				btn.deal4guide();
			}
		}
	}

	public void setCDTick(float cdTick)
	{
		beheadUI.setCDTick(cdTick);
	}

	public void setTotalTick(float totalTick)
	{
		// Zero or negative hides the stack slider; its label is chosen only when it first appears,
		// using the opponent's wording in the arena when the beheading team is not ours.
		if (totalTick <= 0)
		{
			stackSd.gameObject.SetActive(false);
			bStackShowing = false;
		}
		else
		{
			if (!bStackShowing)
			{
				stackSd.gameObject.SetActive(true);
				bStackShowing = true;
				if ((GGameLogic.s_dungeonType == (int)DungeonType.eDaTaoHuang)
					&& (BeheadSystem.GetInstance().mTeamID != ArenaProcessManager.mInstance.myTeamID))
				{
					stackSdLb.text = GHelper.id2Str(120092);
				}
				else
				{
					stackSdLb.text = GHelper.id2Str(120093);
				}
			}
			// The tick over the full gap, so 2.5 of 5 gives 0.5.
			stackSd.value = totalTick / mSlashGapsTime;
		}
	}

	public void enableTransform(ActorDummy actor, bool active)
	{
		SkillButton btn = null;
		for (int i = 0; i < heroCount; i++)
		{
			if ((ActorDummy)UIEventListener.Get(skillBt[i].gameObject).parameter == actor)
			{
				btn = skillBt[i];
				break;
			}
		}
		if (null != btn)
		{
			btn.enableTransform(active);
		}
	}

	public void delHarm()
	{
		beheadUI.delItem();
	}

	public void hideBeheadUI()
	{
		beheadUI.gameObject.SetActive(false);
	}

	public void ShowAbyssSlashButton()
	{
		// The button instance is created in Start only for eNormal dungeons.
		if (null != mAbyssSlashButtonPivot)
		{
			mAbyssSlashButtonPivot.SetActive(true);
			mAbyssSlashButton.ShowClick();
		}
	}

	public void HideAbyssSlashButton()
	{
		if (null != mAbyssSlashButtonPivot)
		{
			mAbyssSlashButtonPivot.SetActive(false);
		}
	}

	void showNormalItemEffct(int type)
	{
		SettlementData settleData = DataManager.GetInstance().settlementData;
		// Type 1 refreshes the money count and type 2 the equipment count, each with a scale-in on
		// its icon; other types change nothing.
		if (type == 1)
		{
			moneyLb.text = settleData.m_StrMoney.ToString();
			ACManager.GetInstance().PlayForward("drop_scale", 0.5f, moneyIcon, Vector3.zero, Vector3.one);
		}
		else if (type == 2)
		{
			equipLb.text = settleData.m_StrEquip.ToString();
			ACManager.GetInstance().PlayForward("drop_scale", 0.5f, equipIcon, Vector3.zero, Vector3.one);
		}
	}

	public void showQTE(QTECtrl.Dir dir)
	{
		// mAbyssQTE is set by AddQTEButton, created on first use.
		if (mAbyssQTE == null)
			AddQTEButton();
		mAbyssQTE.showTip(dir);
	}

	public void showQTEResult(bool success)
	{
		// Creates the QTE control on first use, as showQTE does.
		if (mAbyssQTE == null)
			AddQTEButton();
		mAbyssQTE.showResult(success);
	}

	public void showSkillButton(bool show)
	{
		mHeroIcons.SetActive(show);
		mHeroIconsBack.SetActive(show);
		mSlashBall.SetActive (show);

		// Even when show is true, the arena layout shows only in the arena, and the auto-fight
		// button only when its function is unlocked.
		arenaLayout.gameObject.SetActive(show && GGameLogic.s_dungeonType == (int)DungeonType.eDaTaoHuang);
		mAutoFight.SetActive(show && PlayerManager.GetInstance().HasAnyFunc((uint)Function.FUNC_AUTO_MIDGROUP));
	}

	void AddSlashButton()
	{
		// Loaded synchronously under its pivot, and the pivot stays hidden until
		// ShowAbyssSlashButton.
		GameObject go = ResManager.Instance.loadSync("UI/UI_AbyssButton", ResManager.ResideType.None);
		go.transform.parent = mAbyssSlashButtonPivot.transform;
		mAbyssSlashButton = go.GetComponent<AbyssButton>();
		mAbyssSlashButtonPivot.SetActive(false);
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
	}

	void AddQTEButton()
	{
		// Loaded on demand by showQTE or showQTEResult and kept in mAbyssQTE for reuse.
		GameObject go = ResManager.Instance.loadSync("UI/UI_AbyssQTE", ResManager.ResideType.None);
		go.transform.parent = mAbyssQTEPivot.transform;
		mAbyssQTE = go.GetComponent<QTECtrl>();
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
	}

	void onChangeGameSpeed(GameObject go)
	{
		VipBase vip = TableManager.GetInstance().GetData<VipBase>(PlayerManager.GetInstance().mCurViplv);
		int maxIdx = vip.speedMaxIdx;
		// At the VIP cap, the first click shows the VIP level that unlocks the next step; the next
		// click wraps. With speedMaxIdx 1: index 0 goes to 1 (factor 1.2), then the prompt
		// appears, then it goes back to 0 (factor 1).
		if (m_speedIdxToggle == maxIdx && !m_beginSpeedBuying)
		{
			int needVipLevel = getSpeedBeginVip(m_speedIdxToggle + 1);
			if (needVipLevel > 0)
			{
				MsgCenter.ShowMessage(38, "viplv=" + needVipLevel, "speed=" + (m_speedIdxToggle + 2));
				m_beginSpeedBuying = true;
				return;
			}
		}
		m_beginSpeedBuying = false;
		m_speedIdxToggle = (m_speedIdxToggle + 1) % (maxIdx + 1);
		Time.timeScale = speedFactors[m_speedIdxToggle];
		speedSp.spriteName = "speed_" + (m_speedIdxToggle + 1);
	}

	int getSpeedBeginVip(int speedIdx)
	{
		// Returns speedBeginVip from the first row, in the pool's enumeration order, whose
		// speedMaxIdx reaches the index; 0 when none does, which skips the prompt.
		var pool = TableManager.GetInstance().GetDataPool(typeof(VipBase));
		foreach (var t in pool)
		{
			var vip = t.Value as VipBase;
			if (vip.speedMaxIdx >= speedIdx)
				return vip.speedBeginVip;
		}
		return 0;
	}

	public void onAutoFight(GameObject go)
	{
		// The new state is the opposite of the checkmark sprite; in the arena it is sent through
		// ArenaProcessManager instead of being applied here.
		bool newValue = !mAutoFightSp.gameObject.activeSelf;
		if (GGameLogic.s_dungeonType == (int)DungeonType.eDaTaoHuang)
		{
			ArenaProcessManager.mInstance.SendMessage_AutoFight (newValue);
		} else
		{
			enableAutoFight (newValue);
		}
	}

	public void enableAutoFight(bool enable)
	{
		mAutoFightSp.gameObject.SetActive(enable);
		BattleSceneManager.m_bAutoFight = enable;
		// Outside the arena this sets or clears the base AI, starts an auto slash at once if a
		// slash is possible during a fight with monsters present, and stores the choice in the
		// player record when one exists.
		if (GGameLogic.s_dungeonType != (int)DungeonType.eDaTaoHuang)
		{
			if (enable)
			{
				BattleSceneManager.GetInstance().m_AIManager.SetAI(GameDefines.sBaseAI, false);
				if (DataManager.GetInstance().skillData.CanSlash(true) && MonsterManager.GetInstance().m_lstMonster.Count > 0 && BattleSceneManager.GetInstance().IsFighting() && !BeheadSystem.GetInstance().bIsSlashing)
				{
					BeheadSystem.GetInstance().HeroAutoSlash();
				}
			}
			else
			{
				BattleSceneManager.GetInstance().m_AIManager.ClearAI();
			}

			if (RecordManager.GetInstance().record != null)
			{
				RecordManager.GetInstance().record.SetBoolean(RecordManager.ONE_KEY_FIGHT, enable);
			}
		}
	}

	void onSkipNewPlayer(GameObject go)
	{
		WindowManager.Instance.pause();
		MsgCenter.ShowMessage(46, onMsgResult, string.Empty);
	}

	bool onMsgResult(int btnID)
	{
		// Button 1 leaves the start scene; the window manager resumes in every case.
		if (btnID == 1)
		{
			GGameLogic.exitStartScene();
		}
		WindowManager.Instance.play();
		return true;
	}

	void showFBName()
	{
		string mFBName = null;
		int mDungeonID = (int)DataManager.GetInstance().mSecretArea.mDungeonID;
		// A name appears only for a nonzero dungeon ID whose schedule row has a nonzero FB type;
		// otherwise the label's parent is hidden.
		if (mDungeonID != 0)
		{
			DungeonSchedule dungeonSchedule =
					TableManager.GetInstance().GetData<DungeonSchedule>(
						(int)DataManager.GetInstance().mSecretArea.mDungeonID);
			if (dungeonSchedule.mFBType != 0)
			{
				mFBName = GHelper.id2Str(dungeonSchedule.nameID);
				fbnameframe1.SetActive(dungeonSchedule.mFBType == 1);
				fbnameframe2.SetActive(dungeonSchedule.mFBType == 2);
			}
		}
		if (mFBName != null)
		{
			fbnameLb.text = mFBName;
		}
		else
		{
			fbnameLb.transform.parent.gameObject.SetActive(false);
		}
	}
		
	public void showHisMessage(int msgID)
	{
		arenaLayout.showMessage(msgID);
	}

	public void showSlashEffect(bool bSucceed)
	{
		int effetID = bSucceed ? 1120 : 1121;
		EffectManager.Instance.play(effetID, null, mSlashEffectPivot);
	}

	public void ContinueFight()
	{
		// Toggles pause as the settings button does, without opening the settings window.
		settingBt.target.normalSprite = WindowManager.Instance.pauseOrPlay() ? "Spr_Start" : "Spr_Stop";
	}

	void SociatyMemberQuitEvent(ElviTix.Sociaty.GangEvent evt, object fromObj, params object[] parames)
	{
		RuinsData curRuins = DataManager.GetInstance().mRuinsList[DataManager.curRuinsID];
		ElviTix.Sociaty.GangMember member = parames[0] as ElviTix.Sociaty.GangMember;
		// The player's own departure drops the ruins entry, and the leader's sets mbLeaderOut;
		// both pause, set bQuitConfirm and prompt.
		if (member.mPlayerId == PlayerManager.GetInstance().mStrId)
		{
			WindowManager.Instance.pause();
			bQuitConfirm = true;
			DataManager.GetInstance().mRuinsList.Remove(DataManager.curRuinsID);
			MsgCenter.ShowMessage(160, onQuitConfirm);
		}
		else if (member.mPlayerId == curRuins.mLeaderID)
		{
			WindowManager.Instance.pause();
			curRuins.mbLeaderOut = true;
			bQuitConfirm = true;
			MsgCenter.ShowMessage(161, onQuitConfirm);
		}
	}

	bool onQuitConfirm(int btnID)
	{
		// Buttons 1 and 3 close the window and load Main; the return value is false either way.
		if (btnID == 1 || btnID == 3)
		{
			closeWindow();
			SceneManager.GetInstance().loadScene("Main");
			return false;
		}
		return false;
	}

	IEnumerator Handle()
	{
		// Waits one frame at a time until no LoadingWindow is found, then pauses and shows the
		// same prompt as OnRuinsTimeout.
		while (WindowManager.Instance.findWindow("LoadingWindow"))
		{
			yield return null;
		}
		WindowManager.Instance.pause();
		MsgCenter.ShowMessage(144, RuinsActivity.onConfirm);
	}
	public void OnRuinsTimeout()
	{
		MsgCenter.ShowMessage(144, RuinsActivity.onConfirm);
	}

	public void OnRuinsError(int code)
	{
		// Only code 5808 gets the RuinsActivity confirm callback; any other code shows a plain
		// message.
		if (code == 5808){
			MsgCenter.ShowMessage(code, RuinsActivity.onConfirm);
		} else {
			MsgCenter.ShowMessage(code);
		}
	}

	private void BtnBack_Click(GameObject go)
	{
		MsgCenter.ShowMessage(336, OnBackMsg);
	}

	public bool OnBackMsg(int btnId)
	{
		// Button 1 saves the portrait tab under ArenaWindow's key and loads Main.
		if(btnId == 1){
			RecordManager.GetInstance().record.SetInt(ArenaWindow._secondTabKey, (int)TabId.portrait); 
			SceneManager.GetInstance().loadScene("Main");
		}
		return true; 
	}
}
