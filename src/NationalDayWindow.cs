/*
 * Runs a three-tab window for operate-activity group 200: a task list, a paged ranking list and a
 * rule page. Start registers two listeners, wires the buttons, then picks the opening tab. The
 * choice depends on where the server time falls in the group's time range and on a flag stored on
 * the device per server and role. Tab clicks go through onToggleChanged to one handler each, which
 * clears grids, shows one panel and fills a grid. Ranking pages load through
 * GetNationalDayRankList; each reply adds rows, refreshes the self row and advances m_nowPage.
 * OnDestroy removes both listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UModule.Net;
using com.elvitix.mo.message;

/// <summary>
/// One task row: shows an activity's name, icon and reward blocks, plus a jump/claim button and a
/// done flag that follow the task state. The first reward block is m_SureBtn itself, and any
/// further blocks are copies of it.
/// </summary>
public class NationalDayTaskItem : GridItem {

	/// <summary> 信息 </summary>
	public UILabel m_Info;
	/// <summary> 奖励</summary>
	public MapChildrenTrans m_Reward;

	/// <summary> 领取按钮 </summary>
	public ButtonAgent m_SureBtn;

	/// <summary> 前往按钮 </summary>
	public ButtonAgent m_JumpBtn;

	/// <summary> 已领取的标识 </summary>
	public Transform m_HasDoneFlag;
	/// <summary> icon</summary>
	public UISprite m_icon;

	///<summary>奖励分块</summary>
	[SerializeField]
	private ButtonAgent[] m_RewardBlocks;

	/// <summary>
	/// Set only by SetActivity; the methods that read it either return early or guard against null.
	/// </summary>
	private TOperateActivity m_Data;
	/// <summary>
	/// Set when a claim request is sent and cleared by its reply or by binding a different
	/// activity, so repeat clicks send no second request in the meantime.
	/// </summary>
	private bool m_isRequesting = false;

	public TOperateActivity GetActivity()
	{
		return m_Data;
	}

	public void UpdateInfor()
	{
		if (m_Data == null)
			return;

		m_Info.text = m_Data.name;

		TaskReward[] rewards = m_Data.rewards;
		// A null reward array is treated as zero rewards.
		int n = (rewards != null) ? rewards.Length : 0;
		string icon=m_Data.icon;
		GHelper.setSprite(m_icon, icon);
        MainToolkit.TryMalloc(ref m_RewardBlocks, n, false);
        // Slot 0 always holds the existing button, so reward 0 uses it and only later slots need
        // copies.
        m_RewardBlocks[0] = m_SureBtn;

        for (int k = 0; k < m_RewardBlocks.Length; k++)
        {
            if (k < n)
            {
                // Empty slots are filled by copying m_SureBtn, so blocks made for an earlier,
                // longer reward list are reused.
                if (!m_RewardBlocks[k])
                {
                    var go = ComponentToolkit.Copy(m_SureBtn.gameObject);
                    m_RewardBlocks[k] = go.GetComponent<ButtonAgent>();
                }

                m_RewardBlocks[k].gameObject.SetActive(true);

                m_RewardBlocks[k].m_ClickListener = Reward_Click;

                // Element 0 is used as the icon and element 1 as the frame.
                string[] protoIcon= TaskReward.GetIconAndBox(rewards[k]);
                m_RewardBlocks[k].Icon = protoIcon[0];
                m_RewardBlocks[k].m_Frame = protoIcon[1];
                // A count of 0 or less shows no text; a count of 5 shows "x5".
                m_RewardBlocks[k].Title = (rewards[k].count <= 0) ? string.Empty : ("x" + rewards[k].count);

                // The "frag" marker is toggled only when the block has such a child, and is shown
                // only for fragment rewards.
                var fragBtn = ComponentToolkit.FindChildByName(m_RewardBlocks[k].gameObject, "frag");
                if (fragBtn)
                    fragBtn.SetActive(rewards[k].IsFragment);
            }
            else
            {
                // Blocks past the reward count are hidden rather than destroyed, so a later,
                // longer list can reuse them.
                if (m_RewardBlocks[k])
                {
                    m_RewardBlocks[k].gameObject.SetActive(false);
                }
            }
        }

        m_Reward.enabled = true;
    }

	public void UpdateState()
	{
		// The label is dictionary format 240042 filled with "AcState" set to the state as an int,
		// or 0 when there is no data.
		string fmt = Strings.LookUpDictionary(240042);
		m_JumpBtn.Title = Strings.DefaultComplateStr(fmt,new object[] { "AcState",(m_Data!=null)?(int)(m_Data.state):0});
		m_JumpBtn.IsDisable=m_Data!=null && m_Data.state == TaskState.complish;
		m_JumpBtn.m_ClickListener = ActDo_Click;
		// The done flag is shown only for the done state, and the jump button is hidden whenever
		// the flag is shown, so the two never appear together.
		m_HasDoneFlag.gameObject.SetActive(m_Data != null && m_Data.state == TaskState.done);
		m_JumpBtn.gameObject.SetActive(!m_HasDoneFlag.gameObject.activeSelf);
	}

	public void SetActivity(TOperateActivity act)
	{
		// Binding the same object again does nothing, so state changes on that object must be
		// shown by calling UpdateState directly, as the window's state handler does.
		if (m_Data == act)
		{
			return;
		}
		// Clears the request flag so a reply still pending for the previous activity cannot block
		// the new one.
		m_isRequesting = false;
		m_Data = act;
        UpdateInfor();
        UpdateState();
	}


	/// <summary>
	/// 奖励 Click
	/// </summary>
	private void Reward_Click(GameObject btnGo)
	{
		if (m_Data == null)
			return;

		int index = -1;

		// The clicked block is found by GameObject identity; block k shows rewards[k], so its
		// index is also the reward index.
		for(int i=0;i<m_RewardBlocks.Length;i++)
		{
			if(m_RewardBlocks[i].gameObject== btnGo)
			{
				index = i;
				break;
			}
		}

		if (index == -1)
			return;

		// The reward is handed over through a static field, which must be set before the window
		// jump.
		RewardInfoWindow.s_Reward = m_Data.rewards[index];
		WindowActor.s_System.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null);
	}

	private void ActDo_Click(GameObject btn)
	{
		// A claim is sent only for a task in the complish state with no request already pending.
		if (m_isRequesting || m_Data==null || m_Data.state != TaskState.complish)
		{
			return;
		}

		m_isRequesting = true;
		CSGetOAReward req = PacketDistributed.CreatePacket(MessageID.CSGetOAReward) as CSGetOAReward;
		req.id = m_Data.id;
		
		// The reply goes to GetRewardReturn, which only clears the pending flag and does not
		// change this row's display.
		MainToolkit.s_Instance.Request(req, MessageID.SCGetOAReward, GetRewardReturn);
	}

	private void GetRewardReturn(int mid, object pbPacket)
	{
		m_isRequesting = false;
	}
}


/// <summary>
/// Tab indices in m_ActiveToggles are 0 for onToggle1, 1 for onToggle2 and 2 for onToggle3; m_BtnA,
/// m_BtnB and m_BtnC are set together with indices 0, 1 and 2.
/// </summary>
public class NationalDayWindow : WindowActor
{
	public const string s_WindowName = "NationalDayWindow";

	public override string WindowName { get { return s_WindowName; } }
	/// <summary>
	/// 活动规则
	/// </summary>
	public UIToggle m_BtnA = null;
    /// <summary>
    /// 排行榜规则
    /// </summary>
    public UIToggle m_BtnB = null;
    /// <summary>
    /// 许愿池规则
    /// </summary>
    public UIToggle m_BtnC = null;

	/// <summary> 领取标记表情 allBlackSprite</summary>
	public ButtonAgent[] m_ActiveToggles;

    public UILabel m_LeftTime;

	/// <summary> 规则1 左侧：显示活动时间</summary>
	public RealTimeGrid m_Grid_W_Activity;
	public GameObject m_W_Activity;
	/// <summary>规则2左侧：显示规则</summary>
	public RealTimeGrid m_Grid_W_Ranking;
	public GameObject m_W_Ranking;
	/// <summary>规则3左侧：显示活动时间</summary>
	public GameObject m_W_Rule;

	public GameObject m_W_RankingMyInfo;

	/// <summary>活动说明说明TABLE </summary>
	public ButtonAgent m_BtnLeftRu_Activity;
	/// <summary>排行榜介绍 TABLE</summary>
	public ButtonAgent m_BtnLeftRu_Ranking;


    /// <summary> 个人排名 </summary>
    public UILabel m_selfRank;
    /// <summary> 当前排名背景框 </summary>
    public UISprite m_flags;
    /// <summary> 活动时间 </summary>
    public UILabel m_flagFont;
    /// <summary> 当前排名RANK </summary>
    public UILabel m_FrontRank;
    /// <summary> 我的信息 头像背景框 </summary>
    public UISprite m_roleFlag;
    /// <summary> 我的信息 等级 </summary>
    public UILabel m_rolelevel;

	/// <summary> 我的信息 名字 </summary>
	public UILabel m_roleName;
	/// <summary> 我的信息 公会名字 </summary>
	public UILabel m_roleGuildName;
	/// <summary> 我的信息HP战力 </summary>
	public UILabel m_roleHp;

	public GameObject mask_dispearForRank;
    
	//仅能选择一个显示
	private bool[] m_Btn3IsClicking=new bool[3];

	/// <summary>
	/// Replaced by InitTaskItem; OnActivityStateChanged ignores events while this list is empty.
	/// </summary>
	private List<TOperateActivity> m_AllActivity = new List<TOperateActivity>();

    //排行榜第几页
	int m_nowPage = -1;
	//请求排行榜间隔时间
	float m_rankReqInterval = NetworkManager.s_Instance.m_RequestInterval;
	//排行榜前几名
	int nBeginRank;

	/// <summary>
	/// Grid ID of the loading row; 0 means there is none. InitRankerTable sets it, and ClearData
	/// and onGetRankList reset it.
	/// </summary>
	private uint m_LoadGridID;
	/// <summary>
	/// Grid ID of the "next" row added when more ranking pages may follow; selecting that row loads
	/// the next page. 0 means there is none.
	/// </summary>
	private uint m_NextPageID;

	private RankManager.Ranker m_SelfRanker; //上一次请求的自己的名次

	/// <summary>
	/// Gates the rule buttons and every ranking request.
	/// </summary>
	private bool m_isActiveStart = false;
	/// <summary>
	/// Set only in the last branch of CheckActiveTimeRange; while true, onRule2_Click shows message
	/// 408 and does nothing else.
	/// </summary>
	private bool isFirst;
    /// <summary>
    /// 储存是不是第一次打开许愿池界面 第一次打开规则2（用户名）是灰色 显示的是规则一 存在打开的规则是几·  用于上次打开许愿池 当前打开许愿池是默认打开哪个界面 1显示活动时间 2展示排行
    /// </summary>
	public static string IsActiveToggle{
		get{
			// The key combines server ID and role ID, so each role on each server keeps its own
			// flag, for example "3.1001.isFirstOpen".
			string key=string.Format("{0}.{1}.isFirstOpen",PlayerManager.GetInstance().m_ServerID,PlayerManager.GetInstance().m_RoleID);
			return key;}
	}


	protected override void Start ()
	{
		base.Start();
        // The label is dictionary text 121037 followed by task value "HS_58"; onTaskDataChanged
        // rebuilds it whenever that value changes.
        m_LeftTime.text= Strings.LookUpDictionary(121037)+ TaskDataProvider.s_instance.GetValue("HS_58");

		TaskDataProvider.s_instance.AddDataChangeCallback("HS_58",onTaskDataChanged);
		// Listens for event 4 on the group event; OnDestroy must remove it with the same ID.
		OperateActivityManager.s_Instance.groupEvent.AddEventListener(OnActivityStateChanged, 4);


		// Must run before CheckActiveTimeRange, because that method calls DoBtnClick on the
		// toggles, whose listeners are set here.
		InitUIEvent();

		// 是否有活动在进行 分别显示不同的按钮选中
		OperateActivityGroup curActivityGroup = OperateActivityManager.s_Instance.FindGroup(200); 
		if (curActivityGroup == null)
		{
			LogManager.GetInstance().LogError("错误：活动组没有找到");
			// Without group 200 the window logs an error, jumps away and skips the tab selection.
			WindowActor.s_System.JumpToWindow(WindowName, WindowActor.JumpType.forback, null);
			return;
		}
		else
		{
			CheckActiveTimeRange(curActivityGroup); 
		}
	}

	/// <summary>
	/// 检查活动开启时间
	/// </summary>
	/// <param name="_activiyGroup"></param>
	private void CheckActiveTimeRange(OperateActivityGroup _activiyGroup)
	{
		DateTime serverTime = MoDateUtil.ServerTime;

		DateTime startTime, endTime, startAndEndTime;
		TimeRange timeRange = _activiyGroup.timeRange;
		// The range's overall start; HasFirstTimeRange then gives the current sub-range's start
		// and end for this server time.
		startAndEndTime = timeRange.start;
		_activiyGroup.timeRange.HasFirstTimeRange(serverTime, out startTime, out endTime);


        // Both times go into the "{0} —— {1}" text with DateTime's default formatting, then into
        // dictionary format 121038.
        m_flagFont.text = string.Format(Strings.LookUpDictionary(121038),string.Format("{0} —— {1}", startTime, endTime));

		// Before the overall start nothing is selected and the window stays inactive.
		if (serverTime < startAndEndTime)
		{
			m_isActiveStart = false;
			LogManager.GetInstance().LogError("错误： 活动还没开启 进来干毛");
		}
		else if (serverTime < startTime)
		{
			m_ActiveToggles[2].DoBtnClick();
			m_ActiveToggles[0].IsDisable=false;
			m_ActiveToggles[1].IsDisable=false;

			m_BtnC.value = true;
			m_isActiveStart = false;
			RecordManager.s_Instance.playerDeviceDatas.SetBoolean(IsActiveToggle, true);
        }
		else if(serverTime > startTime && serverTime < endTime)
		{
			// Inside the sub-range, the first opening shows the rule tab and stores the flag;
			// later openings show tab 0.
			if (RecordManager.s_Instance.playerDeviceDatas.GetBoolean(IsActiveToggle, false))
			{
				m_ActiveToggles[0].DoBtnClick();
				m_BtnA.value = true;
			}else
			{
				m_ActiveToggles[2].DoBtnClick();
				m_BtnC.value = true;

				RecordManager.s_Instance.playerDeviceDatas.SetBoolean(IsActiveToggle, true);
			}

			m_isActiveStart = true;
		}
		else
		{
			// Reached after the end, and also when the server time exactly equals startTime or
			// endTime, because the comparisons above are strict. The device flag is deleted here.
			m_ActiveToggles[0].DoBtnClick();
			m_ActiveToggles[1].IsDisable=false;

			m_BtnA.value = true;
			m_isActiveStart = true;
			isFirst = true;
			RecordManager.s_Instance.playerDeviceDatas.DeleteKey(IsActiveToggle);
		}
	}

	private void onTaskDataChanged(string key, object oldValue, object newValue)
	{
		m_LeftTime.text= Strings.LookUpDictionary(121037)+TaskDataProvider.s_instance.GetValue("HS_58");
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy();
		OperateActivityManager.s_Instance.groupEvent.RemoveEventListener(OnActivityStateChanged, 4);
		TaskDataProvider.s_instance.RemoveDataChangeCallback("HS_58", onTaskDataChanged);
	}

	/// <summary>
	/// UI控件初始化相关回调
	/// </summary>
	private void InitUIEvent()
	{
		for (int i=0;i<m_ActiveToggles.Length;i++)
		{
			m_ActiveToggles[i].m_ClickListener = onToggleChanged;
		}

		m_Grid_W_Ranking.m_selectDelegate =OnItemSelect;

		m_Grid_W_Ranking.SetDefaultCompare(true);
		m_Grid_W_Activity.SetDefaultCompare(true);

		m_BtnLeftRu_Activity.m_ClickListener = onRule1_Click;

		m_BtnLeftRu_Ranking.m_ClickListener = onRule2_Click;


	}

    //2
	private void onRule2_Click(GameObject btn)
    {
		// When isFirst is set, this button only shows message 408.
		if (isFirst)
			{
				MsgCenter.ShowMessage(408);
			return;
			}


		if (m_isActiveStart)
		{
			m_ActiveToggles[1].DoBtnClick();
            m_BtnB.value = true;
        }
		else
		{
            MsgCenter.ShowMessage(377);
        }
        
    }
    //1
	private void onRule1_Click(GameObject btn)
	{
		if (m_isActiveStart)
		{
			m_ActiveToggles[0].DoBtnClick();
            m_BtnA.value = true;
        }
		else
		{
            MsgCenter.ShowMessage(377);
        }
        
	}

    /// <summary>
    /// 规则分支
    /// </summary>
    /// <param name="btn"></param>
	private void onToggleChanged(GameObject btn)
	{
		for (int i=0;i<m_ActiveToggles.Length;i++)
		{
			// Buttons are matched by transform identity, and the loop stops at the first match.
			if (btn.gameObject.transform == m_ActiveToggles[i].gameObject.transform)
			{
				int type= i;
				switch (type)
				{
				case 0:
					onToggle1();
					break;
				case 1:
					onToggle2();
				break;
				case 2:
					onToggle3();
					break;
				default:
					break;
				}
				break;
			}
		}

	}

	/// <summary>
	/// 控制选项tag
	/// </summary>
	/// <param name="index"></param>
	private void ChangedBtnClicking(int index)
	{
		// Makes exactly one flag true for 0 to 2; any other index leaves the flags unchanged.
		int type= index;
		switch (type)
		{
		case 0:
			m_Btn3IsClicking[0]=true;
			m_Btn3IsClicking[1]=false;
			m_Btn3IsClicking[2]=false;
			break;
		case 1:
			m_Btn3IsClicking[0]=false;
			m_Btn3IsClicking[1]=true;
			m_Btn3IsClicking[2]=false;
			break;
		case 2:
			m_Btn3IsClicking[0]=false;
			m_Btn3IsClicking[1]=false;
			m_Btn3IsClicking[2]=true;
			break;
		default:
			break;
		}
	}
    //3
	private void onToggle3()
	{
		// A repeat click on the tab already showing does nothing.
		if (m_Btn3IsClicking[2])return;


		ChangedBtnClicking(2);

		// Type 2 clears both grids.
		ClearRealtimeData(2);

		m_W_Activity.gameObject.SetActive(false);
		m_W_Ranking.gameObject.SetActive(false);
		m_W_Rule.gameObject.SetActive(true);

		// Resets the page counter, so the next ranking request asks for page 0.
		m_nowPage = -1;
	}
    //2
	private void onToggle2()
	{
		if (m_Btn3IsClicking[1])return;

		ChangedBtnClicking(1);

		// Clears the ranking grid, then fills the activity grid through InitTaskItem.
		ClearRealtimeData(0);

		m_W_Activity.gameObject.SetActive(false);
		m_W_Ranking.gameObject.SetActive(true);
		m_W_Rule.gameObject.SetActive(false);

		m_nowPage = -1;
		InitTaskItem();
	}
    //1
	private void onToggle1()
	{
		if (m_Btn3IsClicking[0])return;

		ChangedBtnClicking(0);
		// Clears the activity grid and adds the loading row to the ranking grid; unlike the other
		// two handlers, it keeps m_nowPage as it is.
		ClearRealtimeData(1);

		m_W_Activity.gameObject.SetActive(true);
		m_W_Ranking.gameObject.SetActive(false);
		m_W_Rule.gameObject.SetActive(false);

		InitRankerTable();
	}


	/// <summary>
	/// 初始化任务项
	/// </summary>
    private void InitTaskItem()
    {
		m_AllActivity = OperateActivityManager.s_Instance.FindActivities(new OperActFilterByGroup(200, false));

        for (int i = 0; i < m_AllActivity.Count; i++)
        {
            var data = m_AllActivity[i];
            // Sort score: a doing task uses its completeValue, a complish task uses 0, and any
            // other state uses int.MaxValue. For example, doing with completeValue 3 gives 3, and
            // done gives int.MaxValue. OnActivityStateChanged uses the same 0 and int.MaxValue
            // values.
            int score = (data.state == TaskState.doing ? data.completeValue : (data.state == TaskState.complish ? 0 : int.MaxValue));
            // The key "taskItem"+id is what OnActivityStateChanged uses to find the row; the last
            // entry of m_Originals is the row template.
            m_Grid_W_Activity.AddItem("taskItem"+data.id, data, score, SetTaskData, ClearTaskData, m_Grid_W_Activity.m_Originals.Count - 1, true, false);
        }

        m_Grid_W_Activity.Reposition();
    }

    private void ClearTaskData(uint id, int index, GridItem item, object data, bool arg5)
    {
    }

    private void SetTaskData(uint itemID, int index, GridItem item, object obj, bool arg5)
    {
		var data = obj as TOperateActivity;
		NationalDayTaskItem taskItem = item as NationalDayTaskItem;
        // Rows that are not task items are left untouched.
        if (!taskItem)
        {
            return;
        }

        taskItem.SetActivity(data);
    }

	/// <summary>
	/// OA状态改变
	/// </summary>
	private void OnActivityStateChanged(int evtID, object sender, params object[] prams)
	{
		if (m_AllActivity == null || m_AllActivity.Count == 0)
			return;

		TOperateActivity data = sender as TOperateActivity;
		// The row is looked up by the same key InitTaskItem used; a negative index means it is not
		// shown.
		int index = m_Grid_W_Activity.FindActiveIndex("taskItem" + data.id);
		if (index >= 0)
		{
			var item = m_Grid_W_Activity.GetItem(index) as NationalDayTaskItem;
            if (item)
            {
                item.UpdateState();
            }

			// Only complish and done change the sort score, so every other state stops after the
			// label refresh.
			if (data.state != TaskState.complish && data.state != TaskState.done)
				return;

			m_Grid_W_Activity.UpdateItemByData(item.GetActivity(), data.state == TaskState.complish ? 0 : int.MaxValue);
		}
	}

	private void InitRankerTable()
	{
		// The loading row has no data and score 0; SetRanker recognises it by its ID and hooks up
		// its refresh.
		m_LoadGridID=m_Grid_W_Ranking.AddItem("loadItem", null, 0, SetRanker, ClearData, m_Grid_W_Ranking.m_Originals.Count - 1, true, false);
		m_Grid_W_Ranking.Reposition();
	}

	private void ClearData(uint id, int index, GridItem item, object data, bool isRemoving)
	{
		LoadGridItem loadItem = item as LoadGridItem;
		if (loadItem)
			loadItem.onRefresh = null;
		// This handler serves both the loading row and the ranker rows, and resets m_LoadGridID
		// whichever row is cleared.
		m_LoadGridID = 0;
	}

	/// <summary>
	/// 当列表显示紧松状态 列表顶端会变动
	/// </summary>
	/// <param name="mask"></param>
	private void OnItemSelect(GameObject mask)
	{
		//显示界面紧致则 去除掉下一页ID
		if (m_Grid_W_Ranking.GetItemInfo (m_Grid_W_Ranking.m_selectID).itemID == m_NextPageID) 
		{
			// Selecting the "next" row removes it and loads the following page.
			m_Grid_W_Ranking.RemoveItemByID (m_NextPageID);
			m_NextPageID = 0;
			GetNationalDayRankList ();
		}
	}

	private void SetRanker(uint itemID, int index, GridItem item, object obj, bool arg5)
	{
		if (itemID == m_LoadGridID)
		{
			LoadGridItem loadItem = item as LoadGridItem;
			if ((bool)loadItem)
			{
				// The loading row's refresh triggers a page request, and its timer length becomes
				// the request interval.
				loadItem.onRefresh = DoRefresh;
                m_rankReqInterval = loadItem.Timer.allTime;
			}
			return;
		}

		RankManager.Ranker ranker = obj as RankManager.Ranker;
		NationalDayItem rankItem = item as NationalDayItem;
        if (!rankItem)
        {
            return;
        }

		int ranking = ranker.GetRank(RankMethod.nationalDay_rank);
		rankItem.SetRanker(ranker, ranking);
	}

	private void DoRefresh()
	{
		GetNationalDayRankList();
	}

	/// <summary>
	/// 获取每日排行榜
	/// </summary>
	private void GetNationalDayRankList()
	{
		// Requests page m_nowPage + 1, so the initial -1 gives page 0; nothing is sent before the
		// activity starts.
		if(m_isActiveStart)//开放
			RankManager.s_Instance.GetRankList(RankMethod.nationalDay_rank, m_nowPage + 1, true, onGetRankList, m_rankReqInterval, TimeoutCallback);
	}

	/// <summary>
	/// 获取多个排名
	/// </summary>
	/// <param name="page"></param>
	private void onGetRankList(RankManager.RankListPage page)
	{

		// Ignores replies for other ranking methods, which arrive when another list was requested
		// meanwhile.
		if (page.mRankMethod != RankMethod.nationalDay_rank) return; //已经切换

		nBeginRank = page.nRankBegin;

		// An empty page hides the self row and keeps the loading row and page counter as they are.
		if (page.mCount == 0) 
		{
			m_W_RankingMyInfo.SetActive (false);
			return;
		}
			

        
		m_Grid_W_Ranking.RemoveItemByID(m_LoadGridID);
		m_LoadGridID=0;
		for (int i=0;i<page.mCount; i++)
		{
			RankManager.Ranker ranker=page[i];

			// When mAttachUInt is 0, rows are appended and the grid is repositioned after each
			// one; otherwise the "next" row is removed and rows are inserted. Both use the
			// second-to-last template.
			if (page.mAttachUInt ==0)
            {
				int rank =ranker.GetRank(RankMethod.nationalDay_rank);
				m_Grid_W_Ranking.AddItem("r"+rank, ranker, rank, SetRanker, ClearData, m_Grid_W_Ranking.m_Originals.Count - 2, true, false);
				m_Grid_W_Ranking.Reposition();
            }
            else
            {
				m_Grid_W_Ranking.RemoveItemByID(m_NextPageID);
				m_NextPageID=0;
				int rank =ranker.GetRank(RankMethod.nationalDay_rank);
				m_Grid_W_Ranking.InsertItem("r"+rank, ranker, rank, SetRanker, ClearData, m_Grid_W_Ranking.m_Originals.Count - 2, true, false);
            }
		}

		InitMySelfInfo();
		m_nowPage++;

		// The "next" row gets score int.MaxValue and the third-to-last template; it is added only
		// when mAttachUInt is less than mCount - 1.
		if (page.mAttachUInt < page.mCount - 1)
		{
			m_NextPageID = m_Grid_W_Ranking.InsertItem("next", null, int.MaxValue, null, null, m_Grid_W_Ranking.m_Originals.Count - 3, true, true);
		}
		
		// Forces a full garbage collection after every page.
		System.GC.Collect();
	}

	/// <summary>
	/// 设置自己这一行
	/// </summary>
	private void InitMySelfInfo()
	{
		m_SelfRanker = RankManager.s_Instance.m_mySelfRanker;
		int myRank = m_SelfRanker.GetRank(RankMethod.nationalDay_rank);
		
		{
			// A rank of 0 means not ranked: the info row is hidden and the mask shown.
			m_W_RankingMyInfo.SetActive(myRank != 0);
			
			if (myRank == 0)
			{
                mask_dispearForRank.gameObject.SetActive(true);
				return;
			}
			int beginRank=nBeginRank;
			// Ranks within nBeginRank use the ranker's own fields, and higher ranks use the
			// current player's data. With nBeginRank 50, rank 12 reads the ranker and rank 80
			// reads the player.
			int _roleLevel = (int)((myRank <= beginRank) ? (MyInt)m_SelfRanker.mLevel : PlayerManager.GetInstance().mLevel);
			int _hp = (myRank <= beginRank) ? m_SelfRanker.mHP : PlayerManager.GetInstance().m_HP;
			string _img = (myRank <= beginRank) ? m_SelfRanker.mIcon : PlayerManager.GetInstance().m_Icon;
			string _roleName = (myRank <= beginRank) ? m_SelfRanker.mName : PlayerManager.GetInstance().m_Name;
            ElviTix.Sociaty.SociatyGang sociaty = ElviTix.Sociaty.SociatyManager.s_Instance.m_MyJoinedSociaty;
            string _guildName = (myRank <= beginRank) ? m_SelfRanker.mGangName : (sociaty != null ? sociaty.m_Name : null);
			//战力隐藏
			mask_dispearForRank.gameObject.SetActive(false);

            // Ranks 1 to 3 show the sprites "Charts.1" to "Charts.3"; higher ranks show the number
            // as text.
            if (myRank > 3)
            {
                m_FrontRank.gameObject.SetActive(true);
                m_flags.gameObject.SetActive(false);
                m_FrontRank.text = myRank.ToString();
            }
            else
            {
                m_FrontRank.gameObject.SetActive(false);
                m_flags.gameObject.SetActive(true);
                GHelper.setSprite(m_flags, "Charts." + myRank);
            }
            

            
            // The level reaches format 240133 only through the declared "Player_LV" parameter,
            // since the call passes no arguments.
            UIParamsPool.s_Instance.Declare("Player_LV", _roleLevel);
            m_rolelevel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133), new object[0]);

            m_roleName.text = _roleName;
            m_selfRank.text = m_SelfRanker.mRankingPoint.ToString();
            m_roleHp.text = m_SelfRanker.mHPDesc;
            m_roleGuildName.text = _guildName;
            // An empty or null guild name shows dictionary text 240632 instead.
            if (string.IsNullOrEmpty(_guildName))
            {
                m_roleGuildName.text = Strings.LookUpDictionary(240632);
            }
            else
            {
                m_roleGuildName.text = _guildName;
            }


            GHelper.setSprite(m_roleFlag, _img);
            

		}
	}

	private void TimeoutCallback(RankMethod method, int errCode)
	{
	}

    /// <summary>
    /// 条件分支 对应排行榜的几个列表
    /// </summary>
    /// <param name="type"></param>
	private void ClearRealtimeData(int type)
	{
        int _type = type;
        // 0 clears the ranking grid, 1 the activity grid and 2 both; other values do nothing.
        switch (_type)
        {
            case 0:
                m_Grid_W_Ranking.Clear();
                break;
            case 1:
                m_Grid_W_Activity.Clear();
                break;
            case 2:
                {
                    m_Grid_W_Ranking.Clear();
                    m_Grid_W_Activity.Clear();
                }
                break;
            default:
                break;
        }

	}

	/// <summary>
	/// 是否有可以领取的活动
	/// </summary>
	/// <returns></returns>
	public static bool CheckTipsValue()
	{
		OperateActivityGroup curActivityGroup = OperateActivityManager.s_Instance.FindGroup(200);
		List<TOperateActivity> allActivity = new List<TOperateActivity>();
		// Static, so it can be called without an open window. It returns true as soon as any
		// group-200 activity is in the complish state.
		allActivity = OperateActivityManager.s_Instance.FindActivities(new OperActFilterByGroup(200, false));
		for (int i = 0; i < allActivity.Count; i++)
        {
            if (allActivity[i].state == TaskState.complish)
            {
                return true;
            }
        }

        return false;
	}
}
