/*
 * Shows the result screen after a gods-wars battle and offers replay, enemy details or a return to
 * the main scene. Start reads the result flags and replay flag from UIStat and plays one of three
 * tween paths: a fade-out for a replayed win, a score tween for a live win, or a fade-in
 * otherwise. On a live win where points rose, the score tween chains into onRoundOver, which
 * reveals the reason and win labels. Replay goes through a confirm dialog whose callback writes
 * the same UIStat keys that Start reads, then plays a local or remotely fetched battle record.
 */
using UnityEngine;
using com.elvitix.mo.message;
using Ranker = RankManager.Ranker;

public class GodsWarsSummary : WindowActor
{
    public const string Alias = "GodsWarsSummary";

    public TweenCtrl mScoreScaleTw;
    public TweenCtrl mFadeInTw;
    public TweenCtrl mFadeOutTw;
    public TweenCtrl mReasonFadeInTw;

    public UILabel mPlayerPointsLabel;
    public UILabel mOpponentPointsLabel;
    public UILabel mReasonLabel;
    public UILabel mWinLable;

    public UISprite mWinBack;
    public UISprite mDeltaPointsSprite;

    public ButtonAgent mBtnReplay;
    public ButtonAgent mBtnEnemyInfo;
    public ButtonAgent mBtnBack;

    /// <summary>
    /// Static, so they are set from outside before the window opens; mOldPoints is printed and
    /// compared with mNewPoints in Start.
    /// </summary>
    public static int mOldPoints;
    //开战前的排名与关注的对手
    public static int RankBeforeWar;
    public static string sFocusEnemyName;
    public static int mNewPoints;

    int mResult;
    int mIdx_recentWar;
    bool mBReplay;

    override public string WindowName
    {
        get { return Alias; }
    }

    override protected void Start()
    {
        base.Start();
        WindowManager.Instance.closeWindow("BattleWindow");

        mBtnReplay.OnClickHandler = BtnReplay_Click;
        mBtnEnemyInfo.OnClickHandler = BtnEnemy_Click;
        mBtnBack.OnClickHandler = BtnBack_Click;

        mResult     = UIStat.Instance.GetValue<int>("ArenaSummaryWindow.Result");
        mBReplay    = UIStat.Instance.GetValue<bool>("ArenaSummaryWindow.Replay");
        mIdx_recentWar  = 0;

        BRInfo kInfo    = RankManager.Instance.CurrentRanker.RecentWarSituation(Ranker.BattleRecordType.godsWars)[mIdx_recentWar];
        GodsWarsWindow.GodsWarsEnemyInfo kEnemyInfo = new GodsWarsWindow.GodsWarsEnemyInfo(kInfo);

        // On replay, the stored index picks which recent record OnReplayConfirm loads again.
        if (mBReplay)
            mIdx_recentWar = UIStat.Instance.GetValue<int>("ArenaSummaryWindow.RecentWarIdx");

        // The reason label shows only when the Reason bit is set and the Win bit is clear; a win
        // with a reason keeps it hidden.
        mReasonLabel.gameObject.SetActive((mResult & (int)WarResult.Reason) > 0 && (mResult & (int)WarResult.Win) == 0);
        if(mReasonLabel.gameObject.activeSelf)
            mReasonLabel.text = Strings.LookUpDictionary(240630);


	    if((mResult & (int)WarResult.Win) == (int)WarResult.Win)
        {
            if (mBReplay == true)
            {
                mFadeOutTw.Play(TweenCtrl.PlayMode.Forward);
            }
            else
            {
                mPlayerPointsLabel.text = PlayerManager.GetInstance().GodsWarResistPoint.ToString();
                // The width of "points(" is measured before the bet is added; for example, 120
                // with a bet of -15 measures "120(" and then becomes "120(  15)".
                mOpponentPointsLabel.text = mOldPoints.ToString() + "(";
                Vector2 oldDim = NGUIText.CalculatePrintedSize(mOpponentPointsLabel.text);

                mOpponentPointsLabel.text += "  " + System.Math.Abs(kEnemyInfo.Bet) + ")";

                // Only a rise in points hooks onRoundOver; otherwise the score tween plays with no
                // follow-up.
                if (mOldPoints < mNewPoints)
                    mScoreScaleTw.eventReceiver = onRoundOver;
                mScoreScaleTw.Play(TweenCtrl.PlayMode.Forward);

                // The delta sprite sits at the measured width, inside the two spaces after the
                // open bracket.
                mDeltaPointsSprite.transform.localPosition = new Vector3(oldDim.x, 0f, 0f);
            }
        }
        else
        {
            mFadeInTw.Play(TweenCtrl.PlayMode.Forward);
        }
    }

    void onRoundOver(TweenCtrl.PlayMode mode, bool bFinished)
    {
        if (bFinished)
        {
            // The receiver is cleared so the follow-up runs once, on the first finished play.
            mScoreScaleTw.eventReceiver = null;
            mReasonFadeInTw.Play(TweenCtrl.PlayMode.Forward);
            // The win label and reason label are never both shown.
            mWinLable.gameObject.SetActive(!mReasonLabel.gameObject.activeSelf);
        }
    }

    override protected void Update()
    {

    }

    void BtnReplay_Click(GameObject sender)
    {
        MsgCenter.ShowMessage((int)MsgDefine.TextStringID.WARNING_REPLAY_INVOLVE_COST, OnReplayConfirm);
    }

    void BtnEnemy_Click(GameObject sender)
    {
        // The check type is stored before jumping so the target window can read it.
        UIStat.Instance.SetValue<GodsWarsCheckWindow.CheckPlayerInfoType>("GodsWarsCheckWindow.CheckType", GodsWarsCheckWindow.CheckPlayerInfoType.PostFight);
        WindowActor.Navigator.JumpToWindow("GodsWarsCheckWindow", WindowActor.JumpType.forward, this, null);
    }

    void BtnBack_Click(GameObject sender)
    {
        // The replay flag is removed so a later summary is not taken as a replay.
        UIStat.Instance.RemoveValue<bool>("ArenaSummaryWindow.Replay");

		DataManager.Instance.eventMemManager.addNotify(NotifyData.NotifyType.ShowWindow, "GodsWarsWindow", false);
		SceneManager.Instance.loadScene("Main", null, true);
    }

    /// <summary>
    /// Results 1 and 3 start a replay. The method returns true on every path, including other
    /// dialog results.
    /// </summary>
    bool OnReplayConfirm(int result)
    {
        if (result == 3 || result == 1)
        {
            RankManager.Ranker kRanker = RankManager.Instance.CurrentRanker;
            BRInfo kInfo = kRanker.RecentWarSituation(Ranker.BattleRecordType.godsWars)[mIdx_recentWar];

            ArenaSummaryWindow.mArenaType = (ArenaType)kInfo.type;

            ArenaSummaryWindow.mbForceHideOppNotifySetting = true;
            UIStat.Instance.SetValue<bool>("ArenaSummaryWindow.Replay", true);
            UIStat.Instance.SetValue<int>("ArenaSummaryWindow.Result", kInfo.result);
            UIStat.Instance.SetValue<int>("ArenaSummaryWindow.RecentWarIdx", mIdx_recentWar);

            // A local record is used when present; otherwise the record is fetched by replaycode.
            SCBattleRecord kERC = kRanker.BattleRecord(Ranker.BattleRecordType.godsWars)[mIdx_recentWar];
            if (kERC != null)
            {
                // 时间较短的，放弃播放
                if (kERC.bResult == false || kERC.round < GameDefines.NB_ARENA_ROUND)
                {
                    MsgCenter.ShowMessageIgnoreSame((int)MsgDefine.TextStringID.WARNING_REPLAY_INVOLVE_COST_END);
                    return true;
                }

                // fightAction is used as a count, so the last action is at fightAction - 1, and
                // its ticks are stored as the replay length.
                SCFightActions kLastActions = kERC.recordPackage[kERC.fightAction - 1];
                UIStat.Instance.SetValue<int>("Arenawindow.ReplayTicks", kLastActions.ticks);

                // The record must be assigned before PlayBattleRecord is called.
                ArenaProcessManager.Instance.mArenaRecord = kERC;
                ArenaProcessManager.Instance.PlayBattleRecord();
            }
            else
            {
                if (string.IsNullOrEmpty(kInfo.replaycode))
                {
                    MsgCenter.ShowMessageIgnoreSame((int)MsgDefine.TextStringID.WARNING_VIDEO_CAN_NOT_PLAY);
                    return true;
                }

                kERC = RankManager.GetBattleRecordFromRemote(kInfo.replaycode);
                if (kERC == null)
                {
                    MsgCenter.ShowMessageIgnoreSame((int)MsgDefine.TextStringID.WARNING_VIDEO_CAN_NOT_PLAY);
                    return true;
                }

                // 时间较短的，放弃播放
                if (kERC.bResult == false || kERC.round < GameDefines.NB_ARENA_ROUND)
                {
                    // A fetched record is stored in the recent records even when it is too short
                    // to play.
                    RankManager.Instance.CurrentRanker.SetRecentBattleRecord(mIdx_recentWar, kERC, Ranker.BattleRecordType.godsWars);

                    MsgCenter.ShowMessageIgnoreSame((int)MsgDefine.TextStringID.WARNING_REPLAY_INVOLVE_COST_END);
                    return true;
                }

                RankManager.Instance.CurrentRanker.SetRecentBattleRecord(mIdx_recentWar, kERC, Ranker.BattleRecordType.godsWars);
                ArenaProcessManager.Instance.mArenaRecord = kERC;
                ArenaProcessManager.Instance.PlayBattleRecord();
            }
        }

        return true;
    }
}
