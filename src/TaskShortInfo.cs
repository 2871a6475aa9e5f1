/*
 * Displays one task as a list row: icon, name, condition text, achievement count and level
 * sprites, reward slots with effects, group mark, and state-dependent buttons. Assigning TaskData
 * stores the task and caches its path executor. It also renames the row's child TipViews through
 * Strings.DefaultComplateStr and redraws everything with UpdateTaskInfo. Button clicks go to the
 * owning grid for selection, to the reward callback, or to the task's lead path.
 */
using UnityEngine;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class TaskShortInfo : MonoBehaviour
{
	#region Fields
	public UISprite						m_Icon;
	public UILabel						m_TxtName;
	public ButtonAgent					m_BtnDirection;
	public ButtonAgent					m_BtnReward;
	public ButtonAgent					m_BtnGuide;

	public UISprite						m_LvIcon;
	public UILabel						m_AchNum;
	public UISprite						m_AchLvCover;
	public UILabel						m_TxtCondition1;

	public UISprite[]					m_Reward;
	public UILabel[]					m_RewardNum;
	public UISprite[]					m_RewardBox;

	public UISprite						m_GroupIcon;

	public UISprite						m_SprStarMissionIcon;
	#endregion

	#region Fields(private)

	/// <summary>
	/// Reward effects, one per reward sprite slot, created on first need and then only toggled on
	/// later refreshes.
	/// </summary>
	private Effect[] m_goEffect = null;

	private BaseTask		m_Data = null;
	private float			m_nTime = 0.0f;


	/// <summary>
	/// Found once, including inactive children, on the first non-null assignment and reused for
	/// every later task.
	/// </summary>
	private TipView[]						m_atTipAll;
	private ItemPathWindow.LeadPathExecutor m_mPathExecutor;
	#endregion

	#region Fields(public)
	private GridSupport		m_wGrid;
	public GridSupport		m_WrapGrid
	{
		get{ return m_wGrid;	}
		set{ m_wGrid = value;	}
	}

	private RealTimeGrid 	m_UIDragPanelItemGrid;
	public RealTimeGrid m_UITaskGrid
	{
		get{ return m_UIDragPanelItemGrid;}
		set{ m_UIDragPanelItemGrid= value;	}
	}


	private TaskItemCallback m_OnTakeRewardCB;
	public TaskItemCallback m_OnRewardClick
	{
		get{ return m_OnTakeRewardCB;	}
		set{ m_OnTakeRewardCB=value;	}
	}

	#endregion

	// The row's values under the names the task windows use.
	public RealTimeGrid m_Grid { get { return m_UITaskGrid; } set { m_UITaskGrid = value; } }
	/// <summary>
	/// Same as TaskData, so assigning it also redraws the row.
	/// </summary>
	public BaseTask Data { get { return TaskData; } set { TaskData = value; } }
	/// <summary>
	/// Same callback as m_OnRewardClick; it is invoked only by the reward button.
	/// </summary>
	public TaskItemCallback onItemClick { get { return m_OnRewardClick; } set { m_OnRewardClick = value; } }

	#region Function(public)
	public delegate void TaskItemCallback(TaskShortInfo item);
	#endregion
												
	#region Function(private)
	/// <summary>
	/// Returns sprite names for the complish and done states and an empty string for all other
	/// states.
	/// </summary>
	private string MStateIcon(TaskState tmState) 
	{
		switch (tmState) 
		{
		case TaskState.complish: 			return "general.missioncomplish";
		case TaskState.done:				return "general.missiondone";
		default:							return string.Empty;
		}
	}

	/// <summary>
	/// Only social_daily tasks have a mark; null hides m_GroupIcon in UpdateTaskInfo.
	/// </summary>
	private string GroupIcon(TaskGroup group)
	{
		switch (group) 
		{
		case TaskGroup.social_daily:	return "SprSociatyMark";
		default:						return null;
		}
	}

	#endregion

	#region Function(private)public system

	void Start()
	{
		if (m_BtnDirection) 
		{
			// Each button is wired only if it is assigned in the prefab.
			m_BtnDirection.onClick = this.BtnDirection_Click;
		}
		if (m_BtnReward) 
		{
			m_BtnReward.onClick = this.BtnGetReward_Click;
		}
		if (m_BtnGuide) 
		{
			m_BtnGuide.onClick = this.BtnGuide_Click;
		}
	}

	void Update()
	{
		m_nTime+= Time.deltaTime;
	}

	#endregion

	#region Function(public)
	public BaseTask TaskData
	{
		get{
			return m_Data;
		}
		set{
			m_Data = value;
			// A null assignment clears the task but leaves the previous display and path executor
			// in place.
			if (value != null) {
				m_mPathExecutor = m_Data.PathExecutor;

				if (m_atTipAll == null) {
					m_atTipAll = this.GetComponentsInChildren<TipView> (true);
				}
				if (m_atTipAll != null && m_atTipAll.Length > 0) {
					for (int j = 0; j < m_atTipAll.Length; j++) {
						m_atTipAll [j].ChangeName (Strings.DefaultComplateStr(m_atTipAll [j].m_TipName));
					}
				}

				UpdateTaskInfo ();
			}
		}
	}

	/// <summary>
	/// Slots come from m_Reward.Length. m_RewardBox and m_RewardNum are indexed in step, so they
	/// need at least as many entries. Rewards beyond the slot count are not shown. With 3 slots and
	/// 2 rewards, slot 2 is hidden and its effect, if any, is turned off.
	/// </summary>
	void UpdateRewards(TaskReward[] items) {
		List<TaskReward> rewards = new List<TaskReward>(items);
		if(m_goEffect == null) {
			m_goEffect = new Effect[m_Reward.Length];
		}
		for (int i = 0; i < m_Reward.Length; ++i) {
			bool valid = i < rewards.Count;
			string[] iconNBox =  valid ? TaskReward.GetIconAndBox(rewards[i]) : null;
			// 加个icon
			UISprite sprite = m_Reward[i];
			if (sprite) {
				sprite.gameObject.SetActive(valid);
				if(valid)
					GHelper.setSprite(sprite, iconNBox[0]);
			}

			// 加个iconBox
			sprite = m_RewardBox[i];
			if (sprite) {
				sprite.gameObject.SetActive(valid);
				if(valid)
					GHelper.setSprite(sprite, iconNBox[1]);
			}

			// 加个num
			if(m_RewardNum[i]) {
				// The count label is hidden for a reward whose count is below 1, though its text
				// is still written.
				m_RewardNum[i].gameObject.SetActive(valid && rewards[i].count >= 1);
				if(valid)
					m_RewardNum[i].text = "x" + rewards[i].count;
			}

			// 钻石, 成就加特效
			TaskReward reward = i >= rewards.Count ? null : rewards[i];

			// Only achievement and diamond rewards get effect 1082, played on that slot's reward
			// sprite.
			bool isRewardStatAttr = reward != null && (reward.attType == PlayerAttType.player_ach || 
				reward.attType == PlayerAttType.player_diamond);
			if(reward != null) {
				if(m_goEffect[i] != null) {
					m_goEffect[i].setActive(isRewardStatAttr);
				}
				else if(isRewardStatAttr) {
					m_goEffect[i] = EffectManager.Instance.play(1082, null, m_Reward[i].gameObject);
				}
			}
			else {
				if(m_goEffect[i] != null) {
					m_goEffect[i].setActive(false);
				}
			}
		}
	}

	
	/// <summary>
	/// Requires TaskData to be set. The direction button shows only before the complish state,
	/// which relies on TaskState's order. The guide button shows only while the task is doing and
	/// its path can run.
	/// </summary>
	public void UpdateTaskInfo()
	{
		if (m_BtnDirection) 
		{
			m_BtnDirection.gameObject.SetActive(m_Data.HasDirection && m_Data.State < TaskState.complish);
		}
		if (m_BtnReward) 
		{
			m_BtnReward.gameObject.SetActive(m_Data.State == TaskState.complish);
		}
		if (m_BtnGuide) 
		{
			m_BtnGuide.gameObject.SetActive(m_Data.State == TaskState.doing && m_mPathExecutor.CanExecute);
		}

		string iconName;
		if (m_Icon) 
		{
			iconName = m_Data.Config.Icon;
			GHelper.setSprite(m_Icon, iconName);
		}
		if (m_TxtName) 
		{
			iconName = m_Data.Config.Name;
            m_TxtName.text = Strings.GetComplateString(iconName, '`', '`', TaskDataProvider.NumberToken);
		}


		TaskReward reward;
		int achNum;

		if (m_AchNum) 
		{
			reward = m_Data.GetPReward(PlayerAttType.player_ach);
			achNum = 0;
			if (reward != null) {
				// Shows 0 when the task has no achievement reward.
				achNum = reward.count;
			}
			m_AchNum.text = achNum.ToString();
		}

		// The level comes from the config id's ten-thousands. Id 40012 gives 4, so the row shows
		// "heroheadhighlight_lv4" and "Ach_lv4" and shows the star mission icon, which needs 4 or
		// more.
		int star = m_Data.Config.Id / 10000;
		if (m_AchLvCover) {
			iconName = "heroheadhighlight_lv" + star;
			GHelper.setSprite (m_AchLvCover, iconName);
		}
		if (m_LvIcon) {
			iconName = "Ach_lv" + star;
			GHelper.setSprite(m_LvIcon, iconName);
		}
		if (m_SprStarMissionIcon) {
			m_SprStarMissionIcon.gameObject.SetActive(star >= 4);
		}
		UpdateRewards (m_Data.Rewards);

		if (m_TxtCondition1) 
		{
			m_TxtCondition1.text = Strings.DefaultComplateStr(m_Data.Config.Condition);
		}

		if (m_GroupIcon) {
			string icon = this.GroupIcon(m_Data.Group);
			m_GroupIcon.gameObject.SetActive(!string.IsNullOrEmpty(icon));
			if (!string.IsNullOrEmpty(icon)) {
				GHelper.setSprite(m_GroupIcon, icon);
			}
		}
	}

	#endregion

	#region Function(private)
	/// <summary>
	/// Reports the click to whichever grid owns the row; a GridSupport selects the row by its
	/// active index.
	/// </summary>
	private void BtnDirection_Click(GameObject go)
	{
		if (m_Data == null)
			return;		

		if (m_UITaskGrid!=null)
			m_UITaskGrid.OnGridItemClick(this.gameObject);

		if (m_WrapGrid != null) {
			m_WrapGrid.Select(m_WrapGrid.FindActiveIndex(this.gameObject));
		}
	}

	private void BtnGetReward_Click(GameObject go)
	{
		if (m_Data == null)
			return;		
		
		if (m_OnRewardClick != null)
			m_OnRewardClick(this);
	}

	private void BtnGuide_Click(GameObject go)
	{
		// When the path cannot run, a nonzero m_nRejectMsgId is shown as a message; otherwise the
		// click does nothing.
		if (m_mPathExecutor.CanExecute) 
		{
			ItemPathWindow.LeadPathExecutor.ExecutePath( m_mPathExecutor, WindowActor.JumpType.forward );
		}
		else if (m_mPathExecutor.m_nRejectMsgId != 0)
		{
			MsgCenter.ShowMessage( m_mPathExecutor.m_nRejectMsgId );
		}
	}
	#endregion
}
