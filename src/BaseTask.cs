using System.Collections.Generic;
using ElviTix.TableUtility;
using UnityEngine;
using ProtocolBuffers;
using Google.ProtocolBuffers;
using com.elvitix.mo.message;
using UModule.Net;
using com.elvitix.core.expression;

/// <summary>
/// A quest task built from a MissionBase row. The stat expression decides whether the task is open,
/// and the complish expression decides whether it is done.
/// </summary>
public class BaseTask
{
	private TaskState m_state;
	private MissionBase m_data;
	private EpsTree m_statExpression;
	private EpsTree m_complishExpression;
	private List<string> m_properties;
	private List<string> m_complishProperties;
	private TaskReward[] m_rewards;
	private bool m_hasError;
	private bool m_marked;

	/// <summary>
	/// Initializes a new instance of the <see cref="BaseTask"/> class.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public BaseTask(int id)
	{
		// Every task starts waiting. The real state is set later from its expressions.
		m_state = TaskState.waitting;

		this.Init(TableManager.GetInstance().GetDataByKey(typeof(MissionBase), id) as MissionBase);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="BaseTask"/> class.
	/// </summary>
	/// <param name="missionData">Mission data.</param>
	public BaseTask(MissionBase missionData)
	{
		m_state = TaskState.waitting;
	
		this.Init(missionData);
	}

	/// <summary>
	/// Gets a value indicating whether an expression of the mission failed to load.
	/// </summary>
	public bool HasError
	{
		get
		{
			return this.m_hasError;
		}
		private set
		{
			this.m_hasError = value;
		}
	}

	/// <summary>
	/// Gets the name of the task.
	/// </summary>
	/// <returns>The task name.</returns>
	/// <param name="id">Identifier.</param>
	public static string TaskName(int id)
	{
		var mission = TableManager.GetInstance().GetData<MissionBase>(id);
		if (mission == null)
		{
			return string.Empty;
		}

		// EmptyPool is passed, so placeholders between backticks are filled without live task
		// data, unlike TName.
		return Strings.GetComplateString(mission.name, '`', '`', new EmptyPool());
	}

	/// <summary>
	/// Init the specified missionData.
	/// </summary>
	/// <param name="missionData">Mission data.</param>
	private void Init(MissionBase missionData)
	{
		m_data = missionData;

		// load expression
		m_statExpression = EpsTree.EpsHelper.GetExpression(Data.stat);
		if (m_statExpression == null)
		{
			this.HasError = true;
			return;
		}
		// Both expressions read their variables through the shared TaskDataProvider.
		m_statExpression.UseReference(TaskDataProvider.Instance);

		m_complishExpression = EpsTree.EpsHelper.GetExpression(Data.complish);
		if (m_complishExpression == null)
		{
			this.HasError = true;
			return;
		}
		m_complishExpression.UseReference(TaskDataProvider.Instance);

		// Prepare property slots.
		m_properties = new List<string>();
		m_statExpression.GetReferences(m_properties);
	
		m_complishProperties = new List<string>();
		m_complishExpression.GetReferences(m_complishProperties);

		// Prepareing rewards.
		this.m_rewards = new TaskReward[m_data.reward.Count];
		for (int i = 0; i < this.m_rewards.Length; i++)
		{
			this.m_rewards[i] = TaskReward.NewReward(m_data.reward[i]);
		}
	}

	/// <summary>
	/// Calls daily reset.
	/// </summary>
	public void OnDailyReset()
	{
		// Update stat if necessary
		if ((Data.group & 14) != 0)
		{
			TaskState stat;
			// The casts evaluate the expression trees. If the task is not open it waits, if open
			// and complete it is complished, and otherwise it is doing.
			if ((bool)this.Stat)
			{
				if ((bool)this.Check)
				{
					stat = TaskState.complish;
				}
				else
				{
					stat = TaskState.doing;
				}
			}
			else
			{
				stat = TaskState.waitting;
			}

			// The manager is only told when the state actually changes.
			if (stat != State)
			{
				TaskManager.Instance.ChangeTaskStatement(this, stat);
			}
		}

		// Re-draw the task data
		TaskManager.Instance.BuildDTRelationship(this);
	}

	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <value>The data.</value>
	public MissionBase Data
	{
		get
		{
			return m_data;
		}
	}

	/// <summary>
	/// Ts the name.
	/// </summary>
	/// <value>The name of the t.</value>
	public string TName
	{
		get
		{
			string text = Data.name;

			return Strings.GetComplateString(text, '`', '`', TaskDataProvider.Instance);
		}
	}

	/// <summary>
	/// Gets the properties.
	/// </summary>
	/// <value>The properties.</value>
	public List<string> Properties
	{
		get
		{
			return m_properties;
		}
	}

	/// <summary>
	/// Gets the complish properties.
	/// </summary>
	/// <value>The complish properties.</value>
	public List<string> ComplishProperties
	{
		get
		{
			return this.m_complishProperties;
		}
	}

	/// <summary>
	/// Gets the conjuctive properties.
	/// </summary>
	/// <value>The conjuctive properties.</value>
	public HashSet<string> ConjunctiveProperties
	{
		get
		{
			// Properties appear once even when both expressions reference them.
			var result = new HashSet<string>();

			foreach (var prop in m_properties)
			{
				result.Add (prop);
			}

			foreach (var prop in m_complishProperties)
			{
				result.Add(prop);
			}

			return result;
		}
	}

	/// <summary>
	/// Gets the text description.
	/// </summary>
	/// <value>The text description.</value>
	public string TextDescription
	{
		get
		{
			return MainToolkit.LookUpDictionary(Data.tips);
		}
	}

	/// <summary>
	/// Gets the stat.
	/// </summary>
	/// <value>The stat.</value>
	public EpsTree Stat
	{
		get
		{
			return m_statExpression;
		}
	}

	/// <summary>
	/// Gets the check.
	/// </summary>
	/// <value>The check.</value>
	public EpsTree Check
	{
		get
		{
			return m_complishExpression;
		}
	}

	/// <summary>
	/// Gets the state.
	/// </summary>
	/// <value>The state.</value>
	public TaskState State
	{
		get
		{
			return m_state;
		}
		set
		{
			m_state = value;
		}
	}

	public TaskState state
	{
		get { return State; }
		set { State = value; }
	}

	// The task's values under the names callers use.
	public TaskState TheState { get { return State; } }
	public TaskState taskState { get { return State; } }
	public TaskState uiState { get { return State; } }
	public TaskState m_State { get { return State; } }
	public TaskState statement { get { return State; } }
	// The task filters' achievement mark (AchievementFilter keeps achievements or the other tasks).
	public bool isComplete { get { return IsAchievement; } }
	public MissionBase data { get { return Data; } }
	public MissionBase Config { get { return Data; } }
	public MissionBase config { get { return Data; } }
	public MissionBase m_Config { get { return Data; } }
	public MissionBase TaskMeta { get { return Data; } }
	public MissionBase TheFileData { get { return Data; } }
	public MissionBase row { get { return Data; } }
	public MissionBase mRawData { get { return Data; } }
	public MissionBase rawData { get { return Data; } }
	public MissionBase taskInfo { get { return Data; } }
	public MissionBase Actor { get { return Data; } }
	public MissionBase itemdb { get { return Data; } }
	// A task is listed once it is open; a done task stays listed.
	public bool isVisible { get { return State != TaskState.waitting; } }
	// A task is shown as a goal while it is open and its reward not yet taken.
	public bool needShow { get { return State != TaskState.waitting && State != TaskState.done; } }
	public string Name { get { return TName; } }
	public TaskReward[] rewards { get { return Rewards; } }
	public TaskReward[] RewardArray { get { return Rewards; } }
	public TaskReward[] taskReward { get { return Rewards; } }
	public TaskGroup taskGroup { get { return Group; } }
	public TaskGroup missionType { get { return Group; } }
	public TaskGroup TaskModel { get { return Group; } }
	public bool CanTaskJump { get { return HasSuggestion; } }
	public bool HasDirection { get { return HasSuggestion; } }
	public ItemPathWindow.LeadPathExecutor TaskJumpAction { get { return LeadPath; } }
	public ItemPathWindow.LeadPathExecutor PathExecutor { get { return LeadPath; } }
	public List<string> beginTaskIds { get { return Properties; } }
	public List<string> requiredDataIds { get { return ComplishProperties; } }
	// The conditions that open the task and that complete it while it is being done.
	public EpsTree open { get { return Stat; } }
	public EpsTree doing { get { return Check; } }
	// A task is limited in time when its open condition reads the clock.
	public bool LimitInTime { get { return m_properties != null && m_properties.Exists(p => p == "now" || p.StartsWith("now_")); } }
	// The task's group, as the node over its tasks.
	public GroupNode Parent { get { return new GroupNode(Group); } }

	/// <summary>
	/// The tasks of one group: how many of them have a reward that can be claimed.
	/// </summary>
	public class GroupNode
	{
		private TaskGroup m_group;

		public GroupNode(TaskGroup group)
		{
			m_group = group;
		}

		public int mClaimableNodeNumber
		{
			get
			{
				List<BaseTask> claimable;
				if (!TaskManager.Instance.tasksQueue.TryGetValue(TaskState.complish, out claimable))
				{
					return 0;
				}
				return claimable.FindAll(t => t.Group == m_group).Count;
			}
		}
	}

	/// <summary>
	/// A task whose expressions loaded can begin; it triggers while its stat expression holds and
	/// is completed while its complish expression holds.
	/// </summary>
	public bool CanBegin()
	{
		return !HasError;
	}

	public bool CanTrigger()
	{
		return m_statExpression;
	}

	public bool IsCompleted()
	{
		return m_complishExpression;
	}

	/// <summary>
	/// Gets the reward.
	/// </summary>
	/// <value>The reward.</value>
	public TaskReward[] Rewards
	{
		get
		{
			return this.m_rewards;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this task has susgestion.
	/// </summary>
	/// <value><c>true</c> if this instance has susgestion; otherwise, <c>false</c>.</value>
	public bool HasSuggestion
	{
		get
		{
			// The first entry of goto_function decides whether a guide path exists. The later
			// entries are fallbacks.
			return Data.goto_function[0] > 0;
		}
	}

	/// <summary>
	/// Gets the lead path executor.
	/// </summary>
	/// <value>The lead path executor.</value>
	public ItemPathWindow.LeadPathExecutor LeadPath
	{
		get
		{
			if (HasSuggestion == false)
				return default(ItemPathWindow.LeadPathExecutor);
	
			var result = new ItemPathWindow.LeadPathExecutor(Data.goto_function[0], default(ItemPathWindow.SrcInfo));
			if (result.isCanLeading == false)
			{
				// Tries each fallback in order until one can lead. It stops at the first 0, and if
				// none can lead the last one tried is returned.
				for (int i = 1; i < Data.goto_function.Length; i++)
				{
					if (Data.goto_function[i] == 0)
						break;
					result = new ItemPathWindow.LeadPathExecutor(Data.goto_function[i], default(ItemPathWindow.SrcInfo));

					if (result.isCanLeading)
						break;
				}
			}
	
			return result;
		}
	}

    /// <summary>
    /// Gets or sets the mark of this task.
    /// </summary>
    public bool Marked
	{
		get
		{
			return this.m_marked;
		}
		set
		{
			this.m_marked = value;
		}
	}
	/// <summary>
	/// Gets a value indicating whether this task is achievement.
	/// </summary>
	/// <value><c>true</c> if is achievement; otherwise, <c>false</c>.</value>
	public bool IsAchievement
	{
		get
		{
			return TaskGroup.achievement == Group;
		}
	}

	/// <summary>
	/// Gets the group.
	/// </summary>
	/// <value>The group.</value>
	public TaskGroup Group
	{
		get
		{
			return (TaskGroup)Data.group;
		}
	}

	/// <summary>
	/// Gets the reward.
	/// </summary>
	/// <value>The reward.</value>
	/// <param name="attType">Att type.</param>
	public TaskReward GetPReward(PlayerAttType attType)
	{
		if (this.m_rewards == null) return null;

		for(int i=0; i<this.m_rewards.Length; ++i)
		{
			if(this.m_rewards[i].attType == attType)
				return this.m_rewards[i];
		}
		return null;
	}

	/// <summary>
	/// Gets the reward.
	/// </summary>
	/// <returns>The reward.</returns>
	/// <param name="rt">Rt.</param>
	public TaskReward GetReward(TaskReward.RewardType rt)
	{
		if (this.m_rewards == null) return null;

		for(int i=0; i<this.m_rewards.Length; ++i)
		{
			if(this.m_rewards[i].type == rt)
				return this.m_rewards[i];
		}
		return null;
	}

	/// <summary>
	/// Gets the debug description.
	/// </summary>
	/// <value>The debug description.</value>
	public string DebugString
	{
		get
		{
			string text = string.Format(
				"group{0}.task_{1}[name:{2} stat:\"{3}\" open:\"{4}\" complish:\"{5}\"]",
				new object[]
                {
                    this.m_data.category,
					this.m_data.event_kind,
					this.m_data.name,

					this.m_state,
					this.m_statExpression.Text,
					this.m_complishExpression.Text
				});

			return text;
		}
	}
}
