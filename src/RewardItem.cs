/*
 * Shows one task reward as a clickable slot: assigning the reward property refreshes the icon,
 * level box and count widgets straight away. Clicking stores the reward in RewardInfoWindow.Reward
 * and opens that window, which reads it when it starts.
 */
using UnityEngine;
using cs_proto_mt;

public class RewardItem : MonoBehaviour
{
	private void Start()
	{
	}

	public TaskReward reward
	{
		get
		{
			return this.rewardinfo;
		}
		set
		{
			this.rewardinfo = value;
			// A null reward hides only the icon object; the level box and count label keep what
			// they last showed.
			if (value == null)
			{
				if (this.m_Rwarditem)
				{
					this.m_Rwarditem.gameObject.SetActive(false);
					return;
				}
			}
			else
			{
				string[] iconAndBox = TaskReward.GetIconAndBox(this.rewardinfo);
				if (this.m_Rwarditem)
				{
					this.m_Rwarditem.gameObject.SetActive(true);
					GHelper.setSprite(this.m_Rwarditem, iconAndBox[0]);
				}
				if (this.m_LvBox)
				{
					GHelper.setSprite(this.m_LvBox, iconAndBox[1]);
				}
				if (this.m_AchNum)
				{
					// A count of 3 shows "3", while 0 or less leaves the label empty, so single
					// rewards show no number.
					if (this.rewardinfo.count > 0)
					{
						this.m_AchNum.text = this.rewardinfo.count.ToString();
						return;
					}
					this.m_AchNum.text = string.Empty;
				}
			}
		}
	}

	public bool IsClick
	{
		get
		{
			return this.bClick;
		}
		set
		{
			this.bClick = value;
		}
	}

	// The reward and click flag under the names the reward windows use.
	public TaskReward TaskReward { get { return reward; } set { reward = value; } }
	public TaskReward rewardData { get { return reward; } set { reward = value; } }
	public TaskReward TheData { get { return reward; } set { reward = value; } }
	public bool m_CanClick { get { return IsClick; } set { IsClick = value; } }

	private void OnClick()
	{
		// This must come before the jump, because the window reads Reward in its Start.
		RewardInfoWindow.Reward = this.rewardinfo;
		WindowActor.SM.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, base.gameObject);
	}

	public UISprite m_Rwarditem;

	public UILabel m_AchNum;

	public UISprite m_LvBox;

	private TaskReward rewardinfo;

	private bool bClick;

	public float m_ResponseTime = 0.2f;
}
