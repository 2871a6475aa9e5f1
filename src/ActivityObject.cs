/*
 * Wraps one activity config row that belongs to an ActivityNode, turning the row's JSON into a
 * go-to action, paired normal and triple challenge entries, and a reward list. Use counts are read
 * from and written to the node, so activities of one node share them. UpdateStatement works out
 * the state from player level and functions, the node's time ranges and the use counts, and
 * reports any change to ActivityManager. Some properties, IsInTimeRange above all, also record
 * which time range is current, and the use-count and state checks read that index afterwards.
 */
#pragma warning disable
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;
using UnityEngine;

public class ActivityObject
{
	public struct ActivityMsg
	{
		public ActivityObject Activity;

		public string Message;

		public ActivityMsg(ActivityObject a, string b)
		{
			Activity = a;
			Message = b;
		}
	}

	public delegate void ActivityUpdateCallback(ActivityObject activity, string property);

	public enum GoActionType
	{
		none = 0,
		reward = 1,
		forward = 3
	}

	public class GoAction
	{
		private GoActionType type;

		private string target;

		public float[] Gaps;

		public GoActionType Type => type;

		public string Target => target;

		public GoActionType goAction => type;

		public GoActionType goactiontype => type;


		public string windowToEnter => target;


		public GoAction(JToken token)
		{
			if (token == null)
			{
				type = GoActionType.none;
				Gaps = new float[0];
				return;
			}
			// Enum.Parse throws if the action name is not a GoActionType member.
			type = (GoActionType)Enum.Parse(typeof(GoActionType), token.Value<string>("action"));
			target = token.Value<string>("target");
			// The gap cell holds comma-separated hours, parsed with the invariant culture so the
			// decimal point does not depend on the device locale.
			string text = token.Value<string>("gap");
			if (!string.IsNullOrEmpty(text))
			{
				string[] array = text.Split(',');
				Gaps = new float[array.Length];
				for (int i = 0; i < Gaps.Length; i++)
				{
					Gaps[i] = float.Parse(array[i], CultureInfo.InvariantCulture);
				}
			}
			else
			{
				Gaps = new float[0];
			}
		}

		/// <summary>
		/// Indices past the end reuse the last gap: with gaps 1,2,4, asking for 5 gives 4. No gaps
		/// or a negative index give 0.
		/// </summary>
		public float GetGapHours(int a)
		{
			if (Gaps.Length <= 0 || a < 0)
			{
				return 0f;
			}
			return Gaps[Mathf.Clamp(a, 0, Gaps.Length - 1)];
		}
	}

	private ActivityNode node;

	private int rangeIndex;

	private FBStruct[] fbs;

	private TaskReward[] rewards;

	public ActivityCfg config;

	private ActivityType type;

	private GoAction goAction;

	public ActivityStatement state = ActivityStatement.waitting;

	private int challengeIndex;

	private float gapHoursBase;

	private float gapResetTime;

	private ActivityUpdateCallback callbackUpdate;

	public ActivityObject(ActivityNode node, ActivityCfg config)
	{
		this.node = node;
		this.config = config;
		// The type is the hundreds part of TypeCode, e.g. 305 gives type 3.
		type = (ActivityType)(config.TypeCode / 100);
		JArray array = Config.Actions;
		goAction = new GoAction((array == null || array.Count <= 0) ? null : array[0]);
		array = Config.Challenges;
		if (array == null || array.Count == 0)
		{
			fbs = new FBStruct[0];
		}
		else
		{
			// Two slots per challenge: the even slot is the normal entry and the odd slot its
			// triple version, built from the treble value or copied from the normal entry. This is
			// why IsTreble tests for an odd index.
			fbs = new FBStruct[array.Count << 1];
			for (int i = 0; i < fbs.Length; i += 2)
			{
				JObject item = array[i >> 1] as JObject;
				if (item == null)
				{
					// A challenge that is not a JSON object leaves both of its slots at their
					// default value.
					continue;
				}
				fbs[i] = new FBStruct(item);
				JToken treble;
				if (item.TryGetValue("treble", out treble))
				{
					fbs[i + 1] = new FBStruct(treble.ToObject<int>(), fbs[i]);
				}
				else
				{
					fbs[i + 1] = fbs[i];
				}
			}
		}
		if (Config.Rewards == null || Config.Rewards.Count == 0)
		{
			rewards = new TaskReward[0];
		}
		else
		{
			rewards = new TaskReward[Config.Rewards.Count];
			for (int j = 0; j < rewards.Length; j++)
			{
				rewards[j] = TaskReward.NewReward(Config.Rewards[j]);
			}
		}
		// Sets the starting state; the manager ignores this first change because the object is not
		// in its list yet.
		UpdateStatement();
	}

	public ActivityNode Node => node;

	public ActivityUpdateCallback CallbackUpdate
	{
		get
		{
			return callbackUpdate;
		}
		set
		{
			callbackUpdate = value;
		}
	}

	// The activity's values under the names callers use.
	public ActivityUpdateCallback Callback
	{
		get { return callbackUpdate; }
		set { callbackUpdate = value; }
	}

	public ActivityUpdateCallback eventListener
	{
		get { return callbackUpdate; }
		set { callbackUpdate = value; }
	}

	public ActivityStatement _State => state;

	public ActivityStatement mStatement => state;


	public ActivityCfg _Data => config;

	public ActivityCfg cfgData => config;

	public ActivityCfg mActivityData => config;

	public ActivityCfg data => config;


	public int mActivityId => ID;


	public int activityID => ID;


	public int templateId => ID;

	// The triple-reward state of the activity's fight: 0 while the triple option is still open.
	public int threeStarState;

	// The activity's extra info: the row's info cell, when it holds a JSON object.
	public ExtraInfo extObj => new ExtraInfo(Config.ActivityInfo);

	public class ExtraInfo
	{
		public JObject o;

		public ExtraInfo(string json)
		{
			o = (json != null && json.TrimStart().StartsWith("{")) ? JObject.Parse(json) : new JObject();
		}
	}



	public ActivityNode _Body => node;



	// A dungeon activity costs energy and items to enter.
	public bool useCost => IsFb;

	// The chosen challenge, and which take of the activity a reward request is for.
	public int difficulty => CurrentIndex;



	public FBStruct[] fbInfos => fbs;


	public int currentFbId
	{
		get { return ChallengeIndex; }
		set { ChallengeIndex = value; }
	}


	public FBStruct currFuben => CurrentFb;



	public GoAction actionData => goAction;

	public GoAction actionDetails => goAction;


	public int choices => RemainingCount;

	public int mUsedCount
	{
		get { return UsedCount; }
		set { UsedCount = value; }
	}


	public int ID => Config.ID;

	public string Name => (config != null) ? Strings.LookUpDictionary(config.Name) : string.Empty;

	public ActivityCfg Config => config;

	public ActivityStatement State => state;

	public ActivityType Type => type;

	/// <summary>
	/// The second limit applies while any bonus time range is active, the first otherwise.
	/// </summary>
	public int MaxCount => Node.Group.LimitCounts[IsInBonusTime ? 1 : 0];

	public int CurrentIndex
	{
		get
		{
			if (IsFb)
			{
				// The stored index is clamped into the challenge slots for dungeons and into the
				// rewards otherwise, so a too-large index selects the last entry.
				return (Fbs != null && Fbs.Length != 0) ? Mathf.Clamp(challengeIndex, 0, Fbs.Length - 1) : 0;
			}
			return (Rewards != null && Rewards.Length != 0) ? Mathf.Clamp(challengeIndex, 0, Rewards.Length - 1) : 0;
		}
	}

	public int ChallengeIndex
	{
		get
		{
			return challengeIndex;
		}
		set
		{
			challengeIndex = value;
			if (CallbackUpdate != null)
			{
				// Listeners match on this exact property name.
				CallbackUpdate(this, "ChanllengeIndex");
			}
		}
	}

	/// <summary>
	/// Hours since the last ResetGapHours, counted on the real-time clock and added to the base
	/// given then: a reset with 0 followed by 5400 seconds gives 1.5.
	/// </summary>
	public float ElapsedGapHours => gapHoursBase + (Time.realtimeSinceStartup - gapResetTime) / 3600f;

	public void ResetGapHours(float hours)
	{
		gapHoursBase = hours;
		gapResetTime = Time.realtimeSinceStartup;
	}

	public bool HasChance
	{
		get
		{
			if (Type == ActivityType.gapBehaviour || Type == ActivityType.fb)
			{
				// A limit of 0 means no limit.
				return UsedCount < MaxCount || MaxCount == 0;
			}
			if (Type == ActivityType.repeatBehaviour)
			{
				// For repeat activities UsedCount is a bit mask with one bit per time range;
				// rangeIndex is the one set by the last IsInTimeRange read.
				return (UsedCount & (1 << rangeIndex)) == 0;
			}
			return false;
		}
	}

	public int UsedCount
	{
		get
		{
			return Node.UsedCount;
		}
		set
		{
			Node.UsedCount = value;
		}
	}

	public int ExtraCount
	{
		get
		{
			return Node.ExtraCount;
		}
		set
		{
			Node.ExtraCount = value;
		}
	}

	public bool IsTreble
	{
		get
		{
			int num = CurrentIndex;
			return num % 2 == 1;
		}
	}

	public int RemainingCount
	{
		get
		{
			int num = MaxCount;
			if (num <= 0)
			{
				// No positive limit gives -1, which also stops repeat activities from being
				// counted.
				return -1;
			}
			if (Type == ActivityType.gapBehaviour || Type == ActivityType.fb)
			{
				return Mathf.Max(0, num - UsedCount);
			}
			if (Type == ActivityType.repeatBehaviour)
			{
				int num2 = 0;
				// Counts free ranges from the last one backwards, stopping at the first used or
				// out-of-cycle range: with 3 ranges and only bit 0 set, ranges 2 and 1 are free
				// and range 0 stops the count, giving 2.
				for (int num3 = Node.TimeRanges.Length - 1; num3 >= 0; num3--)
				{
					if (((UsedCount & (1 << num3)) != 0) || Node.TimeRanges[num3].IsOutOfCycleDate(MoDateUtil.Now))
					{
						break;
					}
					num2++;
				}
				return num2;
			}
			return -1;
		}
	}

	public int ProgressIndex
	{
		get
		{
			switch (Type)
			{
			default:
				return CurrentIndex;
			case ActivityType.repeatBehaviour:
				return rangeIndex;
			case ActivityType.gapBehaviour:
				return UsedCount;
			}
		}
	}

	public bool IsLevelReached
	{
		get
		{
			if (Node == null)
			{
				return false;
			}
			if (Node.Group.RequiredLevel > (int)PlayerManager.GetInstance().Level)
			{
				return false;
			}
			return true;
		}
	}

	public bool IsFuncLocked
	{
		get
		{
			if (Node == null || Node.Group.RequiredFunc == 0)
			{
				return false;
			}
			return !PlayerManager.GetInstance().HasAnyFunc((uint)Node.Group.RequiredFunc);
		}
	}

	public bool UpdateStatement()
	{
		ActivityStatement activityStatement = state;
		// The checks run in order: closed for level or function locks, then out of date, then the
		// per-type checks inside an open range, and otherwise waiting.
		if (!IsLevelReached || !PlayerManager.GetInstance().HasAnyFunc(32u) || IsFuncLocked)
		{
			state = ActivityStatement.closed;
		}
		else if (IsOutOfDate)
		{
			state = ActivityStatement.outOfDate;
		}
		else if (IsInTimeRange)
		{
			switch (Type)
			{
			case ActivityType.fb:
				state = ((UsedCount >= MaxCount && MaxCount != 0) ? ActivityStatement.onLimit : ActivityStatement.opened);
				break;
			case ActivityType.gapBehaviour:
				state = ((UsedCount >= MaxCount && MaxCount != 0) ? ActivityStatement.onLimit : ActivityStatement.opened);
				// A gap activity that still has uses stays on limit until the gap after its last
				// use has passed: with gaps 1,2, one use and 0.5 hours elapsed, it needs 1 hour
				// and is on limit.
				if (state == ActivityStatement.opened && UsedCount > 0 && ElapsedGapHours < ActionInfo.GetGapHours(UsedCount - 1))
				{
					state = ActivityStatement.onLimit;
				}
				break;
			case ActivityType.repeatBehaviour:
				state = (((UsedCount & (1 << rangeIndex)) != 0) ? ActivityStatement.onLimit : ActivityStatement.opened);
				break;
			default:
				state = ActivityStatement.opened;
				break;
			}
		}
		else
		{
			state = ActivityStatement.waitting;
		}
		if (activityStatement != state)
		{
			ActivityManager.Instance.NotifyActStatChange(this);
		}
		// True only when the state changed, which is also when listeners were told.
		return activityStatement != state;
	}

	public bool HasAnyStat(params ActivityStatement[] a)
	{
		// The state is tested against all the given values ORed together; with none given the mask
		// is 0 and the result is false.
		int num = 0;
		for (int i = 0; i < a.Length; i++)
		{
			num |= (int)a[i];
		}
		return ((int)state & num) != 0;
	}

	public bool IsAnyType(params ActivityType[] a)
	{
		if (a.Length == 0)
		{
			return false;
		}
		int num = 0;
		for (int i = 0; i < a.Length; i++)
		{
			num |= (int)a[i];
		}
		return (num & (int)type) != 0;
	}

	public bool IsInTimeRange
	{
		get
		{
			DateTime now = MoDateUtil.Now;
			// Reading this stores the first matching range in rangeIndex, which HasChance,
			// UpdateStatement and TakeActionOk then use.
			for (int i = 0; i < Node.TimeRanges.Length; i++)
			{
				if (Node.TimeRanges[i].IsTimeInRange(now))
				{
					rangeIndex = i;
					return true;
				}
			}
			return false;
		}
	}

	public bool IsInBonusTime
	{
		get
		{
			DateTime now = MoDateUtil.Now;
			for (int i = 0; i < Node.BonusTimeRanges.Length; i++)
			{
				if (Node.BonusTimeRanges[i].IsTimeInRange(now))
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Out of date only when every range is; a node with no ranges counts as out of date.
	/// </summary>
	public bool IsOutOfDate
	{
		get
		{
			DateTime now = MoDateUtil.Now;
			for (int i = 0; i < Node.TimeRanges.Length; i++)
			{
				if (!Node.TimeRanges[i].IsOutOfDate(now))
				{
					return false;
				}
			}
			return true;
		}
	}

	public bool HasAnyChanceInRefreshCycle(DateTime a)
	{
		switch (Type)
		{
		case ActivityType.repeatBehaviour:
		{
			// Repeat activities look only at the last time range: its bit must be unused and the
			// range must not be out of date at the given time.
			int num = Node.TimeRanges.Length - 1;
			return (UsedCount & (1 << num)) == 0 && !Node.TimeRanges[num].IsOutOfDate(a);
		}
		case ActivityType.gapBehaviour:
		case ActivityType.fb:
			return (UsedCount < MaxCount || MaxCount == 0) && (State == ActivityStatement.opened || State == ActivityStatement.onLimit);
		default:
			return false;
		}
	}

	public bool HasFirstOpenTimeCritical(DateTime a, out DateTime from, out DateTime to)
	{
		from = a;
		to = a;
		DateTime span;
		DateTime span2;
		DateTime b = a;
		if (Type == ActivityType.gapBehaviour)
		{
			// Moves the start forward by the cool-down still left: a 2-hour gap with 0.5 hours
			// elapsed gives a start 1.5 hours later. With no uses, index -1 gives a gap of 0.
			float gapHours = ActionInfo.GetGapHours(UsedCount - 1);
			float num = Mathf.Max(0f, gapHours - ElapsedGapHours);
			b = b.AddHours(num);
		}
		if (!HasAnyChanceInRefreshCycle(b))
		{
			// With no chance left in this cycle, the search starts at the beginning of the next
			// one.
			b = NextFreshStart(b);
		}
		bool flag = false;
		for (int i = 0; i < Node.TimeRanges.Length; i++)
		{
			if (Type == ActivityType.repeatBehaviour && (UsedCount & (1 << i)) != 0)
			{
				continue;
			}
			TimeRange timeRange = Node.TimeRanges[i];
			if (!timeRange.HasFirstTimeRange(b, out span, out span2))
			{
				continue;
			}
			// While a gap activity is not open, a window that has already started is pushed to the
			// end of the cool-down.
			if (Type == ActivityType.gapBehaviour && state != ActivityStatement.opened)
			{
				span = MoDateUtil.MaxDateTime(b, span);
			}
			if (!flag)
			{
				flag = true;
				from = span;
				to = span2;
			}
			else if (from.CompareTo(span) > 0)
			{
				from = span;
				to = span2;
			}
		}
		return flag;
	}

	public string DebugInfo
	{
		get
		{
			DateTime from;
			DateTime to;
			// The window times print as NV when no open window is found.
			bool num = HasFirstOpenTimeCritical(MoDateUtil.Now, out from, out to);
			string text = string.Empty;
			if (state == ActivityStatement.closed)
			{
				text += " ,";
				if (IsFuncLocked)
				{
					text += "funcLimited ";
				}
				if (!IsLevelReached)
				{
					text += "lvLimited ";
				}
			}
			return string.Format("Name:{0}(ID:{1}) Refresh:{2} \n[State:{3}({4} -> {5}{6})]", Strings.LookUpDictionary(config.Name), config.ID, RefreshCycle, state, num ? from.ToString("yyyy-MM-dd HH:mm:ss") : "NV", num ? to.ToString("yyyy-MM-dd HH:mm:ss") : "NV", text);
		}
	}

	public bool IsCycleTimeActive(TimeCycle cycle, DateTime time)
	{
		for (int i = 0; i < Node.TimeRanges.Length; i++)
		{
			if (Node.TimeRanges[i].Cycle == cycle && !Node.TimeRanges[i].IsOutOfDate(time))
			{
				return true;
			}
		}
		return false;
	}

	public string FirstText => Strings.LookUpDictionary(Config.Texts[0]);

	public string SecondText => Strings.LookUpDictionary(Config.Texts[1]);

	public bool IsFb => IsAnyType(ActivityType.fb);

	public bool IsBehaviour => IsAnyType(ActivityType.gapBehaviour, ActivityType.repeatBehaviour);

	public bool IsBasicFb => IsFb && Config.SubType == 0;

	public FBStruct[] Fbs => fbs;

	public TaskReward[] Rewards => rewards;

	public TaskReward[] RewardsAtFb(int index)
	{
		if (!IsFb)
		{
			return new TaskReward[0];
		}
		// The index counts challenges as listed in the config, not the doubled slots in Fbs.
		JToken item = Config.Challenges.GetItem(index);
		string text = item.Value<string>("rewardRange");
		if (string.IsNullOrEmpty(text))
		{
			return Rewards;
		}
		int[] vals;
		if (!Strings.ParseArray(text, out vals) || vals.Length != 2)
		{
			return Rewards;
		}
		TaskReward[] allRewards = Rewards;
		if (allRewards == null)
		{
			return allRewards;
		}
		// The range runs from the first number up to but not including the second, both clamped to
		// the reward count: 1 and 3 give rewards 1 and 2, while 9 and 12 with 5 rewards both clamp
		// to 5 and fall back to all rewards.
		vals[0] = Mathf.Clamp(vals[0], 0, allRewards.Length);
		vals[1] = Mathf.Clamp(vals[1], 0, allRewards.Length);
		if (vals[0] >= vals[1])
		{
			return Rewards;
		}
		TaskReward[] array = new TaskReward[vals[1] - vals[0]];
		for (int i = vals[0]; i < vals[1]; i++)
		{
			array[i - vals[0]] = allRewards[i];
		}
		return array;
	}

	public FBStruct CurrentFb
	{
		get
		{
			if (!IsAnyType(ActivityType.fb) || Fbs == null || Fbs.Length == 0)
			{
				// Non-dungeon activities give an empty default entry, not an error.
				return default(FBStruct);
			}
			return Fbs[CurrentIndex];
		}
	}

	public TaskReward CurrentReward
	{
		get
		{
			if (!IsAnyType(ActivityType.gapBehaviour, ActivityType.repeatBehaviour) || rewards.Length == 0)
			{
				return null;
			}
			return rewards[CurrentIndex];
		}
	}

	public TimeCycle RefreshCycle => Node.RefreshCycle;

	/// <summary>
	/// Returns the start of the cycle after the one containing time; a cycle that is not day, week
	/// or month leaves time unchanged.
	/// </summary>
	private DateTime NextFreshStart(DateTime time)
	{
		int offset = MainToolkit.ConstInteger(25) * 60;
		if (RefreshCycle == TimeCycle.day)
		{
			return MoDateUtil.TheDayBegin(time, offset).AddDays(1.0);
		}
		if (RefreshCycle == TimeCycle.month)
		{
			DateTime a = MoDateUtil.TheMonthBegin(time, offset);
			return a.AddMonths(1);
		}
		if (RefreshCycle == TimeCycle.week)
		{
			return MoDateUtil.TheWeekBegin(time, offset).AddDays(7.0);
		}
		return time;
	}

	public GoAction ActionInfo => goAction;

	public void TakeActionOk()
	{
		switch (Type)
		{
		case ActivityType.gapBehaviour:
			// A gap use restarts the cool-down clock at zero and counts one more use.
			ResetGapHours(0f);
			UsedCount++;
			break;
		case ActivityType.repeatBehaviour:
			// Sets the bit for the current range; the mask keeps the shift within 0 to 31.
			UsedCount |= 1 << (rangeIndex & 0x1F);
			break;
		// A dungeon's count is not changed here.
		case ActivityType.fb:
			break;
		}
		UpdateStatement();
	}
}
