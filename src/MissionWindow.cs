/*
 * Shows daily tasks in a grid that a group toggle filters, plus a milestone progress bar over the
 * process_daily tasks, and claims rewards with a flying-copy animation. StartProcess sets the
 * window up over two frames: first the milestone nodes and the bar, then the grid rows, the
 * filter, the callbacks and the toggle listeners. TaskManager state changes either refresh,
 * re-sort, insert or remove rows for normal and social daily tasks, or animate the bar toward a
 * later milestone. Both claim paths set m_RewardingTask, and OnGetTaskReward clears it, so only
 * one claim is pending at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.game;
using com.game.module.core;
using com.game.manager;
using com.game.module;
using com.game.Public.Confirm2;
using Module.Log;
using com.game.utils;
using com.game.vo;
using System;


using G2U3d;

public class MissionWindow : WindowActor
{
	public const string NAME = "MissionWindow";

	public ButtonAgent m_BtnClose;

	public UIToggle[] m_GroupToggle;

	public RealTimeGrid m_MissionGrid;
	public TweenCtrl m_RewardCopyCtrl;
	public RewardItem[] m_RewardCopy;

	public int m_TaskGroups = 2;

	/// <summary>
	/// Created in StartProcess. Its group picks which rows the grid shows, and any group other than
	/// 0 or 1, including -1, rejects every row.
	/// </summary>
	private MissionFilter m_Filter = null;

	/// <summary>
	/// Bar value for each milestone index, read through ProcessOfIndex.
	/// </summary>
	public float[] m_TaskProcess;
	public int[] m_TaskCount;

	public UILabel m_MissionNum;

	public UISlider m_ProcessBar;
	public ButtonAgent[] m_TaskProcessNode;
	/// <summary>
	/// Milestone tasks sorted by DropID, so node i always shows task i.
	/// </summary>
	private List<BaseTask> m_ProcessTasks = null;
	/// <summary>
	/// The milestone the bar currently shows. CloseToTaskProcess moves it one step at a time.
	/// </summary>
	private int m_ProcessIndex = -1;

	public UILabel m_TaskProcessName;
	public ItemView m_TaskProcessReward;

	public override string qmi {
		get { return NAME; }
	}

	/// <summary>
	/// Scans the whole list and keeps the last match rather than the first, so it returns the
	/// highest index whose State compares at or above doing. It returns -1 when the list is null or
	/// nothing matches.
	/// </summary>
	private int GetTaskProcessIndex()
	{
		if (m_ProcessTasks == null)
			return -1;
		int index = -1;
		for (int i = 0; i < m_ProcessTasks.Count; i++) {
			if (m_ProcessTasks [i].State >= TaskState.doing) {
				index = i;
			}
		}
		return index;
	}

	/// <summary>
	/// With m_TaskProcess {0.3, 0.6}: index -1 gives 0, index 1 gives 0.6, and index 2 or more
	/// gives a full bar of 1.
	/// </summary>
	private float ProcessOfIndex(int index)
	{
		if (index < 0)
			return 0f;
		if (index < m_TaskProcess.Length)
			return m_TaskProcess [index];
		return 1f;
	}

	/// <summary>
	/// The filter group is set before the toggle is turned on, so any OnToggleChanged raised by the
	/// toggle finds the groups already equal and does not reload. Group -1 skips the toggle because
	/// it has no index.
	/// </summary>
	private void LoadTasks(int group)
	{
		this.m_Filter.group = group;
		if (group >= 0 && !this.m_GroupToggle [group].value)
			this.m_GroupToggle [group].value = true;
		this.m_MissionGrid.Reposition (true, true);
	}

	/// <summary>
	/// Takes the first toggle that is on. If none is on, selected stays -1 and LoadTasks(-1) hides
	/// every row.
	/// </summary>
	void OnToggleChanged()
	{
		int selected = -1;
		for (int i = 0; i < m_GroupToggle.Length; i++) {
			if (this.m_GroupToggle [i].value) {
				selected = i;
				break;
			}
		}
		if (selected != this.m_Filter.group) {
			LoadTasks (selected);
		}
	}
	
	/// <summary>
	/// Grid bind callback for each row. It declares "type" and "task" in TaskDataProvider, then
	/// gives the row its grid, its task and GetTaskReward, so the row's reward button claims
	/// through this window.
	/// </summary>
	void SetTaskItem(uint id, int index, GridItem item, object data, bool refresh) {
		BaseTask task = data as BaseTask;
		TaskShortInfo info = item.GetComponent<TaskShortInfo>();
		
		TaskDataProvider.Instance.DeclareCustom("type", task.Data.MissionType);
		TaskDataProvider.Instance.DeclareCustom(new TaskVisitor("task", task));
		
		if (task != null && info) {
			info.m_UITaskGrid = m_MissionGrid;
			info.TaskData = task;
			info.m_OnRewardClick = GetTaskReward;
		}
	}

	protected override void Start ()
	{
		base.Start ();
		// All setup runs as a coroutine so it can wait one frame partway through.
		StartCoroutine (StartProcess ());
	}

	private IEnumerator StartProcess()
	{
		this.m_Filter = new MissionFilter ();
		if (m_RewardCopyCtrl) {
			m_RewardCopyCtrl.onRoundOver = OnEffectOver;
		}
		for (int i = 0; i < m_RewardCopy.Length; i++) {
			if (m_RewardCopy [i]) {
				m_RewardCopy [i].gameObject.SetActive (false);
				m_RewardCopy [i].IsClick = true;
			}
		}

		this.m_BtnClose.onClick = BtnClose_Click;

		this.m_MissionNum.text = TaskDataProvider.Instance.GetValue ("DS_8").ToString ();

		// Milestone tasks are the process_daily tasks in state done, doing or complish.
		this.m_ProcessTasks = TaskManager.inst.GetTaskQueue (new TaskState[] {
			TaskState.done,
			TaskState.doing,
			TaskState.complish
		}, new Filter<BaseTask>[] {
			new TaskGroupFilter(TaskGroup.process_daily)
		});
		m_ProcessTasks.Sort(new PTaskCompare());
		this.m_ProcessIndex = GetTaskProcessIndex ();
		this.m_ProcessBar.value = ProcessOfIndex (m_ProcessIndex);
		// Nodes past the number of milestone tasks are left as they are, and the loop stops there.
		for (int i = 0; i < m_TaskProcessNode.Length; i++) {
			if (i < m_ProcessTasks.Count) {
				BaseTask task = m_ProcessTasks [i];
				this.m_TaskProcessNode [i].Icon = task.Data.icon;
				this.m_TaskProcessNode [i].onClick = ProcessNode_Click;
				this.m_TaskProcessNode [i].IntrCheck = ProcessNode_PreClick;
				UpdateTaskProcessNode (m_TaskProcessNode [i], task);
			} else
				break;
		}
		// Waits one frame between the milestone setup and filling the grid.
		yield return null;
		
		// A row with null data. MissionFilter lets non-task data through in groups 0 and 1, so
		// this row shows in both tabs.
		this.m_MissionGrid.AddItem ("empty", null, 0, null, null, 1, false, true);
		// The grid starts with doing and complish tasks that pass AchievementFilter(false, false).
		// Each row is named by TaskItemName and keyed by TaskSortIndex.
		List<BaseTask> tasks = TaskManager.inst.GetTaskQueue (new TaskState[] {
			TaskState.doing,
			TaskState.complish
		}, new Filter<BaseTask>[] {
			new AchievementFilter(false, false)
		});
		for (int i = 0; i < tasks.Count; i++) {
			this.m_MissionGrid.AddItem (TaskItemName (tasks [i]), tasks [i], TaskSortIndex (tasks [i]), SetTaskItem, null, 0, true, false);
		}
		this.m_MissionGrid.SetFilter (this.m_Filter);
		this.m_MissionGrid.SetDefaultCompare (true);
		this.m_MissionGrid.PressClick = OnTaskItemSelected;

		// Registered only here, and removed in OnDestroy.
		TaskManager.inst.AddTaskRefreshCallback (OnTaskStateChanged);
		TaskDataProvider.Instance.AddDataChangeCallback (OnDataChanged);
		this.m_MissionGrid.BindingMode = RealTimeGrid.AutoBinding.BelongToFilter;
		this.LoadTasks (0);
		// Toggle listeners are added after LoadTasks(0), so the initial selection does not go
		// through OnToggleChanged.
		for (int i = 0; i < m_GroupToggle.Length; i++) {
			this.m_GroupToggle [i].onChange.Add (new EventDelegate (this, "OnToggleChanged"));
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy ();

		TaskManager.inst.RemoveTaskRefreshCallback (OnTaskStateChanged);
		TaskDataProvider.Instance.RemoveDataChangeCallback (OnDataChanged);
		MsgCenter.InterruptNTF (null);
	}

	/// <summary>
	/// Keeps the count label in step with the same DS_8 value that StartProcess read.
	/// </summary>
	private void OnDataChanged(string key, object oldValue, object newValue){
		if (key == "DS_8") {
			this.m_MissionNum.text = newValue.ToString ();
		}
	}

	private void BtnClose_Click(UnityEngine.GameObject button)
	{
		WindowActor.wndMgr.JumpToWindow(null, WindowActor.JumpType.forback, null, null);
	}

	/// <summary>
	/// Null tasks go to the end, and the rest sort by ascending DropID. For example, DropID 3
	/// against 7 gives -4, so 3 comes first.
	/// </summary>
	private class PTaskCompare: IComparer<BaseTask>
	{

		public int Compare(BaseTask x, BaseTask y)
		{
			if (x == null)
				return 1;
			if (y == null)
				return -1;
			return x.Data.DropID - y.Data.DropID;
		}
	}

	/// <summary>
	/// Daily grid tasks: the same state only redraws the row; leaving doing and complish removes
	/// the row; a task already listed is re-sorted; a new task is inserted. Any other task only
	/// recomputes the milestone index, and only a forward move animates the bar.
	/// </summary>
	private void OnTaskStateChanged(BaseTask task, TaskState oldState, TaskState newState)
	{
		if ((task.Group & (TaskGroup.social_daily|TaskGroup.normal_daily)) != TaskGroup.none) {
			if (oldState == newState)
				this.m_MissionGrid.UpdateDataView (task);
			else if (task.State != TaskState.doing && task.State != TaskState.complish) {
				this.m_MissionGrid.RemoveItemByData (task, false);
			} else if (this.m_MissionGrid.HasData(task)) {
				this.m_MissionGrid.UpdateItemByData(task, TaskSortIndex (task));
			} else {
				this.m_MissionGrid.InsertItem(TaskItemName(task), task, TaskSortIndex(task), SetTaskItem, null, 0, false, true);
			}
		} else {
			int index = GetTaskProcessIndex();
			if (index > m_ProcessIndex) {
				// The string forms are used so that StopCoroutine can find and stop an earlier run
				// started by name before the new one begins.
				StopCoroutine ("CloseToTaskProcess");
				StartCoroutine ("CloseToTaskProcess", index);
			}
		}
	}

	/// <summary>
	/// A node is greyed when it has no task or its task is below doing. It spins only when its task
	/// is complish. Otherwise its rotation is reset, so a stopped tween does not leave it tilted.
	/// </summary>
	private void UpdateTaskProcessNode(ButtonAgent node, BaseTask task)
	{
		if (!node)
			return;
		bool locked = (task == null || task.State < TaskState.doing);
		node.m_Icon.grayscale = locked;
		TweenRotation rotation = node.GetComponentInChildren<TweenRotation>();
		if (rotation) {
			rotation.enabled = task != null && task.State == TaskState.complish;
			if(!rotation.enabled)
			{
				rotation.transform.localRotation = Quaternion.identity;
			}
		}
	}

	/// <summary>
	/// Waits one frame, then steps m_ProcessIndex one index at a time toward target. Each step
	/// lerps the bar for about one second, as deltaTime adds up to 1, and then refreshes that node.
	/// For example, from 0 to target 2 it animates to ProcessOfIndex(1) and updates node 1, then
	/// does the same for index 2.
	/// </summary>
	private IEnumerator CloseToTaskProcess(int target)
	{
		int next;
		float to, from, time;
		BaseTask task;
		yield return null;
		while (target != this.m_ProcessIndex) {
			next = target <= this.m_ProcessIndex ? this.m_ProcessIndex - 1 : this.m_ProcessIndex + 1;
			to = ProcessOfIndex (next);
			from = this.m_ProcessBar.value;
			time = 0.0f;
			while (time < 1f) {
				time += Time.deltaTime;
				this.m_ProcessBar.value = Mathf.Lerp(from, to, time);
				yield return null;
			}
			this.m_ProcessIndex = next;
			if (next < m_TaskProcessNode.Length) {
				// A node with no matching milestone task gets null, which greys it.
				task = this.m_ProcessTasks == null || this.m_ProcessTasks.Count <= next ? null : this.m_ProcessTasks [next];
				UpdateTaskProcessNode (this.m_TaskProcessNode [next], task);
			}
		}
	}

	/// <summary>
	/// State rank is 1 for complish, 2 for doing and 3 otherwise. Order is inverted as 9999 - Order
	/// % 10000, so Order 5 gives 9994 and a higher Order gives a smaller number. These parts go to
	/// MainToolkit.NameAs with DropID and suffix "A", or "B" when alternate is set.
	/// </summary>
	private string TaskItemName(BaseTask task, bool alternate=false)
	{
		int state = task.State == TaskState.complish ? 1 : (task.State == TaskState.doing ? 2 : 3 );
		int order = 9999 - (task.Data.Order % 10000);
		string name = MainToolkit.NameAs(state, order, task.Data.DropID, alternate ? "B" : "A");
		return name;
	}

	private int TaskSortIndex(BaseTask task)
	{
		// A null task gets the largest possible key.
		if (task == null)
			return int.MaxValue;
		int state = task.State == TaskState.complish ? 1 : (task.State == TaskState.doing ? 2 : 3 );
		// Order is taken modulo 10000, so 16383 - order stays within 6384..16383 and fits the 14
		// bits left for it; a higher Order sorts earlier.
		int order = 16383 - (task.Data.Order % 10000);
		// Masking keeps even a negative DropID, or one above 32767, inside bits 0-14 so it cannot
		// spill into the order bits.
		int id = task.Data.DropID & 0x7fff;
		// Packs the sort key into one int: bits 0-14 hold the low 15 bits of the id, bits 15-28
		// the inverted order, bits 29-30 the state (1 complish, 2 doing, 3 other). Example: state
		// 2, Order 5, id 40 gives 40 | (16378 << 15) | (2 << 29). State 3 still fits below the sign
		// bit.
		return id | (order << 15) | state << 29;
	}

	/// <summary>
	/// Returns a row's TaskShortInfo only when the task is among the grid's active data, and null
	/// otherwise.
	/// </summary>
	private TaskShortInfo FindTaskVisual(BaseTask task)
	{
		if (task == null)
			return null;
		int index = m_MissionGrid.FindActiveDataIndex(task);
		if (index >= 0)
			return m_MissionGrid.GetItemComponent<TaskShortInfo> (index);
		return null;
	}

	/// <summary>
	/// Pressing a row acts like clicking its reward button, which leads to GetTaskReward through
	/// the row's callback.
	/// </summary>
	private void OnTaskItemSelected(UnityEngine.GameObject item)
	{
		if (!this.m_MissionGrid.selectItem)
			return;
		this.m_SelectedInfo = this.m_MissionGrid.selectItem.GetComponent<TaskShortInfo> ();
		if (this.m_SelectedInfo && this.m_SelectedInfo.m_BtnReward) {
			ButtonAgent.ClickButton(this.m_SelectedInfo.m_BtnReward.gameObject);
		}
	}

	private TaskShortInfo m_SelectedInfo;

	/// <summary>
	/// Ignored while the reward copies are animating, when the task is not complish, or when
	/// another claim is pending. The row is kept so the reply can check that it still shows this
	/// task.
	/// </summary>
	public void GetTaskReward(TaskShortInfo info)
	{
		if (!info || IsEffectPlaying)
			return;
		BaseTask task = info.TaskData;
		if (task == null || task.State != TaskState.complish || this.m_RewardingTask != null)
			return;
		this.m_RewardingTask = task;
		this.m_RewardingInfo = info;
		TaskManager.inst.GetTaskReward(OnGetTaskReward, task);
	}

	private BaseTask m_RewardingTask = null;

	private TaskShortInfo m_RewardingInfo = null;
	/// <summary>
	/// Success is code 0. Pending state is cleared whatever the code, so a failed claim can be
	/// tried again. Node claims leave m_RewardingInfo null, so their effect comes from the
	/// milestone node.
	/// </summary>
	private void OnGetTaskReward(int code, object msg)
	{
		if (code == 0 && this.m_RewardingTask != null) {
			com.elvitix.mo.message.SCGetTaskReward reward = msg as com.elvitix.mo.message.SCGetTaskReward;
			// The reward only flies from the grid row when the server returned a positive SuccListCount and
			// the row still shows the same task. Otherwise it flies from the milestone node, if
			// the task is one.
			if (reward != null && reward.SuccListCount > 0 && this.m_RewardingInfo && this.m_RewardingInfo.TaskData == this.m_RewardingTask) {
				PlayRewardEffect (this.m_RewardingInfo);
			} else if (m_ProcessTasks != null) {
				int index = m_ProcessTasks.IndexOf (this.m_RewardingTask);
				if (index >= 0 && index < m_TaskProcessNode.Length) {
					UpdateTaskProcessNode (m_TaskProcessNode [index], this.m_RewardingTask);
					PlayRewardEffect(m_TaskProcessNode [index], this.m_RewardingTask);
				}
			}
			RewardMsgDisplay.ShowRewardMsg ();
			// Each coin and diamond entry plays its own sound and effect, so two coin entries play
			// twice.
			for(int j = 0; j < this.m_RewardingTask.Rewards.Length; j++)
			{
				TaskReward tr = this.m_RewardingTask.Rewards[j];
				if(tr.attType == com.elvitix.mo.message.PlayerAttType.player_coin)
				{
					AudioSystem.Instance.play(119, GRoot.Instance.geffect, AudioSystem.SwitchType.Fade, null);
					// EffectManager
					EffectManager.Instance.play(1094, null, GRoot.Instance.geffect, null, null, 6000);
				}
				else if(tr.attType == com.elvitix.mo.message.PlayerAttType.player_diamond)
				{
					AudioSystem.Instance.play(120, GRoot.Instance.geffect, AudioSystem.SwitchType.Fade, null);
					EffectManager.Instance.play(1093, null, GRoot.Instance.geffect, null, null, 6000);
				}
			}
			// LevelUp检查
			LeveUpWindow.showLevelUp();
		}
		this.m_RewardingTask = null;
		this.m_RewardingInfo = null;
	}

	/// <summary>
	/// Copy i is shown only when the row's reward slot i exists and is active. It is then placed on
	/// that slot and given reward i of the task. The tween plays only when at least one copy is
	/// shown.
	/// </summary>
	private void PlayRewardEffect(TaskShortInfo info)
	{
		if (!this.m_RewardCopyCtrl || !info)
			return;
		int count = 0;
		for (int i = 0; i < m_RewardCopy.Length; i++) {
			if (!this.m_RewardCopy [i])
				continue;
			m_RewardCopy [i].gameObject.SetActive (i < info.m_Reward.Length && info.m_Reward [i] && info.m_Reward [i].gameObject.activeSelf);
			if (m_RewardCopy [i].gameObject.activeSelf) {
				m_RewardCopy [i].transform.position = info.m_Reward [i].transform.position;
				m_RewardCopy [i].reward = info.TaskData.Rewards [i];
				count++;
			}
		}
		if (count > 0)
			this.m_RewardCopyCtrl.Play(new TweenCtrl.PlayMode[1]);
	}

	/// <summary>
	/// Every copy up to the task's reward count is shown, and all of them start at the node's
	/// position.
	/// </summary>
	private void PlayRewardEffect(ButtonAgent node, BaseTask task)
	{
		if (task == null || !this.m_RewardCopyCtrl || !node)
			return;
		int count = 0;
		for (int i = 0; i < m_RewardCopy.Length; i++) {
			if (!this.m_RewardCopy [i])
				continue;
			m_RewardCopy [i].gameObject.SetActive (task.Rewards != null && i < task.Rewards.Length);
			if (m_RewardCopy [i].gameObject.activeSelf) {
				m_RewardCopy [i].transform.position = node.transform.position;
				m_RewardCopy [i].reward = task.Rewards [i];
				count++;
			}
		}
		if (count > 0)
			this.m_RewardCopyCtrl.Play(new TweenCtrl.PlayMode[1]);
	}
	
	/// <summary>
	/// False when there is no tween controller.
	/// </summary>
	private bool IsEffectPlaying {
		get {
			return (bool)this.m_RewardCopyCtrl && this.m_RewardCopyCtrl.IsPlaying;
		}
	}

	/// <summary>
	/// Registered in StartProcess. It hides every reward copy when the tween round ends.
	/// </summary>
	private void OnEffectOver(TweenCtrl.PlayMode mode, bool finished)
	{
		for (int i = 0; i < m_RewardCopy.Length; i++)
			if (m_RewardCopy [i])
				m_RewardCopy [i].gameObject.SetActive (false);
	}

	/// <summary>
	/// Runs as the node's IntrCheck. It returns true only when there are no milestone tasks. For a
	/// doing task with rewards, it shows the name and first reward in the shared panel, turns the
	/// node tween on and starts its position curve from the node. Otherwise the tween stays off.
	/// </summary>
	private bool ProcessNode_PreClick(GameObject node)
	{
		if (m_ProcessTasks == null || m_ProcessTasks.Count == 0)
			return true;
		int index = -1;
		for (int i = 0; i < m_TaskProcessNode.Length; i++) {
			if (m_TaskProcessNode [i].gameObject == node) {
				index = i;
				break;
			}
		}
		if (index >= 0 && index < m_ProcessTasks.Count) {
			m_TaskProcessNode [index].m_UseTween = false;
			BaseTask task = m_ProcessTasks [index];
			if (task.State == TaskState.doing && task.Rewards != null && task.Rewards.Length > 0) {
				this.m_TaskProcessName.text = task.TName;
				this.m_TaskProcessReward.SetReward (task.Rewards [0], false, true);
				m_TaskProcessNode [index].m_UseTween = true;
				if (m_TaskProcessNode [index].m_Tween) {
					TweenCtrl.Tweener tweener = m_TaskProcessNode [index].m_Tween.GetCurve (TweenCtrl.TweenType.position, null);
					if (tweener != null)
						tweener.fromT = m_TaskProcessNode [index].transform;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Only a complish milestone task is claimed, under the same guards as GetTaskReward, and no
	/// row is recorded.
	/// </summary>
	private void ProcessNode_Click(GameObject node)
	{
		if (m_ProcessTasks == null || m_ProcessTasks.Count == 0)
			return;
		int index = -1;
		for (int i = 0; i < m_TaskProcessNode.Length; i++) {
			if (m_TaskProcessNode [i].gameObject == node) {
				index = i;
				break;
			}
		}
		if (index >= 0 && index < m_ProcessTasks.Count) {
			BaseTask task = m_ProcessTasks [index];
			if (task.State == TaskState.complish && !IsEffectPlaying && this.m_RewardingTask == null) {
				this.m_RewardingTask = task;
				TaskManager.inst.GetTaskReward (OnGetTaskReward, task);
			}
		}
	}

	/// <summary>
	/// Group 0 keeps normal_daily tasks and group 1 keeps social_daily tasks, each only in doing or
	/// complish. Non-task data passes in both groups.
	/// </summary>
	public class MissionFilter: Filter<object>
	{
		public int group;

		public MissionFilter ()
		{
		}
		
		public override bool FilterTarget(object target)
		{
			switch(group)
			{
			case 0:
				BaseTask normalTask = target as BaseTask;
				if (normalTask != null)
					return normalTask.Group == TaskGroup.normal_daily && (normalTask.State == TaskState.doing || normalTask.State == TaskState.complish);
				else
					return true;
			case 1:
				BaseTask socialTask = target as BaseTask;
				if (socialTask != null)
					return socialTask.Group == TaskGroup.social_daily && (socialTask.State == TaskState.doing || socialTask.State == TaskState.complish);
				else
					return true;
			default:
				return false;
			}
		}
	}
}
