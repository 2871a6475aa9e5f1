/*
 * Runs the summary after a grave battle. Start builds up to four difficulty buttons in a cycling
 * list, sends CSLeaveGrave with the battle result and arms a five-second timeout. On a zero reply,
 * OnLeaveRet plays a win, lose or v0 tween and fills the labels; on any other reply, or on the
 * timeout, it returns to the Main scene. Update applies difficulty changes made by clicks or drag
 * stops, and confirms automatically when the tween ends unless a newly reached fittest difficulty
 * was won. Confirm_Click reports the chosen difficulty in that case, then leaves.
 */
using UnityEngine;
using ElviTix.Sociaty;

public class SocGraveSummary : WindowActor {
	static WindowStack WindowLayer { get { return WindowStack.instance; } }

	[SerializeField]
	private string m_Identify = "SocFBSummary";
	public override string identify {
		get{return m_Identify;}
	}

	private bool m_ChangeFlag;
	private int m_DifficultyIndex;
	public ButtonAgent m_DifficultyBtn;
	public CycleGrid m_DifficultyList;
	private ButtonAgent[] m_DiffArray;
	public ItemView m_RewProto;
	public Transform[] m_RewItemArray;
	private ItemView[] m_RewItemArrayView;
	private TaskReward[] m_RewArray;

	private GraveField grave;
	public UILabel completeLbl;
	public UILabel noticeLbl;
	public ButtonAgent confirmButton;

	private bool m_FittestChange;
	private TweenCtrl m_ResTween;
	private bool m_ResTweenStart;
	private float m_WaitExitSecond = 5f;
	private bool m_WaitLeaveRet;

	protected override void Start ()
	{
		base.Start();
		grave = GraveManager.self.grave;
		m_DifficultyIndex = -1;

		m_DifficultyList.ClearWidget();
		// One button per remaining level, clamped to 1..4. For example, 10 levels at index 8 gives
		// 2 buttons, labelled LV9 and LV10. Slot 0 is the scene button and the others are copies
		// of it.
		m_DiffArray = new ButtonAgent[Mathf.Clamp(grave.difficultyCount-grave.index,1,4)];
		m_DiffArray[0] = m_DifficultyBtn;

		// Lists of one or two buttons are sized to 4; larger lists are sized to their count.
		m_DifficultyList.ResetMaxWidgetSize(m_DiffArray.Length<=2?4:m_DiffArray.Length);
		for (int i=0; i<m_DiffArray.Length; ++i)
		{
			if (!m_DiffArray[i])
			{
				GameObject diffObj = ComponentToolkit.Copy( m_DifficultyBtn.gameObject );
				m_DiffArray[i] = diffObj.GetComponent<ButtonAgent>();
			}
			// Assigned with =, which replaces any handlers the copied buttons carried.
			m_DiffArray[i].pressed = Diffculty_Click;
			m_DiffArray[i].durativeDo = Diffculty_Touch;
			m_DiffArray[i].goname = "LV"+(grave.index+1+i);
			m_DiffArray[i].goicon = grave.graveConfigInfo.iconsOfDifficulty;
			m_DifficultyList.JoinWidget(m_DiffArray[i].GetComponent<UIPanel>());
		}
		m_DifficultyList.FrontItem(0);

		m_RewItemArrayView = new ItemView[m_RewItemArray.Length];
		if (m_RewItemArrayView.Length>0)
		{
			m_RewItemArrayView[0] = m_RewProto;
		}
		if (confirmButton)
		{
			confirmButton.pressed = Confirm_Click;
		}
		// This is the value before the leave message; OnLeaveRet compares it with the value after.
		m_FittestChange = grave.isFittestDifficulty;

		SettlementData settleData = DataManager.Instance.settleData;
		m_DifficultyList.onItemSwitch = OnSwitchFrontItem;

		// m_DifficultyIndex is still -1 here, so this first call gets an empty reward list and
		// hides every slot.
		UpdateReward(true);
		WindowLayer.UpdateWindowLayer();
        
        TaskDataProvider.self.SetData("R31", 1);
        TaskDataProvider.self.SetData("R31_" + grave.id, 1);

		// Five unscaled seconds are allowed for the SCLeaveGrave reply; Update calls
		// OnLeaveRet(-1) when they run out.
		m_WaitExitSecond = 5f;
		m_WaitLeaveRet = true;
		com.elvitix.mo.message.CSLeaveGrave p = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSLeaveGrave) as com.elvitix.mo.message.CSLeaveGrave;
		p.iBossId = GraveManager.self.grave.id;
		p.iResult = ((settleData.bSuccess)?(1):(0));
		SociatyManager.self.SendMessage(p,com.elvitix.mo.message.MessageID.SCLeaveGrave,OnLeaveRet);
	}


	void OnLeaveRet(int res, object args)
	{
		if (!m_WaitLeaveRet)
		{
			LogHelper.UILogError("收到了意外的 SCLeaveGrave 数据包:结算即将退出.");
		}
		if (res == 0 && m_WaitLeaveRet)
		{
			SettlementData settleData = DataManager.Instance.settleData;
			// True only when the grave was not at its fittest difficulty before leaving and is
			// now. For example, false then true gives true, and true then true gives false.
			m_FittestChange = !m_FittestChange && grave.isFittestDifficulty;

			m_ResTween = GetComponent<TweenCtrl>();
			int tweenId = 0;
            if (m_ResTween)
            {
                // Tween name: lose on a defeat, v0 on a win that newly reached the fittest
                // difficulty, and win otherwise.
                tweenId = m_ResTween.Play(new SampleStrFilter(
                    (settleData.bSuccess) ? ((!m_FittestChange) ? "win" : "v0") : "lose",
                    false
                    ));
            }
            // Play must return a positive id to count as started, and then the timeout is stopped.
            // Otherwise the timer keeps running and later sends the view back to Main.
            m_ResTweenStart = tweenId > 0;
            if (!m_ResTweenStart)
            {
                LogHelper.UILogError("没有找到结算动画组件:" + ((settleData.bSuccess) ? ((!m_FittestChange) ? "win" : "v0") : "lose"));
            }
            else
            {
                m_WaitExitSecond = 0f;
            }

			UIParamsPool.Instance.Declare("bossName",GraveManager.self.grave.bossInfo.name);
			string cmplstr = Strings.LookUpDictionary(240429);
			if (completeLbl) {
				completeLbl.text = Strings.DefaultComplateStr(cmplstr);
			}
			cmplstr = Strings.LookUpDictionary(240430);
			if (noticeLbl) {
				noticeLbl.text = Strings.DefaultComplateStr(cmplstr);
			}
		} else {
            // Failure path, also taken by the timeout: if SocFB cannot stay as the last window, a
            // notify to show it is queued, then the Main scene loads.
            if (!WindowLayer.StayWindowAsLast("SocFB"))
			{
				DataManager.Instance.m_doingActions.addNotify(NotifyData.NotifyType.ShowWindow,"SocFB");
			}
			SceneManager.Instance.loadScene("Main",null,true);
		}
	}

	protected override void Update ()
	{
		if (m_ChangeFlag)
		{
			m_ChangeFlag = false;
			UpdateReward(false);
		}
		// When the result tween finishes, a defeat or an ordinary win confirms at once; a new
		// fittest win waits for the player to pick a difficulty and confirm.
		if (m_ResTweenStart && !m_ResTween.isPlaying)
		{
			m_ResTweenStart = false;
			SettlementData settleData = DataManager.Instance.settleData;
            if (!settleData.bSuccess || !m_FittestChange)
            {
                Confirm_Click(null);
            }
		}
		if (m_WaitExitSecond>0f)
		{
			// Uses unscaled time, so a changed time scale does not stretch the timeout.
			m_WaitExitSecond -= Time.unscaledDeltaTime;
			// Fires once: after crossing below zero, the value is no longer positive and the block
			// is skipped on later frames.
			if (m_WaitExitSecond < 0f)
			{
				OnLeaveRet(-1,null);
			}
		}
	}


	void UpdateReward(bool instant)
	{
		if (m_DifficultyIndex < 0)
		{
			m_RewArray = new TaskReward[0];
		} else {
			// The selected button is an offset from the current level, capped at the last level.
			// For example, index 8, 10 levels and button 1 give level 9.
			m_RewArray = grave.FirstRewardsAt( Mathf.Min(grave.difficultyCount-1,grave.index+m_DifficultyIndex) );
		}

		if (m_RewProto)
		{
			for (int i=0,imax=m_RewItemArray.Length; i<imax; ++i)
			{
				if (!m_RewItemArray[i])
				{
					continue;
				}
				m_RewItemArray[i].gameObject.SetActive( i < m_RewArray.Length );
				if (i >= m_RewArray.Length) {
					continue;
				}

				if (!m_RewItemArrayView[i])
				{
					GameObject itemObj = ComponentToolkit.Instantiate(
						m_RewItemArray[i],"reward",
						m_RewProto.gameObject
					);
					m_RewItemArrayView[i] = itemObj.GetComponent<ItemView>();
				}

				TweenCtrl itemTween = m_RewItemArrayView[i].GetComponent<TweenCtrl>();
				// Items update instantly when instant is set or when they have no TweenCtrl;
				// otherwise the item's tween plays forward after the reward is set.
				m_RewItemArrayView[i].SetReward(m_RewArray[i],false,instant || !itemTween);
				if (!instant && itemTween) {
					itemTween.PlayForward();
				}
			}
		}
	}



	void Confirm_Click(UnityEngine.GameObject go)
	{
		// 更新服务器数值
		SettlementData settleData = DataManager.Instance.settleData;
		// Only a win that newly reached the fittest difficulty reports a choice, and iIndex is the
		// button's position in the list.
		if (settleData.bSuccess && m_FittestChange)
		{
			com.elvitix.mo.message.CSSetBossDif p =
				PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSSetBossDif)
					as com.elvitix.mo.message.CSSetBossDif;
			p.BossId = GraveManager.self.grave.id;
			p.iIndex = m_DifficultyIndex;
			SociatyManager.self.SendMessage(p,false);
		}

        if (!WindowLayer.StayWindowAsLast("SocFB"))
		{
			DataManager.Instance.m_doingActions.addNotify(NotifyData.NotifyType.ShowWindow,"SocFB");
		}
		
		SceneManager.Instance.loadScene("Main",null,true);
	}

	void Diffculty_Click(UnityEngine.GameObject go)
	{
		int res = m_DifficultyIndex;
		// A GameObject that matches no button keeps the current index and sets no change.
		for (int i=0; i<m_DiffArray.Length; ++i)
		{
			if (m_DiffArray[i]
				&& m_DiffArray[i].gameObject == go)
			{
				res = i;
				break;
			}
		}
		m_ChangeFlag = res != m_DifficultyIndex;
		m_DifficultyIndex = res;

		m_DifficultyList.FrontItem(res);
	}


	void Diffculty_Touch(UnityEngine.GameObject go, Vector2 delta, bool stop, bool pressState)
	{
		// Drag deltas go to the list, and a true pressState ends the drag.
		m_DifficultyList.OnDrag(delta);

		if (pressState)
		{
			m_DifficultyList.EndDrag();
		}
	}


	void OnSwitchFrontItem(int index, bool dragStop)
	{
		// Only a drag that stops on a different item changes the selection and schedules a reward
		// refresh.
		if (dragStop && index != m_DifficultyIndex)
		{
			m_DifficultyIndex = index;
			m_ChangeFlag = true;
		}
	}
}
