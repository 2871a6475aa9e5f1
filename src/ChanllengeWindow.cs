/*
 * Shows achievement tasks in a tab grid, with one tab per task type, and a real-time grid of task
 * rows filtered to the selected type. StartProcess wires the reward tween, registers callbacks
 * that OnDestroy removes, fills both grids over several frames and may focus a task stored under
 * "FocusAch". Clicking a row toggles an expanded detail item tracked by m_InstID. State changes
 * are queued and applied one per LateUpdate. Reward claims run one at a time before reward copies
 * animate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.CommonData;
using ElviTix.Common;
using ElviTix;

public class ChanllengeWindow : WindowActor
{
    public const string NAME = "ChanllengeWindow";

    public GridSupport m_TypeGrid;
    public RealTimeGrid m_AchGrid;
    public UILabel m_TxtAchNum;

    public TweenCtrl m_RewardCopyCtrl;
    public RewardItem[] m_RewardCopy;

    /// <summary>
    /// Tasks in the waiting, doing, complish or done states, fetched once; later changes come
    /// through OnTaskStateChanged.
    /// </summary>
    private List<BaseTask> m_TaskList;

    public override string WindowName
    {
        get
        {
            return NAME;
        }
    }

    protected override void Start()
    {
        StartCoroutine(StartProcess());
    }
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		TaskDataProvider.Ins.RemoveDataChangeCallback(OnDataChanged);
		TaskManager.Instance.RemoveTaskRefreshCallback(OnTaskStateChanged);
        
        MsgCenter.InterruptNTF(null);
	}

	IEnumerator StartProcess()
	{
		base.Start();

		if (m_RewardCopyCtrl != null)
		    m_RewardCopyCtrl.m_CompleteAction = OnRewardEffectOver;
		for (int fI = 0; fI < m_RewardCopy.Length; ++fI)
		{
			if (m_RewardCopy[fI] != null)
			{
				m_RewardCopy[fI].gameObject.SetActive (false);
					m_RewardCopy[fI].m_CanClick = true;
			}
		}

		TaskManager.Instance.AddTaskRefreshCallback(OnTaskStateChanged);
		TaskDataProvider.Ins.AddDataChangeCallback(OnDataChanged);
		
		string str = Strings.LookUpDictionary(240267);
		
		UIParamsPool.Ins.Declare("achPointNum", PlayerManager.GetInstance().PlayerAchieve);
		m_TxtAchNum.text = Strings.DefaultComplateStr(str);

		Filter<BaseTask> achFilter = new AchievementFilter();
		m_TaskList = TaskManager.Instance.GetTaskQueue(new TaskState[] { TaskState.waitting, TaskState.doing, TaskState.complish, TaskState.done }, new Filter<BaseTask>[] { achFilter });
		// AchFilter passes only tasks whose type1 equals Type. Type starts at -1, the same as
		// m_LastType, until TypeGrid_Selected sets the selected tab's type.
		TaskFilter = new AchFilter("Ach.Filter");
		TaskFilter.Type = -1;
		TaskFilter.IsEnabled = true;
		m_AchGrid.SetFilter(TaskFilter);
		yield return null;

		m_TypeGrid.onItemSelected = TypeGrid_Selected;
		m_AchGrid.onItemClick = AchGrid_Selected;
		
		// HashSet.Add returns false for a type already seen, so each type's tab is built once.
		// Every task still gets its own row, named from "a" and its id and keyed by SortIndex.
		HashSet<int> hitTypes = new HashSet<int>();
		for(int i = 0;i < m_TaskList.Count;++i)
		{
			BaseTask task = m_TaskList[i];

			if (hitTypes.Add (task.config.type1))
				UpdateTypeItem(task.config.type1);
			
			string itemName = MainToolkit.NameAs(new object[]{"a",task.config.taskId});
			m_AchGrid.AddItem(itemName,task,SortIndex(task),SetItemData,ClearItemData,0,true,false);
		}
        m_TypeGrid.Reposition(false, new GridSupport.DefaultCompare(), true, false);
		yield return null;
		
		// A positive FocusAch id selects that task's tab, waits for the row grid, scrolls to the
		// row and opens its detail. It then waits for the selection to land, so m_TaskShortInfo
		// points at that row for later clicks.
		int taskId = UIStat.Instance.GetValue<int>("FocusAch");
		if (taskId > 0)
		{
			BaseTask task = TaskManager.Instance.FindTaskByID(taskId);
            if (SelectTypeGroup(task.config.type1))
            {
                while (m_AchGrid.isActive == false)
                    yield return null;

                int index = m_AchGrid.FindActiveDataIndex(task);
		        m_AchGrid.SpringItemToVisible(index, 10);
		        m_AchGrid.SelectLater(index);

		        PopupDetail(task, index);

                while (m_AchGrid.ActiveIndex != index || m_AchGrid.isActive == false)
                    yield return null;

                m_TaskShortInfo = m_AchGrid.GetSelectedComponent<TaskShortInfo>();
            }
            else
            {
                taskId = 0;
                m_TypeGrid.Select(0);
            }
		}
	    else
	    {
            taskId = 0;
            m_TypeGrid.Select(0);
	    }

		UIStat.Instance.RemoveValue<int>("FocusAch");
		
		if (taskId == 0)
		{
			yield return null;
			m_TypeGrid.TryFillGridVertical(true, 10);
		}
	}

    /// <summary>
    /// Tabs are named with their type number. The search walks down from min(ActiveCount - 1,
    /// type), so it finds a tab only if its index is at most its type. For example, type 2 with
    /// five tabs checks indexes 2, 1 and 0.
    /// </summary>
    private bool SelectTypeGroup (int type)
    {
        int lastIndex = Mathf.Min(m_TypeGrid.ActiveCount - 1, type);
        for (int index = lastIndex; index >= 0; --index)
        {
            GridItem item = m_TypeGrid.GetActiveItem(index);
            if (item.gameObject.name == type.ToString())
            {
                m_TypeGrid.Select(index);
                return true;
            }
        }
        return false;
    }
	
	private GridItem FindTypeItem(int type)
	{
		string name = type.ToString ();
		int lastIndex = Mathf.Min (m_TypeGrid.ActiveCount - 1, type);
		for (int index = lastIndex; index >= 0; --index)
		{
			GridItem item = m_TypeGrid.GetActiveItem (index);
			if (item.gameObject.name == name)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Creates, refreshes or disables the tab for one type. The caption is completed against
	/// TaskDataProvider with the type declared, and its "all" count decides whether tasks remain.
	/// The return value is true when presence should change: with tasks but no tab it tries to add
	/// one and returns true. A tab with no tasks is disabled and returns true. Having both, or
	/// neither, returns false.
	/// </summary>
	private bool UpdateTypeItem (int type)
	{
		TaskDataProvider.Ins.DeclareCustom ("type", type);
		UIParamsPool.Ins.NotDeclare ("type");
		string name = MainToolkit.LookUpDictionary(240006);
		name = Strings.GetComplateString(name, '`', '`', TaskDataProvider.Ins);
		bool hasTask = (int)TaskDataProvider.Ins.GetValue("all") > 0;

		GridItem item = FindTypeItem(type);
        bool hasItem = item;
        if (!item && hasTask)
        {
            item = m_TypeGrid.EnableAnyGridItem(type.ToString());
        }
        if (!item && hasTask)
        {
            item = m_TypeGrid.AddItem(type.ToString());
        }

        if (item)
        {
            TipView[] tips = item.GetComponentsInChildren<TipView>(true);
            for (int i = 0; i < tips.Length; ++i)
            {
                string tipName = Strings.DefaultComplateStr(tips[i].m_TipName);
                tips[i].ChangeName(tipName);
            }
            ButtonAgent agent = item.GetComponent<ButtonAgent>();
            agent.Text = name;
        }

        if (item && !hasTask)
        {
            m_TypeGrid.DisableGridItem(item);
            return true;
        }
        return hasTask ^ hasItem;
	}

    /// <summary>
    /// Binds a task to either kind of row. The item whose id equals m_InstID is the detail; any
    /// other item is a short row that claims rewards on click. A row without the expected component
    /// stays unbound.
    /// </summary>
    private void SetItemData(uint uniqueID, int index, GridItem item, object data, bool isFirstAdd)
	{
		BaseTask t = data as BaseTask;
		if (t == null)
			return;
        TaskDataProvider.Ins.DeclareCustom("type", t.config.type1);
        TaskDataProvider.Ins.DeclareCustom (new TaskVisitor ("task", t));

        if (uniqueID == m_InstID)
        {
            TaskDetailInfo bInfo = item.GetComponent<TaskDetailInfo>();
            if (bInfo == null)
                return;
            
            bInfo.Data = t;
        }
        else
        {
            TaskShortInfo info = item.GetComponent<TaskShortInfo>();
            if (info == null)
                return;

            info.m_Grid = m_AchGrid;
            info.Data = t;
            info.onItemClick = GetTaskReward;
        }
    }

    private void ClearItemData(uint uniqueID, int index, GridItem item, object data, bool isFirstAdd)
	{
	}

    private int m_LastType = -1;
    private void TypeGrid_Selected(int index)
    {
        // The tab's GameObject name is its type number. Reselecting the current type does nothing;
        // a new type closes the detail and re-sorts the rows so the filter applies.
        TaskFilter.Type = int.Parse(m_TypeGrid.SelectedItem.gameObject.name);
        if (m_LastType == TaskFilter.Type)
            return;
        m_LastType = TaskFilter.Type;

        UIToggle toggle = m_TypeGrid.SelectedItem.GetComponent<UIToggle>();
        if (toggle != null && !toggle.value)
            toggle.value = true;

        m_AchGrid.Scroller.scrollView.enabled = true;
        m_AchGrid.RemoveItemByID(m_InstID, true);
        m_AchGrid.SetDefaultCompare(true);
        m_AchGrid.Reposition(true, true);
    }

    /// <summary>
    /// Grid id of the inserted detail item. A value of 0 means none is open, and LateUpdate relies
    /// on that to re-enable scrolling.
    /// </summary>
    private uint m_InstID = 0;
    /// <summary>
    /// With no task given, the detail is opened for the last clicked row. It reuses that row's
    /// SortIndex so it sorts beside the row, and scrolling stays off while it is open.
    /// </summary>
    private void PopupDetail(BaseTask task = null, int focusIndex = -1)
    {
        BaseTask t = task != null ? task : m_TaskShortInfo.Data;
        string itemName = MainToolkit.NameAs(new object[] { "b", t.config.taskId });
        m_InstID = m_AchGrid.InsertItem(itemName, t, SortIndex(t), SetItemData, ClearItemData, 1, false, true);
        m_AchGrid.SpringItemToTop(focusIndex != -1 ? focusIndex : m_AchGrid.ActiveIndex, 10);
        m_AchGrid.Scroller.scrollView.enabled = false;
        TipView.TipCondition condition = TipView.TipManager.GetTipCondition("NewTaskTip");
        if (condition != null)
            condition.TouchThis(t.config.taskId);
    }
    private TaskShortInfo m_TaskShortInfo;
	void AchGrid_Selected(GameObject item)
	{
        m_TaskShortInfo = item.GetComponent<TaskShortInfo>();
        if (m_TaskShortInfo == null || m_TaskShortInfo.Data == null)
            return;

        // Works as a toggle: if no detail was removed, one is opened; otherwise the removal closed
        // it, so scrolling returns and the grid refills.
        if (!m_AchGrid.RemoveItemByID(m_InstID, false))
        {
            PopupDetail();
        }
        else
        {
            m_AchGrid.Scroller.scrollView.enabled = true;
            m_AchGrid.TryFillGridVertical(false, 10);
        }
    }
    
    private LinkedList<BaseTask> m_ChangedTypes = new LinkedList<BaseTask>();
    private void AddChangedTask(BaseTask tsk)
    {
        if (tsk != null && !m_ChangedTypes.Contains(tsk))
            m_ChangedTypes.AddLast(tsk);
    }

    private void OnTaskStateChanged (BaseTask task, TaskState oldState, TaskState newState)
    {
        // Invisible tasks are ignored. An unchanged state only refreshes the row; a real change is
        // queued because it can move the row or add or remove a tab.
        if (task.isVisible == false)
            return;
        if (oldState == newState)
            m_AchGrid.UpdateDataView(task);
        else
            AddChangedTask(task);
    }

	void OnDataChanged(string path, object oldValue, object newValue)
	{
		// Only this data path rebuilds the achievement point text, using the same steps as
		// StartProcess.
		if(path == "R15")
		{
			string str = Strings.LookUpDictionary(240267);
			UIParamsPool.Ins.Declare("achPointNum", PlayerManager.GetInstance().PlayerAchieve);
			m_TxtAchNum.text = Strings.DefaultComplateStr(str);
		}
	}

    
    void LateUpdate()
    {
        // At most one queued task is applied per frame. None is applied while a claim is pending,
        // the reward tween plays or the grid is inactive; once the queue is empty the grid
        // refills. Otherwise scrolling returns when no detail is open.
        if (m_ChangedTypes.Count > 0 && m_hitTask == null && !isPlayRewardEffect && m_AchGrid.isActive)
        {
            BaseTask allItem = m_ChangedTypes.First.Value;
            m_ChangedTypes.RemoveFirst();
            UpdateChangedTask(allItem);

            if (m_ChangedTypes.Count == 0)
            {
                m_AchGrid.TryFillGridVertical(true, 10);
            }
        }
        else if (m_InstID == 0 && !m_AchGrid.Scroller.scrollView.enabled)
            m_AchGrid.Scroller.scrollView.enabled = true;
    }

    private void UpdateChangedTask(BaseTask task)
    {
        bool hasDelete = false;

        // Scrolling stays off while rows move. LateUpdate turns it back on once the queue is empty
        // and m_InstID is 0.
        m_AchGrid.Scroller.scrollView.enabled = false;

        // 移除实例
        if (m_InstID != 0)
        {
            m_AchGrid.RemoveItemByID(m_InstID, false);
            m_InstID = 0;
        }

        // 删除之前 更新当前数据.
        {
            TaskDataProvider.Ins.DeclareCustom(new TaskVisitor("task", task));
            string itemName = MainToolkit.NameAs(new object[]{"a",task.config.taskId});
            m_AchGrid.UpdateItemByName(itemName, SortIndex(task));

            // A changed tab set triggers a re-sort and a clamped selection. For example, selected
            // index 3 with three active tabs becomes 2.
            if (UpdateTypeItem(task.config.type1))
                hasDelete = true;
        }

        {
            if (hasDelete)
            {
                m_TypeGrid.Reposition(false, new GridSupport.DefaultCompare(), false, false);
                if (m_TypeGrid.ActiveCount > 0)
                    m_TypeGrid.Select(Mathf.Clamp(m_TypeGrid.SelectedIndex, 0, m_TypeGrid.ActiveCount - 1));
            }
        }

        {
            if (m_TypeGrid.SelectedIndex < 0)
                m_TypeGrid.Select(0);
        }
    }

    /// <summary>
    /// Packs a sort key: bits 0-14 hold taskId &amp; 32767, bits 15-28 hold 16383 minus sortId %
    /// 10000, and bits 29-30 hold the state (complish 1, doing 2, else 3). For example, a complish
    /// task with sortId 12 and taskId 40 gives 40 | 16371 &lt;&lt; 15 | 1 &lt;&lt; 29 = 1073315880.
    /// A null task gets int.MaxValue.
    /// </summary>
    public static int SortIndex(BaseTask task)
    {
        if (task == null)
            return int.MaxValue;

        int state = task.taskState != TaskState.complish ? (task.taskState != TaskState.doing ? 3 : 2) : 1;
        int order = 16383 - task.config.sortId % 10000;
        int id = task.config.taskId & 32767;
        return id | order << 15 | state << 29;
    }
	
	/// <summary>
	/// Passes a BaseTask only when its type1 equals Type and TaskVisibleFilter accepts it.
	/// </summary>
	private class AchFilter : Filter<object>
	{
		TaskVisibleFilter visbleFilter;
		int type;
		public AchFilter (string name) : base (name)
		{
			visbleFilter = new TaskVisibleFilter(true);
		}
		public int Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}
		public override bool FilterTarget (object target)
		{
			BaseTask task = target as BaseTask;
			if(task == null)
				return false;
			
			if(task.config.type1 != type)
				return false;
			
			return visbleFilter.FilterTarget (task);

		}
	}
	private AchFilter TaskFilter;

 	private bool isPlayRewardEffect
 	{
 		get
 		{
 			return m_RewardCopyCtrl != null && m_RewardCopyCtrl.isPlaying;
 		}
 	}

	void OnRewardEffectOver(TweenCtrl.PlayMode mode, bool invert)
	{
		for (int fI = 0; fI < m_RewardCopy.Length; ++fI)
		{
			if (m_RewardCopy[fI] != null)
				m_RewardCopy[fI].gameObject.SetActive (false);
		}
	}
	
    /// <summary>
    /// The task whose reward request is in flight. While it is set, further claims and LateUpdate's
    /// queue wait; OnGetTaskReward clears it on any result.
    /// </summary>
    BaseTask m_hitTask;
    TaskShortInfo m_hitShortInfo;
	public void GetTaskReward (TaskShortInfo info)
	{
        if (info == null) 
            return;

        BaseTask task = info.Data;
        if (task == null || task.taskState != TaskState.complish || m_hitTask != null)
        { return; }

		m_hitTask = task;
        m_hitShortInfo = info;
        TaskManager.Instance.GetTaskReward(OnGetTaskReward, new BaseTask[] { task });
    }
	
	void OnGetTaskReward(int result,object obj)
	{
        if (result == 0)
        {
            com.elvitix.mo.message.SCGetTaskReward data = obj as com.elvitix.mo.message.SCGetTaskReward;
            // A result of 0 is success. The fly-out plays only if coins were granted and the
            // clicked row still shows the claimed task; each coin or diamond reward then plays its
            // own sound and effect.
            if (data != null && data.taskCoin > 0 && m_hitShortInfo && m_hitShortInfo.Data == m_hitTask)
            {
                PlayRewardEffect(m_hitShortInfo);
            }
            RewardMsgDisplay.ShowRewardMsg();

            foreach (TaskReward br in m_hitTask.taskReward)
            {
                if (br.attType == com.elvitix.mo.message.PlayerAttType.player_coin)
                {
                    AudioSystem.Instance.play(119, GRoot.Instance.CameraTransform, AudioSystem.SwitchType.Fade, null);
                    EffectManager.Instance.play(1094, null, GRoot.Instance.CameraTransform, null, null, 6000);
                }
                else if (br.attType == com.elvitix.mo.message.PlayerAttType.player_diamond)
                {
                    AudioSystem.Instance.play(120, GRoot.Instance.CameraTransform, AudioSystem.SwitchType.Fade, null);
                    EffectManager.Instance.play(1093, null, GRoot.Instance.CameraTransform, null, null, 6000);
                }
            }
            LeveUpWindow.showLevelUp();
        }
        m_hitTask = null;
        m_hitShortInfo = null;
	}

    /// <summary>
    /// Copy fI is shown only when the row has an active reward slot fI; it is moved onto that slot
    /// and given reward fI. The tween starts only if at least one copy is shown.
    /// </summary>
    void PlayRewardEffect(TaskShortInfo shortInfo)
    {
        if (m_RewardCopyCtrl == null || shortInfo == null)
            return;
        int showCount = 0;
        for (int fI = 0; fI < m_RewardCopy.Length; ++fI)
        {
            if (m_RewardCopy[fI] == null)
                continue;
            m_RewardCopy[fI].gameObject.SetActive(fI < shortInfo.m_Reward.Length && shortInfo.m_Reward[fI] != null && shortInfo.m_Reward[fI].gameObject.activeSelf);
            if (m_RewardCopy[fI].gameObject.activeSelf)
            {
                m_RewardCopy[fI].transform.position = shortInfo.m_Reward[fI].transform.position;
                m_RewardCopy[fI].rewardData = shortInfo.Data.taskReward[fI];
                ++showCount;
            }
        }
        if (showCount > 0)
            m_RewardCopyCtrl.Play(new TweenCtrl.PlayMode[1]);
    }


}
