/*
 * One row of the player's gods-war battle history: opponent name and head, score, score change,
 * win or loss, and time since the battle. InitRecordInfo fills the row from the recent-war entry
 * at the given index and remembers that index. The replay button opens a confirmation, and
 * OnReplayConfirm plays the stored battle record. When no local record exists, it fetches one from
 * the entry's JSON and caches it. Before playback it writes replay state into ArenaSummaryWindow
 * and UIStat, including the RecentWarIdx that GodsWarsCheckWindow reads in its post-fight view.
 */
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class GodsWarsRecordItem : GridItem
{
    public UILabel LabelPlayerName;
    public UILabel LabelRankScore;
    public UILabel LabelDateTime;
    public UILabel LabelRankScoreDiff;
    public UISprite HeadIcon;
    public UISprite PublicTag;
    public UISprite RankScoreIcon;
    public UISprite RecordResult;
    public ButtonAgent btnReplay;
    private int m_recordIndex;
    private BRInfo m_recordInfo;


    // Use this for initialization
    void Start()
    {
        if (btnReplay)
        {
            // The click handler is attached only when a button is assigned.
            btnReplay.mClickHandeler = BtnReplay_Click;
        }
    }

    private void BtnReplay_Click(GameObject _go)
    {
        // Message 119 is shown with a callback. OnReplayConfirm receives the id of the chosen
        // answer.
        MsgCenter.ShowMessage(119, OnReplayConfirm);
    }

    public void InitRecordInfo(int _recordIdx,bool isFoeMe)
    {
        // The tag is set before the null check, so it updates even when the entry is missing.
        PublicTag.gameObject.SetActive(isFoeMe);
        m_recordInfo = RankManager.instance.mSelfInfo.RecentWarSituation(RankManager.Ranker.BattleRecordType.godsWars)[_recordIdx];
        if (m_recordInfo == null)
        {
            // On a null entry, m_recordIndex and m_recordInfo keep nothing from this index, and
            // the other labels keep their previous text.
            return;
        }
        var info = new GodsWarsWindow.GodsWarsEnemyInfo(m_recordInfo);

        m_recordIndex = _recordIdx;
        var ModInfo = TableManager.GetInstance().GetData<HeadList>(info.HeadIcon);
        if (ModInfo != null)
        {
            GHelper.setSprite(HeadIcon, ModInfo.IconBorder);
        }
        // The lowest bit of result is the win flag: 3 gives 1 (win) and 2 gives 0 (loss). The same
        // bit picks the Up or Down arrow below.
        int tmpResultByType = m_recordInfo.result & 0x01;
        GHelper.setSprite(RecordResult, (tmpResultByType > 0) ? "GodList.Success" : "GodList.Lost");
        // A zero score change hides both the arrow and the number. Otherwise the magnitude is
        // shown through Abs and the direction by the arrow.
        RankScoreIcon.gameObject.SetActive(0 != info.ScoreDiff);
        LabelRankScoreDiff.gameObject.SetActive(0 != info.ScoreDiff);
        if (RankScoreIcon.gameObject.activeSelf)
        {
            GHelper.setSprite(RankScoreIcon, (tmpResultByType > 0) ? "Up" : "Down");
            LabelRankScoreDiff.text = Mathf.Abs( info.ScoreDiff).ToString();
        }
        LabelPlayerName.text = info.Name;
        LabelRankScore.text = info.Score.ToString();
        var xx = MoDateUtil.CurrentTime;
        var yy = JDateTime.MillisecondsToLocalTime(m_recordInfo.time);
        // record time is in milliseconds and converted to local time before subtracting. A minutes
        // part of 0 is shown as 1, so a battle 30 s ago reads 0 days, 0 hours, 1 minute, and
        // exactly 2 hours ago reads 2 hours and 1 minute.
        var timeInterval = xx - yy;
        UIParamsPool.Instance.Declare("day", timeInterval.Days);
        UIParamsPool.Instance.Declare("hour", timeInterval.Hours);
        UIParamsPool.Instance.Declare("minute", timeInterval.Minutes <= 0 ? 1 : timeInterval.Minutes);
        LabelDateTime.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240280));
    }

    private bool OnReplayConfirm(int _msgID)
    {
        // Only answer ids 1 and 3 start a replay; any other id returns false without changes.
        if (_msgID == 3 || _msgID == 1)
        {
            ArenaSummaryWindow.m_iSubArenaDevIndex = 0;
            // The record's stored type is cast straight to ArenaType.
            ArenaSummaryWindow.s_arenaType = (ArenaType)m_recordInfo.type;
            ArenaSummaryWindow.s_bIsReplayWin = true;

            RankManager.Ranker myRank = RankManager.instance.mSelfInfo;
            UIStat.instance.SetValue("ArenaSummaryWindow.Replay", true);
            UIStat.instance.SetValue<int>("ArenaSummaryWindow.Result", m_recordInfo.result);
            UIStat.instance.SetValue<int>("ArenaSummaryWindow.RecentWarIdx", m_recordIndex);      //在服务器中索引位置
           
            var battleRecord = myRank.BattleRecord(RankManager.Ranker.BattleRecordType.godsWars)[m_recordIndex];
            if (battleRecord != null)
            {
                // A local record counts as unplayable if it is unfinished or has fewer actions
                // than CC_BOUT_MAX. Message 345 is shown and nothing plays.
                if (!battleRecord.is_finished || battleRecord.actions_count < GameDefines.CC_BOUT_MAX)
                {
                    MsgCenter.ShowMessageIgnoreSame(345);
                    return true;
                }
                // The time of the last action set is stored as ReplayTicks.
                var lastActions = battleRecord.action_sets[battleRecord.action_sets_count - 1];

                UIStat.instance.SetValue<int>("Arenawindow.ReplayTicks", lastActions.time);
                ArenaProcessManager.GetInstance().scBattleRecord = battleRecord;
                ArenaProcessManager.GetInstance().PlayBattleRecord();
            }
            else
            {
                //从服务器上拉取
                if (string.IsNullOrEmpty(m_recordInfo.json))
                {
                    // Without JSON there is nothing to fetch, so message 121 is shown.
                    MsgCenter.ShowMessageIgnoreSame(121);
                    return true;
                }
                battleRecord = RankManager.GetBattleRecordFromRemote(m_recordInfo.json);
                if (battleRecord == null)
                {
                    MsgCenter.ShowMessageIgnoreSame(121);
                    return false;
                }
                if (!battleRecord.is_finished || battleRecord.actions_count < GameDefines.CC_BOUT_MAX)
                {
                    // The fetched record is cached even when it cannot be played. A later click
                    // then takes the local branch and shows 345 without fetching again.
                    RankManager.instance.mSelfInfo.SetRecentBattleRecord(m_recordIndex, battleRecord, RankManager.Ranker.BattleRecordType.godsWars);
                    MsgCenter.ShowMessageIgnoreSame(345);
                    return true;
                }
                RankManager.instance.mSelfInfo.SetRecentBattleRecord(m_recordIndex, battleRecord, RankManager.Ranker.BattleRecordType.godsWars);
                ArenaProcessManager.GetInstance().scBattleRecord = battleRecord;
                ArenaProcessManager.GetInstance().PlayBattleRecord();

            }
        }
        return false;
    }


}
