/*
 * Activity view with one button that jumps to AnswerActivityWindow. Start enables the button when
 * the player's level is below config constant 373 and takes its label from that result. It also
 * fills tip names from the first child of activity group 90. Event 4, or player attribute 1190
 * with level 0, re-enables the button once that activity is in the doing state. OnDestroy removes
 * both listeners.
 */
using UnityEngine;

public class OperateAnswerView : TOperateActView
{
	public ButtonAgent m_BtnAnswer;
	private OperateActivityGroup m_GroupInfo;
	private TOperateActivity m_helfPlight;

	// Use this for initialization
	void Start ()
	{
		if(m_BtnAnswer)
			m_BtnAnswer.mouseClick = BtnGo_Click;

		OperateActivityManager.Instance.eventDispatcher.AddEventListener(OnActStateChanged, 4);
		PlayerManager.GetInstance().onUpdated.Add(onPlayAttChanged);
		// Only the low 16 bits of level are compared. Example: 0x00010005 compares as 5.
		m_BtnAnswer.enabled = (PlayerManager.GetInstance().level & 0xffff) < MainToolkit.ConstInteger(373);
		if(m_BtnAnswer.enabled){
			m_BtnAnswer.label = Strings.LookUpDictionary(120961); //点此开启答题;
		}else{
			m_BtnAnswer.label = Strings.LookUpDictionary(120981); //圣光降临7级后开启;
		}

		//tipdata
		m_helfPlight = OperateActivityManager.Instance.FindGroup(90).ChildAt(0);
		TipView[] tipViews = GetComponentsInChildren<TipView>(true);
		if(tipViews != null)
		{
			for(int i =0; i < tipViews.Length ; i ++)
			{
				if(m_helfPlight != null)
					tipViews[i].ChangeName(Strings.DefaultComplateStr(tipViews[i].m_TipName,"groupId",m_helfPlight.groupId,"actId",m_helfPlight.id));
			}
		}
	}

	void OnActStateChanged(int _event, object _act, params object[] _params)
	{
		// Only this group's first activity can re-enable the button; no branch here disables it.
		if(_act == m_helfPlight)
		{
			if(m_helfPlight.state == TaskState.doing)
			{
				m_BtnAnswer.enabled = true;
				m_BtnAnswer.label = Strings.LookUpDictionary(120961); //点此开启答题;
			}
		}
	}

	void onPlayAttChanged(int type, object tag = null)
	{
		if(type == 1190 && PlayerManager.GetInstance().level == 0 && m_helfPlight.state == TaskState.doing)
		{
			m_BtnAnswer.enabled = true;
			m_BtnAnswer.label = Strings.LookUpDictionary(120961); //点此开启答题;
		}
	}

	private void BtnGo_Click(GameObject _go)
	{
		WindowActor.windowManager.JumpToWindow("AnswerActivityWindow");
	}

	public override void SetActivity (OperateActivityGroup _group)
	{
		base.SetActivity (_group);
		// base.SetActivity runs before the same-group check, so the base class sees every call,
		// even for the same group.
		if(m_GroupInfo == _group)
			return;
		m_GroupInfo = _group;
	}

	void OnDestroy()
	{
		OperateActivityManager.Instance.eventDispatcher.RemoveEventListener(OnActStateChanged, 4);
		PlayerManager.GetInstance().onUpdated.Remove(onPlayAttChanged);
	}
}
