/*
 * Drives a guide button and a get-reward button for the single activity chosen by m_ActId. Each
 * button's visibility and clickability come from bitmasks: activity state n becomes bit 1<<n and
 * is tested against the four m_StatesFor masks. The component listens for event 4 and re-applies
 * the masks when this activity changes. A guide click runs the lead path. A reward click sends a
 * claim request, guarded by m_WaitAnswer, and the reply shows hero rewards in ActivityWindow.
 */
using UnityEngine;
using com.elvitix.mo.message;

//组件:功能按钮和引导按钮
public class OperateActGuid : MonoBehaviour
{
	//变量
	public int m_ActId;

	//引导
	public int m_LeadPathId;
	//活动进行中的指向性充值按钮
	[Tooltip("表示使\"引导\"按钮显示的活动状态标志位,(如执行和完成显示的值 是 (1<<1)|(1<<2) == 6 )")]
	public int m_StatesForVisibleGuid; 
	[Tooltip("表示使\"引导\"按钮可点击的状态标志位")]
	public int m_StatesForEnableGuid;
	[Tooltip("表示使\"领奖\"按钮显示的活动状态标志位")]
	public int m_StatesForVisibleGet; //显示领取奖励
	[Tooltip("表示使\"领奖\"按钮可点击的状态标志位")]
	public int m_StatesForEnableGet;

	//组件
	public ItemLeadPathView m_LeadPathView;
	public ButtonAgent m_BtnGuid;
	public ButtonAgent m_BtnGetReward;
	//代入主程序函数
	private ItemPathWindow.LeadPathExecutor m_LeadPathExecutor;

	private TOperateActivity m_Info;
	private bool m_WaitAnswer;//等待玩家回应：获得奖励

	// Use this for initialization
	private void Start ()
	{
		// UpdateActivity adds the listener and applies the masks at once when the activity exists;
		// when it does not, it removes the listener.
		TOperateActivity act = OperateActivityManager.Instance.FindActivity(m_ActId);
		UpdateActivity(act);
		if(m_LeadPathId != 0)
		{
			m_LeadPathExecutor = new ItemPathWindow.LeadPathExecutor(m_LeadPathId);
		}
		if (m_LeadPathView && m_LeadPathExecutor.isValid)
			m_LeadPathView.leadPath = m_LeadPathExecutor;
		if (m_BtnGuid)
			m_BtnGuid.mouseClick = Guid_Click;
		if (m_BtnGetReward)
			m_BtnGetReward.mouseClick = Get_Click;
	}

	private void UpdateActivity(TOperateActivity _act)
	{
		m_Info = _act;
		if(m_Info != null)
		{
			// One handler serves every activity; OnActStateChanged keeps only events whose object
			// is this m_Info.
			OperateActivityManager.Instance.eventDispatcher.AddEventListener(OnActStateChanged, 4);
			OnActStateChanged(4, m_Info);
		}
		else
		{
			OperateActivityManager.Instance.eventDispatcher.RemoveEventListener(OnActStateChanged, 4);
		}
	}

	private void OnDestroy()
	{
		OperateActivityManager.Instance.eventDispatcher.RemoveEventListener(OnActStateChanged, 4);
	}

	void OnActStateChanged(int _event, object _act, params object[] _params)
	{
		if(_act == m_Info)
		{
			// Example: state value 2 gives flag 4. With mask 6, which is (1<<1)|(1<<2), 4 & 6 is
			// nonzero, so the button is shown.
			int flag = 1 << (int)m_Info.state;
			if(m_BtnGuid)
			{
				m_BtnGuid.gameObject.SetActive( (flag & m_StatesForVisibleGuid) !=0 );
				m_BtnGuid.enabled = (flag & m_StatesForEnableGuid) !=0 ;
			}
			if(m_BtnGetReward)
			{
				m_BtnGetReward.gameObject.SetActive( (flag & m_StatesForVisibleGet) !=0 );
				m_BtnGetReward.enabled = (flag & m_StatesForEnableGet) !=0 ;
			}
		}
	}

	//引导-点击
	private void Guid_Click(GameObject _go)
	{
		// When the path is valid but not clickable, the limit message is shown only if its id is
		// nonzero; otherwise the click does nothing.
		if(m_LeadPathExecutor.isValid)
		{
			if(m_LeadPathExecutor.isClickEnable)
			{
				ItemPathWindow.LeadPathExecutor.ExecutePath(m_LeadPathExecutor,WindowActor.JumpType.forward);
			}
			else if(m_LeadPathExecutor.m_LimitMsgId != 0)
			{
				MsgCenter.ShowMessageIgnoreSame(m_LeadPathExecutor.m_LimitMsgId);
			}
		}
	}

	private void Get_Click(GameObject _go)
	{
		// m_WaitAnswer blocks duplicate claims until the reply arrives; a claim is only possible
		// in the complish state.
		if(m_WaitAnswer == false && m_Info != null && m_Info.state == TaskState.complish)
		{
			m_WaitAnswer = true;
			CSGetOAReward req = PacketDistributed.CreatePacket(MessageID.CSGetOAReward)as CSGetOAReward;
			req.actId = m_Info.id;
			MainToolkit.Instance.Request(req,MessageID.SCGetOAReward,GetRewardReturn);
		}
	}

	private void GetRewardReturn(int _idle, object _obj)
	{
		// Cleared first, so claims work again even when ActivityWindow is not open.
		m_WaitAnswer = false;

		ActivityWindow ActWin = WindowActor.windowManager.GetWindow("ActivityWindow")as ActivityWindow;

		// Each hero reward of the activity is shown in ActivityWindow, but only when that window
		// exists.
		if(m_Info != null && m_Info.rewards != null &&ActWin)
		{
			for(int i =0; i <m_Info.rewards.Length ; i++)
			{
				if(m_Info.rewards[i].type == TaskReward.RewardType.hero)
				{
					ActWin.DisplayHeroReward(HeroManager.GetInstance().GetUnlockedActor(m_Info.rewards[i].id));
				}
			}
		}
	}
}
