/*
 * Runs the gang hall window: gang info labels, three building boards, four tabs over three panels,
 * and a donation grid whose results are played back as an animation queue. Start binds the widgets
 * and restores the tab saved in UIStat, using page 0 when socHall is the target window. It also
 * subscribes to SociatyManager events, which OnDestroy removes before saving the current tab.
 * Update redraws the labels while mNeedUpdate is set and steps OnDonationProcess every frame.
 * Event_Donated queues donation results, OnDonationProcess plays the open, push and close tweens
 * while folding each result into pending deltas, and AddDonationResult turns those deltas into
 * label changes and floating numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;
using com.net;
using ElviTix.Sociaty;


public class GangHallAdapter : WindowAdapter
{
	public UILabel getTitle;
	public MobileInput getMmbMsg;
	public UILabel getMmbIndex;
	public UILabel getPlayerLv;
	public UILabel getMmbRank;
	public UILabel getMmbIndex1;
	public UILabel getMmbIndex2;
	public ButtonAgent getRename;
	
	/// <summary>
	/// Donation results waiting for their push animation. It is null when no donation animation is
	/// running, and OnDonationProcess treats null as idle.
	/// </summary>
	LinkedList<Donation> mDonationMsg;
	/// <summary>
	/// Set to 1 once the openbox tween has started and the closebox tween is still due, otherwise
	/// 0.
	/// </summary>
	int donationMsgState;

	public BinaryControl getLv;
	public UILabel getContribution;
	
	/// <summary>
	/// Local copy of the player's contribution. AddDonationResult raises it as animated results
	/// land, and Update resets it from myMember on a full redraw.
	/// </summary>
	int mMyCont;
	public UILabel getFeats;
	
	/// <summary>
	/// Feats counterpart of mMyCont, handled the same way by AddDonationResult and Update.
	/// </summary>
	int mMyFeats;

	public BuildingBoard getSciBoard;
	public BuildingBoard getLabBoard;
	public BuildingBoard getDonBoard;

	public ButtonAgent getMngBtn;
	public UIToggle getHall;
	public UIToggle getPoliticBtn;
	public UIToggle getDonateBtn;
	public UIToggle getManageBtn;
	
	public Transform getHallPanel;
	public Transform getPoliticPanel;
	public Transform getDonatePanel;

	/// <summary>
	/// Manage mode shared by the three building boards. The manage button flips it, the politics
	/// tab forces it off and the manage tab forces it on.
	/// </summary>
	bool mMngMode;
	
	public GridSupport getDonateGrid;
	public ButtonAgent getDonateBtn2;
	public UILabel getSelected;
	public UILabel getPoortion;
	public UILabel getResultLog;
	/// <summary>
	/// Effect id taken from the selected donation's icon_anim. OnDonationProcess replays it on the
	/// donate button whenever it differs from the effect that is playing.
	/// </summary>
	int effectIdx;
	Effect effect;
	Effect cashEffect;
	Effect assetEffect;
	
	/// <summary>
	/// Set by Start and Event_Loaded. It stays set until myGang exists, and then Update redraws
	/// once.
	/// </summary>
	bool mNeedUpdate;
	/// <summary>
	/// Amounts taken from dequeued donations and held until AddDonationResult shows and clears
	/// them. AddDonationResult only shows a delta that is greater than zero.
	/// </summary>
	int mPcketDelta;
	int mFeatsDelta;
	int mContDelta;
	bool mEventEnabled = true;
	void EnableUIEvent(bool event_enable)
	{
		if (mEventEnabled ^ event_enable) mEventEnabled = event_enable;
	}
	
	void UpdateMainInfo(SociatyGang myGang)
	{
		if (getMmbMsg)
		{
			getMmbMsg.msg = myGang.intro;
			// The intro field can only be edited by members with message_manage; for everyone else
			// the input collider is disabled.
			if (getMmbMsg.collider)
				getMmbMsg.collider.enabled = SociatyManager.instance.myMember.HasPermission(GangCMDID.message_manage);
		}
		
		if (getMmbIndex)
			getMmbIndex.text = myGang.store.exp.ToString();
		
		if (getPlayerLv)
			getPlayerLv.text = myGang.store.capi.ToString();
		
		if (getMmbRank)
			getMmbRank.text = myGang.rank.ToString();
		
		if (getMmbIndex1)
			getMmbIndex1.text = myGang.playerCount.ToString();
		
		if (getMmbIndex2)
			getMmbIndex2.text = myGang.gold.ToString();
	}
	
	void Update()
	{
		if (mNeedUpdate)
		{
			SociatyGang gang = SociatyManager.instance.myGang;
			// Leaves mNeedUpdate set, so the redraw is retried every frame until the gang has
			// loaded.
			if (gang == null) return;
			mNeedUpdate = false;
			if (getTitle)
				getTitle.text = gang.name;
			UpdateMainInfo(gang);
			// Resets the shown contribution and feats to the member's values, replacing any deltas
			// added locally by AddDonationResult.
			mMyCont = SociatyManager.instance.myMember.playerContribution;
			if (getContribution)
				getContribution.text = mMyCont.ToString();
			mMyFeats = SociatyManager.instance.myMember.playerFeats;
			if (getFeats)
				getFeats.text = mMyFeats.ToString();
			if (getLv)
				getLv.toggleStates = gang.store.level;
		}

		OnDonationProcess();
	}
	
	void OnDonationProcess()
	{
		// Restarts the donate button's effect only when the selected effect id has changed. The
		// old effect is stopped first, so only one plays at a time.
		if (effectIdx >= 0)
			if (effect == null || effect.effectID != effectIdx)
				if (getDonateBtn2 && getDonateBtn2.m_Icon)
				{
					if (effect != null) effect.stop();
				    effect = EffectManager.Instance.play(effectIdx, null, getDonateBtn2.m_Icon.gameObject);
				}
		
		// Per-frame state machine. When results arrive it opens the box. Each time the tween is
		// idle it takes one result and plays push_coin if the cost is above zero, otherwise
		// push_diam. Once the queue is empty it plays closebox, and on the next idle frame it
		// drops the queue and lets the grid refresh. Example: two queued results play openbox,
		// push, push and closebox, then reset.
		if (mDonationMsg != null)
		{
			if (donationMsgState != 1 && !getDonateBtn2.m_Tween.isPlaying && mDonationMsg.Count > 0)
			{
				//openBox
				getDonateBtn2.m_Tween.Play(new SampleStrFilter("openbox"), default(TweenCtrl.PlayMode));
				donationMsgState = 1;
			}
			
			if (!getDonateBtn2.m_Tween.isPlaying)
			{
				if (mDonationMsg.Count > 0)
				{
					// Deltas are added, not overwritten, so several results dequeued before
					// AddDonationResult runs are shown as one sum.
					var msg = mDonationMsg.First.Value;
					{
						mContDelta += msg.playerAddCont;
						mFeatsDelta += msg.playerAddFeats;
						mPcketDelta += msg.addedCap;
						mDonationMsg.RemoveFirst();
					}
					//pushCoin
					getDonateBtn2.m_Tween.Play(new SampleStrFilter(msg.cost>0?"push_coin":"push_diam"), default(TweenCtrl.PlayMode));
				}
				else if (donationMsgState == 1)
				{
					donationMsgState = 0;
					// closebox
					getDonateBtn2.m_Tween.Play(new SampleStrFilter("closebox"), default(TweenCtrl.PlayMode));
				}
				else
				{
					// Reached only after closebox has finished. It releases the grid refresh that
					// Donate_Click held off.
					mDonationMsg = null;
					donationMsgState = 0;
					getDonateGrid.mNeedUpdate = true;
				}
			}	
		}
	}
	
    void Start()
    {
		if (getMmbMsg)
		{
			getMmbMsg.onSubmitted.Add(new EventDelegate(this, "Declaration_Submit"));
		}
		if (getSciBoard) 
		{
			getSciBoard.SetBuilding(SociatyManager.instance.myGang.GetBuilding((int)GangBuildSimple.BuildingType.science));
			getSciBoard.ManageMode(mMngMode);
		}
		if (getLabBoard)
		{
			getLabBoard.SetBuilding(SociatyManager.instance.myGang.GetBuilding((int)GangBuildSimple.BuildingType.laboratory));
			getLabBoard.ManageMode(mMngMode);
		}
		if (getDonBoard)
		{
			getDonBoard.SetBuilding(SociatyManager.instance.myGang.GetBuilding((int)GangBuildSimple.BuildingType.foundation));
			getDonBoard.ManageMode(mMngMode);
		}
		
		// Page encoding is 0 hall, 1 politics, 2 donate, 3 manage, the same numbers OnDestroy
		// writes back.
		int page = 0;
		if (!WindowActor.instance.IsTargetWindow(WindowID.socHall))
			page = UIStat.instance.GetValue<int>("socHall.tog");
		if (getHall)
		{
			// Each toggle and its panel start on or off according to page. The chosen page's
			// handler is then called directly, so lastToggle and lastPanel start out set.
			getHall.value = page == 0;
			getHall.onChange.Add(new EventDelegate(this, "OnHallChanged"));
			getHallPanel.gameObject.SetActive(page == 0);
			if (page == 0)
				OnHallChanged();
		}
		if (getPoliticBtn)
		{
			getPoliticBtn.value = page == 1;
			getPoliticBtn.onChange.Add(new EventDelegate(this, "OnPoloticChanged"));
			getPoliticPanel.gameObject.SetActive(page == 1);
			if (page == 1)
				OnPoloticChanged();
		}
		if (getDonateBtn)
		{
			getDonateBtn.value = page == 2;
			getDonateBtn.onChange.Add(new EventDelegate(this, "OnDonateChanged"));
			getDonatePanel.gameObject.SetActive(page == 2);
			if (page == 2)
				OnDonateChanged();
		}
		if (getManageBtn)
		{
			// Without upgrade_building the manage tab is hidden, and a saved page 3 then leaves
			// its toggle off.
			if (!SociatyManager.instance.myMember.HasPermission(GangCMDID.upgrade_building))
				getManageBtn.gameObject.SetActive(false);
			getManageBtn.value = page == 3 && getManageBtn.gameObject.activeSelf;
			getManageBtn.onChange.Add(new EventDelegate(this, "OnManageChanged"));
			if (page == 3) OnManageChanged();
		}
		// OnDestroy removes these handlers under the same event ids.
		SociatyManager.instance.AddEventListener(Event_StartUpgrade, GangEvent.start_upgrade);
		SociatyManager.instance.AddEventListener(Event_Upgraded, GangEvent.gang_upgraded);
		SociatyManager.instance.AddEventListener(Event_Loaded, GangEvent.load_my_gang);
		SociatyManager.instance.AddEventListener(Event_UpdateAtt, GangEvent.update_att);
		SociatyManager.instance.AddEventListener(Event_Donated, GangEvent.donated);
		SociatyManager.instance.AddEventListener(Event_Result, GangEvent.cmd_result);
		SociatyManager.instance.AddEventListener(Event_Error, GangEvent.error);
		SociatyManager.instance.AddEventListener(Event_QuitGang, GangEvent.quit_member);
		
		if (getDonateGrid) 
		{
			var ds = SociatyManager.instance.donationList;
			// Items are named "d0", "d1" and so on by their index in donationList. After layout
			// the stored selDonationIdx is selected again.
			for (int i = 0, imax = ds.Length; i < imax; i++)
			{
				var ditem = getDonateGrid.AddItem("d" + i) as DonationItem;
				if (ditem)
				{
					ditem.SetDonation(ds[i]);
				}
			}
			getDonateGrid.Reposition(true);			
			getDonateGrid.mSelectionCallback = OnDonationSelected;
			getDonateGrid.Select(SociatyManager.instance.selDonationIdx);
		}
		
		// 成员捐献次数指示
		if (getDonateBtn2)
		{
			getDonateBtn2.m_ClickEvent = Donate_Click;
			var mystat = SociatyManager.instance.myMember.todayDonateTime;
			// Shows today's remaining donation count in a color picked by whether any remain.
			// OnPlayerAttChanged and Event_Donated use the same format.
			getDonateBtn2.textTag = string.Format("[{0}]({1})[-]", mystat>0?"00f000":"f00000", mystat);
		}
		
		if (getMngBtn)
		{
			getMngBtn.SwitchSubMode( mMngMode );
			getMngBtn.m_ClickEvent = Manage_Click;
		}
		
		if (getResultLog)
		{
			var amt = SociatyManager.instance.myMember.todayRemainDonateAmt;
			// The log is shown only while the remaining donation amount is positive; the amount is
			// filled into a dictionary format string.
			getResultLog.gameObject.SetActive(amt > 0);
			if (amt > 0)
			{
				var msg = Strings.LookUpDictionary(240357);
				getResultLog.text = string.Format(msg, amt);
			}
		}
		
		if (getRename)
		{
			// The rename button is set up only when SociatyManager.isDebug is on. It is shown only
			// if the member has change_name and the HasAnyFunc check passes.
			if (SociatyManager.isDebug)
			{
				getRename.gameObject.SetActive(SociatyManager.instance.myMember.HasPermission(GangCMDID.change_name) && PlayerManager.GetInstance().HasAnyFunc(0x40000000));
				getRename.m_ClickEvent = Rename_Click;
			}
		}
		
		SociatyManager.instance.GetNews();
		PlayerManager.GetInstance().playerAttDataChangedEvent.Add(OnPlayerAttChanged);
		// Makes the first Update draw the gang info.
		mNeedUpdate = true;
    }
	
	void OnPlayerAttChanged(int key,object data)
	{
		// For this key, refreshes the donation count tag and the remaining-amount log the same way
		// Start does.
		if (key == 1007)
		{
			if (getDonateBtn2)
			{
				var mystat = SociatyManager.instance.myMember.todayDonateTime;
				getDonateBtn2.textTag = string.Format("[{0}]({1})[-]", mystat>0?"00f000":"f00000", mystat);
				if (getResultLog)
				{
					var amt = SociatyManager.instance.myMember.todayRemainDonateAmt;
					getResultLog.gameObject.SetActive(amt > 0);
					if (amt > 0)
					{
						var msg = Strings.LookUpDictionary(240357);
						getResultLog.text = string.Format(msg, amt);
					}
				}
			}
		}
	}
	
	void OnDestroy()
	{
		if (getMmbMsg)
		{
			// Sends any edited gang intro before the window closes. Declaration_Submit sends
			// nothing if the text is unchanged.
			Declaration_Submit();
		}
		PlayerManager.GetInstance().playerAttDataChangedEvent.Remove(OnPlayerAttChanged);
		if (SociatyManager.instance != null)
		{
			SociatyManager.instance.RemoveEventListener(Event_StartUpgrade, GangEvent.start_upgrade);
			SociatyManager.instance.RemoveEventListener(Event_Upgraded, GangEvent.gang_upgraded);
			SociatyManager.instance.RemoveEventListener(Event_Loaded, GangEvent.load_my_gang);
			SociatyManager.instance.RemoveEventListener(Event_UpdateAtt, GangEvent.update_att);
			SociatyManager.instance.RemoveEventListener(Event_Donated, GangEvent.donated);
			SociatyManager.instance.RemoveEventListener(Event_Result, GangEvent.cmd_result);
			SociatyManager.instance.RemoveEventListener(Event_Error, GangEvent.error);
			SociatyManager.instance.RemoveEventListener(Event_QuitGang, GangEvent.quit_member);
		}
		// Saves which tab is on. Manage counts only while it is visible; anything else saves 0.
		int page = 0;
		// 记忆类型
		if (getPoliticBtn.value)
			page = 1;
		else if (getDonateBtn.value)
			page = 2;
		else if (getManageBtn.value && getManageBtn.gameObject.activeSelf)
			page = 3;
		UIStat.instance.SetValue<int>("socHall.tog", page);
	}

	void Declaration_Submit()
	{
		string content = getMmbMsg.msg;
		// 修改公会宗旨
		if (content != SociatyManager.instance.myGang.intro && SociatyManager.instance.myMember.HasPermission(GangCMDID.message_manage))
		{
			if (!CreateNameMsg.IsLegalName(content, "公会宗旨"))
				return;
			GangMember mmb = SociatyManager.instance.myMember;
			if (!mmb.HasPermission(GangCMDID.message_manage))
			{
				MsgCenter.ShowMessageIgnoreSame(183); // 只有帮主才有权发布公告
				return;
			}
			// The local intro is updated after ApplyDeclaration, so a later call, such as the one
			// from OnDestroy, sees no change and does not send again.
			mmb.ApplyDeclaration(content);
			mmb.myGang.intro = content;
		}
	}
	
	void Donate_Click(GameObject obj)
	{
		GangMember mmb = SociatyManager.instance.myMember;
		Donation coin = SociatyManager.instance.currDonation;
		// Checks run in this order: permission, remaining count, gold, diamonds. Example: with
		// cost 500 and 320 gold, the coin purchase opens for 180 and nothing is donated.
		if (!mmb.HasPermission(GangCMDID.donate))
		{
			MsgCenter.ShowMessageIgnoreSame(183);
			return;
		}
		if (mmb.todayDonateTime <= 0)
		{
			MsgCenter.ShowMessageIgnoreSame(5820);
			return;
		}
		if ((int)PlayerManager.GetInstance().gold < coin.cost)
		{
			PropShopWindow.BuyCoin(coin.cost-(int)PlayerManager.GetInstance().gold);
			return;
		}
		if ((int)PlayerManager.GetInstance().diamond < coin.diamonds)
		{
			PropShopWindow.BuyDiamond(coin.diamonds-(int)PlayerManager.GetInstance().diamond);
			return;
		}
		if (SociatyManager.instance.myMember.Donate(coin))
		{
			// When a donation is accepted, the grid refresh is held off until OnDonationProcess
			// finishes the animation or Event_Error reports a failed donation.
			getDonateGrid.mNeedUpdate = false;
		}
	}
	
	void Rename_Click(GameObject obj)
	{
		RenameWindow.type = RenameWindow.RenameType.SocityName;
		WindowActor.instance.JumpToWindow( "RenameWindow", WindowActor.JumpType.popup );
	}
	
	/// <summary>
	/// Tracks the active tab and panel. Each tab handler turns the previous toggle off and hides
	/// the previous panel when a different tab becomes active; switching a tab off does nothing.
	/// </summary>
	UIToggle lastToggle;
	Transform lastPanel;
	void OnHallChanged()
	{
		if (getHall.value)
		{
			getHallPanel.gameObject.SetActive(true);
			if (lastToggle && lastToggle != getHall)
				lastToggle.value = false;
			lastToggle = getHall;
			if (lastPanel && lastPanel != getHallPanel)
				lastPanel.gameObject.SetActive(false);
			lastPanel = getHallPanel;
		}
	}
	
	void OnPoloticChanged()
	{
		if (getPoliticBtn.value)
		{
			getPoliticPanel.gameObject.SetActive(true);
			if (lastToggle && lastToggle != getPoliticBtn)
				lastToggle.value = false;
			lastToggle = getPoliticBtn;
			if (lastPanel && lastPanel != getPoliticPanel)
				lastPanel.gameObject.SetActive(false);
			lastPanel = getPoliticPanel;
			// Leaving for the politics tab turns manage mode off on all boards.
			if (mMngMode)
			{
				mMngMode = false;
				if (getSciBoard)
				   getSciBoard.ManageMode(mMngMode);
				if (getLabBoard)
				   getLabBoard.ManageMode(mMngMode);
				if (getDonBoard)
				   getDonBoard.ManageMode(mMngMode);
			}
		}
	}
	
	
	void OnDonateChanged()
	{
		if (getDonateBtn.value)
		{
			getDonatePanel.gameObject.SetActive(true);
			if (lastToggle && lastToggle != getDonateBtn)
				lastToggle.value = false;
			lastToggle = getDonateBtn;
			if (lastPanel && lastPanel != getDonatePanel)
				lastPanel.gameObject.SetActive(false);
			lastPanel = getDonatePanel;
		}
	}
	
	void OnManageChanged()
	{
		if (getManageBtn.value)
		{
			// The manage tab reuses the politics panel with the boards in manage mode. Both tabs
			// record the same lastPanel, so moving between them keeps the panel visible.
			getPoliticPanel.gameObject.SetActive(true);
			if (lastToggle && lastToggle != getManageBtn)
				lastToggle.value = false;
			lastToggle = getManageBtn;
			if (lastPanel && lastPanel != getPoliticPanel)
				lastPanel.gameObject.SetActive(false);
			lastPanel = getPoliticPanel;
			if (!mMngMode) 
			{
				mMngMode = true;
				if (getSciBoard)
				   getSciBoard.ManageMode(mMngMode);
				if (getLabBoard)
				   getLabBoard.ManageMode(mMngMode);
				if (getDonBoard)
				   getDonBoard.ManageMode(mMngMode);
			}
		}
	}
	
	void Manage_Click(GameObject obj)
	{
		// Flips manage mode without changing tabs, then updates the button's sub-mode and all
		// boards.
		mMngMode = !mMngMode;
		if (getMngBtn)
		   getMngBtn.SwitchSubMode(mMngMode);
		if (getSciBoard)
		   getSciBoard.ManageMode(mMngMode);
		if (getLabBoard)
		   getLabBoard.ManageMode(mMngMode);
		if (getDonBoard)
		   getDonBoard.ManageMode(mMngMode);
	}
	
	void Event_Error(GangEvent evntType, object args, params object[] parms)
	{
		// args carries the event type of the failed command. Only a failed donation is handled,
		// and it re-enables the grid refresh that Donate_Click held off.
		GangEvent code = (GangEvent)args;
		// 帮派错误分发事件处理
		switch (code)
		{
		case GangEvent.donated: 
		{
			getDonateGrid.mNeedUpdate = true;
		}
		break;
		}
	}
	
	void Event_UpdateAtt(GangEvent evnttype, object args, params object[] parms)
	{
		// parms[0] is a boxed int. Only wealth, rank and name are redrawn; other types are
		// ignored.
		PlayerAttType pt = (PlayerAttType)(int)parms[0];
		switch (pt)
		{
		case PlayerAttType.gang_wealth:
			if (getMmbIndex2)
				getMmbIndex2.text = SociatyManager.instance.myGang.gold.ToString();
			break;
		case PlayerAttType.gang_rank:
			if (getMmbRank)
				getMmbRank.text = SociatyManager.instance.myGang.rank.ToString();
			break;
		case PlayerAttType.gang_name:
			if (getTitle)
				getTitle.text = SociatyManager.instance.myGang.name;
			break;
		}
	}
	void Event_Loaded(GangEvent evnttype, object args, params object[] parms)
	{
		mNeedUpdate = true; // 刷新界面
	}
	void Event_StartUpgrade(GangEvent evnttype, object sender, params object[] parms)
	{
		// 提示玩家升级的剩余时间：
		var bld = parms[0] as GangBuilding;
		// Remaining time is divided by 3600 and rounded up: 5400 gives 2 and 3600 gives 1.
		MsgCenter.ShowMessageIgnoreSame(254, "timeNum="+Mathf.CeilToInt(bld.upgrateRemindTime / 3600f));
	}
	void Event_Upgraded(GangEvent evnttype, object sender, params object[] parms)
	{
		var bld = parms[0] as GangBuilding;
		// 提示升级成功，bld可以获取升级建筑的信息
		MsgCenter.ShowMessageIgnoreSame(173, "buildingName="+bld.name); //建筑升级成功
		// Only a science upgrade changes getMmbIndex, which then shows the new building level.
		if (bld.type == (int)GangBuildSimple.BuildingType.science && getMmbIndex)
		{
			// 更新升级数值
			getMmbIndex.text = bld.level.ToString();
		}
	}
	
	void Event_Donated(GangEvent evnttype, object sender, params object[] parms)
	{
		// Results are queued for animation only when the donate button has a tween; the count tag
		// below is updated in every case.
		if (getDonateBtn2.m_Tween)
		{
			var msg = (Donation)parms[0];
			if (mDonationMsg == null) mDonationMsg = new LinkedList<Donation>();
			mDonationMsg.AddLast(msg);
			
		}
		// 更新捐赠次数
		var mystat = SociatyManager.instance.myMember.todayDonateTime;
		getDonateBtn2.textTag = string.Format("[{0}]({1})[-]", mystat>0?"00f000":"f00000", mystat);
	}
	
	void Event_QuitGang(GangEvent evnttype, object sender, params object[] parms)
	{
		GangMember mmb = parms[0] as GangMember;
		// Closes the hall only when the member who quit is the local player.
		if (mmb != null && mmb.isMySelf)
		{
			WindowActor.instance.CloseWindowTotally(WindowID.socHall);
		}
	}
	
	void Event_Result(GangEvent mainType, object args, params object[] parms)
	{
	}
	
	// effect callback

	void AddDonationResult(TweenCtrl.Tweener tween)
	{
		float delta_y;
		// The vertical step comes from the tween's method string. If it does not parse, TryParse
		// gives 0 and every number appears at the same height.
		float.TryParse(tween.method, out delta_y);
		float dy = delta_y;
		Vector3 pos = getDonateBtn2 && getDonateBtn2.m_Tween ? getDonateBtn2.m_Tween.transform.position : GRoot.instance.getContainer.transform.position;
		// Each number shown moves dy one step further. With a step of 30, contribution shows at
		// 30, feats at 60 and wealth at 90. A missing label skips its number without moving dy.
		if (mContDelta > 0)
		{
			// 增加自身贡献度
			mMyCont += mContDelta;
			if (getContribution)
			{
				getContribution.text = mMyCont.ToString();
				WordEffect.ShowIconNum(pos, PlayerProperty.IconOfPlayerAtt(PlayerAttType.player_gang_contribution), "+"+mContDelta, dy);
				dy += delta_y;
			}
			mContDelta = 0;
		}
		
		if (mFeatsDelta > 0)
		{
			mMyFeats += mFeatsDelta;
			if (getFeats)
			{
				getFeats.text = mMyFeats.ToString();
				WordEffect.ShowIconNum(pos, PlayerProperty.IconOfPlayerAtt(PlayerAttType.player_gang_feats), "+"+mFeatsDelta, dy);
				dy += delta_y;
			}
			mFeatsDelta = 0;
		}
		
		if (mPcketDelta > 0)
		{
			// Wealth has no label of its own, so its number is shown only when the donate button's
			// tween exists.
			if (getDonateBtn2 && getDonateBtn2.m_Tween)
			{
				WordEffect.ShowIconNum(pos, PlayerProperty.IconOfPlayerAtt(PlayerAttType.gang_wealth), "+"+mPcketDelta, dy);
				dy += delta_y;
			}
			mPcketDelta = 0;
		}
	}
	void OnDonationSelected(int index)
	{
		var item = getDonateGrid.getSelected as DonationItem;
		if (!item) return;
		// Stores the infoID that Start passes to Select, so the choice comes back when the window
		// reopens.
		SociatyManager.instance.selDonationIdx = item.donationMsg.infoID;
		if (getSelected)
		{
			getSelected.gameObject.SetActive(item.donationMsg.playerAddCont > 0);
			if (getSelected.gameObject.activeSelf)
			{
				getSelected.text = "+" + item.donationMsg.playerAddCont;
				// Each label's effect is started once and kept, so selecting again does not stack
				// effects.
				if (cashEffect == null)
				    cashEffect = EffectManager.Instance.play(1193, null, getSelected.gameObject);
			}
		}
		if (getPoortion)
		{
			getPoortion.gameObject.SetActive(item.donationMsg.playerAddFeats > 0);
			if (getPoortion.gameObject.activeSelf)
			{
				getPoortion.text = "+" + item.donationMsg.playerAddFeats;
				if (assetEffect == null)
					assetEffect = EffectManager.Instance.play(1193, null, getPoortion.gameObject);
			}
		}
		// OnDonationProcess picks this up on the next frame.
		effectIdx = item.donationMsg.icon_anim;
	}
}
