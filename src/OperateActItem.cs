/*
 * One grid row for an operate activity: title, one button per reward, an action button and a done
 * mark. SetActivity stores the activity, then calls UpdateInfor to rebuild the reward buttons and
 * tip names and UpdateState to set the action button and the done mark. The owning list calls
 * UpdateState again on later state changes. A reward button opens RewardInfoWindow for its reward.
 * The action button claims the reward, with m_WaitAnswer blocking duplicate requests.
 */
using UnityEngine;
using com.elvitix.mo.message;

public class OperateActItem : GridItem
{
	public UILabel m_ActTitle;
	public MapChildrenTrans m_MapChildren;//
	public ButtonAgent m_BtnReward; //活动奖励按钮
	public ButtonAgent m_BtnActDo;  //活动执行按钮
	public Transform m_DoneMark;    //活动完成标记

	//活动奖励
	[SerializeField]
	private ButtonAgent[] m_BtnActItem;
	//活动查询
	private TOperateActivity m_ActInfo;

	private bool m_WaitAnswer;//等待玩家回应：获得奖励

	//查询
	public TOperateActivity GetActivity()
	{
		return m_ActInfo;
	}

	//更新数据
	public void UpdateInfor()
	{
		if(m_ActInfo == null)
			return;

		//更新详情
		m_ActTitle.text = m_ActInfo.label;

		//更新活动奖励
		TaskReward[] rd = m_ActInfo.rewards;
		int RewardTotal = rd == null ? 0 : rd.Length;
		MainToolkit.TryMalloc<ButtonAgent>(ref m_BtnActItem,RewardTotal);
		// Slot 0 always reuses the row's own m_BtnReward; other empty slots get copies of it.
		m_BtnActItem[0] = m_BtnReward;
		for(int i=0; i< m_BtnActItem.Length; i++)
		{
			// Button i shows rd[i]. Slots past the reward count are hidden rather than destroyed,
			// so a later activity can reuse them.
			if(i < RewardTotal)
			{
				if(!m_BtnActItem[i])
				{
					GameObject addn = ComponentToolkit.Copy(m_BtnReward.gameObject);
					m_BtnActItem[i] = addn.GetComponent<ButtonAgent>();
				}
				m_BtnActItem[i].gameObject.SetActive(true);
				m_BtnActItem[i].mouseClick = Reward_Click;
				var vals = TaskReward.GetIconAndBox(rd[i]);
				m_BtnActItem[i].iconTex = vals[0];
				m_BtnActItem[i].iconBox = vals[1];
				// A count of 0 or less shows no label; a count of 5 shows "x5".
				m_BtnActItem[i].label = rd[i].count <= 0 ? string.Empty : "x" + rd[i].count;
				// The "frag" child is optional and is shown only for fragment rewards.
				GameObject fragment = ComponentToolkit.FindChildByName(m_BtnActItem[i].gameObject,"frag");
				if(fragment)
				{
					fragment.SetActive(rd[i].IsFragment);
				}
			}
			else if(m_BtnActItem[i])
			{
				m_BtnActItem[i].gameObject.SetActive(false);
			}
		}
		m_MapChildren.enabled = true;

		//mapData
		TipView[] tipViews = GetComponentsInChildren<TipView>(true);
		if(tipViews != null)
		{
			for(int i =0; i < tipViews.Length ; i ++)
			{
				// Each tip name template is filled with this activity's actId and groupId.
				tipViews[i].ChangeName(Strings.DefaultComplateStr(tipViews[i].m_TipName,"actId",m_ActInfo.id,"groupId",m_ActInfo.groupId));
			}
		}
	}

	//活动状态更新
	public void UpdateState()
	{
		// Dictionary entry 240042 has its AcState placeholder filled with the state value, or 0
		// when no activity is set.
		m_BtnActDo.label = Strings.DefaultComplateStr(Strings.LookUpDictionary(240042),"AcState", m_ActInfo !=null ? (int)m_ActInfo.state : 0);
		// The action button is clickable only in the complish state.
		m_BtnActDo.enabled = m_ActInfo != null && m_ActInfo.state == TaskState.complish;
		m_BtnActDo.mouseClick = ActDo_Click;
		m_DoneMark.gameObject.SetActive(m_ActInfo != null && m_ActInfo.state == TaskState.done);
		// The action button is hidden exactly when the done mark is shown.
		m_BtnActDo.gameObject.SetActive(!m_DoneMark.gameObject.activeSelf);
	}
	
	public void SetActivity(TOperateActivity _act)
	{
		// Passing the same activity again does nothing, so state changes need a direct UpdateState
		// call.
		if(m_ActInfo == _act)
			return;
		// A new activity clears any pending claim so its button is usable.
		m_WaitAnswer = false;
		m_ActInfo = _act;
		UpdateInfor();
		UpdateState();
	}

	// Method: Click the button of reward.
	private void Reward_Click(GameObject _go)
	{
		if(m_ActInfo == null)
			return;

		int index = -1;
		// Finds the clicked button's slot; slot i matches rewards[i] because UpdateInfor filled
		// them in that order.
		for(int i =0; i < m_BtnActItem.Length; i++)
		{
			if(m_BtnActItem[i].gameObject == _go)
			{
				index = i;
				break;
			}
		}

		if(index == -1)
			return;

		RewardInfoWindow.TaskReward = m_ActInfo.rewards[index];
		WindowActor.windowManager.JumpToWindow("RewardInfoWindow");
	}

	private void ActDo_Click(GameObject _go) //点击获得奖励
	{
		if(m_WaitAnswer == false && m_ActInfo != null && m_ActInfo.state == TaskState.complish){
			m_WaitAnswer = true;
			CSGetOAReward req = PacketDistributed.CreatePacket(MessageID.CSGetOAReward) as CSGetOAReward;
			req.actId = m_ActInfo.id;
			MainToolkit.Instance.Request(req,MessageID.SCGetOAReward,GetRewardReturn);
		}
	}

	private void GetRewardReturn(int _idle, object _obj)
	{
		m_WaitAnswer = false;

		ActivityWindow ActWin = WindowActor.windowManager.GetWindow("ActivityWindow")as ActivityWindow;
		
		if(m_ActInfo != null && m_ActInfo.rewards != null &&ActWin)
		{
			for(int i =0; i < m_ActInfo.rewards.Length ; i++)
			{
				if(m_ActInfo.rewards[i].type == TaskReward.RewardType.hero)
				{
					ActWin.DisplayHeroReward(HeroManager.GetInstance().GetUnlockedActor(m_ActInfo.rewards[i].id));
				}
			}
		}
	}

}
