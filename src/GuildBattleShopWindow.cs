/*
 * Shows the guild battle city shop screen: up to seven city slots labelled with the names of top
 * guilds from the gang point ranking, a ranking button and a status title. Start wires the
 * buttons, sets the title, requests the ranking and subscribes to battle and guild events, and
 * OnDestroy removes those subscriptions. When the ranking page arrives, ClimpListCountNum sets
 * cityListCount before UpdateCityInfo uses it to fill the labels. A click on a city either opens a
 * store or re-requests the ranking and then opens the guide window for that slot. A saved flag
 * plays a one-time tween after a battle finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo;
using com.elvitix.mo.message;
using ElviTix.Common;
using ElviTix.Store;
using ElviTix.Battle;
using UnityEngine.UI;
using UModule.GUI;
using UModule.Net;
using ElviTix.Sociaty;

public class GuildBattleShopWindow : WindowActor
{
    #region 常量字段
    public const string m_name = "GuildBattleShopWindow";
    static WindowStack windowMagr { get { return WindowStack.instance; } }
    public List<ButtonAgent> cityShopBtn;
    public List<UILabel> citySocityName;

    public ButtonAgent rankBtn;

    public UILabel titleShow;
    public TweenCtrl tc;
    #endregion

    #region 读取字段值

    public static string WinTypeName { get { return mshowEffect; } }
    /// <summary>
    /// Record key built from actor id and user id, so each character keeps its own pending-effect
    /// flag.
    /// </summary>
    public static string mshowEffect
    {
        get
        {
            string key = string.Format("{0}.{1}.PlayPaEffect", PlayerManager.GetInstance().actorId, PlayerManager.GetInstance().userId);
            return key;
        }
    }
    #endregion

    #region 实现父类方法
    public override string ViewName { get { return m_name; } }

    override protected void Start()
    {
        base.Start();
        InitUIEvent();
        UpdateTitle();

        GetRankList();
        StartCoroutine(PlayEffect());
        GuildBattleManager.GetInstance().dataChange += onDataChange;
        SociatyManager.Instance.AddEventListener(onSociatyDataChange, GangEvent.quit_member);
    }

    IEnumerator PlayEffect()
    {
        // Runs only if the flag was saved. After a 0.5 s wait it hides the city names, plays the
        // tween and deletes the key, so the effect plays once per saved flag.
        if (RecordManager.instance.mRecord.HasKey(mshowEffect))
        {
            bool showEffect = RecordManager.instance.mRecord.GetBoolean(mshowEffect, false);
            yield return new WaitForSeconds(0.5f);
            if (showEffect)
            {
                windowMagr.TryBackToWindow(m_name);
                for (int i = 0; i < citySocityName.Count; i++)
                {
                    citySocityName[i].gameObject.SetActive(false);
                }
                tc.PlayForward();
                RecordManager.instance.mRecord.DeleteKey(mshowEffect);
            }        
        }
    }

    void onSociatyDataChange(GangEvent ev, object sender, params object[] param)
    {
        // The quit event carries the member as its first parameter. Only the player's own quit
        // closes the window, after message 193 is confirmed.
        GangMember member = param[0] as GangMember;
        if (member != null&&member.isSelf)
        {
            MsgCenter.ShowMessage(193, onQuitSoicaty);
        }
    }

    bool onQuitSoicaty(int type)
    {
        windowMagr.CloseWindowTotally(m_name);
        return true;
    }

    /// <summary>
    /// 数据改变时，刷新界面
    /// </summary>
    void onDataChange(GuildBattleManager.StatusChangeType type, object param = null)
    {
        //开启战力后，不取消页面，玩家决定下一步怎么处理
        if (type == GuildBattleManager.StatusChangeType.startBattle)
        {
            windowMagr.TryBackToWindow(m_name);
            MsgCenter.ShowMessage(367, onFightYesClick);
        }
        if (type == GuildBattleManager.StatusChangeType.finished)
        {
            StartCoroutine(PlayEffect());
        }
    }

    private bool onFightYesClick(int type)
    {
        windowMagr.RedirectToWindow(GuildBattleMap.m_name, JumpType.exchange);
        // Unsubscribes before leaving so later status changes no longer prompt from this window.
        GuildBattleManager.GetInstance().dataChange -= onDataChange;
        return true;
    }

    /// <summary>
    /// 切换全部城市的标题
    /// </summary>
    private void UpdateTitle()
    {
        // The new-join status takes priority over the battle status. Any status other than nojoin
        // gets the third text.
        if (GuildBattleManager.GetInstance().lastSignUpSatus == GuildBattleManager.StatusChangeType.newJoinGang)
        {
            titleShow.Text = Strings.LookUpDictionary( 139523);
        }
        else if (GuildBattleManager.GetInstance().gangBattleStatus == GangBattleStatus.nojoin)
        {
            titleShow.Text = Strings.LookUpDictionary( 139515);
        }
        else
            titleShow.Text = Strings.LookUpDictionary( 139516);
    }

    override protected void OnDestroy()
    {
        base.OnDestroy();
        GuildBattleManager.GetInstance().dataChange -= onDataChange;
        // The guild manager instance is checked for null before unsubscribing, since teardown may
        // run after it is gone.
        if (SociatyManager.Instance != null) { 
            SociatyManager.Instance.RemoveEventListener(onSociatyDataChange, GangEvent.quit_member);
        }
    }

    /// <summary>
    /// 获取是否需要排行榜
    /// </summary>
    void GetRankList()
    {
        float timestamp = RankManager.Instance.CheckTimeStamp(RankMethod.gang_rank_point, 0);
        // Refreshes when there is no cached timestamp (negative) or it is over 300 s old. For
        // example, cached at 100 and now 450 gives 350 > 300, which forces a refresh.
        bool forceRefresh = (timestamp < 0 || Time.realtimeSinceStartup - timestamp > 300f);
        RankManager.Instance.GetRankList(RankMethod.gang_rank_point, 0, forceRefresh, new RankManager.RankListReciever(OnGetRankList), httpTimeOut, onTimeoutCallBack);
    }

    void onTimeoutCallBack(com.elvitix.mo.message.RankMethod mehod ,int timestamp)
    {
        MsgCenter.ShowMessage(1016);
    }

    /// <summary>
    /// 获取到排行榜的回调
    /// </summary>
    /// <param name="page">客户端与服务器约定好的缓存，首次打开此窗口以及超过约定的间隔时间后需要更新。</param>
    void OnGetRankList(RankManager.RankListPage page)
    {
        if (page.method == RankMethod.gang_rank_point)    
        {
            ClimpListCountNum(page);
            UpdateCityInfo(page);
		} else {
            LogManager.GetInstance().LogError("错误：获取排行榜类型不正确");
		}
    }

    bool showguideWarTown = false;
    int traversalNum;
    int cityListCount;
    List<GangAbstract> cityList;
    void UpdateCityInfo(RankManager.RankListPage mPage)
    {
        // With an empty ranking the labels keep their old text and any pending guide request stays
        // set.
        if (cityListCount == 0)
        {
            return;
        }
        // Entry i of the page is treated as the owner of city slot i.
        cityList = new List<GangAbstract>();
        for (int i = 0; i < cityListCount; i++)
        {
            cityList.Add(mPage[i].owner);
        }

        for (int i = 0; i < cityListCount; i++)
        {
            citySocityName[i].Text = cityList[i].name;
        }

        // Set by a city click. It is cleared here so the guide window opens once, only after fresh
        // ranking data.
        if(showguideWarTown)
        {
            showguideWarTown = false;
            GuideWarTownWindow.ShowGuideWarTownWindow(traversalNum);
        }
    }

    float httpTimeOut = NetworkManager.HTTP_TIMEOUT;

    private void ClimpListCountNum(RankManager.RankListPage mPage)
    {
        int cityPalyerCount = mPage.totalCount;
        // Caps the slot count at seven. A total of 4 gives 4, and a total of 12 gives 7.
        if (cityPalyerCount < 7)
        {
            cityListCount = cityPalyerCount;
        }
        else
        {
            cityListCount = 7;
        }
    }

    /// <summary>
    /// 注册UI事件
    /// </summary>
    private void InitUIEvent()
    {
        for(int i = 0; i< cityShopBtn.Count; i++)
        {
            cityShopBtn[i].onClick = onCityShop_Click;
        }
        rankBtn.onClick = onRankBtn_Click;
    }

    #region 按钮事件
    /// <summary>
    /// 打开排行榜
    /// </summary>
    /// <param name="obj"></param>
    void onRankBtn_Click(GameObject obj)
    {
        ChartsMainWindow.OpenSelectCharts(RankMethod.gang_rank_point);
    }

    /// <summary>
    /// 跳转到对应的城市商店
    /// </summary>
    /// <param name="obj"></param>
    void onCityShop_Click(GameObject obj)
    {
        // The player's guild rank. Zero makes slot 7 open store 28.
        int rank = RankManager.Instance.mSelf.GetRank(RankMethod.gang_rank_point);
        for (int i = 0; i < cityShopBtn.Count; i++)
        {
            // Finds which button was clicked by comparing transforms.
            if (obj.transform == cityShopBtn[i].gameObject.transform)
            {
                // Slots with no owning guild open store 21 + i. For example, with 3 ranked cities,
                // slot 5 opens store 26. Before any ranking arrives, cityListCount is 0, so this
                // applies to every slot except 7.
                if (i >= cityListCount && i != 7)
                {
                    int index = i + 1;
                    int storeId = 20 + index;
                    GameStore.OpenStore(storeId, JumpType.forward,  0);
                }
                else if (rank == 0 && i == 7 || i >= cityListCount && i == 7)
                {
                    GameStore.OpenStore(28, JumpType.forward,  0);
                }
                else
                {
                    // Owned cities re-request the ranking and defer the guide window to
                    // UpdateCityInfo with this slot index.
                    traversalNum = i;
                    showguideWarTown = true;
                    GetRankList();
                }
            }
        }
    }
    #endregion

    #endregion

    #region 静态方法，外部调用
    public static void OpenCityShop()
    {
        windowMagr.JumpToWindow(m_name);
    }

    #endregion
}
