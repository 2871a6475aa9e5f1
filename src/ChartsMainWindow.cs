/*
 * Shows the game's leaderboard window: a left-hand list of chart categories built from the
 * TableCharts data pool, a scrolling grid of ranked players or gangs fetched page by page from
 * RankManager, and a panel with the local player's own standing. Clicking a category sets setList,
 * and Update then rebuilds the grid once it has finished repositioning, starting with a "load" row
 * whose refresh callback requests the first page. OnGetRankList adds page 0 at once and queues
 * later pages in waitingList, which Update drains one row per frame, and it adds a "next" row when
 * more rows remain. Selecting a player row opens GodsWarsCheckWindow, using static lineup caches
 * that expire after spyWindowCacheTime seconds or requesting the lineup from the server. The
 * static OpenSelectCharts stores the chart to preselect, and Start reads it and resets it.
 */
using System.Collections.Generic;
using UnityEngine;
using UModule.Net;
using MoPacket = com.elvitix.mo.message;
using ElviTix.Sociaty;
using ElviTix.TableUtility;

/// <summary>
/// A WindowActor that lives while the charts window is open; the static members keep the opponent
/// caches and the preselection request across window instances.
/// </summary>
public class ChartsMainWindow : WindowActor
{
  public const string WIN_NAME = "ChartsMainWindow";
  public override string WindowName
  {
    get
    {
      return WIN_NAME;
    }
  }

  /// <summary>
  /// Snapshot of RankManager.Instance.myRank, taken in InitMySelfInfo each time a page arrives.
  /// </summary>
  private RankManager.Ranker myRank;
  public GridSupport chartsList;
  public RealTimeGrid showGrid;
  public GameObject pfGridCharts;
  public GameObject pfGridWeekCharts;
  public GameObject sEffectNt;
  private int m_iCurPage = 0;
  /// <summary>
  /// Grid id of the "load" row; 0 means no load row exists, and SetRanker and ClearData compare ids
  /// against it to tell that row from rank rows.
  /// </summary>
  private uint uiSign = 0;
  /// <summary>
  /// Grid id of the "next" row that OnItemSelect removes before asking for the next page; 0 when
  /// there is none.
  /// </summary>
  private uint nextSign = 0;
  // GodsWar
  public UILabel playerName;
  public UILabel rankGods;
  public UILabel playerLv;
  public UILabel fightScore;
  public UILabel playerSociaty;
  public UILabel dropOrder;
  public UISprite rankIconGods;
  public UISprite playerIcon;
  // Tower
  public UISprite playerIconTower;
  public UISprite rankIconTower;
  public UILabel playerConsciousnessTower;
  public UILabel rankTower;
  public UILabel fightScoreTower;
  public UILabel usingTime;
  public UILabel playerLvTower;
  public UILabel dropOrderTower;
  // GangView
  public UILabel sociatyCommond;
  public UILabel sociatyLv;
  public UILabel sociatyMember;
  public UILabel sociatyAccount;
  public UILabel rankGang;
  public UISprite rankIconGang;
  // FightView
  public UILabel playerNameFight;
  public UILabel rankFight;
  public UILabel playerLvFight;
  public UILabel fightScoreFight;
  public UILabel playerIPfight;
  public UILabel dropOrderFight;
  public UISprite rankIconFight;
  public UISprite playerIconFight;

  // Arena
  public UILabel playerNameArena;
  public UILabel rankArena;
  public UILabel promoteArena;
  public UILabel prestigeArena;
  public UILabel fightScoreArena;
  public UILabel pointArena;
  public UISprite rankIconArena;
  public UISprite playerIconArena;

  public UILabel playerFightRegion;
  public UILabel rankFightRegion;
  public UILabel occupationFightRegion;
  public UILabel sociatyFightRegion;
  public UILabel fightNumberRegion;
  public UILabel pointFightRegion;
  public UILabel dropOrderRegion;
  public UISprite rankIconFightRegion;
  public UISprite playerIconFightRegion;

  public UILabel playerFightServer;
  public UILabel rankFightServer;
  public UILabel lvFightServer;
  public UILabel prestigeFightServer;
  public UILabel fightNumberServer;
  public UILabel rankFightServerNumber;
  public UISprite rankIconFightServer;
  public UISprite playerIconFightServer;

  public UILabel playerNameStrong;
  public UILabel rankGodsStrong;
  public UILabel playerLvStrong;
  public UILabel prestigeStrong;
  public UILabel fightScoreStrong;
  public UILabel OpenScore;
  public UISprite rankIconStrong;
  public UISprite playerIconStrong;

  public UILabel gangNameConitribution;
  public UILabel ruleForeman;
  public UILabel lvGangConitribution;
  public UILabel memberNumberConitribution;
  public UILabel rankGangConitribution;
  public UISprite rankConitributionGang;
  public UILabel rankName;
  public UILabel allContributionConitribution;

  public UILabel playerNameConitribution;
  public UILabel conitributionRank;
  public UILabel playerLvConitribution;
  public UILabel gangPositionConitribution;
  public UILabel gangConitributionSelf;
  public UILabel conitributionValueSelf;
  public UISprite playerIconConitribution;
  public UISprite rankIconConitribution;

  // Transforms
  public Transform[] myrankRoot;
  public Transform[] nametitleRoot;
  public Transform downMyrank; //没有排名
  /// <summary>
  /// The chart whose rows are shown; its m_Method chooses the rank type for requests, row binding
  /// and the own-rank panel, and m_TitleLocate and m_ShowLocate index nametitleRoot and myrankRoot.
  /// </summary>
  private TableCharts curCharts;
  /// <summary>
  /// Set by OnChartsListClick and cleared by Update, which only rebuilds the grid once
  /// showGrid.reposDone is true.
  /// </summary>
  private bool setList; //是否设置榜单
  /// <summary>
  /// Index in chartsList of the last sub-chart added or enabled; the list scrolls to it after each
  /// rebuild of the category list.
  /// </summary>
  private int ShowGridIdx;
  /// <summary>
  /// Pid of the player whose row was last selected; onSpyEneHandle and OnGetLineUp file the server
  /// reply in the caches under this pid.
  /// </summary>
  private int iEnemy; //对手ID
  /// <summary>
  /// Rank of the player's own gang for the current chart; 0 means no gang rank, which for godswar
  /// and rank_fight_team_max hides the own-rank panel.
  /// </summary>
  private int playerGangRank;
  /// <summary>
  /// Gang data paired with playerGangRank, read by the gang-based cases of InitMySelfInfo.
  /// </summary>
  private MoPacket.GangAbstract playerGang;

  /// <summary>
  /// Sub-chart rows keyed by a module id or a chart method, so they can be hidden and shown again
  /// without creating new rows when the user moves between categories.
  /// </summary>
  private Dictionary<int, List<ChartsListGridItem>> dictWeekCharts = new Dictionary<int, List<ChartsListGridItem>>();

  /// <summary>
  /// Rankers from pages after the first; Update inserts one per frame while no rebuild is pending,
  /// and a rebuild empties the list.
  /// </summary>
  private LinkedList<RankManager.Ranker> waitingList = new LinkedList<RankManager.Ranker>();
  /// <summary>
  /// Index of the last page received; -1 before any page, so GetRankPage asks for page m_iPage + 1,
  /// which is 0 first.
  /// </summary>
  private int m_iPage = -1;
  private float spyWindowCacheTime = 300f; // 每个玩家对战界面数据的缓存时间

  /// <summary>
  /// Timeout handed to RankManager.GetRankList; SetRanker replaces it with the load row's
  /// timeInfo.allTime.
  /// </summary>
  private float m_fTimeout = NetworkManager.Instance.maxTimeout;
  /// <summary>
  /// Index in chartsList of the selected category row; -1 until Start finds the preselected chart.
  /// </summary>
  private int lastId = -1;

  /// <summary>
  /// Static caches of godswars opponent lineups and the realtimeSinceStartup of each fetch, keyed
  /// by pid; an entry counts as fresh for spyWindowCacheTime seconds.
  /// </summary>
  public static Dictionary<int, MoPacket.HeroLineup> dicGodsWarDatas = new Dictionary<int, MoPacket.HeroLineup>();
  public static Dictionary<int, float> dicGodsWarsDataTime = new Dictionary<int, float>();
  /// <summary>
  /// Static caches for arena lineups, filled by OnGetLineUp and kept the same way as the godswars
  /// pair.
  /// </summary>
  public static Dictionary<int, MoPacket.HeroLineup> dicLineupData = new Dictionary<int, MoPacket.HeroLineup>();
  public static Dictionary<int, float> dicLineupDataTime = new Dictionary<int, float>();
  /// <summary>
  /// The myRank value from the last page of each rank method, keyed by the method as int;
  /// InitMySelfInfo compares the shown rank against it to pick cached or live player data.
  /// </summary>
  public static Dictionary<int, int> dicMyMethod = new Dictionary<int, int>();

  /// <summary>
  /// Builds the category list, then looks for the row whose method equals openRankType; if found it
  /// becomes curCharts, is highlighted and checked, and a "load" row is inserted so the first page
  /// is requested.
  /// </summary>
  protected override void Start()
  {
    base.Start();
    InitUIEvents();

    InitChartsList();

    ChartsListGridItem item = null;
    //一开始选大类列表的种类
    for (int i = 0; i < chartsList.ActiveCount; i++)
    {
      item = chartsList.GetActiveItem(i) as ChartsListGridItem;
      if (null == item)
        continue;
      // item stays set to the matching row when the loop breaks, and lastId keeps its index; with
      // no match lastId stays -1 and no grid rows are created.
      if (item.m_stCharts.m_Method == (int)openRankType)
      {
        curCharts = item.m_stCharts;
        item.playerNameLabel.color = Color.white;
        lastId = i;
        // For a sub-chart, the table is searched for the entry with the same module id and SubID
        // 0, and that main row's toggle is checked too so its group shows as open.
        if (curCharts.m_ModuleID != 0)
        {
          ChartsListGridItem item2 = chartsList.GetActiveItem(lastId) as ChartsListGridItem;
          TableCharts temp = item2.m_stCharts;
          int ids = temp.m_ModuleID;
          foreach (TableBase tableBase in TableManager.GetInstance().GetDataPool(typeof(TableCharts)).Values)
          {
            TableCharts box = tableBase as TableCharts;
            if (box.m_ModuleID == ids && box.m_SubID == 0)
              temp = box;
          }
          // Rows are named with MainToolkit.NameAs of title and method, the same form
          // InitChartsList used, so the lookup finds the main row by name.
          int index = chartsList.FindActiveIndexByName(MainToolkit.NameAs(temp.m_Title, ((MoPacket.RankMethod)temp.m_Method).ToString()));
          item2 = chartsList.GetActiveItem(index) as ChartsListGridItem;
          chartsList.TryFillGridVertical(false);
          UIToggle toggle = item2.GetComponent<UIToggle>();
          if (null != toggle)
            toggle.isChecked = true;
        }
        break;
      }
    }
    // The preselection is used only once: later openings select the godswar chart and show no
    // sub-charts unless OpenSelectCharts is called again.
    openRankType = MoPacket.RankMethod.rank_godswar;
    openListid = -1;
    if (lastId != -1)
    {
      UIToggle toggle = item.GetComponent<UIToggle>();
      if (null != toggle)
        toggle.isChecked = true;
      InitTitleRoot();
      // The load row is keyed 0 and passes m_Originals.Count - 1 where rank rows pass
      // curCharts.m_Index; ClearData and SetRanker recognise it by the returned uiSign.
      uiSign = showGrid.InsertItem("load", null, 0, SetRanker, ClearData, showGrid.m_Originals.Count - 1, true, false);
      showGrid.SpringItemToTop(0);
    }
  }

  /// <summary>
  /// Runs every frame; it either adds one queued ranker or, once the grid has settled after a
  /// category change, resets the grid for the new chart.
  /// </summary>
  protected override void Update()
  {
    // One insert per frame spreads the cost of large pages over frames; during a rebuild no queued
    // rankers are inserted, and the rebuild then drops them.
    if (setList == false)
    {
      if (waitingList.Count > 0)
      {
        RankManager.Ranker tmp = waitingList.First.Value;
        waitingList.RemoveFirst();
        showGrid.InsertItem("r" + tmp.GetRank((MoPacket.RankMethod)curCharts.m_Method),
            tmp, tmp.GetRank((MoPacket.RankMethod)curCharts.m_Method), SetRanker, ClearData, curCharts.m_Index, false, true);
      }
    }

    // Waiting for reposDone avoids clearing the grid while it is still being laid out; the reset
    // sets m_iPage to -1 so the new chart starts again from page 0.
    if (setList == true && showGrid.reposDone)
    {
      setList = false;

      showGrid.Clear();
      InitTitleRoot();
      m_iPage = -1;
      waitingList.Clear();
      uiSign = showGrid.InsertItem("load", null, 0, SetRanker, ClearData, showGrid.m_Originals.Count - 1, true, false);
      showGrid.SpringItemToTop(0);
    }
  }

  /// <summary>
  /// Adds one row per main chart (SubID 0) with the pfGridCharts prefab, and one pfGridWeekCharts
  /// row per sub-chart whose module id equals openListid.
  /// </summary>
  void InitChartsList()
  {
    List<ChartsListGridItem> weekChartsList = new List<ChartsListGridItem>();
    chartsList.ScrollViewItemPrefab.SetActive(false);
    // With openListid at -1 only main rows are added; a sub-chart is only added when its
    // m_ModuleID equals the requested module.
    foreach (TableBase tableBase in TableManager.GetInstance().GetDataPool(typeof(TableCharts)).Values)
    {
      TableCharts temp = tableBase as TableCharts;
      //添加主类
      if (temp.m_SubID == 0)
      {
        ChartsListGridItem item = chartsList.AddItem(MainToolkit.NameAs(temp.m_Title, ((MoPacket.RankMethod)temp.m_Method).ToString()), pfGridCharts) as ChartsListGridItem;
        item.InitInfo(temp);
      }
      if (temp.m_SubID != 0 && temp.m_ModuleID == openListid)
      {
        ChartsListGridItem subItem = chartsList.AddItem(MainToolkit.NameAs(temp.m_Title, ((MoPacket.RankMethod)temp.m_Method).ToString()), pfGridWeekCharts) as ChartsListGridItem;
        subItem.InitInfo(temp);
        
        weekChartsList.Add(subItem);
        // The same list object is stored on each pass, so the dictionary entry ends up holding
        // every sub-row of the module.
        dictWeekCharts[openListid] = weekChartsList;
        // 设置滑动列表 选中的列表位置
        ShowGridIdx = chartsList.FindActiveIndexByName(subItem.name);
      }
    }
    // Sorts the rows and scrolls so the last added sub-chart is visible; ShowGridIdx is 0 when no
    // sub-row was added.
    chartsList.Reposition( false, new GridSupport.DefaultCompare(), true, false );
    chartsList.SpringItemToVisible( ShowGridIdx );
  }
  #region UI Event
  void InitUIEvents()
  {
    chartsList.onItemListener = OnChartsListClick;
    showGrid.onItemSelect = OnItemSelect;
    showGrid.SetDefaultCompare(true);
  }

  /// <summary>
  /// Handles a click on a category row: hides the old own-rank panel and empty-list label, picks
  /// the new chart, shows or creates its sub-chart rows, and sets setList so Update rebuilds the
  /// rank grid.
  /// </summary>
  void OnChartsListClick(int iIndex)
  {
    ChartsListGridItem item = chartsList.GetActiveItem(iIndex) as ChartsListGridItem;
    // Clicking the row that is already selected does nothing.
    if (null == item || lastId == iIndex)
      return;

    string thisName = item.name;
    ChartsListGridItem backItem = chartsList.GetActiveItem(lastId) as ChartsListGridItem;
    if (null != backItem)
    {
      // Within the same module only rows whose SubID equals their ModuleID switch charts; a main
      // row with ModuleID 0 has SubID 0, so moving between such main rows also goes through this
      // branch.
      if (backItem.m_stCharts.m_ModuleID == item.m_stCharts.m_ModuleID)
      {
        if (item.m_stCharts.m_SubID != item.m_stCharts.m_ModuleID)
          return;
        sEffectNt.SetActive(false);
        downMyrank.gameObject.SetActive(false);
        myrankRoot[backItem.m_stCharts.m_ShowLocate].gameObject.SetActive(false);
        backItem.playerNameLabel.color = Color.black;
        lastId = iIndex;
        curCharts = item.m_stCharts;
        item.playerNameLabel.color = Color.white;
      }
      else
      {
        // Moving to another module: the old row is reset to black and the old module's sub-rows
        // are disabled rather than removed, so they can be enabled again later.
        sEffectNt.SetActive(false);
        downMyrank.gameObject.SetActive(false);
        myrankRoot[backItem.m_stCharts.m_ShowLocate].gameObject.SetActive(false);
        backItem.playerNameLabel.color = Color.black;
        if (dictWeekCharts.ContainsKey(backItem.m_stCharts.m_ModuleID))
        {
          for (int i = 0; i < dictWeekCharts[backItem.m_stCharts.m_ModuleID].Count; i++)
          {
            chartsList.DisableGridItem(dictWeekCharts[backItem.m_stCharts.m_ModuleID][i]);
          }
        }
        if (item.m_stCharts.m_ModuleID != 0)
        {
          // Sub-rows for the clicked main row are looked up under its m_Method; if present they
          // are enabled again, otherwise they are built from the table.
          if (dictWeekCharts.ContainsKey(item.m_stCharts.m_Method))
          {
            for (int i = 0; i < dictWeekCharts[item.m_stCharts.m_Method].Count; i++)
            {
              chartsList.EnableGridItem(dictWeekCharts[item.m_stCharts.m_Method][i].name, dictWeekCharts[item.m_stCharts.m_Method][i]);

              ShowGridIdx = chartsList.FindActiveIndexByName(dictWeekCharts[item.m_stCharts.m_Method][i].name);
            }
          }
          else
          {
            List<ChartsListGridItem> weekChartsList = new List<ChartsListGridItem>();
            foreach (TableBase tableBase in TableManager.GetInstance().GetDataPool(typeof(TableCharts)).Values)
            {
              TableCharts temp = tableBase as TableCharts;
              // Only entries whose ModuleID equals the clicked row's method and whose SubID equals
              // that ModuleID become sub-rows here.
              if (temp.m_ModuleID == item.m_stCharts.m_Method && temp.m_ModuleID == temp.m_SubID)
              {
                ChartsListGridItem subItem = chartsList.AddItem(MainToolkit.NameAs(temp.m_Title, ((MoPacket.RankMethod)temp.m_Method).ToString()), pfGridWeekCharts) as ChartsListGridItem;
                subItem.InitInfo(temp);

                weekChartsList.Add(subItem);
                dictWeekCharts[item.m_stCharts.m_Method] = weekChartsList;
                // 设置滑动列表 选中的列表位置
                ShowGridIdx = chartsList.FindActiveIndexByName(subItem.name);
              }
            }
          }
          chartsList.Reposition( false, new GridSupport.DefaultCompare(), false, false );
          // After sorting, the row just after the clicked main row becomes current; this is one of
          // its sub-rows when they sort directly after it, and that row is highlighted and checked
          // instead of the main row.
          lastId = chartsList.FindActiveIndexByName(thisName) + 1;
          ChartsListGridItem item2 = chartsList.GetActiveItem(lastId) as ChartsListGridItem;
          curCharts = item2.m_stCharts;
          item2.playerNameLabel.color = Color.white;
          UIToggle toggle = item2.GetComponent<UIToggle>();
          if (toggle != null)
          {
            toggle.isChecked = true;
          }
        }
        else
        {
          lastId = iIndex;
          curCharts = item.m_stCharts;
          item.playerNameLabel.color = Color.white;
        }
      }
    }

    
    // Runs for every click that passed the checks, including the same-module branch, so the
    // category list and rank grid are always refreshed together.
    chartsList.Reposition( false, new GridSupport.DefaultCompare(), false, false );
    chartsList.SpringItemToVisible( ShowGridIdx );
    chartsList.TryFillGridVertical( false );
    setList = true;
  }
  #endregion
  /// <summary>
  /// Handles a click on a rank row. If the row under the mouse is the "next" row it is removed and
  /// the next page is requested; then the shared check-window state is set and the selected
  /// opponent's lineup is shown, from cache or after a request.
  /// </summary>
  void OnItemSelect(int current)
  {
    // showGrid.mouseEnter identifies the row under the pointer; nextSign being 0 after a reset
    // means no row matches until a new "next" row is added.
    if (showGrid.GetItemInfo(showGrid.mouseEnter).sign == nextSign)
    {
      showGrid.RemoveItemByID(nextSign, false);
      nextSign = 0;
      GetRankPage();
    }
    GodsWarsCheckWindow.GodsWarCheckType = (MoPacket.RankMethod)curCharts.m_Method;
    UIStat.Instance.SetValue("GodsWarsCheckWindow.CheckType", GodsWarsCheckWindow.CheckPlayerInfoType.PreFight);
    switch ((MoPacket.RankMethod)curCharts.m_Method)
    {
      #region case rank_godswar // 决斗
      case MoPacket.RankMethod.rank_godswar:
      {
        // The cast fails for the load and next rows, so selecting them opens nothing for this
        // chart.
        GodsWarsChartsItem item = showGrid.CurMouseEnterItem as GodsWarsChartsItem;
        if (null == item)
        {
          return;
        }
        GodsWarsCheckWindow.RankInfo = item.godsItemInfo;
        GodsWarsCheckWindow.ArenaType = MoPacket.ArenaType.GODSWARS;

        // record 0 is the path that fetches a lineup; any other record is passed on as battle_id
        // for a replay without a request.
        iEnemy = item.godsItemInfo.pid;
        // 如果这个玩家主动发起决斗
        if (item.godsItemInfo.record == 0)
        {
          GodsWarsCheckWindow.battle_id = 0;
          // 判断这个pid的这个玩家的阵容信息是否有效，这个信息保存300s，在300s内不重新请求这个玩家的阵容信息
          if( dicGodsWarDatas.ContainsKey( iEnemy ) )
          {
            // 如果300秒内查询过对手数据，则用之前缓存的数据，否则重新请求数据
            if(Time.realtimeSinceStartup - dicGodsWarsDataTime[ iEnemy ] < spyWindowCacheTime)
            {
              GodsWarsCheckWindow.preData = dicGodsWarDatas[iEnemy];
              Manager.JumpToWindow( GodsWarsCheckWindow.WIN_NAME, JumpType.forward, this );
            }
            else
            {
              // A stale entry is removed so the check below falls through to a new request; a
              // fresh entry keeps its key, so no request is sent.
              dicGodsWarDatas.Remove( iEnemy );
            }
          }
          // 如果没有之前查探过数据，则再次查函数据
          if (false == dicGodsWarDatas.ContainsKey(iEnemy))
          {
            MoPacket.CSGodsWarSpyEne msg = PacketDistributed.CreatePacket(MoPacket.MessageID.CSGodsWarSpyEne) as MoPacket.CSGodsWarSpyEne;
            msg.SetEnemy(iEnemy);
            MainToolkit.Instance.Request(msg, MoPacket.MessageID.SCGodsWarSpyEne, new MainToolkit.RecieveNetMsgBrodcast( onSpyEneHandle ) );
          }
        }
        else
        {
          // Opens the check window straight away with the record as battle id; no lineup is
          // fetched.
          GodsWarsCheckWindow.battle_id = item.godsItemInfo.record;
          UIStat.Instance.SetValue("ArenaSummaryWindow.Replay", false);
          Manager.JumpToWindow(GodsWarsCheckWindow.WIN_NAME, JumpType.forward, this);
        }
        break;
      } 
      #endregion

      #region case arena_rank_region // 竞技场 
      // All three arena charts share one flow and differ only in the row type and which ranker
      // field holds the opponent.
      case MoPacket.RankMethod.arena_rank_season:
      case MoPacket.RankMethod.arena_rank_server:
      case MoPacket.RankMethod.arena_rank_region:
      {
        RankManager.Ranker ranker = null;
        // 区竞技场
        if (curCharts.m_Method == (int)MoPacket.RankMethod.arena_rank_season)
        {
          ArenaRegionChartsItem item = showGrid.CurMouseEnterItem as ArenaRegionChartsItem;
          if (null == item)
          {
            return;
          }
          ranker = item.ranker;
        }
        // 服务器竞技场
        else if (curCharts.m_Method == (int)MoPacket.RankMethod.arena_rank_server)
        {
          ArenaSmallChartsItem item = showGrid.CurMouseEnterItem as ArenaSmallChartsItem;
          if (null == item) {
            return;
          }
          ranker = item.Server;
        }
        // 综合竞技场
        else
        {
          ArenaAllChartsItem item = showGrid.CurMouseEnterItem as ArenaAllChartsItem;
          if (null == item)
          {
            return;
          }
          ranker = item.Region;
        }
        // battle_id 0 and ArenaType NONE set the check window up for a lineup view rather than a
        // godswars replay.
        GodsWarsCheckWindow.battle_id = 0;
        GodsWarsCheckWindow.RankInfo = ranker;
        GodsWarsCheckWindow.ArenaType = MoPacket.ArenaType.NONE;

        // The arena lineup is cached in dicLineupData, apart from the godswars cache, and is
        // requested with CSGetLineup type 1.
        iEnemy = ranker.pid;
        // 判断这个pid的这个玩家的阵容信息是否有效，这个信息保存300s，在300s内不重新请求这个玩家的阵容信息
        if( dicLineupData.ContainsKey( iEnemy ) )
        {
          if(Time.realtimeSinceStartup - dicLineupDataTime[ iEnemy ] < spyWindowCacheTime)
          {
            GodsWarsCheckWindow.preData = dicLineupData[ iEnemy];
            Manager.JumpToWindow( GodsWarsCheckWindow.WIN_NAME, JumpType.forward, this );
          }
          else
          {
            // Removing the expired entry makes the following check send CSGetLineup; for example,
            // a fetch stored at 100 s is reused until realtimeSinceStartup reaches 400 s when
            // spyWindowCacheTime is 300.
            dicLineupData.Remove( iEnemy );
          }
        }
        // 如果没有之前查探过数据，则再次查函数据
        if (false == dicLineupData.ContainsKey( iEnemy ))
        {
          MoPacket.CSGetLineup msg = PacketDistributed.CreatePacket(MoPacket.MessageID.CSGetLineup) as MoPacket.CSGetLineup;
          msg.SetType(1);
          msg.SetPid(iEnemy);
          MainToolkit.Instance.Request(msg, MoPacket.MessageID.SCGetLineup, new MainToolkit.RecieveNetMsgBrodcast(OnGetLineUp));
        }
        break;
      }
      #endregion
    }
  }
  #region Network
  /// <summary>
  /// Reply to CSGetLineup: on code 0 the first lineup is shown and cached with the current time
  /// under iEnemy; any other code is shown as a message.
  /// </summary>
  void OnGetLineUp(int ret, object retObj)
  {
    if (0 == ret)
    {
      MoPacket.SCGetLineup msg = retObj as MoPacket.SCGetLineup;
      // Only lineup[0] is used; the reply must hold at least one lineup.
      GodsWarsCheckWindow.preData = msg.lineup[0];
      dicLineupData[iEnemy] = msg.lineup[0];
      dicLineupDataTime[iEnemy] = Time.realtimeSinceStartup;
      // 显示UI
      Manager.JumpToWindow( GodsWarsCheckWindow.WIN_NAME, JumpType.forward, this );
    } 
    else
    {
      MsgCenter.ShowMessageIgnoreSame(ret);
    }
  }
  /// <summary>
  /// Reply to CSGodsWarSpyEne: on success it clears the replay flag, caches the lineup with its
  /// fetch time under iEnemy and opens the check window; other codes are shown as a message.
  /// </summary>
  void onSpyEneHandle(int retCode, object obj)
  {
    if (retCode == 0)
    {
      UIStat.Instance.SetValue("ArenaSummaryWindow.Replay", false);
      MoPacket.SCGodsWarSpyEne p = obj as MoPacket.SCGodsWarSpyEne;
      dicGodsWarDatas[iEnemy] = p.lineup;
      dicGodsWarsDataTime[iEnemy] = Time.realtimeSinceStartup;
      GodsWarsCheckWindow.preData = p.lineup;
      Manager.JumpToWindow(GodsWarsCheckWindow.WIN_NAME, JumpType.forward, this);
    }
    else
    {
      MsgCenter.ShowMessageIgnoreSame(retCode);
    }
  }
  #endregion
  /// <summary>
  /// Requests page m_iPage + 1 of the current chart; results come back to OnGetRankList.
  /// </summary>
  void GetRankPage()
  {
    float fLastTime = RankManager.Instance.CheckTimeStamp((MoPacket.RankMethod)curCharts.m_Method, 0);

    // The page is marked as needing fresh data when RankManager has no timestamp for page 0
    // (negative) or that timestamp is over 300 seconds old; e.g. loaded at 50 s and asked again at
    // 400 s gives 350 > 300, so bNew is true.
    bool bNew = fLastTime < 0 || (Time.realtimeSinceStartup - fLastTime) > 300f;

    RankManager.Instance.GetRankList((MoPacket.RankMethod)curCharts.m_Method, m_iPage + 1,
        bNew, OnGetRankList, m_fTimeout, onTimeoutCallBack);
  }

  /// <summary>
  /// Takes one page of rankers: drops pages from a chart no longer shown, handles empty pages,
  /// works out the gang rank for the own-rank panel, adds or queues the rows, updates the panel and
  /// adds a "next" row if more rows remain.
  /// </summary>
  void OnGetRankList(RankManager.RankListPage pageInfo)
  {
    // A reply can arrive after the user switched charts; ignoring it keeps rows of another rank
    // type out of the grid.
    if ((int)( pageInfo.rankType ) != curCharts.m_Method)
    {
      return;
    }
    // Stored before any early return, because InitMySelfInfo reads dicMyMethod for the current
    // chart and the lookup needs the key.
    dicMyMethod[( int )pageInfo.rankType] = pageInfo.myRank;

    // Empty season-arena and contribution charts remove the load row and show a message in
    // sEffectNt; other empty charts return with the load row left in place.
    if (pageInfo.downLoadCount == 0 && pageInfo.rankType == MoPacket.RankMethod.arena_rank_season )
    {
      showGrid.RemoveItemByID(uiSign, false);
      sEffectNt.SetActive(true);
      UILabel sviewStatus = sEffectNt.GetComponent<UILabel>();
      sviewStatus.text = Strings.LookUpDictionary(241160);
      return;
    }
    else if (pageInfo.downLoadCount == 0 && (pageInfo.rankType == MoPacket.RankMethod.person_rank_contribution || pageInfo.rankType == MoPacket.RankMethod.gang_rank_point))
    {
      showGrid.RemoveItemByID(uiSign, false);
      sEffectNt.SetActive(true);
      UILabel sviewStatus = sEffectNt.GetComponent<UILabel>();
      sviewStatus.text = Strings.LookUpDictionary(120928);
      return;
    }
    else if (pageInfo.downLoadCount == 0)
    {
      // No rows: the load row stays, the own-rank panel is not updated and m_iPage does not
      // advance.
      return;
    }

    // showMy is false when the player has no gang (m_uID 0), which also stops the scan of rows
    // below from setting a gang rank.
    bool showMy = true;
    if (SociatyManager.Instance.m_MyParty.m_uID == 0)
    {
      playerGangRank = 0;
      showMy = false;
    }
    else if (RankManager.Instance.myRank.sociatyID == SociatyManager.Instance.m_MyParty.m_uID)
    {
      // When the player's own record belongs to their current gang, the gang rank comes from it
      // for rank_gang and gang_rank_point; for other charts the previous playerGangRank is kept.
      if (pageInfo.rankType == MoPacket.RankMethod.rank_gang)
      {
        playerGangRank = RankManager.Instance.myRank.GetRank(MoPacket.RankMethod.rank_gang);
      }
      else if (pageInfo.rankType == MoPacket.RankMethod.gang_rank_point)
      {
        playerGangRank = RankManager.Instance.myRank.GetRank(MoPacket.RankMethod.gang_rank_point);
      }
      playerGang = RankManager.Instance.myRank.gangInfo;
    }
    else
    {
      playerGangRank = 0;
    }
    // The load row is removed when the first non-empty page arrives; uiSign 0 tells ClearData and
    // SetRanker that no load row exists.
    showGrid.RemoveItemByID(uiSign, false);
    uiSign = 0;
    for (int i = 0; i < pageInfo.downLoadCount; ++i)
    {
      RankManager.Ranker ranker = pageInfo[i];
      // Rows of page 0 are added at once and the grid is repositioned after each; rows of later
      // pages go to waitingList for Update.
      if (pageInfo.beginIdx == 0)
      {
        int rank = ranker.GetRank((MoPacket.RankMethod)curCharts.m_Method);
        showGrid.AddItem("r" + rank, ranker, rank, SetRanker, ClearData, curCharts.m_Index, true, false);

        // For fight-team and godswar charts with no gang rank yet, the first row on page 0 whose
        // sociatyID matches the player's gang sets playerGangRank and playerGang.
        if (showMy && playerGangRank == 0)
        {
          if (curCharts.m_Method == (int)MoPacket.RankMethod.rank_fight_team_max || curCharts.m_Method == (int)MoPacket.RankMethod.rank_godswar)
          {
            if (SociatyManager.Instance.m_MyParty.m_uID == ranker.sociatyID)
            {
              playerGangRank = rank;
              playerGang = ranker.gangInfo;
            }
          }
        }

        showGrid.Reposition(false, false);
      }
      else
      {
        waitingList.AddLast(ranker);
      }
    }

    InitMySelfInfo();
    // Advances the page counter only after a non-empty page, so the next GetRankPage asks for the
    // following page.
    m_iPage++;

    // The "next" row is sorted last (key int.MaxValue) and is added only when rows remain beyond
    // the end of this page.
    if (pageInfo.beginIdx + pageInfo.downLoadCount < pageInfo.total)
    {
      // Example: beginIdx 0, downLoadCount 20, total 50 gives 20 < 50, so a next row is added; a
      // page of 30 starting at 20 gives 50, which is not below 50, so none is added.
      nextSign = showGrid.InsertItem("next", null, int.MaxValue, null, null, showGrid.m_Originals.Count - 2, true, true);
    }
    // Forces a full garbage collection after every non-empty page.
    System.GC.Collect();
  }

  /// <summary>
  /// Shows only the column-header root at curCharts.m_TitleLocate and hides the rest; null entries
  /// are skipped.
  /// </summary>
  void InitTitleRoot()
  {
    for (int i = 0; i < nametitleRoot.Length; i++)
    {
      if (null == nametitleRoot[i])
        continue;

      nametitleRoot[i].gameObject.SetActive(i == curCharts.m_TitleLocate);
    }

  }

  /// <summary>
  /// Shows only the own-rank root at curCharts.m_ShowLocate, and none of them when rankNum is 0.
  /// </summary>
  void InitMyRankRoot(int rankNum)
  {
    for (int i = 0; i < myrankRoot.Length; i++)
    {
      if (null == myrankRoot[i])
        continue;

      myrankRoot[i].gameObject.SetActive(i == curCharts.m_ShowLocate && rankNum != 0);
    }
  }

  /// <summary>
  /// Fills the own-rank panel of the current chart. The rank comes from RankManager's myRank, or
  /// from playerGangRank for fight-team and godswar charts; with rank 0 only the no-rank marker
  /// downMyrank is shown.
  /// </summary>
  void InitMySelfInfo()
  {
    bool bGangRank = false;
    myRank = RankManager.Instance.myRank;
    // For charts other than fight-team and godswar this is the player's own rank in the snapshot.
    int rankNum = myRank.GetRank((MoPacket.RankMethod)curCharts.m_Method);
    // For these two charts the panel shows the gang rank found in OnGetRankList, and sociatyName
    // is then taken from playerGang.
    if (curCharts.m_Method == (int)MoPacket.RankMethod.rank_fight_team_max || curCharts.m_Method == (int)MoPacket.RankMethod.rank_godswar)
    {
      rankNum = playerGangRank;
      bGangRank = true;
    }
    InitMyRankRoot(rankNum);

    //***********************************自己的排名信息*******************************************************************
    if (rankNum == 0)
    {
      downMyrank.gameObject.SetActive(true);
      return;
    }

    // Needs the entry set in OnGetRankList for this method; calling this before a page of the
    // current chart arrives would find no key.
    int MyarenaRanking = dicMyMethod[curCharts.m_Method];
    // Each value below comes from the myRank snapshot when rankNum <= MyarenaRanking and from
    // PlayerManager otherwise; e.g. rankNum 5 with MyarenaRanking 10 uses the snapshot, rankNum 12
    // uses PlayerManager.
    int level = (int)(rankNum <= MyarenaRanking ? (MyInt)myRank.lv : PlayerManager.GetInstance().level);
    int teamScore = rankNum <= MyarenaRanking ? myRank.team_score : PlayerManager.GetInstance().teamScore;
    string icon = rankNum <= MyarenaRanking ? myRank.playerIcon : PlayerManager.GetInstance().playerIcon;
    string name = rankNum <= MyarenaRanking ? myRank.playerName : PlayerManager.GetInstance().nickName;
    SociatyGang myParty = SociatyManager.Instance.m_Party;
    // When the snapshot is used, gang charts take playerGang's name and others the snapshot's
    // sociatyName; otherwise m_Party's name is used, or null when there is no party.
    string sociatyName = (rankNum <= MyarenaRanking ? !bGangRank ? myRank.sociatyName : playerGang.m_sName : myParty != null ? myParty.m_szName : null);

    downMyrank.gameObject.SetActive(false);
    // Every case shows ranks 1 to 3 as a "GodList.N" sprite and higher ranks as a number in the
    // label.
    switch ((MoPacket.RankMethod)curCharts.m_Method)
    {
      case MoPacket.RankMethod.rank_godswar:
        {
          // Example: rank 2 hides the label and sets sprite "GodList.2"; rank 4 hides the sprite
          // and shows "4".
          if (rankNum > 3)
          {
            rankGods.gameObject.SetActive(true);
            rankIconGods.gameObject.SetActive(false);
            rankGods.text = rankNum.ToString();
          }
          else
          {
            rankGods.gameObject.SetActive(false);
            rankIconGods.gameObject.SetActive(true);
            GHelper.setSprite(rankIconGods, "GodList." + rankNum);
          }
          // The drop-rank label is hidden when dropRank is 0.
          if (myRank.dropRank != 0)
          {
            dropOrder.gameObject.SetActive(true);
            dropOrder.text = myRank.dropRank.ToString();
          }
          else
            dropOrder.gameObject.SetActive(false);
          fightScore.text = myRank.point.ToString();
          // The level is declared under "Player_LV" right before formatting the dictionary string
          // 240133; the same pair appears in most cases below.
          UIParamsPool.Instance.Declare("Player_LV", level);
          playerLv.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
          playerName.text = name;
          // An empty or null gang name is replaced by dictionary string 240632.
          if (string.IsNullOrEmpty(sociatyName))
            playerSociaty.text = Strings.LookUpDictionary(240632);
          else
            playerSociaty.text = sociatyName;

          GHelper.setSprite(playerIcon, icon);
          break;
        }
        #region case rank_ladder 爬塔
      case MoPacket.RankMethod.rank_ladder:
        {
          if (rankNum > 3)
          {
            rankTower.gameObject.SetActive(true);
            rankIconTower.gameObject.SetActive(false);
            rankTower.text = rankNum.ToString();
          }
          else
          {
            rankTower.gameObject.SetActive(false);
            rankIconTower.gameObject.SetActive(true);
            GHelper.setSprite(rankIconTower, "GodList." + rankNum);
          }
          if (null != playerLvTower)
          {
            UIParamsPool.Instance.Declare("Player_LV", level);
            playerLvTower.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
          }
          if (myRank.dropRank != 0)
          {
            dropOrderTower.gameObject.SetActive(true);
            dropOrderTower.text = myRank.dropRank.ToString();
          }
          else
          {
            dropOrderTower.gameObject.SetActive(false);
          }
          if (null != playerIconTower)
            GHelper.setSprite(playerIconTower, icon);
          if (null != playerConsciousnessTower)
            playerConsciousnessTower.text = name;

          // 判断有无数据
          int level2 = myRank.floor;
          // Floor and time default to the snapshot; when rankNum is above MyarenaRanking they are
          // replaced by SkyPath values, but only those greater than 0.
          int time = myRank.winnedTime;
          if (rankNum > MyarenaRanking)
          {
            if (SkyPath.level != null)
            {
              if (0 < (int)SkyPath.level.m_iSkyPathLevel)
              {
                level2 = (int)SkyPath.level.m_iSkyPathLevel;
              }
              if (0 < SkyPath.level.m_iFloorActionTime)
              {
                time = SkyPath.level.m_iFloorActionTime;
              }
            }
          }

          if (null != fightScoreTower)
            fightScoreTower.text = level2.ToString();
          // The time is divided by 1000 before FormatTime, so a winnedTime of 65000 is passed as
          // 65.
          if (null != usingTime)
            usingTime.text = Strings.FormatTime(time / 1000f);
          break;
        }
        #endregion
        #region case rank_gang 帮派排名 
      case MoPacket.RankMethod.rank_gang:
        {
          if (rankNum > 3)
          {
            rankGang.gameObject.SetActive(true);
            rankIconGang.gameObject.SetActive(false);
            rankGang.text = rankNum.ToString();
          }
          else
          {
            rankGang.gameObject.SetActive(false);
            rankIconGang.gameObject.SetActive(true);
            GHelper.setSprite(rankIconGang, "GodList." + rankNum);
          }

          // rank_gang uses playerGang when rankNum <= MyarenaRanking and the player's m_Party
          // otherwise; the member label shows count over GangHall.MaxMemberCountOfLv of the gang's
          // level.
          int lv = rankNum <= MyarenaRanking ? playerGang.m_iLevel : myParty.m_iLevel;
          int memberCount = rankNum <= MyarenaRanking ? playerGang.m_iMemberCount : myParty.m_iMemberCount;
          int averageLevel = rankNum <= MyarenaRanking ? playerGang.m_iPartyAverageLevel : myParty.m_iPartyAverageLevel;
          UIParamsPool.Instance.Declare("Player_LV", lv);
          sociatyLv.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
          sociatyMember.text = string.Format("{0}/{1}", memberCount, GangHall.MaxMemberCountOfLv(lv));
          sociatyAccount.text = averageLevel.ToString();
          sociatyCommond.text = sociatyName;

          break;
        }
        #endregion
        #region case rank_fight_team_max
      case MoPacket.RankMethod.rank_fight_team_max:
        {
          if (rankNum > 3)
          {
            rankFight.gameObject.SetActive(true);
            rankIconFight.gameObject.SetActive(false);
            rankFight.text = rankNum.ToString();
          }
          else
          {
            rankFight.gameObject.SetActive(false);
            rankIconFight.gameObject.SetActive(true);
            GHelper.setSprite(rankIconFight, "GodList." + rankNum);
          }
          if (myRank.dropRank != 0)
          {
            dropOrderFight.gameObject.SetActive(true);
            dropOrderFight.text = myRank.dropRank.ToString();
          }
          else
            dropOrderFight.gameObject.SetActive(false);
          fightScoreFight.text = myRank.team_score.ToString();
          UIParamsPool.Instance.Declare("Player_LV", level);
          playerLvFight.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
          playerNameFight.text = name;
          if (string.IsNullOrEmpty(sociatyName))
            playerIPfight.text = Strings.LookUpDictionary(240632);
          else
            playerIPfight.text = sociatyName;
          GHelper.setSprite(playerIconFight, icon);
          break;
        }
        #endregion
      case MoPacket.RankMethod.arena_rank_season:
        {
          if (rankNum > 3)
          {
            rankArena.gameObject.SetActive(true);
            rankIconArena.gameObject.SetActive(false);
            rankArena.text = rankNum.ToString();
          }
          else
          {
            rankArena.gameObject.SetActive(false);
            rankIconArena.gameObject.SetActive(true);
            GHelper.setSprite(rankIconArena, "GodList." + rankNum);
          }

          playerNameArena.text = name;
          string prestige = rankNum <= MyarenaRanking ? myRank.prestige : PlayerManager.GetInstance().PrestigeInfo.m_strName;
          prestigeArena.text = prestige;
          fightScoreArena.text = teamScore.ToString();
          GHelper.setSprite(playerIconArena, icon);
          // arenaSegmentInfo 0 means the group is computed from rankNum and the defend value of
          // the locally held season list, using 0 when there is no list; otherwise the stored
          // group is used.
          if (myRank.arenaSegmentInfo == 0)
          {
            // The ?. and ?? operators make a missing local page-0 list count as defend 0 instead
            // of throwing.
            MoPacket.PlayOffGroup playOffGroup = RankManager.Instance.GetPlayOffGroup(rankNum, RankManager.Instance.LocalRankList(MoPacket.RankMethod.arena_rank_season, 0)?.defend ?? 0);
            switch (playOffGroup)
            {
              case MoPacket.PlayOffGroup.GROUP_REWARD:
                promoteArena.text = "[875d20]" + MainToolkit.LookUpDictionary(240730);
                break;
              case MoPacket.PlayOffGroup.GROUP_PROMOTE:
                promoteArena.text = "[414b64]" + MainToolkit.LookUpDictionary(240731);
                break;
              case MoPacket.PlayOffGroup.GROUP_INSURANCE:
                promoteArena.text = "[7e3362]" + MainToolkit.LookUpDictionary(240732);
                break;

            }
          }
          else
          {
            // Each group gets its own colour tag in front of its dictionary text; a group not
            // listed leaves promoteArena unchanged.
            switch (myRank.arenaSegmentInfo)
            {
              case MoPacket.PlayOffGroup.GROUP_REWARD:
                promoteArena.text = "[875d20]" + MainToolkit.LookUpDictionary(240730);
                break;
              case MoPacket.PlayOffGroup.GROUP_PROMOTE:
                promoteArena.text = "[414b64]" + MainToolkit.LookUpDictionary(240731);
                break;
              case MoPacket.PlayOffGroup.GROUP_INSURANCE:
                promoteArena.text = "[7e3362]" + MainToolkit.LookUpDictionary(240732);
                break;
            }
          }

          pointArena.text = myRank.arenaPoint.ToString();
          break;
        }
      case MoPacket.RankMethod.arena_rank_region:
        {
          if (rankNum > 3)
          {
            rankFightRegion.gameObject.SetActive(true);
            rankIconFightRegion.gameObject.SetActive(false);
            rankFightRegion.text = rankNum.ToString();
          }
          else
          {
            rankFightRegion.gameObject.SetActive(false);
            rankIconFightRegion.gameObject.SetActive(true);
            GHelper.setSprite(rankIconFightRegion, "GodList." + rankNum);
          }
          if (myRank.dropRank != 0)
          {
            dropOrderRegion.gameObject.SetActive(true);
            dropOrderRegion.text = myRank.dropRank.ToString();
          }
          else
            dropOrderRegion.gameObject.SetActive(false);

          playerFightRegion.text = name;

          UIParamsPool.Instance.Declare("Player_LV", level);
          occupationFightRegion.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
          fightNumberRegion.text = teamScore.ToString();
          GHelper.setSprite(playerIconFightRegion, icon);
          if (string.IsNullOrEmpty(sociatyName))
            sociatyFightRegion.text = Strings.LookUpDictionary(240632);
          else
            sociatyFightRegion.text = sociatyName;

          pointFightRegion.text = myRank.arenaPoint.ToString();
          break;
        }
      case MoPacket.RankMethod.arena_rank_server:
        {
          if (rankNum > 3)
          {
            rankFightServer.gameObject.SetActive(true);
            rankIconFightServer.gameObject.SetActive(false);
            rankFightServer.text = rankNum.ToString();
          }
          else
          {
            rankFightServer.gameObject.SetActive(false);
            rankIconFightServer.gameObject.SetActive(true);
            GHelper.setSprite(rankIconFightServer, "GodList." + rankNum);
          }

          playerFightServer.text = name;
          UIParamsPool.Instance.Declare("Player_LV", level);
          lvFightServer.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
          string tempName = rankNum <= MyarenaRanking ? myRank.prestige : PlayerManager.GetInstance().PrestigeInfo.m_strName;
          prestigeFightServer.text = tempName;
          fightNumberServer.text = teamScore.ToString();
          GHelper.setSprite(playerIconFightServer, icon);
          rankFightServerNumber.text = myRank.arenaPoint.ToString();
          break;
        }
      case MoPacket.RankMethod.arena_rank_strong: //来袭
        {
          if (rankNum > 3)
          {
            rankGodsStrong.gameObject.SetActive(true);
            rankIconStrong.gameObject.SetActive(false);
            rankGodsStrong.text = rankNum.ToString();
          }
          else
          {
            rankGodsStrong.gameObject.SetActive(false);
            rankIconStrong.gameObject.SetActive(true);
            GHelper.setSprite(rankIconStrong, "GodList." + rankNum);
          }

          playerNameStrong.text = name;

          UIParamsPool.Instance.Declare("Player_LV", level);
          playerLvStrong.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));
          string tempReward = rankNum <= MyarenaRanking ? myRank.prestige : PlayerManager.GetInstance().PrestigeInfo.m_strName;
          prestigeStrong.text = tempReward;
          fightScoreStrong.text = teamScore.ToString();
          GHelper.setSprite(playerIconStrong, icon);
          OpenScore.text = myRank.arenaDynPtn.ToString();
          break;
        }
      case MoPacket.RankMethod.gang_rank_point:
        {
          if (rankNum > 3)
          {
            rankGangConitribution.gameObject.SetActive(true);
            rankConitributionGang.gameObject.SetActive(false);
            rankGangConitribution.text = rankNum.ToString();
          }
          else
          {
            rankGangConitribution.gameObject.SetActive(false);
            rankConitributionGang.gameObject.SetActive(true);
            GHelper.setSprite(rankConitributionGang, "GodList." + rankNum);
          }

          // The rank title from dictionary string 139513 is shown only for ranks 1 to 7, with the
          // rank substituted for "rank".
          if (rankNum <= 7 && rankNum > 0)
          {
            rankName.gameObject.SetActive(true);
            string str = Strings.LookUpDictionary(139513);
            rankName.text = Strings.DefaultComplateStr(str, "rank", rankNum);
          }
          else
            rankName.gameObject.SetActive(false);
          // Foreman and short name follow the snapshot-or-live rule, while the contribution and
          // member count always come from playerGang.
          string strForeman = rankNum <= MyarenaRanking ? playerGang.m_sRulerName : PlayerManager.GetInstance().PrestigeInfo.m_strName;
          string strSociatyName = rankNum <= MyarenaRanking ? playerGang.m_sShortName : myParty.m_szShortName;
          int iContribution = playerGang.m_iContribution;
          int iCount = playerGang.m_iCurMemberCount;
          ruleForeman.text = strForeman;
          lvGangConitribution.text = strSociatyName;
          memberNumberConitribution.text = iCount.ToString();
          gangNameConitribution.text = sociatyName;
          allContributionConitribution.text = iContribution.ToString();
          break;
        }
      case MoPacket.RankMethod.person_rank_contribution:
        {
          if (rankNum > 3)
          {
            conitributionRank.gameObject.SetActive(true);
            rankIconConitribution.gameObject.SetActive(false);
            conitributionRank.text = rankNum.ToString();
          }
          else
          {
            conitributionRank.gameObject.SetActive(false);
            rankIconConitribution.gameObject.SetActive(true);
            GHelper.setSprite(rankIconConitribution, "GodList." + rankNum);
          }
          playerNameConitribution.text = name;
          UIParamsPool.Instance.Declare("Player_LV", level);
          playerLvConitribution.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133));


          string strname = myRank.gangPosition;

          gangPositionConitribution.text = strname;

          int personNum = myRank.iPersonCon;
          conitributionValueSelf.text = personNum.ToString();
          GHelper.setSprite(playerIconConitribution, icon);

          gangConitributionSelf.text = myRank.iGangCon.ToString();
          break;
        }

    }
  }

  /// <summary>
  /// Timeout callback for GetRankList; it takes no action.
  /// </summary>
  void onTimeoutCallBack(MoPacket.RankMethod type, int iPage)
  {
  }

  /// <summary>
  /// Grid bind callback: for the load row it wires refresh to GetRankPage, otherwise it passes the
  /// ranker and its rank for the current chart to the row type that chart uses.
  /// </summary>
  void SetRanker(uint nID, int iID, GridItem item, object param, bool bUpdate)
  {
    if (nID == uiSign)
    {
      LoadGridItem loadItem = item as LoadGridItem;
      if (loadItem)
      {
        // Refreshing the load row requests the next page, and its timeInfo.allTime becomes the
        // request timeout.
        loadItem.onRefresh = GetRankPage;
        m_fTimeout = loadItem.timeInfo.allTime;
      }
    }
    else
    {
      // Every row except the load row carries a Ranker as param; the next row is inserted with a
      // null bind callback, so it does not reach this method.
      RankManager.Ranker ranker = param as RankManager.Ranker;
      int rank = ranker.GetRank((MoPacket.RankMethod)curCharts.m_Method);
      // Each chart method expects its own row prefab; when the cast fails the row is left unbound.
      switch ((MoPacket.RankMethod)curCharts.m_Method)
      {
        case MoPacket.RankMethod.rank_godswar:
          {
            GodsWarsChartsItem godsItem = item as GodsWarsChartsItem;
            if (!godsItem)
            {
              return;
            }
            godsItem.SetRanker(rank, param as RankManager.Ranker);
            break;
          }
        case MoPacket.RankMethod.rank_ladder:
          {
            TowerRankItem towerItem = item as TowerRankItem;
            if (null != towerItem)
            {
              towerItem.SetRanker(rank, null, param as RankManager.Ranker);
            }
            break;
          }
        case MoPacket.RankMethod.rank_gang:
          {
            GangViewItem gangItem = item as GangViewItem;
            if (gangItem)
            {
              gangItem.SetRanker((RankManager.Ranker)param);
            }
            break;
          }
        case MoPacket.RankMethod.rank_fight_team_max:
          {
            FightViewitem fightItem = item as FightViewitem;
            if (!fightItem)
            {
              return;
            }
            fightItem.SetRanker(rank, param as RankManager.Ranker);
            break;
          }
        case MoPacket.RankMethod.arena_rank_region:
          {
            ArenaAllChartsItem arenaTeamItem = item as ArenaAllChartsItem;
            if (!arenaTeamItem)
            {
              return;
            }
            arenaTeamItem.SetRanker(rank, param as RankManager.Ranker);
            break;
          }

        case MoPacket.RankMethod.arena_rank_season:
          {
            ArenaRegionChartsItem arenaRegionItem = item as ArenaRegionChartsItem;
            if (!arenaRegionItem)
            {
              return;
            }
            arenaRegionItem.SetRanker(rank, param as RankManager.Ranker);
            break;
          }
        case MoPacket.RankMethod.arena_rank_server:
          {
            ArenaSmallChartsItem arenaSmallItem = item as ArenaSmallChartsItem;
            if (!arenaSmallItem)
            {
              return;
            }
            arenaSmallItem.SetRanker(rank, param as RankManager.Ranker);
            break;
          }
        case MoPacket.RankMethod.arena_rank_strong:
          {
            ArenaStrongChartsItem arenaStrongItem = item as ArenaStrongChartsItem;
            if (!arenaStrongItem)
            {
              return;
            }
            arenaStrongItem.SetRanker(rank, param as RankManager.Ranker);
            break;
          }
        case MoPacket.RankMethod.gang_rank_point:
          {
            GangBattleChartsItem gangBattleItem = item as GangBattleChartsItem;
            if (!gangBattleItem)
            {
              return;
            }
            gangBattleItem.SetRanker((RankManager.Ranker)param);
            break;
          }
        case MoPacket.RankMethod.person_rank_contribution:
          {
            PersonContributionChartsItem pciItem = item as PersonContributionChartsItem;
            if (!pciItem)
            {
              return;
            }
            pciItem.SetRanker(rank, param as RankManager.Ranker);
            break;
          }
      }
    }
  }

  /// <summary>
  /// Grid clear callback: for the load row it detaches onRefresh and resets uiSign to 0; for the
  /// two gang charts it clears the GangViewItem's ranker.
  /// </summary>
  void ClearData(uint id, int iID, GridItem item, object param, bool bUpdate)//清除数据
  {
    if (id == uiSign)
    {
      LoadGridItem temp = item as LoadGridItem;
      if (temp)
      {
        temp.onRefresh = null;
      }
      // After this, a later page no longer finds a load row to remove, since RemoveItemByID is
      // then given 0.
      uiSign = 0;
    }
    else
    {
      // Other charts' rows are left as they are when cleared.
      switch ((MoPacket.RankMethod)curCharts.m_Method)
      {
        case MoPacket.RankMethod.rank_gang:
        case MoPacket.RankMethod.gang_rank_point:
          GangViewItem gangItem = item as GangViewItem;
          if (gangItem)
          {
            gangItem.SetRanker(null);
          }
          break;
      }
    }
  }

  /// <summary>
  /// Clears per-window data; the static lineup caches survive closing the window and are only
  /// emptied by Clear.
  /// </summary>
  protected override void OnDestroy()
  {
    base.OnDestroy();
    dictWeekCharts.Clear();
    dicMyMethod.Clear();
  }
  #region static Function
  /// <summary>
  /// Preselection set by OpenSelectCharts and read once by Start: the module whose sub-charts are
  /// added to the list (-1 for none) and the chart to select.
  /// </summary>
  static int openListid = -1;
  static MoPacket.RankMethod openRankType = MoPacket.RankMethod.rank_godswar;
  /// <summary>
  /// 打开
  /// </summary>
  public static void OpenSelectCharts(MoPacket.RankMethod rank)
  {
    // The table entry is looked up by the rank method's int value; an unknown method opens
    // nothing.
    TableCharts temp = TableManager.GetInstance().GetData<TableCharts>((int)rank);
    if (temp == null)
      return;
    // Only a sub-chart sets openListid, so its module's sub-rows are built and shown when the
    // window starts.
    if (temp.m_SubID != 0)
    {
      openListid = temp.m_ModuleID;
    }
    openRankType = rank;
    Manager.JumpToWindow( WIN_NAME, JumpType.forward, null );
  }

  /// <summary>
  /// Empties every static cache, including the lineups and their fetch times and the stored myRank
  /// values.
  /// </summary>
  public static void Clear()
  {
    dicGodsWarDatas.Clear();
    dicGodsWarsDataTime.Clear();
    dicLineupData.Clear();
    dicLineupDataTime.Clear();
    dicMyMethod.Clear();
  }
  #endregion
}
