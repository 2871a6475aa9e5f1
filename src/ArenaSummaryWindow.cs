/*
 * Shows the arena summary after a battle and lets the player replay it, inspect the opponent, or
 * go back. Start reads the result bits, the replay flag and the recent-war index from UIStat; the
 * replay confirms here and in the record rows write them. For a fresh battle it restores
 * attributes from oriList, and it plays a tween chosen by ARENA_TYPE and the win bit. Tween finish
 * handlers then reveal goal stars after playoff wins, or the tired marker after point races. Most
 * state lives in static fields set before this window opens, and many static properties alias the
 * same few fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class ArenaSummaryWindow : WindowActor
{
    /// <summary>
    /// Start maps only bit 0 of the result to win or failer.
    /// </summary>
    public enum ArenaResult
    {
        none = 2,
        win = 1,
        failer = 0
    }
    public const string WND_NAME = "ArenaSummaryWindow";
    /// <summary>
    /// These UIStat keys are shared with the record rows, which write the same strings as literals.
    /// </summary>
    public const string STAT_ISREPLAY = "ArenaSummaryWindow.Replay";
    public const string STAT_RESULT = "ArenaSummaryWindow.Result";
    public const string STAT_RECENTWARIDX = "ArenaSummaryWindow.RecentWarIdx";
    /// <summary>
    /// This is the window to return to; BtnBack_Click checks it for ArenaPlayoffChooseEnemyWindow.
    /// </summary>
    public static string sourceWin;
    /// <summary>
    /// These attributes are re-applied to the player in Start when the summary is not a replay.
    /// </summary>
    public static IList<AttStruct> oriList;
    public static int changedValue;
    public static ArenaInfo arenaInfo;
    public static int oldGrade;
    public static int newGrade;
    public static ArenaType ARENA_TYPE;
    public static bool isReplay_ = false;
    public static bool showResult = true;
    /// <summary>
    /// Every property from here to TypeToEnter reads and writes ARENA_TYPE, so setting any one
    /// changes all of them. The next three alias sourceWin, isReplay_ and changedValue the same
    /// way.
    /// </summary>
    public static ArenaType s_arenaType { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType mArenaType { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType ArenaTypeForReplay { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType curArena { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType IsGodsWar { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType aType { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType arenaType { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType selfArenaType { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType CurArenaType { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType bAttType { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType ArenaType { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType mGetResultType { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static ArenaType TypeToEnter { get { return ARENA_TYPE; } set { ARENA_TYPE = value; } }
    public static string callBackWindow { get { return sourceWin; } set { sourceWin = value; } }
    public static bool s_bIsReplayWin { get { return isReplay_; } set { isReplay_ = value; } }
    public static int mRankingChg { get { return changedValue; } set { changedValue = value; } }
    public static int m_RankingBefore;
    public static int mVipInfo;
    public static SCBattleRecord m_BVCBattleRecord;
    public static bool IsShowWindow;
    public static bool showTimeOutMessage;
    // A record's replay under way (the records' replay confirms mark it): the battle shows its replay bar.
    public static bool NowWindowState { get { return isReplay_; } set { isReplay_ = value; } }
    public static bool bPerfectWin;
    public static bool mbTaskCompleted;
    public static bool mbForceHideOppNotifySetting;
    public static int m_iSubArenaDevIndex;

    public TweenCtrl mTCWin;
    public TweenCtrl mTCLose;
    public TweenCtrl mTCScoreWin;
    public TweenCtrl mTCScoreLose;
    public TweenCtrl mTCPlayoffWin;
    public UILabel mTxtNewPointName;
    public UILabel mTxtChangePointName;
    public UILabel mTxtChangeScore;
    public UILabel mTxtNewScore;
    public UILabel mTxtTimeOutTip;
    public UISprite mSprUp;
    public ButtonAgent mBtnReplay;
    public ButtonAgent mBtnEnemy;
    public ButtonAgent mBtnBack;
    public StatementStar[] mViewGoal;        //挑战结算星级目标统计图标
    public UnityEngine.Transform mTransTired;
    /// <summary>
    /// Number of goal icons starAnimation lights, taken from goalFlags on a playoff win.
    /// </summary>
    int starNum;
    /// <summary>
    /// Result bits from UIStat: value 1 is the win bit, and values 2 and 4 select the timeout tip
    /// texts.
    /// </summary>
    int result;
    /// <summary>
    /// Index into the ranker's arena recent-war and battle-record lists. It stays 0 unless this
    /// summary is a replay.
    /// </summary>
    int recentWarIdx;
    GodsWarsWindow.GodsWarsEnemyInfo warInfo;
    public override string Name
    {
        get { return WND_NAME; }
    }
	// Use this for initialization
	protected override void Start ()
    {
        base.Start();

        // The battle window is closed as the summary starts.
        WindowManager.Instance.closeWindow("BattleWindow");
        
        mBtnReplay.clickEvent = this.BtnReplay_Click;
        mBtnEnemy.clickEvent = this.BtnEnemy_Click;
        mBtnBack.clickEvent = this.BtnBack_Click;
        result = UIStat.Instance.GetValue<int>(STAT_RESULT);
        // The static flag is overwritten from UIStat, so the UIStat value decides replay mode even
        // if a caller set isReplay_ directly.
        isReplay_ = UIStat.Instance.GetValue<bool>(STAT_ISREPLAY);
        recentWarIdx = 0;
        ArenaResult arenaResult = ((result & 1) == 0) ? ArenaResult.failer : ArenaResult.win;
        if (isReplay_)
        {
            recentWarIdx = UIStat.Instance.GetValue<int>(STAT_RECENTWARIDX);
        }
        else
        {
            // Only a fresh battle restores attributes; a replay skips this and uses the stored
            // index instead.
            for (int i = 0; i < oriList.Count; ++i)
            {
                AttStruct st = oriList[i];
                HeroToolkit.SetPlayerAttribute(st, false, "竞技场结算");
            }
        }
        BRInfo info = RankManager.Instance.viewRanker.RecentWarSituation(RankManager.Ranker.BattleRecordType.arena)[recentWarIdx];
        warInfo = new GodsWarsWindow.GodsWarsEnemyInfo(info);
        // Tip 240862 shows for a playoff when result has the 2 bit and lacks the 1 bit, e.g.
        // result 2. Failing that, the 4 bit shows 241187, e.g. result 5. A result with neither
        // leaves the tip hidden.
        mTxtTimeOutTip.gameObject.SetActive((result & 2) > 0 && (result & 1) == 0 && ARENA_TYPE == com.elvitix.mo.message.ArenaType.PLAYOFF);
        if (mTxtTimeOutTip.gameObject.activeSelf)
            mTxtTimeOutTip.text = Strings.LookUpDictionary(240862);
        else if ((result & 4) != 0)
        {
            mTxtTimeOutTip.gameObject.SetActive(true);
            mTxtTimeOutTip.text = Strings.LookUpDictionary(241187);
        }

        // Types outside these four play no tween.
        switch (ARENA_TYPE)
        {
            case com.elvitix.mo.message.ArenaType.PRACTICE:
            case com.elvitix.mo.message.ArenaType.PK:
                // Practice and PK share one win/lose tween pair.
                if (arenaResult == ArenaResult.win)
                    mTCWin.Play(default(TweenCtrl.PlayMode));
                else
                    mTCLose.Play(default(TweenCtrl.PlayMode));
                break;
            case com.elvitix.mo.message.ArenaType.POINTRACE:
                // The change is shown without a sign, and the Up or Down arrow carries the
                // direction.
                mTxtChangeScore.text = Math.Abs(warInfo.pointReduce).ToString();
                mTxtNewScore.text = warInfo.pointWar.ToString();
                UnityEngine.Vector2 size = NGUIText.CalculatePrintedSize(mTxtChangeScore.text);
                GHelper.setSprite(mSprUp, "Summary." + (arenaResult == ArenaResult.win ? "Up" : "Down"));
                // The arrow is placed at the printed width of the change text, so it sits just
                // after the digits.
                mSprUp.transform.localPosition = new UnityEngine.Vector3(size.x, 0, 0);
                if (arenaResult == ArenaResult.win)
                {
                    // Both score tweens report to onPointRaceHandle, which sets the tired marker
                    // when the tween stops.
                    mTCScoreWin.onFinishHandle = this.onPointRaceHandle;
                    mTCScoreWin.Play(default(TweenCtrl.PlayMode));
                }
                else
                {
                    mTCScoreLose.onFinishHandle = this.onPointRaceHandle;
                    mTCScoreLose.Play(default(TweenCtrl.PlayMode));
                }
                // isIntegral swaps the pair of captions for the new and changed score.
                if (warInfo.isIntegral)
                {
                    mTxtNewPointName.text = Strings.LookUpDictionary(241200);
                    mTxtChangePointName.text = Strings.LookUpDictionary(241199);
                }
                else
                {
                    mTxtNewPointName.text = Strings.LookUpDictionary(240717);
                    mTxtChangePointName.text = Strings.LookUpDictionary(240716);
                }
                break;
            case com.elvitix.mo.message.ArenaType.PLAYOFF:
                if (arenaResult == ArenaResult.win)
                {
                    // goalFlags is used as a count: starAnimation lights icons whose index is
                    // below it.
                    starNum = warInfo.goalFlags;
                    mTCPlayoffWin.onFinishHandle = this.onRoundOver;
                    mTCPlayoffWin.Play(default(TweenCtrl.PlayMode));
                }
                else
                {
                    mTCLose.Play(default(TweenCtrl.PlayMode));
                }
                break;
        }
	}

    void onRoundOver(TweenCtrl.PlayMode mode, bool bStop)
    {
        // The handler is cleared at stop so this runs once. All goals are first shown unlit with
        // their descriptions, then lit in turn.
        if (bStop)
        {
            mTCPlayoffWin.onFinishHandle = null;
            // Only three descriptions exist, so mViewGoal is expected to hold at most three icons.
            string[] goalDescript = new string[] { MainToolkit.LookUpDictionary(240725), MainToolkit.LookUpDictionary(240726), MainToolkit.LookUpDictionary(240727) };
            for (int i = 0; i < mViewGoal.Length; i++)
            {
               mViewGoal[i].showStar(false, goalDescript[i]);
            }
            StartCoroutine(starAnimation());
        }
    }

    void onPointRaceHandle(TweenCtrl.PlayMode mode, bool bStop)
    {
        if (bStop)
        {
            mTCScoreWin.onFinishHandle = null;
            mTCScoreLose.onFinishHandle = null;
            // For integral races the tired marker follows the 2 bit of mode, and otherwise it
            // follows the 1 bit. For example, mode 1 shows it only for a non-integral race.
            if (warInfo.isIntegral)
                mTransTired.gameObject.SetActive(!((warInfo.mode & 2) == 0));
            else
                mTransTired.gameObject.SetActive(!((warInfo.mode & 1) == 0));
        }
    }

    IEnumerator starAnimation()
    {
        // One WaitForSeconds is reused for every step, so each icon waits 0.5 s. With starNum 2
        // and three icons, two light up and the third stays unlit, over about 1.5 s.
        UnityEngine.WaitForSeconds wait = new UnityEngine.WaitForSeconds(0.5f);
        for (int i = 0; i < mViewGoal.Length; i++)
        {
            mViewGoal[i].showStar(i < starNum, null);
            yield return wait;
        }
    }
	// Update is called once per frame
	protected override void Update ()
    { 
	}

    void BtnReplay_Click(UnityEngine.GameObject obj)
    {
        // Unlike the record row's button, this asks for confirmation without checking whether a
        // replay is already running.
        MsgCenter.ShowMessage(119, OnReplayConfirm);
    }

    void BtnEnemy_Click(UnityEngine.GameObject obj)
    {
        GodsWarsCheckWindow.CheckInfo = null;
        // The PostFight check type is stored in UIStat before the forward jump, with this window
        // passed as the source.
        UIStat.Instance.SetValue<GodsWarsCheckWindow.CheckPlayerInfoType>("GodsWarsCheckWindow.CheckType", GodsWarsCheckWindow.CheckPlayerInfoType.PostFight);
        WindowActor.Navigator.JumpToWindow("GodsWarsCheckWindow", WindowActor.JumpType.forward, this, null);
    }

    void BtnBack_Click(UnityEngine.GameObject obj)
    {
        // The stored replay flag is removed so it does not carry over to a later summary.
        UIStat.Instance.RemoveValue<bool>(ArenaSummaryWindow.STAT_ISREPLAY);
        // The playoff enemy chooser is queued only for a playoff that came from it. Every other
        // case queues the arena window, and both are queued before the Main scene loads.
        DataManager.Instance.notifyList.addNotify(NotifyData.NotifyType.ShowWindow, ARENA_TYPE == com.elvitix.mo.message.ArenaType.PLAYOFF && sourceWin == "ArenaPlayoffChooseEnemyWindow" ? "ArenaPlayoffChooseEnemyWindow" : ArenaWindow.WND_NAME, false);
        SceneManager.Instance.loadScene("Main", null, true);
    }

    bool OnReplayConfirm(int actionType)
    {
        // This follows the same flow as the record row's confirm, but it uses recentWarIdx and a
        // freshly read BRInfo, and it leaves sourceWin unchanged.
        if (actionType == 3 || actionType == 1)
        {
            RankManager.Ranker ranker = RankManager.Instance.viewRanker;
            BRInfo info = ranker.RecentWarSituation(RankManager.Ranker.BattleRecordType.arena)[recentWarIdx];
            ARENA_TYPE = (com.elvitix.mo.message.ArenaType)info.arenaType;
            isReplay_ = true;
            UIStat.Instance.SetValue<bool>("ArenaSummaryWindow.Replay", true);
            UIStat.Instance.SetValue<int>(ArenaSummaryWindow.STAT_RESULT, info.result);
            UIStat.Instance.SetValue<int>("ArenaSummaryWindow.RecentWarIdx", recentWarIdx);
            SCBattleRecord battleRecord = ranker.BattleRecord(RankManager.Ranker.BattleRecordType.arena)[recentWarIdx];
            if (battleRecord != null)
            {
                // A failed record, or one whose winside is below s_Arena_SyncFrames, gets message
                // 345. A remote record is stored at recentWarIdx before that check, so a retry
                // takes the cached branch.
                if (!battleRecord.succeed || battleRecord.winside < GameDefines.s_Arena_SyncFrames)
                {
                    MsgCenter.ShowMessageIgnoreSame(345);
                    return true;
                }
                // The ticks of the last action batch go to UIStat for the replay.
                SCFightActions replayActions = battleRecord.warActionsList[battleRecord.warActionsList.Count - 1];
                UIStat.Instance.SetValue<int>("Arenawindow.ReplayTicks", replayActions.ticks);
                ArenaProcessManager.Instance.recordObj = battleRecord;
				ArenaProcessManager.Instance.PlayBattleRecord();
            }
            else
            {
                // An empty url and a failed fetch both give message 121.
                if (string.IsNullOrEmpty(info.url))
                {
                    MsgCenter.ShowMessageIgnoreSame(121);
                    return true;
                }
                battleRecord = RankManager.GetBattleRecordFromRemote(info.url);
                if (battleRecord == null)
                {
                    MsgCenter.ShowMessageIgnoreSame(121);
                    return true;
                }
                if (!battleRecord.succeed || battleRecord.winside < GameDefines.s_Arena_SyncFrames)
                {
                    RankManager.Instance.viewRanker.SetRecentBattleRecord(recentWarIdx, battleRecord, RankManager.Ranker.BattleRecordType.arena);
                    MsgCenter.ShowMessageIgnoreSame(345);
                    return true;
                }
                RankManager.Instance.viewRanker.SetRecentBattleRecord(recentWarIdx, battleRecord, RankManager.Ranker.BattleRecordType.arena);
                ArenaProcessManager.Instance.recordObj = battleRecord;
				ArenaProcessManager.Instance.PlayBattleRecord();
            }
        }
        // Every path returns true, whatever the action type.
        return true;
    }
}
