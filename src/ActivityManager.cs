/*
 * Keeps the game's activities in one lazily created manager: LoadActivities builds one node per
 * ActivityGroup table row and flattens each node's activities into a list that FindActivity
 * searches by ID. The chosen and focused activities are kept in UIStat rather than on the manager.
 * Listeners are held per activity ID, with key 0 for listeners of every activity, and
 * NotifyActStatChange calls them when an activity's state changes. OnPulse refreshes one activity
 * per call in turn, and OnDailyTask clears the use counts of activities whose refresh cycle starts
 * today.
 */
#pragma warning disable
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ElviTix.TableUtility;

public class ActivityManager
{
	public delegate void OnActivityStateChanged(ActivityObject activity);

	public static ActivityManager instance;

	private int pulseIndex;

	private List<ActivityObject> activities = new List<ActivityObject>();

	private List<ActivityNode> nodes = new List<ActivityNode>();

	private Dictionary<int, List<OnActivityStateChanged>> listeners = new Dictionary<int, List<OnActivityStateChanged>>();

	public static ActivityManager Instance
	{
		get
		{
			// Created on first use; the static handlers below test the field instead, so they do
			// nothing before then rather than create a manager.
			if (instance == null)
			{
				instance = new ActivityManager();
			}
			return instance;
		}
	}

	public ActivityObject ActivityFocused
	{
		get
		{
			return UIStat.Instance.GetValue<ActivityObject>("Activity.FocusActivity");
		}
		set
		{
			// Clearing the focus leaves the chosen activity as it is; setting a non-null focus
			// also makes it the chosen activity.
			if (value == null)
			{
				UIStat.Instance.RemoveValue<ActivityObject>("Activity.FocusActivity");
			}
			else
			{
				UIStat.Instance.SetValue("Activity.FocusActivity", value);
				ActivityChosen = value;
			}
		}
	}

	// The manager and its chosen activity under the names callers use.
	public static ActivityManager GetInstance() { return Instance; }
	public static ActivityManager mInstance { get { return Instance; } }

	public ActivityObject CurActivity { get { return ActivityChosen; } }

	public ActivityObject data { get { return ActivityChosen; } }

	// The tower's activity, and the chosen activity by its id.
	public int towerId { get { return 9; } }

	public int currentAID
	{
		get { return ActivityChosen != null ? ActivityChosen.ID : 0; }
		// An ID that is not loaded gives null, which removes the chosen activity.
		set { ActivityChosen = FindActivity(value); }
	}

	// The highest activity id the main window has shown; cleared when it becomes active again.
	public int? m_nMaxActivityId;

	// The counters of the PVE69 boss fight, while one is running.
	public PVE69Data PVE69Data;

	public ActivityObject mCurActivity { get { return ActivityChosen; } }

	public ActivityObject CurrentActivity
	{
		get { return ActivityChosen; }
		set { ActivityChosen = value; }
	}


	public ActivityObject optionsAct
	{
		get { return ActivityChosen; }
		set { ActivityChosen = value; }
	}

	public ActivityObject ActivityChosen
	{
		get
		{
			// Kept in UIStat, so Destroy, which only drops the manager, leaves this value in
			// place.
			return UIStat.Instance.GetValue<ActivityObject>("Activity.ChosenActivity");
		}
		set
		{
			if (value == null)
			{
				UIStat.Instance.RemoveValue<ActivityObject>("Activity.ChosenActivity");
			}
			else
			{
				UIStat.Instance.SetValue("Activity.ChosenActivity", value);
			}
		}
	}

	private ActivityManager()
	{
	}

	public static void Destroy()
	{
		instance = null;
	}

	/// <summary>
	/// Activities outside the loaded list are ignored, which also covers objects still being built
	/// before LoadActivities adds them.
	/// </summary>
	public void NotifyActStatChange(ActivityObject activity)
	{
		if (activity == null || !activities.Contains(activity))
		{
			return;
		}
		if (activity.CallbackUpdate != null)
		{
			activity.CallbackUpdate.Invoke(activity, "CurrentState");
		}
		// Listeners under key 0 run first for every activity, then those registered for this
		// activity's config ID.
		int key = 0;
		List<OnActivityStateChanged> value;
		if (listeners.ContainsKey(key))
		{
			value = listeners[key];
			// Walks backwards so RemoveAt on a failing listener does not shift the entries still
			// to be called.
			for (int num = value.Count - 1; num >= 0; num--)
			{
				try
				{
					value[num](activity);
				}
				catch (Exception ex)
				{
					string message = ex.Message;
					Exception ex2 = ex;
					LogManager.GetInstance().LogException(message, ex2);
					// A listener that throws is logged and dropped, so it is not called again.
					value.RemoveAt(num);
				}
			}
			// Empty lists are removed so the key checks above stay cheap and no dead keys build
			// up.
			if (value.Count == 0)
			{
				listeners.Remove(key);
			}
		}
		key = activity.Config.ID;
		if (!listeners.ContainsKey(key))
		{
			return;
		}
		value = listeners[key];
		for (int num2 = value.Count - 1; num2 >= 0; num2--)
		{
			try
			{
				value[num2](activity);
			}
			catch (Exception ex)
			{
				string message2 = ex.Message;
				Exception ex3 = ex;
				LogManager.GetInstance().LogException(message2, ex3);
				value.RemoveAt(num2);
			}
		}
		if (value.Count == 0)
		{
			listeners.Remove(key);
		}
	}

	public void AddActivityListener(OnActivityStateChanged listener)
	{
		List<OnActivityStateChanged> value;
		if (!listeners.ContainsKey(0))
		{
			value = new List<OnActivityStateChanged>();
			listeners.Add(0, value);
		}
		else
		{
			value = listeners[0];
		}
		// Adding the same delegate twice is ignored, so it is called once per change.
		if (!value.Contains(listener))
		{
			value.Add(listener);
		}
	}

	public static void RemoveActivityListener(OnActivityStateChanged listener)
	{
		if (instance == null)
		{
			return;
		}
		// Copies the keys first because removing an emptied list while enumerating the dictionary
		// itself would throw.
		List<int> list = new List<int>(instance.listeners.Keys);
		using (List<int>.Enumerator enumerator = list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				int current = enumerator.Current;
				if (!instance.listeners.ContainsKey(current))
				{
					continue;
				}
				List<OnActivityStateChanged> list2 = instance.listeners[current];
				list2.Remove(listener);
				if (list2.Count == 0)
				{
					instance.listeners.Remove(current);
				}
			}
		}
	}

	public void AddActivityListener(ActivityObject activity, OnActivityStateChanged listener)
	{
		if (activity == null)
		{
			return;
		}
		List<OnActivityStateChanged> value;
		if (!listeners.ContainsKey(activity.Config.ID))
		{
			value = new List<OnActivityStateChanged>();
			listeners.Add(activity.Config.ID, value);
		}
		else
		{
			value = listeners[activity.Config.ID];
		}
		if (!value.Contains(listener))
		{
			value.Add(listener);
		}
	}

	public static void RemoveActivityListener(ActivityObject activity, OnActivityStateChanged listener)
	{
		if (activity == null || instance == null)
		{
			return;
		}
		if (!instance.listeners.ContainsKey(activity.Config.ID))
		{
			return;
		}
		List<OnActivityStateChanged> value = instance.listeners[activity.Config.ID];
		if (value != null)
		{
			value.Remove(listener);
			if (value.Count == 0)
			{
				instance.listeners.Remove(activity.Config.ID);
			}
		}
	}

	/// <summary>
	/// Nodes are cleared here along with the activity list, so calling this again rebuilds both
	/// from the table.
	/// </summary>
	public void LoadActivities()
	{
		activities.Clear();
		nodes.Clear();
		Dictionary<int, TableBase> dataPool = TableManager.GetInstance().GetDataPool(typeof(ActivityGroup));
		foreach (TableBase value in dataPool.Values)
		{
			ActivityGroup group = value as ActivityGroup;
			ActivityNode activityNode = new ActivityNode(group);
			nodes.Add(activityNode);
			for (int i = 0; i < activityNode.Count; i++)
			{
				activities.Add(activityNode[i]);
			}
		}
		// The pulse walk starts over because the list it indexed has just been rebuilt.
		pulseIndex = 0;
		// FindActivity's binary search depends on the list being in ascending ID order after this
		// sort.
		activities.Sort(new ActivityIDCompare(false));
	}

	public ActivityObject FindActivity(int id)
	{
		if (activities.Count == 0)
		{
			return null;
		}
		// Binary search between num2 and num, moving the low bound up when the middle ID is below
		// the target. When the bounds are adjacent both are checked directly, since the midpoint
		// would otherwise stop moving.
		int num = activities.Count - 1;
		int num2 = 0;
		do
		{
			if (num - num2 == 1)
			{
				ActivityObject activityObject = activities[num2];
				if (activityObject.Config.ID == id)
				{
					return activityObject;
				}
				activityObject = activities[num];
				if (activityObject.Config.ID == id)
				{
					return activityObject;
				}
				return null;
			}
			int num3 = num + num2 >> 1;
			ActivityObject activityObject2 = activities[num3];
			if (activityObject2.Config.ID == id)
			{
				return activityObject2;
			}
			if (activityObject2.Config.ID < id)
			{
				num2 = num3;
			}
			else
			{
				num = num3;
			}
		}
		while (num2 != num);
		return null;
	}

	public List<ActivityObject> FindActivities(Filter<ActivityObject> filter)
	{
		if (filter == null)
		{
			return new List<ActivityObject>(activities);
		}
		return Filter<ActivityObject>.FilterTargets(activities, new Filter<ActivityObject>[1] { filter });
	}

	/// <summary>
	/// Each filter gets its own list in the same position; a null filter takes every activity, and
	/// an activity can land in several lists. With no filters the result is null.
	/// </summary>
	public List<ActivityObject>[] SplitActivities(params Filter<ActivityObject>[] array)
	{
		if (array.Length == 0)
		{
			return null;
		}
		List<ActivityObject>[] array2 = new List<ActivityObject>[array.Length];
		for (int i = 0; i < array2.Length; i++)
		{
			array2[i] = new List<ActivityObject>();
		}
		for (int j = 0; j < activities.Count; j++)
		{
			ActivityObject activityObject = activities[j];
			for (int k = 0; k < array.Length; k++)
			{
				if (array[k] == null || array[k].FilterTarget(activityObject))
				{
					array2[k].Add(activityObject);
				}
			}
		}
		return array2;
	}

	public ActivityNode FindActivityNodeByID(int id)
	{
		for (int i = 0; i < nodes.Count; i++)
		{
			ActivityNode activityNode = nodes[i];
			if (activityNode.Group.ID == id)
			{
				return activityNode;
			}
		}
		return null;
	}

	public List<ActivityNode> FindActivityNodes(Filter<ActivityNode> filter)
	{
		List<ActivityNode> list = Filter<ActivityNode>.FilterTargets(nodes, new Filter<ActivityNode>[1] { filter });
		return list;
	}

	public List<ActivityNode> FindActivityNodes(Filter<ActivityObject> filter)
	{
		// Each node appears once, in the order of its first matching activity.
		List<ActivityNode> list = new List<ActivityNode>();
		List<ActivityObject> list2 = Filter<ActivityObject>.FilterTargets(activities, new Filter<ActivityObject>[1] { filter });
		for (int i = 0; i < list2.Count; i++)
		{
			ActivityNode node = list2[i].Node;
			if (node != null && !list.Contains(node))
			{
				list.Add(node);
			}
		}
		return list;
	}

	/// <summary>
	/// Searches circularly from index. On a match, index is left one past it so the next call
	/// continues from there: with 4 activities, index 3 and a match only at position 1, positions
	/// 3, 0, 1 are tried and index ends at 2.
	/// </summary>
	public ActivityObject FindNextActivity(ref int index, Filter<ActivityObject> filter)
	{
		int num = index;
		for (int i = 0; i < activities.Count; i++)
		{
			index = (i + num) % activities.Count;
			ActivityObject activityObject = activities[index];
			if (filter == null || filter.FilterTarget(activityObject))
			{
				index++;
				return activityObject;
			}
		}
		return null;
	}

	public static void OnDailyTask()
	{
		if (instance == null)
		{
			return;
		}
		List<ActivityObject> list = instance.FindActivities(new ActivityStateFilter(true, ActivityStatement.outOfDate));
		DateTime now = MoDateUtil.Now;
		// The same offset that NextFreshStart passes to the MoDateUtil cycle-start helpers.
		int num = MainToolkit.ConstInteger(25) * 60;
		for (int i = 0; i < list.Count; i++)
		{
			ActivityObject activityObject = list[i];
			DateTime dateTime;
			switch (activityObject.RefreshCycle)
			{
			// Other cycles give default(DateTime), whose date never matches today, so their counts
			// are not reset.
			default:
				dateTime = default(DateTime);
				break;
			case TimeCycle.day:
				dateTime = MoDateUtil.TheDayBegin(now, num);
				break;
			case TimeCycle.week:
				dateTime = MoDateUtil.TheWeekBegin(now, num);
				break;
			case TimeCycle.month:
				dateTime = MoDateUtil.TheMonthBegin(now, num);
				break;
			}
			// Counts are reset only when the current cycle began today; they live on the node, so
			// every activity of that node is reset.
			if (dateTime.Date == now.Date)
			{
				activityObject.UsedCount = 0;
				activityObject.ExtraCount = 0;
			}
		}
	}

	public static void OnPulse()
	{
		// Nothing is refreshed unless the player has function 32 and UIStat has flag 2.
		if (instance == null || !PlayerManager.GetInstance().HasAnyFunc(32u) || !UIStat.HasAnyFlags(2uL))
		{
			return;
		}
		// Running past the end only rewinds, so a full round over 3 activities takes 4 pulses: 0,
		// 1, 2, then the reset.
		if (instance.pulseIndex >= instance.activities.Count)
		{
			instance.pulseIndex = 0;
			return;
		}
		ActivityObject activityObject = instance.activities[instance.pulseIndex++];
		activityObject.UpdateStatement();
	}
}
