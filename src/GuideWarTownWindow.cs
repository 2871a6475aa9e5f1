/*
 * Shows one gang's entry from the gang point ranking, picked by the static Rank that
 * ShowGuideWarTownWindow sets before jumping to this window. Start requests the ranking list and
 * wires the shop button; OnGetRankList chooses which ranker to display and InitUIInfo fills the
 * labels from that ranker's gang data. The shop button opens a store whose ID is derived from
 * Rank.
 */
using UModule.Net;
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.Store;

using RankMethod = com.elvitix.mo.message.RankMethod;
using MessageID = com.elvitix.mo.message.MessageID;
using msg = com.elvitix.mo.message;

public class GuideWarTownWindow : WindowActor
{
    public const string WindowClassName = "GuideWarTownWindow";
    [System.NonSerialized]
    public RankManager.Ranker myRanker;
    public UILabel NowSeatNumber;
    public UILabel WarTownLeader;
    public UILabel WarTownLv;
    public UILabel WarTownNotice;
    public UILabel HasWinNum;
    public UILabel PointRank;
    public UILabel VerbRank;
    public UILabel RewardTip;
    public ButtonAgent ShopBtn;
    public UILabel Title;
    private int myRank = 0;
    /// <summary>
    /// One-based rank kept in a static so it is already set when the new window's Start runs; only
    /// ShowGuideWarTownWindow writes it.
    /// </summary>
    private static int Rank;
    static WindowStack s_Instance { get { return WindowStack.instance; } }
    private msg.GangAbstract GangAbstract;
    private float reTry = NetworkManager.inst.reTry;

    public override string windowClassName { get { return WindowClassName; } }

    protected override void Start()
    {
        base.Start();
        float min = RankManager.inst.CheckTimeStamp(RankMethod.gang_rank_point, 0);
        // noPull is false only when a timestamp exists (min >= 0) and is at most 300 seconds old.
        // Example: min 100 and current time 350 give an age of 250, so noPull is false.
        bool noPull = !(min >= 0 && (Time.realtimeSinceStartup - min) <= 5.0f * 60.0f);
        RankManager.inst.GetRankList(RankMethod.gang_rank_point, 0, noPull, OnGetRankList, reTry, onTimeoutCallBack);
        InitUIEvent();
    }

    private void onTimeoutCallBack(RankMethod method, int value)
    {
    }


    private void OnGetRankList(RankManager.RankListPage rankListPage)
    {
        // Pages whose totalCount is below Rank are rejected, so the later rankListPage[Rank - 1]
        // lookup does not run past the list.
        if (rankListPage.totalCount < Rank)
        {
            LogManager.GetInstance().LogError("错误：公会战排行榜没这么多", LogManager.ModuleFilter.Default);
            return;
        }
        if (RankMethod.gang_rank_point == rankListPage.method)
        {
            myRank = RankManager.inst.myRanker.GetRank(RankMethod.gang_rank_point);
            // For Rank 1 to 7 that differs from the player's own rank, the ranker comes from the
            // page at zero-based index Rank - 1; otherwise the player's own ranker is shown.
            // Example: Rank 3 with myRank 10 reads rankListPage[2].
            if (Rank <= 7 && Rank != myRank)
            {
                myRanker = rankListPage[Rank - 1];
            }else
            {
                myRanker = RankManager.inst.myRanker;
            }
            InitUIInfo();
        }else
        {
            LogManager.GetInstance().LogError("错误：获取排行榜类型不正确", LogManager.ModuleFilter.Default);
        }
    }

    private void InitUIEvent()
    {
        ShopBtn.onButtonClick = onShopBtn_Click;
    }

    private void InitUIInfo()
    {
        if (myRanker != null)
        {
            WarTownLeader.text = myRanker.name;
            GangAbstract = myRanker.gang;
            WarTownLv.text = GangAbstract.level.ToString();
            WarTownNotice.text = GangAbstract.notice;
            HasWinNum.text = GangAbstract.winCount.ToString();
            // Ranks up to 7 show Rank in PointRank; higher ones show the player's own rank in
            // VerbRank instead.
            if (Rank<= 7)
            {
                PointRank.gameObject.SetActive(true);
                VerbRank.gameObject.SetActive(false);
                PointRank.text = Rank.ToString();
            }else
            {
                PointRank.gameObject.SetActive(false);
                VerbRank.gameObject.SetActive(true);
                VerbRank.text = myRank.ToString();
            }
            // Each dictionary template gets Rank filled into its rank placeholder.
            string str1 = Strings.LookUpDictionary(139511);
            NowSeatNumber.text = Strings.DefaultComplateStr(str1, "rank", Rank);

            string str2 = Strings.LookUpDictionary(139512);
            Title.text = Strings.DefaultComplateStr(str2, "rank", Rank);

            string str3 = Strings.LookUpDictionary(241293);
            RewardTip.text = Strings.DefaultComplateStr(str3, "rank", Rank);
        }
    }

    public static void ShowGuideWarTownWindow(int rank)
    {
        // Converts the caller's zero-based rank to one-based; rank 0 becomes Rank 1.
        Rank = rank + 1;
        s_Instance.JumpToWindow(WindowClassName, JumpType.forward, null);
    }

    private void onShopBtn_Click(GameObject go)
    {
        // The store ID is offset by Rank: Rank 3 opens store 23.
        int storeID = 20 + Rank;
        GameStore.OpenStore(storeID, JumpType.forward);
    }

}
