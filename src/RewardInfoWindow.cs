/*
 * Shows a details popup for either one task reward or one citta, whose data travels through UIStat
 * keys rather than fields, so a caller stores the item in the static Reward or Citta property
 * before opening the window by WINDOW_NAME. Storing either one removes the other, so at most one
 * is held at a time. Start reads whichever is present, Reward taking priority, and fills the icon,
 * level box, name and description widgets. OnDestroy removes the stored reward so the next opening
 * does not show it again.
 */
using UnityEngine;

internal class RewardInfoWindow : WindowActor
{
	public const string WINDOW_NAME = "RewardInfoWindow";

	public static TaskReward Reward
	{
		get
		{
			return UIStat.Instance.GetValue<TaskReward>("RewardInfoWindow.Reward");
		}
		set
		{
			// Null removes the key instead of storing null, so the getter finds nothing
			// afterwards.
			if (value == null)
			{
				UIStat.Instance.RemoveValue<TaskReward>("RewardInfoWindow.Reward");
			}
			else
			{
				// Clearing the citta first keeps the two items exclusive; this cannot loop,
				// because the Citta setter's null branch only removes its own key.
				RewardInfoWindow.Citta = null;
				UIStat.Instance.SetValue<TaskReward>("RewardInfoWindow.Reward", value);
			}
		}
	}

	public static CittaData Citta
	{
		get
		{
			return UIStat.Instance.GetValue<CittaData>("RewardInfoWindow.Citta");
		}
		set
		{
			if (value == null)
			{
				UIStat.Instance.RemoveValue<CittaData>("RewardInfoWindow.Citta");
			}
			else
			{
				// Mirrors the Reward setter: storing a citta removes any stored reward.
				RewardInfoWindow.Reward = null;
				UIStat.Instance.SetValue<CittaData>("RewardInfoWindow.Citta", value);
			}
		}
	}

	// The reward to show under the names callers set it by.
	public static TaskReward RewardInfoClicked { get { return Reward; } set { Reward = value; } }
	/// <summary>
	/// Each alias below goes through Reward or Citta, so setting any of them also clears the other
	/// item.
	/// </summary>
	public static TaskReward ShowReward { get { return Reward; } set { Reward = value; } }
	public static TaskReward item { get { return Reward; } set { Reward = value; } }
	public static CittaData m_Citta { get { return Citta; } set { Citta = value; } }
	public static TaskReward TaskReward { get { return Reward; } set { Reward = value; } }
	public static TaskReward mReward { get { return Reward; } set { Reward = value; } }
	public static TaskReward mTaskReward { get { return Reward; } set { Reward = value; } }
	public static TaskReward m_pTaskRew { get { return Reward; } set { Reward = value; } }
	public static TaskReward m_task_reward { get { return Reward; } set { Reward = value; } }
	public static TaskReward reward { get { return Reward; } set { Reward = value; } }
	public static TaskReward rewardInfo { get { return Reward; } set { Reward = value; } }
	public static TaskReward rt { get { return Reward; } set { Reward = value; } }
	public static TaskReward s_Reward { get { return Reward; } set { Reward = value; } }
	public static CittaData RelicData { get { return Citta; } set { Citta = value; } }

	public override string WindowName
	{
		get
		{
			return WINDOW_NAME;
		}
	}

	protected override void Start()
	{
		base.Start();
		// The reward is checked before the citta; the citta is only used when no reward is stored.
		TaskReward reward = RewardInfoWindow.Reward;
		if (reward != null)
		{
			this.UpdateItemInfo(reward);
		}
		else
		{
			CittaData citta = RewardInfoWindow.Citta;
			if (citta != null)
			{
				this.UpdateCitta(citta);
			}
		}
	}

	private void UpdateCitta(CittaData citta)
	{
		if (citta == null)
		{
			return;
		}
		string icon = citta.icon;
		int level = citta.level;
		GHelper.setSprite(this.m_Icon, icon);
		// The level box sprite is derived from the citta level, while rewards take theirs from
		// GetIconAndBox.
		GHelper.setSprite(this.m_levelBox, Formatter.ReflectLevelBoxSpr(level, false));
		this.m_name.text = citta.name;
		this.m_Critdes.text = citta.GetDescriptionString(citta.descriptionKey);
		this.m_Critdes.ResizeCollider();
	}

	private void UpdateItemInfo(TaskReward reward)
	{
		if (reward == null)
		{
			return;
		}
		// Element 0 is the icon sprite name and element 1 the level box sprite name, the same pair
		// RewardItem uses.
		string[] iconAndBox = TaskReward.GetIconAndBox(reward);
		GHelper.setSprite(m_Icon, iconAndBox[0]);
		GHelper.setSprite(m_levelBox, iconAndBox[1]);
		m_name.text = TaskReward.GetName(reward, string.Empty);
		m_Critdes.text = TaskReward.GetDescript(reward, string.Empty);
		// Called after the text is set, so the label's collider is sized to the new description.
		m_Critdes.ResizeCollider();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Only the reward is removed here; a stored citta stays in UIStat until it is replaced or
		// set to null.
		RewardInfoWindow.Reward = null;
	}

	public UISprite m_Icon;

	public UISprite m_levelBox;

	public UILabel m_name;

	public UILabel m_Critdes;
}
