/*
 * Fills one row of the arena battle-record list and runs its replay and taunt-bubble buttons.
 * SetRecordInfo takes an index into the viewed ranker's arena recent-war list and keeps both that
 * entry and the index. It then writes the opponent's head, a level frame, the win/loss icon, the
 * arena-type icon, the name and the elapsed-time text. The replay button opens a confirm only
 * while the arena window is open and not already replaying. That confirm writes the summary
 * window's static state and UIStat keys, then plays a cached or remotely fetched record.
 */
using System;
using UnityEngine;
using ElviTix.TableUtility;
using com.elvitix.mo.message;

public class ArenaRecordGridItem : GridItem
{
    public UISprite headIcon;
    public UISprite arenaScoreIcon;
    public UISprite levelBox;
    public UISprite chgTypeIcon;
    public UISprite mTxtHonor { get { return arenaScoreIcon; } }
    public UILabel recordTimeTxt;
    public UILabel chgTypeTxt;
    public ButtonAgent btnReplay;
    public ButtonAgent btnRandomTalk;
    public ButtonAgent btnRecord;
    /// <summary>
    /// 保留index供战报回看界面使用
    /// </summary>
    int recordIndex_ = -1;
    ArenaWindow win_;
    BRInfo info_;
	// Use this for initialization
	void Start () {
        btnReplay.clickEvent = this.BtnReplay_Click;
        btnRandomTalk.clickEvent = this.BtnRandomTalk_Click;
        btnRecord.clickEvent = this.BtnRecord_Click;
	}

    protected override void Update()
    {
        
    }

    public void SetRecordInfo( int i)
    {
        RankManager.Ranker ranker = RankManager.Instance.viewRanker;
        BRInfo info = ranker.RecentWarSituation(RankManager.Ranker.BattleRecordType.arena)[i];
        // A null entry returns before anything is stored, so the row keeps whatever info_ and
        // recordIndex_ it held before.
        if (info == null)
            return;
        info_ = info;

        // The opponent's name and head id are read through this wrapper, not straight from the raw
        // record.
        GodsWarsWindow.GodsWarsEnemyInfo enemyInfo = new GodsWarsWindow.GodsWarsEnemyInfo(info_);

        recordIndex_ = i;

        HeadList heads = TableManager.GetInstance().GetData<HeadList>(enemyInfo.head);
        if (heads != null)
            GHelper.setSprite(headIcon, heads.spriteNae);

        // The level frame comes from the local player's reinForceScore row in ArenaCfg, not from
        // the record.
        ArenaCfg cfg = TableManager.GetInstance().GetData<ArenaCfg>(PlayerManager.GetInstance().reinForceScore);
        if (cfg != null)
            GHelper.setSprite(levelBox, Formatter.ReflectLevelBoxSpr(cfg.LEVEL, true));

        // Bit 0 of result picks the icon: result 3 passes 1, result 2 passes -1.
        GHelper.setSprite(arenaScoreIcon, ArenaWindowEffects.WarSituationIcon((info_.result & 1) == 0 ? -1 : 1));
        GHelper.setSprite(chgTypeIcon , GetArenaChgTypeIcon(info_.arenaType));
        chgTypeTxt.text = enemyInfo.name;
        DateTime serverNow = MoDateUtil.ServerClock;
        DateTime beginTime = JDateTime.MillisecondsToLocalTime(info_.time);
        TimeSpan timeElapsed = serverNow - beginTime;
        // Elapsed time is declared as day, hour and minute parameters just before dictionary
        // string 240280 is formatted.
        UIParamsPool.staticParams.Declare("day", timeElapsed.Days);
        UIParamsPool.staticParams.Declare("hour", timeElapsed.Hours);
        // Minutes are raised to at least 1. A record from 30 seconds ago, or a server clock behind
        // the record time, still shows 1. Days and hours are not clamped.
        UIParamsPool.staticParams.Declare("minute", timeElapsed.Minutes <= 0 ? 1 : timeElapsed.Minutes);        
        recordTimeTxt.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240280));
    } 
    void BtnReplay_Click(GameObject go)
    {
        win_ = WindowManager.Instance.findWindow(ArenaWindow.WND_NAME) as ArenaWindow;
        if (null == win_)
            return;
   
        // While the arena window reports a replay in progress, message 123 is shown with no
        // callback. Otherwise message 119 is shown with OnReplayConfirm as its callback.
        if (win_.isReplay_)
        {
            MsgCenter.ShowMessage(123);
        }
        else
        {
            MsgCenter.ShowMessage(119, OnReplayConfirm);
        }
    }

    void BtnRandomTalk_Click(GameObject obj)
    {
        // The taunt bubble hides itself on click, and BtnRecord_Click shows it again.
        obj.gameObject.SetActive(false);
    }

    void BtnRecord_Click(GameObject obj)
    {
        btnRandomTalk.gameObject.SetActive(true);
        RankManager.Ranker ranker = RankManager.Instance.viewRanker;
        // A ranker result of zero or more counts as a win.
        bool isWin = ranker.RecentWarSituationResult(recordIndex_,RankManager.Ranker.BattleRecordType.arena) >= 0;
        // Unity's integer Random.Range excludes its maximum. A win picks a line from 240195 to
        // 240207, and a loss picks one from 240208 to 240219.
        int id = isWin ? UnityEngine.Random.Range(240195, 240208) : UnityEngine.Random.Range(240208, 240220);
        btnRandomTalk.TxtDisplayWord = Strings.LookUpDictionary(id);
    }

    bool OnReplayConfirm(int actionType)
    {
        // Only action types 3 and 1 start a replay. Every path here returns true.
        if (actionType == 3 || actionType == 1)
        {
            ArenaSummaryWindow.ARENA_TYPE = (com.elvitix.mo.message.ArenaType)info_.arenaType;
            ArenaSummaryWindow.isReplay_ = true;
            ArenaSummaryWindow.sourceWin = ArenaWindow.WND_NAME;
            RankManager.Ranker ranker = RankManager.Instance.viewRanker;
            // These keys match the ArenaSummaryWindow STAT_ constants, which its Start reads back
            // to get the result and the record index.
            UIStat.Instance.SetValue<bool>("ArenaSummaryWindow.Replay", true);
            UIStat.Instance.SetValue<int>("ArenaSummaryWindow.Result", info_.result);
            UIStat.Instance.SetValue<int>("ArenaSummaryWindow.RecentWarIdx", recordIndex_);

            // A record the ranker already holds at this index is used directly. Otherwise it is
            // fetched from info_.url.
            SCBattleRecord battleRecord = ranker.BattleRecord(RankManager.Ranker.BattleRecordType.arena)[recordIndex_];
            if (battleRecord != null)
            {
                // A record that did not succeed, or whose winside is below s_Arena_SyncFrames,
                // gets message 345 instead of playing.
                if (!battleRecord.succeed || battleRecord.winside < GameDefines.s_Arena_SyncFrames)
                {
                    MsgCenter.ShowMessageIgnoreSame(345);
                    return true ;
                }
                // The ticks of the last action batch are stored for the replay under
                // Arenawindow.ReplayTicks.
                SCFightActions replayActions = battleRecord.warActionsList[battleRecord.warActionsList.Count - 1];
                UIStat.Instance.SetValue<int>("Arenawindow.ReplayTicks", replayActions.ticks);
                ArenaProcessManager.Instance.recordObj = battleRecord;
				ArenaProcessManager.Instance.PlayBattleRecord();
            }
            else
            {
                // An empty url and a failed fetch both end with message 121.
                if (string.IsNullOrEmpty(info_.url))
                {
                    MsgCenter.ShowMessageIgnoreSame(121);
                    return true ;
                }
                battleRecord = RankManager.GetBattleRecordFromRemote(info_.url);
                if (battleRecord == null)
                {
                    MsgCenter.ShowMessageIgnoreSame(121);
                    return true;
                }
                if (!battleRecord.succeed || battleRecord.winside < GameDefines.s_Arena_SyncFrames)
                {
                    // A rejected remote record is still stored at this index. The next confirm
                    // then takes the cached branch and shows 345 without fetching again.
                    RankManager.Instance.viewRanker.SetRecentBattleRecord(recordIndex_, battleRecord, RankManager.Ranker.BattleRecordType.arena);
                    MsgCenter.ShowMessageIgnoreSame(345);
                    return true;
                }
                RankManager.Instance.viewRanker.SetRecentBattleRecord(recordIndex_, battleRecord, RankManager.Ranker.BattleRecordType.arena);
                ArenaProcessManager.Instance.recordObj = battleRecord;
				ArenaProcessManager.Instance.PlayBattleRecord();
            }

        }
        return true;
    }

    //获得竞技场类型对应的Icon
    public static string GetArenaChgTypeIcon(int type)
    {
        // Unknown types fall back to Spr_FightType1, the same icon as PK.
        switch ((ArenaType)type)
        {
            case ArenaType.PK:
                return "Arena.Spr_FightType1";

            case ArenaType.PRACTICE:
                return "Arena.Spr_FightType2";
            case ArenaType.POINTRACE:
                return "Arena.Spr_FightType3";
            case ArenaType.PLAYOFF:
                return "Arena.Spr_FightType4";

            default:
                return "Arena.Spr_FightType1";
        }
    }
}
