/*
 * Shows the gods-war ranking: a header with the player's own rank, score, guild and icon, and a
 * grid holding every ranker. Start fills the header from static fields and requests page 0.
 * OnGetRankList adds page 0 rows at once and queues later pages, which Update moves into the grid
 * one row per frame. It keeps requesting the next page until the last one arrives. Selecting a row
 * opens GodsWarsCheckWindow. It goes there directly when the row has a last record or a cached
 * lineup. Otherwise it first asks the server for the enemy lineup and caches the reply per enemy
 * index for CheckEnemyCDSeconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

//天神战报
public class GodsWarsChartsWindow : WindowActor
{
    //自己的公会、战力与排名
    public static string myGuildName;
    public static int myForce;
    public static int myRank;
    public RealTimeGrid RealTimeGrid_List;
    public UILabel Label_NamePlayer;
    public UILabel Label_Rank;
    public UILabel Label_Number_Rank;
    public UILabel Label_Score;
    public UILabel Label_Gang;
    public UISprite Sprite_HeadIcon;
    public UISprite Sprite_Number_Head;
    public const string NAME = "GodsWarsChartsWindow";
    /// <summary>
    /// Start uses these to fill the header before any page arrives. The player's own row in the
    /// page data then overwrites the header.
    /// </summary>
    static public int MyRank;
    static public int MyScore;
    static public string MyGang;
    /// <summary>
    /// currPageIndex is the highest page index received so far. currPageMaxIndex is the last page
    /// index the server reported. Together they drive the chain of page requests.
    /// </summary>
    private int currPageMaxIndex = 0;
    private int currPageIndex = 0;
    private RankMethod rankMethod = RankMethod.rank_godswar;
    private RankManager.Ranker MyRanker = null;
    /// <summary>
    /// Index of the last selected ranker. onSpyEneHandle files the server reply under whatever
    /// value this holds when the reply comes in.
    /// </summary>
    private int CheckEnemyIndex = 0;
    /// <summary>
    /// Both dictionaries are keyed by enemy Index and written together in onSpyEneHandle. When an
    /// entry is stale, only the lineup is removed; the time entry is overwritten on the next fetch.
    /// </summary>
    public Dictionary<int, HeroLineup> checkedHeroLineups = new Dictionary<int, HeroLineup>();
    public Dictionary<int, float> mLastCheckTimes = new Dictionary<int, float>();
    /// <summary>
    /// Lifetime in seconds of a cached enemy lineup.
    /// </summary>
    private float CheckEnemyCDSeconds = 300;
    /// <summary>
    /// Rankers from pages after the first, waiting in arrival order for Update to insert them.
    /// </summary>
    private LinkedList<RankManager.Ranker> glazePageQueue = new LinkedList<RankManager.Ranker>();

    public override string GetWndName
    {
        get
        {
            return NAME;
        }
    }
    protected override void Start()
    {
        base.Start();

        Label_NamePlayer.text = PlayerManager.GetInstance().PlayerName;
        // Rank 4 and above shows as text. Ranks 3 and below, including 0, take the sprite branch
        // with a name built from the rank.
        if (MyRank>3)
        {
            Label_Number_Rank.gameObject.SetActive(true);
            Sprite_Number_Head.gameObject.SetActive(false);
            Label_Number_Rank.text = MyRank.ToString();
        }
        else
        {
            Label_Number_Rank.gameObject.SetActive(false);
            Sprite_Number_Head.gameObject.SetActive(true);
            GHelper.setSprite(Sprite_Number_Head, "GodList." + MyRank);
        }
        // This shows arena power for now. OnGetRankList replaces it with the level once the
        // player's own row is found.
        Label_Rank.text = PlayerManager.GetInstance().ArenaPower.ToString();
        Label_Score.text = MyScore.ToString();
        if (string.IsNullOrEmpty(MyGang))
            Label_Gang.text = Strings.LookUpDictionary(240632);
        else
            Label_Gang.text = MyGang;
        GHelper.setSprite(Sprite_HeadIcon, PlayerManager.GetInstance().HeadIcon);
        RealTimeGrid_List.onItemSelect = new RealTimeGrid.ItemListener(OnItemSelect);
        RealTimeGrid_List.SetDefaultCompare(true);

        rankMethod = RankMethod.rank_godswar;
        GetRankPage(0);
    }
    protected override void Update()
    {
        //RealTimeGrid 每帧只能添加一个子梯,故自行排序队列，让玩家顺序下降
        if (glazePageQueue.Count>0)
        {
            var ranker = glazePageQueue.First.Value;
            glazePageQueue.RemoveFirst();
            // Each row key is "r" plus the gods-war rank, for example rank 35 gives "r35". Taking
            // from the front keeps rows in the order the pages delivered them.
            RealTimeGrid_List.InsertItem("r" + ranker.GetRank(RankMethod.rank_godswar), ranker, 0, SetRanker, ClearData, 0, false, true);
        }
    }
    //拉去排行榜页面数据
    void GetRankPage(int index)
    {
        // A negative stamp means there is no cached data for page 0. The request is forced when
        // there is no stamp or it is over 300 seconds old. For example, a stamp at 100 s read at
        // 450 s gives 350, which forces a reload. Every page index is judged by page 0's stamp.
        var timeStamp = RankManager.instance.CheckTimeStamp(rankMethod, 0);
        bool force = timeStamp < 0 || Time.realtimeSinceStartup - timeStamp > 300;
        RankManager.instance.GetRankList(rankMethod, index, force, OnGetRankList, 30, onTimeoutCallBack);
    }
    void  onTimeoutCallBack(com.elvitix.mo.message.RankMethod x, int index)
    {
        // A timed-out request only shows message 237, skipping it if the same message is already
        // showing. No retry is made.
        MsgCenter.ShowMessageIgnoreSame(237);
    }
    private void OnGetRankList(RankManager.RankListPage page)
    {
        // Every ranker becomes a row. The one flagged IsMyself also refreshes the header labels.
        for (int i = 0; i < page.Count; i++)
        {
            RankManager.Ranker ranker = page[i];
            if (ranker.IsMyself)
            {
                int rank = ranker.GetRank(RankMethod.rank_godswar);
                MyRanker = ranker;
                Label_Rank.text = MyRanker.Level.ToString();
                //排名
                if (rank > 3)
                {
                    Label_Number_Rank.gameObject.SetActive(true);
                    Sprite_Number_Head.gameObject.SetActive(false);
                    Label_Number_Rank.text = rank.ToString();
                }
                else
                {
                    Label_Number_Rank.gameObject.SetActive(false);
                    Sprite_Number_Head.gameObject.SetActive(true);
                    GHelper.setSprite(Sprite_Number_Head, "GodList." + rank);
                }
                //积分
                Label_Score.text = MyRanker.Score.ToString();
                //等级
                Label_Rank.text = MyRanker.Level.ToString();
                //名字
                Label_NamePlayer.text = MyRanker.Name;
                if (string.IsNullOrEmpty(MyRanker.GuildName))
                {
                    Label_Gang.text = Strings.LookUpDictionary(240632);
                }
                else
                {
                    Label_Gang.text = MyRanker.GuildName;
                }
                GHelper.setSprite(Sprite_HeadIcon, MyRanker.Icon);
            }
            // Page 0 rows go straight into the grid and are repositioned once after the loop. Rows
            // from later pages are queued for Update.
            if (page.PageIndex == 0)
            {
                RealTimeGrid_List.AddItem("r" + ranker.GetRank(RankMethod.rank_godswar), ranker, 0, SetRanker, ClearData, 0, true, false);
            }
            else
            {
                glazePageQueue.AddLast(ranker);
            }
        }
        if (page.PageIndex == 0)
        {
            RealTimeGrid_List.Reposition(false, false);
        }
        // Example: with MaxIndex 2, page 0 requests page 1, page 1 requests page 2, and page 2
        // ends the chain.
        currPageMaxIndex = page.MaxIndex;
        if (page.PageIndex > currPageIndex)
            currPageIndex = page.PageIndex;
        // Pages keep being requested until currPageIndex reaches MaxIndex, the last page.
        if (currPageMaxIndex > currPageIndex)
            GetRankPage(currPageIndex + 1);
    }
    /// <summary>
    /// Grid fill callback. The grid index is zero-based, so index 0 is shown as rank 1. Items that
    /// are not GodsWarsChartsItem are ignored.
    /// </summary>
    void SetRanker(uint id, int index, GridItem p, object data,bool isCK)
    {
        var item = p as GodsWarsChartsItem;
        if (!item)
            return;
        item.SetRanker(index + 1, data as RankManager.Ranker);
    }
    /// <summary>
    /// Clear callback the grid insert and add calls require; it does nothing.
    /// </summary>
    void ClearData(uint x, int y, GridItem item, object z,bool yy)
    {
    }
    void OnItemSelect(int index)
    {
        var item = RealTimeGrid_List.GetItem(index) as GodsWarsChartsItem;
        if (null == item)
            return;
        // s_ranker is set before either branch, so the check window always receives the selected
        // ranker.
        GodsWarsCheckWindow.s_ranker = item.Ranker;
        CheckEnemyIndex = item.Ranker.Index;
        // A non-zero LastRecord is passed as s_ArenaDevIndex. GodsWarsCheckWindow uses that value
        // as the key of an ArenaRobot table row instead of a hero lineup. Zero means the enemy
        // lineup must be used, cached or fetched.
        if (item.Ranker.LastRecord == 0) //是否有战报
        {
            GodsWarsCheckWindow.s_ArenaDevIndex = 0;
            //查看战报
            if (checkedHeroLineups.ContainsKey(CheckEnemyIndex))
            {
                // Example: a lineup fetched at 1000 s and clicked at 1200 s (200 < 300) is reused
                // without a request. Clicked at 1400 s (400), it is dropped and fetched again.
                if (Time.realtimeSinceStartup - mLastCheckTimes[CheckEnemyIndex] < CheckEnemyCDSeconds)
                {
                    ArenaSummaryWindow.s_arenaType = ArenaType.GODSWARS;
                    UIStat.instance.SetValue("ArenaSummaryWindow.Replay", false);
                    GodsWarsCheckWindow.s_hero_lineup = checkedHeroLineups[CheckEnemyIndex];
                    WindowStack.instance.JumpToWindow(GodsWarsCheckWindow.NAME, WindowActor.JumpType.forward, this);
                    return;
                }
                else
                {
                    checkedHeroLineups.Remove(CheckEnemyIndex);
                }
            }

            // After a stale entry is removed this is true, so the request goes out. The jump then
            // waits for onSpyEneHandle.
            if (!checkedHeroLineups.ContainsKey(CheckEnemyIndex))
            {
                var req = PacketDistributed.CreatePacket(MessageID.CSGodsWarSpyEne) as CSGodsWarSpyEne;
                req.SetEnemy(CheckEnemyIndex);
                MainToolkit.Instance.Request(req, MessageID.SCGodsWarSpyEne,new MainToolkit.RecieveNetMsgBrodcast(onSpyEneHandle));
            }
        }
        else
        {
            ArenaSummaryWindow.s_arenaType = ArenaType.GODSWARS;
            GodsWarsCheckWindow.s_ArenaDevIndex = item.Ranker.LastRecord;
            UIStat.instance.SetValue("ArenaSummaryWindow.Replay", false);
            WindowStack.instance.JumpToWindow(GodsWarsCheckWindow.NAME, WindowActor.JumpType.forward, this);
        }
    }

    /// <summary>
    /// State 0 is success: the lineup and fetch time are cached under CheckEnemyIndex, the check
    /// window's statics are set, and the window opens. Any other state is shown as a message with
    /// that id.
    /// </summary>
    private void onSpyEneHandle(int state, object data)
    {
        if (state == 0)
        {
            UIStat.instance.SetValue("ArenaSummaryWindow.Replay", false);
            SCGodsWarSpyEne response = data as SCGodsWarSpyEne;
            checkedHeroLineups[CheckEnemyIndex] = response.HeroLineup;
            mLastCheckTimes[CheckEnemyIndex] = Time.realtimeSinceStartup;
            ArenaSummaryWindow.s_arenaType = ArenaType.GODSWARS;
            GodsWarsCheckWindow.s_hero_lineup = response.HeroLineup;
            WindowStack.instance.JumpToWindow(GodsWarsCheckWindow.NAME, WindowActor.JumpType.forward, this);
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(state);
        }
    }
}
