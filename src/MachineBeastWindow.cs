/*
 * Drives the gang machine beast window, which has a donation panel, a level-up panel, buff level
 * labels, body models and a feed log. Start leaves the window if the player has no gang; otherwise
 * it subscribes to gang events and to the shared beast's DataChangeEvent, and it either requests
 * beast data or builds the UI from cached data. DataChange routes each beast notification to a
 * panel refresh or to an animation. Upgrades go through ShowBeast, then either the
 * MachineBeastShow window or PlayLvUpEffect, then PlayBufflvChange and onTweenHandle, and end with
 * InitMachineBeast. mIsShowAni holds back refreshes while an animation runs. OnDestroy saves the
 * level and experience to prefs; the next Start compares them with the current data.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ElviTix.Sociaty;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using UpdateGangPermission = com.elvitix.mo.message.GangCMDID;
using UModule.Net;

public class MachineBeastWindow : WindowActor
{
	/// <summary>
	/// SliderGrowth adds Time.deltaTime * experience_rate to its progress on each step until it
	/// reaches 1, and waits experience_interval seconds between steps.
	/// </summary>
	public float experience_rate = 0.01f;
	public float experience_interval = 0.01f;

	/// <summary>
	/// DarkFireFly moves each copy a fly_rate fraction toward its target per step and waits
	/// fly_delay between steps; DarkFireMoveToTarget starts a new copy every fly_interval seconds.
	/// </summary>
	public float fly_rate = 0.2f;
	public float fly_delay = 0.005f;
	public float fly_interval = 0.01f;

	public float fly_total_time = 1f;
	/// <summary>
	/// Number of fire copies that DarkFireMoveToTarget launches; only copy 0 reports arrival.
	/// </summary>
	public int darkFireCount = 8;

	/// <summary>
	/// PlayLvUpEffect moves the copied model at most body_move_rate per step and shrinks its scale
	/// by body_scale_delta per step, down to 30, waiting body_move_dealy between steps.
	/// </summary>
	public float body_move_rate = 0.01f;
	public float body_move_dealy = 0.01f;
	public float body_scale_delta = 1f;

	/// <summary>
	/// Seconds PlayLvUpEffect waits after starting effect 1238 and after removing the shrunk copy.
	/// </summary>
	public float effect_play_time = 1.5f;
	public float new_body_appear_delay = 0.2f;

	public const string NAME = "MachineBeastWindow";

	/// <summary>
	/// Static, so the flags outlive this window: when m_need_buff_change is set, the next focus
	/// gain replays the buff change, and m_is_upgrade tells it which baseline to use. ShowBeast
	/// sets m_is_upgrade.
	/// </summary>
	public static bool m_need_buff_change;
	public static bool m_is_upgrade;
	public static bool NeedShowResultAgain { get { return m_need_buff_change; } set { m_need_buff_change = value; } }
	// Set while a feed (raise) request waits for its reply.
	public bool is_feed_request;
	/// <summary>
	/// Static and cleared after the first tip, so the prompt to contact the gang leader appears
	/// once per process, not once per window.
	/// </summary>
	public static bool m_req_tip_president = true;

	public UILabel mTxtName;
	public UILabel mTxtLevel;
	public UILabel mTxtDonateCount;
	public UILabel mTxtDarkFileCount;
	public UILabel mTxtDarkFireProgress;
	public UILabel mTxtExperienceDaily;

	public UILabel mTxtRewardNum0;
	public UILabel mTxtRewardNum1;

	public UILabel mTxtBodyName;
	public UILabel mTxtBodyDetail;
	public UILabel mTxtPatchName;
	public UILabel[] mTxtBuffLv;
	public TweenCtrl[] mCtrlBuffLv;

	public UISlider mSliderExperienceDaily;
	public UISlider mSliderDarkFire;

	public UISprite mSprDonateIcon;
	public UISprite mSprDonateBox;

	public UISprite mSprReward0;
	public UISprite mSprRewardBox0;
	public UISprite mSprReward1;
	public UISprite mSprRewardBox1;

	public UISprite mSprEffIcon;

	public UISprite mEffIcon;

	public UISprite mSprAnimalHead;
	public UISprite mSprAnimalBox;

	public ButtonAgent mBtnRule;
	public ButtonAgent mBtnReward0;
	public ButtonAgent mBtnReward1;
	public ButtonAgent mBtnBoss;
	public ButtonAgent mBtnUpgrade;
	public ButtonAgent mBtnDonate;
	public ButtonAgent mBtnDonateRecord;
	public ButtonAgent mBtnItemPath;
	public ButtonAgent mBtnFeedLogClose;
	public ButtonAgent mBtnSliderExperience;
	public ButtonAgent mBtnDarkFireShow;
	public ButtonAgent[] mBtnBuff;

	public Transform mTransDailyRoot;
	public Transform mTransLvUpRoot;
	public Transform mTransFeedLogRoot;
	public Transform mTransBuffTipRoot;
	public Transform mTransOtherRoot;
	public Transform mTransModelBeast;
	public Transform mTransModels;
	public Transform mTransBeastModelRoot;

	public ButtonAgent[] mBtnRullRewardShow; //规则下的翻牌显示

	public MachineBeastDummy mBeastDummy;
	public Transform[] mModels;
	private GameObject mBuffTip;
	public UnityEngine.Object mBuffTipObj;

	public TweenRotation mDarkFireShake;

	public override string WindowName
	{
		get
		{
			return NAME;
		}
	}

	/// <summary>
	/// Keyed by user name and role id, so every role on the device has its own first-entry flag.
	/// </summary>
	private string m_mchine_beast_first_enter_key
	{
		get { return string.Format("{0}.{1}.MachineBeastFirstEnter", PlayerManager.GetInstance().userName, PlayerManager.GetInstance().SelectedRoleId); }
	}


	/// <summary>
	/// Pref stored as "level,experience" by OnDestroy and read back by Start.
	/// </summary>
	private string m_mchine_beast_last_info_key
	{
		get { return string.Format("{0}.{1}.MachineBeastLastInfo", PlayerManager.GetInstance().userName, PlayerManager.GetInstance().SelectedRoleId); }
	}

	/// <summary>
	/// The three panel roots are hidden before base.Start, and InitMachineBeast shows the right one
	/// later. With no gang the window closes and returns before any listener is added.
	/// </summary>
	protected override void Start()
	{
		mTransDailyRoot.gameObject.SetActive(false);
		mTransLvUpRoot.gameObject.SetActive(false);
		mTransOtherRoot.gameObject.SetActive(false);
		
		base.Start();

		if (SociatyManager.Instance.SelfInfo.GangId == 0) //无军团
		{
			WindowActor.CurStack.CloseWindowTotally(NAME, false);
			return ;
		}

		SociatyManager.Instance.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
		SociatyManager.Instance.AddEventListener(SociatyAttUpdEvent, GangEvent.update_att);
		SociatyManager.Instance.AddEventListener(Event_Upgraded, GangEvent.gang_upgraded);

		// The BinaryControl mirrors the dark chimney level; Event_Upgraded keeps it current.
		mBinaryControl = GetComponentInChildren<BinaryControl>();
		if(null != mBinaryControl)
		{
			mBinaryControl.mCurBinary = SociatyManager.Instance.Gang.DarkChimney.Level;
		}

		// The rule button's tween plays only on a role's first visit, then the flag is stored.
		if(!RecordManager.Instance.Prefs.GetBoolean(m_mchine_beast_first_enter_key, false))
		{
			mBtnRule.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.forward);

			RecordManager.Instance.Prefs.SetBoolean(m_mchine_beast_first_enter_key, true);
		}

		// With no cached beast, a new one is created and stored on the gang before the info
		// request, so replies reach this instance. The UI is filled later by DataChange, whose
		// getBeast case calls InitUIEvents.
		mMachineBeast = SociatyManager.Instance.Gang.MachineBeast;
		if(mMachineBeast == null)
		{
			SociatyManager.Instance.Gang.MachineBeast = new ElviTix.Sociaty.SociatyMachineBeast();
			mMachineBeast = SociatyManager.Instance.Gang.MachineBeast;
			mMachineBeast.DataChangeEvent += DataChange;
			mMachineBeast.GetBeastInfo();
		}
		else
		{
			mMachineBeast.DataChangeEvent += DataChange;
			if(mMachineBeast.mBeastData != null)
			{
				// If the saved level differs from the current one, a preview beast is built from
				// that level's table row and the saved experience. Example: saved "5,120" and
				// current level 6 give a preview of row 5 with 120 experience. InitUIEvents shows
				// the preview first. If the levels match, the preview stays null and current data
				// is shown.
				if(RecordManager.Instance.Prefs.HasKey(m_mchine_beast_last_info_key))
				{
					string lastInfo = RecordManager.Instance.Prefs.GetString(m_mchine_beast_last_info_key, string.Empty);
					string[] lastInfoArr = lastInfo.Split(',');
					int.TryParse(lastInfoArr[0], out m_last_level);
					int.TryParse(lastInfoArr[1], out m_record_experience);

					if(m_last_level != mMachineBeast.mBeastLv)
					{
						m_preview_socMachineBeast = new ElviTix.Sociaty.SociatyMachineBeast();
						m_preview_socMachineBeast.mBeastData = ElviTix.TableUtility.TableManager.GetInstance().GetData<SocMachineBeast>(m_last_level);
						m_preview_socMachineBeast.mCurExperience = m_record_experience;
					}
				}
				ShowFeedLog(mMachineBeast.m_record_log_list);
				InitUIEvents(m_preview_socMachineBeast);
			}
		}
		// Clicking the model opens MachineBeastShow in its plain view mode.
		UIEventListener.Get(mTransBeastModelRoot.gameObject).onClick = onModelClick;

	    mGrid.mNoneTip.SetActive(false);
	}

	/// <summary>
	/// F12 feeds a fake upgrade notification into DataChange and F10 replays the donate effect.
	/// </summary>
	protected override void Update()
	{
		if(Input.GetKeyDown(KeyCode.F12))
		{
			DataChange(DataChangeType.upgrade, null);
		}
		if(Input.GetKeyDown(KeyCode.F10))
		{
			PlayDonateEffect();
		}
	}

	/// <summary>
	/// On regaining focus, the pending buff change is replayed once, because the flag is cleared
	/// before it plays. The produced body is then shown again. Always reports the event as handled.
	/// </summary>
	protected override bool OnWindowEvent(WindowEvent type)
	{
		switch(type)
		{
			case WindowEvent.onGainedFocus:
			{
				if(m_need_buff_change)
				{
					m_need_buff_change = false;

					PlayBufflvChange(m_is_upgrade);
				}
				mBeastDummy.ShowProduceBody(mMachineBeast.mBodyIndex);
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Wires every button handler and then fills the panels. The rule reward buttons share
	/// BtnDarkFireShow_Click, which reads a RuinsShowReward from the clicked object.
	/// </summary>
	private void InitUIEvents(SociatyMachineBeast mBeastInfo = null)
	{
		mBtnBoss.mOnClickHandle = BtnBoss_Click;
		mBtnUpgrade.mOnClickHandle = BtnUpgrade_Click;
		mBtnDonate.mOnClickHandle = BtnDonate_Click;
		mBtnDonateRecord.mOnClickHandle = BtnDonateRecord_Click;
		mBtnItemPath.mOnClickHandle = BtnItemPath_Click;
		mBtnReward0.mOnClickHandle = BtnReward_Click;
		mBtnReward1.mOnClickHandle = BtnReward_Click;
		mBtnFeedLogClose.mOnClickHandle = BtnFeedLogClose_Click;
		mBtnDarkFireShow.mOnClickHandle = BtnDarkFireShow_Click;

		for(int i = 0; i < mBtnRullRewardShow.Length; ++i)
		{
			mBtnRullRewardShow[i].mOnClickHandle = BtnDarkFireShow_Click;
		}

		for(int i = 0; i < mBtnBuff.Length; ++i)
		{
			mBtnBuff[i].mOnClickHandle = BtnBuff_Click;
		}
		InitMachineBeast(mBeastInfo, false);
	}

	/// <summary>
	/// Each displayed value comes from info when a preview is given, else from the live beast. Here
	/// "level" and "maxLevel" hold current and maximum experience. m_last_experience always takes
	/// the live experience, because SliderGrowth animates from that baseline.
	/// </summary>
	private void InitMachineBeast(SociatyMachineBeast info = null, bool notUpdateMaterial = false)
	{
		int level = info == null ? mMachineBeast.mCurExperience : info.mCurExperience;
		int maxLevel = info == null ? mMachineBeast.mMaxExperience : info.mMaxExperience;
		string bosName = info == null ? mMachineBeast.mBossName : info.mBossName;
		int bossLv = info == null ? mMachineBeast.mBeastLv : info.mBeastLv;
		SocMachineBeast socMachineBeast = info == null ? mMachineBeast.mBeastData : info.mBeastData;
		m_last_experience = mMachineBeast.mCurExperience;

		mBtnDonate.gameObject.SetActive(mMachineBeast.mHasCanDonate);
		mBtnDonateRecord.gameObject.SetActive(!mMachineBeast.mHasCanDonate);

		int darkFirCount = SociatyManager.Instance.Gang.DarkFireCount;
		mTxtDarkFileCount.text = String.Format("{0}/{1}", darkFirCount, mMachineBeast.mDarkFireMaxCount);
		mTxtName.text = bosName;
		UIParamsPool.Instance.Declare("Player_LV", bossLv);
		mTxtLevel.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[] { }));

		GHelper.setSprite(mSprAnimalHead, socMachineBeast.mAnimalIcon);
		GHelper.setSprite(mSprAnimalBox, Formatter.ReflectLevelBoxSpr(socMachineBeast.mColorIndex + 1));

		// The daily panel shows at max level, or while experience or dark fire is not yet full.
		// Only when both are full below max level does the level-up panel show. Example: 100/100
		// experience and 8/8 fire show the level-up panel; 7/8 fire shows the daily panel, with
		// isCanLevelUp true, so the fire shakes.
		bool isMaxLevel = bossLv >= MainToolkit.ConstInteger(246);
		if(isMaxLevel || level < maxLevel || darkFirCount < mMachineBeast.mDarkFireMaxCount)
		{
			// Captured before the roots are toggled, so the forward tween plays only when the
			// daily panel was hidden.
			bool activeFlag = !mTransDailyRoot.gameObject.activeSelf;
			bool isCanLevelUp = level >= maxLevel && !isMaxLevel;

			ShakeDarkFire(isCanLevelUp);
		    // Only members without the manager_gboss permission get the prompt; onTipPresident
		    // opens a private chat with the leader.
		    if (isCanLevelUp && !SociatyManager.Instance.SelfInfo.HasPermission(UpdateGangPermission.manager_gboss) && m_req_tip_president)
			{
                m_req_tip_president = false;
				MsgCenter.ShowMessage(277, onTipPresident);
			}

			if(mTransLvUpRoot.gameObject.activeSelf)
			{
				mTransLvUpRoot.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.forback);
			}
				
			mTransDailyRoot.gameObject.SetActive(true);
			mTransLvUpRoot.gameObject.SetActive(false);
			mTransOtherRoot.gameObject.SetActive(false);

			// While m_is_play_drag_exp is set, the slider and its text are left for the running
			// animation.
			if(!m_is_play_drag_exp)
			{
				mSliderExperienceDaily.value = level * 1f / maxLevel;
				mTxtExperienceDaily.text = string.Format("{0}/{1}", level, maxLevel);
			}

			// donateItemIcon holds the icon at index 0 and the frame at index 1.
			string[] singleReward = mMachineBeast.donateItemIcon;
			GHelper.setSprite(mSprDonateIcon, singleReward[0]);
			GHelper.setSprite(mSprDonateBox, singleReward[1]);
			mTxtDonateCount.text = "x" + mMachineBeast.mCanDonateCount.ToString();

			int rewardCount = 0;
			// If the player id is not in mRewardRecord, one reward is shown. Otherwise two rewards
			// are shown, the second read with index 1. The same membership test picks the
			// RaiseType in the donate handlers.
			if(!mMachineBeast.mRewardRecord.Contains(PlayerManager.GetInstance().playerId))
			{
				singleReward = mMachineBeast.GetRewardIconAndBox(false, out rewardCount);
				GHelper.setSprite(mSprReward0, singleReward[0]);
				GHelper.setSprite(mSprRewardBox0, singleReward[1]);
				mTxtRewardNum0.text = "x" + rewardCount.ToString();

				mSprReward1.gameObject.SetActive(false);
			}
			else
			{
				singleReward = mMachineBeast.GetRewardIconAndBox(true, out rewardCount);
				GHelper.setSprite(mSprReward0, singleReward[0]);
				GHelper.setSprite(mSprRewardBox0, singleReward[1]);
				mTxtRewardNum0.text = "x" + rewardCount.ToString();

				singleReward = mMachineBeast.GetRewardIconAndBox(true, out rewardCount, 1);
				mSprReward1.gameObject.SetActive(true);
				GHelper.setSprite(mSprReward1, singleReward[0]);
				GHelper.setSprite(mSprRewardBox1, singleReward[1]);
				mTxtRewardNum1.text = "x" + rewardCount.ToString();
			}

			// The body index is 0-based in data and shown 1-based.
			UIParamsPool.Instance.Declare("body", socMachineBeast.mBodyIndex + 1);
			UIParamsPool.Instance.Declare("active", 0);
			mTxtPatchName.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240530, new string[] { }));

			if(activeFlag)
			{
				mTransDailyRoot.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.forward);
			}
		}
		else
		{
			bool activeFlag = !mTransLvUpRoot.gameObject.activeSelf;
				
			if(mTransDailyRoot.gameObject.activeSelf)
			{
				mTransDailyRoot.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.forback);
			}

			ShakeDarkFire(false);
			mTransDailyRoot.gameObject.SetActive(false);
			mTransLvUpRoot.gameObject.SetActive(true);
			mTransOtherRoot.gameObject.SetActive(false);
			mTxtDarkFireProgress.text = String.Format("{0}/{1}", darkFirCount, mMachineBeast.mDarkFireMaxCount);
			mSliderExperienceDaily.value = level * 1f / maxLevel;
			mTxtExperienceDaily.text = string.Format("{0}/{1}", level, maxLevel);
			mBtnUpgrade.gameObject.SetActive(SociatyManager.Instance.SelfInfo.HasPermission(UpdateGangPermission.levelup_beast));

			if(activeFlag)
			{
				mTransLvUpRoot.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.forward);
			}
		}

		// Each buff label is filled from the same text entry, with Player_LV redeclared to that
		// buff's level, so mBuffLv needs at least as many entries as there are labels.
		for(int i = 0; i < mTxtBuffLv.Length; ++i)
		{
			UIParamsPool.Instance.Declare("Player_LV", socMachineBeast.mBuffLv[i]);
			mTxtBuffLv[i].text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[]{}));
		}

		// Models are indexed by body index + 1, so body index -1 selects model 0; for example,
		// body 2 activates mModels[3]. The last model sets its own material through its
		// MachineBeastDummy; the others get the color's texture on their first material.
		for (int i = 0; i < mModels.Length; ++i)
		{
			if (i == socMachineBeast.mBodyIndex + 1)
			{
				mModels[i].gameObject.SetActive(true);
				if (i == mModels.Length - 1)//机械兽最终模型
				{
					mModels[i].gameObject.GetComponent<MachineBeastDummy>().InitMaterial(socMachineBeast.mColorIndex, socMachineBeast.mBodyIndex);
				}
				else
				{
					SkinnedMeshRenderer skinneMeshRender = mModels[i].gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
					if (null != skinneMeshRender)
					{
						skinneMeshRender.materials[0].mainTexture = mBeastDummy.texture[socMachineBeast.mColorIndex];
					}
				}
			}
			else
			{
				mModels[i].gameObject.SetActive(false);
			}
		}

		// PlayBufflvChange passes true when the color changed, so the dummy updates its existing
		// material instead of reinitialising it.
		if(notUpdateMaterial)
		{
			mBeastDummy.UpdateMaterial();
		}
		else
		{
			mBeastDummy.InitMaterial(socMachineBeast.mColorIndex, socMachineBeast.mBodyIndex);
		}

		if (this.gameObject.activeInHierarchy)
		{
			mBeastDummy.ShowProduceBody(socMachineBeast.mBodyIndex);
		}

		// Only the preview path passes info, so message 289 appears only after a saved level
		// mismatch; confirming plays the transition from the preview to the current beast.
		if(info != null)
		{
			MsgCenter.ShowMessage(289, onConfirmHandle);
		}
	}

	/// <summary>
	/// Results 1 and 3 proceed. Type 2 is chosen when the color changed, 1 when the current body
	/// uses the last mesh, and -1 otherwise. Any of these is nonzero, so ShowBeast takes its
	/// preview branch. m_preview_socMachineBeast is set here, because only the preview path raises
	/// this message.
	/// </summary>
	private bool onConfirmHandle(int result)
	{
		if(result == 1 || result == 3)
		{
			int allType = 0;
			if (m_preview_socMachineBeast.mColorIndex != mMachineBeast.mColorIndex)
			{
				allType = 2;
			}
			else if (mMachineBeast.mBodyIndex + 1 == mBeastDummy.mesh_renderer.Length)
			{
				allType = 1;
			}
			else
			{
				allType = -1;
			}
			ShowBeast(allType);
		}
		return true;
	}

	/// <summary>
	/// Results 1 and 3 open the chat window as a popup and, if it exists, switch it to the leader.
	/// </summary>
	private bool onTipPresident(int result)
	{
		if(result == 1 || result == 3)
		{
			WindowActor.CurStack.JumpToWindow(WindowActor.WINDOW_NAME.ChatWindow, JumpType.popup);

			WindowActor window = WindowActor.CurStack.GetWindow(WindowActor.WINDOW_NAME.ChatWindow);
			if((bool)window)
			{
				ChatWith(window);
			}
		}

		return true;
	}

	/// <summary>
	/// Adds the leader as a contacter, built from their member record, when the chat data has none,
	/// then opens a private chat.
	/// </summary>
	private void ChatWith(WindowActor window)
	{
		ChatWindow chatWindow = window as ChatWindow;
		if((bool)chatWindow)
		{
			GangMember member = SociatyManager.Instance.Gang.Leader;
			ChatData chatData = DataManager.Instance.mChatData;
			ChatData.Contacter contacter = chatData.getContacter(member.roleId);
			if(contacter == null)
			{
				FriendInfo f = new FriendInfo();
				f.roleId = member.roleId;
				f.name = member.name;
				f.online = member.online ? 1 : 0;
				f.level = member.level;

				contacter = chatData.addContacter(f);
			}

			chatWindow.switchChat(ChatData.ChatType.Private, contacter);
		}
	}

	private void ShakeDarkFire(bool flag)
	{
		mDarkFireShake.enabled = flag;
	}

	/// <summary>
	/// Clears MachineBeastEntry.NeedShow and requests gang boss data from the chat server.
	/// </summary>
	private void BtnBoss_Click(GameObject go)
	{
		MachineBeastEntry.NeedShow = false;
		CSGetGBoss packet = PacketDistributed.CreatePacket(MessageID.CSGetGBoss) as CSGetGBoss;
		MainToolkit.Instance.Request(packet, MessageID.SCGetGBoss, UModule.Net.NetworkManager.ServerType.Chat);
	}

	/// <summary>
	/// mIsShowAni is set before the command is sent, so beastDataChange, updBeast and dark fire
	/// refreshes are skipped until PlayLvUpEffect clears the flag.
	/// </summary>
	private void BtnUpgrade_Click(GameObject go)
	{
		mIsShowAni = true;
		SociatyManager.Instance.SendCmd(UpdateGangPermission.levelup_beast);
	}

	private void BtnSliderExperience_Click(GameObject go)
	{
		mTransDailyRoot.gameObject.SetActive(false);
		mTransLvUpRoot.gameObject.SetActive(true);
		mTransOtherRoot.gameObject.SetActive(false);
	}

	private void BtnDarkFireShow_Click(GameObject go)
	{
		RuinsShowReward showReward = go.GetComponent<RuinsShowReward>();
		if (null != showReward)
		{
			showReward.ShowRewardInfo();
		}
	}

	/// <summary>
	/// When the bag holds fewer donate items than required, message 182 offers the diamond route,
	/// showing the item name and diamond cost. Otherwise an item donation is sent, typed frist or
	/// normal by reward record membership.
	/// </summary>
	private void BtnDonate_Click(GameObject go)
	{
		if (!mMachineBeast.mHasCanDonate)
		{
			MsgCenter.ShowMessage(5841);
			return;
		}
		if (BagData.Instance.CountItem(mMachineBeast.mDonateItemID) < mMachineBeast.mCanDonateCount)
		{
			ItemBase donateItem = TableManager.GetInstance().GetData<ItemBase>(mMachineBeast.mDonateItemID);
			MsgCenter.ShowMessage(182, onConfirm, new string[] { "stuffName=" + Strings.LookUpDictionary(donateItem.nameId), "diamNum=" + mMachineBeast.mBeastData.mDiamConut });
		}
		else
		{
			if (mMachineBeast.mRewardRecord.Contains(PlayerManager.GetInstance().playerId))
				mMachineBeast.Donate(RaiseType.frist);
			else
				mMachineBeast.Donate(RaiseType.normal);
		}
	}

	/// <summary>
	/// Results 1 and 3 proceed. If diamonds fall short, only the gap is bought: a cost of 50 with
	/// 30 held buys 20. Otherwise a diamond donation is sent.
	/// </summary>
	private bool onConfirm(int result)
	{
		if (result == 3 || result == 1)
		{
			if (mMachineBeast.mBeastData.mDiamConut > (int)PlayerManager.GetInstance().diamond)
			{
				PropShopWindow.BuyDiamond(mMachineBeast.mBeastData.mDiamConut - (int)PlayerManager.GetInstance().diamond);
			}
			else
			{
				if (mMachineBeast.mRewardRecord.Contains(PlayerManager.GetInstance().playerId))
					mMachineBeast.Donate(RaiseType.frist_diam);
				else
					mMachineBeast.Donate(RaiseType.diam);
			}
		}
		return true;
	}

	/// <summary>
	/// The feats reward shows only for the first button once the player is in mRewardRecord; every
	/// other case shows contribution.
	/// </summary>
	private void BtnReward_Click(GameObject go)
	{
		bool firstRecived = mMachineBeast.mRewardRecord.Contains(PlayerManager.GetInstance().playerId);
		TaskReward info = new TaskReward();
		if(firstRecived && go == mBtnReward0.gameObject)
		{
			info.attType = PlayerAttType.player_gang_feats;
		}
		else
		{
			info.attType = PlayerAttType.player_gang_contribution;
		}
		
		RewardInfoWindow.m_task_reward = info;

		WindowActor.CurStack.JumpToWindow(WindowActor.WINDOW_NAME.RewardInfoWindow, JumpType.forward);
	}

	/// <summary>
	/// The feed log opens only when records exist; otherwise message 196 is shown.
	/// </summary>
	private void BtnDonateRecord_Click(GameObject go)
	{
		if(mMachineBeast.m_record_log_list.Count > 0)
		{
			mTransFeedLogRoot.gameObject.SetActive(true);
		}
		else
		{
			MsgCenter.ShowMessage(196);
			return;
		}
	}

	private void BtnFeedLogClose_Click(GameObject go)
	{
		mTransFeedLogRoot.gameObject.SetActive(false);
	}

	/// <summary>
	/// Short on items, the player gets acquire paths for the donate item; otherwise its info window
	/// opens.
	/// </summary>
	private void BtnItemPath_Click(GameObject go)
	{
		if (BagData.Instance.CountItem(mMachineBeast.mDonateItemID) < mMachineBeast.mCanDonateCount)
		{
			ItemBase donateItem = TableManager.GetInstance().GetData<ItemBase>(mMachineBeast.mDonateItemID);
			ItemPathWindow.ShowPath(donateItem, JumpType.forward);
		}
		else
		{
			TaskReward reward = new TaskReward();
			reward.type = TaskReward.RewardType.item;
			reward.id = mMachineBeast.mDonateItemID;
			RewardInfoWindow.m_task_reward = reward;

			WindowActor.CurStack.JumpToWindow(WindowActor.WINDOW_NAME.RewardInfoWindow, JumpType.forward);
		}
	}

	/// <summary>
	/// The clicked button's index selects the buff. The tip object is created on first use and
	/// reused afterwards.
	/// </summary>
	private void BtnBuff_Click(GameObject go)
	{
		int index = -1;
		for (int i = 0; i < mBtnBuff.Length; ++i)
		{
			if (go == mBtnBuff[i].gameObject)
			{
				index = i;
				break;
			}
		}

		if (index >= 0 && index < mBtnBuff.Length)
		{
			if (null == mBuffTip)
			{
				mBuffTip = ComponentToolkit.Instantiate(mTransBuffTipRoot, "BuffTip", mBuffTipObj);
			}
			MachineBeastBuffTip buffTip = mBuffTip.GetComponent<MachineBeastBuffTip>();
			if (null != buffTip)
			{
				buffTip.ShowBuffInfo(mMachineBeast, index);
			}
			mBuffTip.SetActive(true);
		}
	}


	/// <summary>
	/// The same instance as SociatyManager.Instance.Gang.MachineBeast, so other code sees its
	/// updates.
	/// </summary>
	private ElviTix.Sociaty.SociatyMachineBeast mMachineBeast;
	private ElviTix.Sociaty.SociatyMachineBeast m_preview_socMachineBeast;
	private BinaryControl mBinaryControl;



	/// <summary>
	/// m_last_level and m_record_experience come from the saved pref; m_last_experience is
	/// SliderGrowth's starting value.
	/// </summary>
	private int m_last_level = -1;
	private int m_last_experience = 0;
	private int m_record_experience;

	/// <summary>
	/// Receives beast notifications from mMachineBeast.DataChangeEvent.
	/// </summary>
	private void DataChange(DataChangeType type, object sociatyData)
	{
		switch (type)
		{
			case DataChangeType.beastDataChange:
				if (!mIsShowAni)
				{
					InitMachineBeast(null, false);
				}
				break;

			// ShowBeast with no type reads the live beast; body index -1 also refreshes the
			// dummy's material.
			case DataChangeType.upgrade:
				if(mEffect != null)
				{
					mEffect.stop();
					mEffect = null;
				}
				ShowBeast();

				if(mMachineBeast.mBodyIndex == -1)
				{
					mBeastDummy.UpdateMaterial();
				}
				break;

			// After a donation, the record button replaces the donate button and the donate effect
			// plays.
			case DataChangeType.donate:
				m_is_play_drag_exp = false;
				mBtnDonate.gameObject.SetActive(false);
				mBtnDonateRecord.gameObject.SetActive(true);
				PlayDonateEffect();
				break;

			// Only the slider is moved; the label is not updated here.
			case DataChangeType.donateRecord:
				mSliderExperienceDaily.value = mMachineBeast.mCurExperience * 1f / mMachineBeast.mMaxExperience;
				break;

			// First data arrival builds the UI and then asks the chat server for raise records,
			// handled by onGetRecord.
			case DataChangeType.getBeast:
			{
				InitUIEvents();
				CSGetRaiseRecords packet = PacketDistributed.CreatePacket(MessageID.CSGetRaiseRecords) as CSGetRaiseRecords;
				MainToolkit.Instance.Request(packet, MessageID.SCGetRaiseRecords, UModule.Net.NetworkManager.ServerType.Chat, onGetRecord);
				break;
			}

			// Adds the pushed records to the feed log grid.
			case DataChangeType.updRaiseRecord:
			{
				SCUpdRaiseRecord record = sociatyData as SCUpdRaiseRecord;
				ShowFeedLog(record.records);
				break;
			}
			case DataChangeType.updBeast:
				if (!mIsShowAni)
				{
					InitMachineBeast(null, false);
				}
				break;
		}
	}

	/// <summary>
	/// Grid that holds the feed log entries.
	/// </summary>
	public GridSupport mGrid;

	/// <summary>
	/// Status 0 with a non-empty record list fills the feed log.
	/// </summary>
	private void onGetRecord(int ࠈ, object packet)
	{
		if(ࠈ == 0)
		{
			m_record_none = mMachineBeast.m_record_log_list.Count > 0; ;
			if(m_record_none)
			{
				ShowFeedLog(mMachineBeast.m_record_log_list);
			}
		}
	}

	private bool m_record_none = false;

	/// <summary>
	/// Unsubscribes from the beast and the gang, then saves "level,experience" for Start's
	/// comparison. Nonzero m_test_buff_lv and m_test_buff_experence are saved instead of live
	/// values.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		if(mMachineBeast != null)
		{
			mMachineBeast.DataChangeEvent -= DataChange;
		}

		if(SociatyManager.Instance != null)
		{
			SociatyManager.Instance.RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
			SociatyManager.Instance.RemoveEventListener(SociatyAttUpdEvent, GangEvent.update_att);
			SociatyManager.Instance.RemoveEventListener(Event_Upgraded, GangEvent.gang_upgraded);
		}

		if(mMachineBeast != null)
		{
			if(m_test_buff_lv != 0)
			{				
				RecordManager.Instance.Prefs.SetString(m_mchine_beast_last_info_key, string.Format("{0},{1}", m_test_buff_lv, m_test_buff_experence));
			}
			else
			{
				RecordManager.Instance.Prefs.SetString(m_mchine_beast_last_info_key, string.Format("{0},{1}", mMachineBeast.mBeastLv, mMachineBeast.mCurExperience));
			}
		}
	}

	/// <summary>
	/// Only the local player's own quit raises the confirm, which then closes the window.
	/// </summary>
	private void SociatyMemberQuitEvent(GangEvent eventType, object eventData, params object[] param)
	{
		GangMember member = param[0] as GangMember;
		if(member.isSelf)
		{
			MsgCenter.ShowMessage(193, onQuitConfirm);
		}
	}

	private bool onQuitConfirm(int result)
	{
		if(result == 1 || result == 3)
		{
			WindowActor.CurStack.CloseWindowTotally(NAME, false);
		}

		return true;
	}

	/// <summary>
	/// Dark fire count changes refresh the panels unless an animation or the experience drag is
	/// running.
	/// </summary>
	private void SociatyAttUpdEvent(GangEvent eventType, object eventData, params object[] param)
	{
		PlayerAttType type = (PlayerAttType)param[0];
		if(type == PlayerAttType.gang_darkFire && !mIsShowAni && !m_is_play_drag_exp)
		{
			InitMachineBeast(null, false);
		}
	}

	/// <summary>
	/// Building type 1 is the dark chimney; its new level goes to the BinaryControl.
	/// </summary>
	private void Event_Upgraded(GangEvent eventType, object eventData, params object[] param)
	{
		GangBuilding building = param[0] as GangBuilding;
		if(building.buildingType == 1) //黑暗烟囱
		{
			if(null != mBinaryControl)
			{
				mBinaryControl.mCurBinary = SociatyManager.Instance.Gang.DarkChimney.Level;
			}
		}
	}

	/// <summary>
	/// Records that are null or whose role is no longer a gang member are skipped. The others are
	/// added under a name and role key, sorted newest first, and the grid scrolls to the first
	/// item.
	/// </summary>
	private void ShowFeedLog(IList<RaiseRecordInfo> records)
	{
		for(int i = 0; i < records.Count; ++i)
		{
			RaiseRecordInfo record = records[i];
			if(record == null)
			{
				continue;
			}
			GangMember player = SociatyManager.Instance.Gang.FindMember(record.roleId);
			if(player == null)
			{
				continue;
			}
			MachineBeastRecordItem item = mGrid.AddItem(MainToolkit.NameAs(record.name, record.roleId)) as MachineBeastRecordItem;
			item.InitInfo(record);
		}

		mGrid.Reposition(true, new RaiseRecordCompare(), true);
		mGrid.SpringItemToVisible(0, 10);
	}

	/// <summary>
	/// Returns 1 when x is not newer than y, so later times sort first; equal times never compare
	/// as 0.
	/// </summary>
	public class RaiseRecordCompare : IComparer<GridItem>
	{
		public int Compare(GridItem x, GridItem y)
		{
			MachineBeastRecordItem a = x as MachineBeastRecordItem;
			MachineBeastRecordItem b = y as MachineBeastRecordItem;
			return a.m_record_info.time <= b.m_record_info.time ? 1 : -1;
		}
	}

	private TweenCtrl mDonateEffTween;

	/// <summary>
	/// Shows the donate item's icon on the effect sprite and plays the forward tween of its parent.
	/// </summary>
	private void PlayDonateEffect()
	{
		string[] iconAndBox = mMachineBeast.donateItemIcon;
		GHelper.setSprite(mSprEffIcon, iconAndBox[0]);
		mSprEffIcon.transform.parent.gameObject.SetActive(true);
		mDonateEffTween = mSprEffIcon.transform.parent.GetComponent<TweenCtrl>();
		mDonateEffTween.Play(TweenCtrl.PlayMode.forward);
	}

	/// <summary>
	/// Tweener callback that starts the experience slider animation.
	/// </summary>
	private void PlaySliderGrow(TweenCtrl.Tweener tw)
	{
		StartCoroutine(SliderGrowth());
	}

	/// <summary>
	/// Animates the slider from m_last_experience to the current experience. Example: 40 to 70 of
	/// 100 moves the slider from 0.4 toward 0.7. The text keeps "40/100" while i is below 1,
	/// because (int)i truncates to 0, then is set to "70/100". Afterwards the baseline moves up and
	/// rewards with a positive count are queued and displayed.
	/// </summary>
	IEnumerator SliderGrowth()
	{
		int diffExperience = mMachineBeast.mCurExperience - m_last_experience;
		int expValue = m_last_experience;
		float i = 0;

		while(i < 1)
		{
			i += Time.deltaTime * experience_rate;
			mSliderExperienceDaily.value = (expValue + i * diffExperience) * 1f / mMachineBeast.mMaxExperience;
			mTxtExperienceDaily.text = string.Format("{0}/{1}", expValue + (int)i * diffExperience, mMachineBeast.mMaxExperience);
			yield return new WaitForSeconds(experience_interval);
		}

		mTxtExperienceDaily.text = string.Format("{0}/{1}", mMachineBeast.mCurExperience, mMachineBeast.mMaxExperience);
		m_last_experience = mMachineBeast.mCurExperience;

		foreach(TaskReward item in mMachineBeast.chatRewardList)
		{
			if(item.count > 0)
			{
				RewardMsgDisplay.AddRewardMsg(item, false);
			}
		}
		RewardMsgDisplay.ShowRewardMsg();
	}

	/// <summary>
	/// Waits for the first fire copy, then picks the body: the preview's index for a preview
	/// upgrade, else the current index - 1. It plays effect 1238 on that model unless one is
	/// running, waits, hides the model and shrinks a copy toward the dummy mesh position. Example:
	/// scale 40 with delta 1 takes 10 steps to reach 30. It then clears mIsShowAni and replays the
	/// buff change one frame later.
	/// </summary>
	IEnumerator PlayLvUpEffect(bool is_normal)
	{
		mIsFireArrived = false;

		StartCoroutine(DarkFireMoveToTarget());
		while(!mIsFireArrived)
		{
			yield return null;
		}

		int index = is_normal ? m_preview_socMachineBeast.mBodyIndex : mMachineBeast.mBodyIndex - 1;
		if(mDarkFireEff == null)
		{
			AudioSystem.Instance.play(231);
			mDarkFireEff = EffectManager.Instance.play(1238, null, mModels[index + 1].gameObject);
		}

		yield return new WaitForSeconds(effect_play_time);

		DestroyImmediate(mModels[index + 1].transform.GetChild(1).gameObject);
		mDarkFireEff = null;

		mModels[index + 1].gameObject.SetActive(false);
		GameObject preModel = ComponentToolkit.Copy(mModels[index + 1].gameObject);
		preModel.SetActive(true);
		Vector3 originPos = mBeastDummy.mesh_renderer[index + 1].transform.position;
		float originScale = preModel.transform.GetChild(0).transform.localScale.x;
		float scaleValue = originScale;
		while(scaleValue > 30)
		{
			preModel.transform.position = Vector3.MoveTowards(preModel.transform.position, originPos, body_move_rate);
			scaleValue -= body_scale_delta;
			if(scaleValue < 30)
			{
				scaleValue = 30;
			}

			preModel.transform.GetChild(0).transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);

			yield return new WaitForSeconds(body_move_dealy);
		}
		DestroyImmediate(preModel);

		yield return new WaitForSeconds(new_body_appear_delay);

		mIsShowAni = false;
		yield return null;

		PlayBufflvChange(is_normal);
	}

	/// <summary>
	/// Tween callback that writes the new level into the label currently animating.
	/// </summary>
	private void UpdateBuffLv(TweenCtrl.Tweener tw)
	{
		UIParamsPool.Instance.Declare("Player_LV", mMachineBeast.mBeastData.mBuffLv[mLvChangeIndex]);
		mTxtBuffLv[mLvChangeIndex].text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240133, new string[]{}));
	}

	/// <summary>
	/// mIsBodyUpgraded is true only for a preview upgrade whose color changed. The baseline is the
	/// table row for level - 1 on a live upgrade, else the preview data. Example: diffs
	/// [false,true,false,true] start at 1 with mMaxIndex 3. With no diffs, the panels refresh at
	/// once.
	/// </summary>
	private void PlayBufflvChange(bool isNormal)
	{
		mIsBodyUpgraded = isNormal && !(m_preview_socMachineBeast.mColorIndex == mMachineBeast.mColorIndex);
		SocMachineBeast buffData = !isNormal ? ElviTix.TableUtility.TableManager.GetInstance().GetData<SocMachineBeast>(mMachineBeast.mBeastLv - 1) : m_preview_socMachineBeast.mBeastData;
		mCurTwIndex = -1;
		mMaxIndex = -1;
		mLvChangeIndex = -1;
		// Plays the changed buff tweens one after another from the lowest changed index;
		// onTweenHandle steps to the next changed one and refreshes the panel after mMaxIndex.
		if (mMachineBeast.IsBuffLvDiff( buffData, out mBuffDiff))
		{
			for (int i = 0; i < mBuffDiff.Length; ++i)
			{
				if (mBuffDiff[i])
				{
					mCtrlBuffLv[i].OnTweenFinished = onTweenHandle;
					if (mCurTwIndex == -1)
					{
						mLvChangeIndex = i;
						mCurTwIndex = i;
						mMaxIndex = i;
					}
					else if (i > mMaxIndex)
					{
						mMaxIndex = i;
					}
				}
			}
			mCtrlBuffLv[mCurTwIndex].Play(TweenCtrl.PlayMode.forward);
		}
		else
		{
			InitMachineBeast(null, mIsBodyUpgraded);
		}
	}

	/// <summary>
	/// When a tween finishes, its handler is removed; after the last changed buff, the whole panel
	/// is rebuilt.
	/// </summary>
	private void onTweenHandle(TweenCtrl.PlayMode mode, bool isFinish)
	{
		if (isFinish)
		{
			mCtrlBuffLv[mLvChangeIndex].OnTweenFinished = null;
			if (mMaxIndex == mLvChangeIndex)
			{
				InitMachineBeast(null, mIsBodyUpgraded);
			}
			else
			{
				// Steps to the next changed buff up to mMaxIndex; unchanged buffs in between have no
				// handler, so they are skipped.
				do mLvChangeIndex++; while (!mBuffDiff[mLvChangeIndex]);
				mCtrlBuffLv[mLvChangeIndex].Play(TweenCtrl.PlayMode.forward);
			}
		}
	}

	private Effect mEffect;

	/// <summary>
	/// Set by the upgrade button and by ShowBeast's local animation path; cleared near the end of
	/// PlayLvUpEffect.
	/// </summary>
	private bool mIsShowAni = false;

	private bool mIsFireArrived;
	private bool mIsBodyUpgraded;

	/// <summary>
	/// Starts darkFireCount fire copies, fly_interval seconds apart.
	/// </summary>
	IEnumerator DarkFireMoveToTarget()
	{
		for(int i = 0; i < darkFireCount; ++i)
		{
			StartCoroutine(DarkFireFly(i));
			yield return new WaitForSeconds(fly_interval);
		}
	}

	private Effect mDarkFireEff;

	/// <summary>
	/// Copies the effect icon and moves it toward the current body's model each step until it is
	/// within 0.1, then destroys it. Only copy 0 sets mIsFireArrived.
	/// </summary>
	IEnumerator DarkFireFly(int type)
	{
		GameObject go = ComponentToolkit.Copy(mEffIcon.gameObject);
		go.gameObject.SetActive(true);
		Vector3 endPos = mModels[mMachineBeast.mBodyIndex + 1].position;
		float distance = 0f;
		do
		{
			go.transform.position = Vector3.Slerp(go.transform.position, endPos, fly_rate);
			distance = Vector3.Distance(endPos, go.transform.position);
			yield return new WaitForSeconds(fly_delay);
		}
		while(distance > 0.1);
		if(type == 0)
		{
			mIsFireArrived = true;
		}
		DestroyImmediate(go);
	}

	/// <summary>
	/// Tween sequencing state reset by PlayBufflvChange: the first changed index, the last changed
	/// index and the index playing now.
	/// </summary>
	private int mCurTwIndex = -1;
	private int mMaxIndex = -1;
	private int mLvChangeIndex = -1;
	private bool[] mBuffDiff;

	/// <summary>
	/// Nonzero isAllType uses the preview's color and body and marks m_is_upgrade. Zero uses the
	/// live beast and picks type 2 for body -1, 1 for the last mesh, else -1. Type -1 plays the
	/// local animation; any other type opens MachineBeastShow with this window as argument.
	/// </summary>
	private void ShowBeast(int isAllType = 0)
	{
		if (isAllType != 0)
		{
			m_is_upgrade = true;
			MachineBeastShow.m_type = isAllType;
			MachineBeastShow.m_last_index = m_preview_socMachineBeast.mBeastData.mColorIndex;
			MachineBeastShow.m_last_body = m_preview_socMachineBeast.mBeastData.mBodyIndex;
		}
		else
		{
			m_is_upgrade = false;
			MachineBeastShow.m_last_body = mMachineBeast.mBodyIndex;
			MachineBeastShow.m_last_index = mMachineBeast.mColorIndex;
			if(mMachineBeast.mBodyIndex == -1)
			{
				MachineBeastShow.m_type = 2;
			}
			else if(mMachineBeast.mBodyIndex + 1 == mBeastDummy.mesh_renderer.Length)
			{
				MachineBeastShow.m_type = 1;
			}
			else
			{
				MachineBeastShow.m_type = -1;
			}
		}

		if (MachineBeastShow.m_type != -1)
		{
			WindowActor.WindowStack.Instance.JumpToWindow("MachineBeastShow", JumpType.forward, this);
		}
		else
		{
			mIsShowAni = true;
			StartCoroutine(PlayLvUpEffect(isAllType != 0));
		}
	}

	/// <summary>
	/// Type 0 opens the show window for the current body and color.
	/// </summary>
	private void onModelClick(GameObject go)
	{
		MachineBeastShow.m_last_body = mMachineBeast.mBodyIndex;
		MachineBeastShow.m_last_index = mMachineBeast.mColorIndex;
		MachineBeastShow.m_type = 0;
		WindowActor.WindowStack.Instance.JumpToWindow("MachineBeastShow", JumpType.forward, this);
	}

	/// <summary>
	/// When set, InitMachineBeast and SociatyAttUpdEvent leave the experience slider alone; a
	/// donate notification clears it.
	/// </summary>
	public bool m_is_play_drag_exp = false;

	/// <summary>
	/// When nonzero, OnDestroy saves these values instead of the live level and experience.
	/// </summary>
	public int m_test_buff_lv = 0;
	public int m_test_buff_experence = 0;
}
