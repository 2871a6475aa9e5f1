/*
 * Displays one dispatch mission as a grid entry and drives its button. After the mission info is
 * assigned, OnDispatchLoad fills labels, colours and icons from the task-type table. It then loads
 * the mission's heroes into a static list shared by every item, works out the success rate, and
 * shows reward icons whose counts are scaled by a hero bonus from that list. Each frame, Update
 * shows either a countdown or, once server time passes the end time, the success rate and an
 * effect. The button opens the task window or, for a finished running mission, requests its
 * reward.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

public class DispatchItem : GridItem {
	/// <summary>
	/// Both this property and disMisInfo read and write the same backing field. It starts null and
	/// must be set before OnDispatchLoad or the first Update, since both dereference it.
	/// </summary>
	public DispatchMissionInfo DispatchMissionInfo { get { return disMisInfo; } set { disMisInfo = value; } }

	public DispatchMissionInfo disMisInfo {
		get {return dis_misInfo;}
		set { this.dis_misInfo = value; }
	}
	private DispatchMissionInfo dis_misInfo = null;

	[NonSerialized]
	public int idx;
	public int MissionStar;
	[NonSerialized]
	public const int DispatchSlotID = 170;//派遣位ID
	[NonSerialized]
	public const int DispatchSuccessRate = 171;//成功率系数

	public enum DispatchQuality {
		mission_none = 0,   //占位
		mission_common,     //普通
		mission_uncommon,   //紧急
		mission_max,
	}
	
	/// <summary>
	/// Values match the numeric state on the mission info: 1 is running and 2 is claimable, so the
	/// literal 2 tested in OnDiapatchMisInfoLoad is mission_READAY.
	/// </summary>
	public enum DispatchState {
		none = 0,          //占位
		mission_ING,       //进行中
		mission_READAY,    //可领取
		mission_COMPLETE,  //已完成
		mission_max,
	}

	public Transform boundRoot;
	public UILabel lvLabel;
	public UILabel titleLabel;
	public UISprite dispatchBg;
	public UILabel labelBG;
	public UILabel exp;
	public UILabel missionNeedTime;
	private int dispatchNeedExp = 0;
	public UILabel ConstrainTip;
	public UILabel successChance;
	private int missionSuccessRate = 0;
	public UISprite noHeroPanel;
	public UISprite showHeroResult;
	public UISprite ribbionNowPanel;
	public ButtonAgent[] rewards;
	public ButtonAgent dispatchButton;
	public UISprite iconAddition1Panel;
	public Transform container;
	public List<TaskReward> taskRewordList = new List<TaskReward>();
	public TweenCtrl[] tweens;
	public TweenCtrl[] m_twTween { get { return tweens; } }
	public UISprite m_SendingItem;
	public UISprite m_UnsendItem;
	/// <summary>
	/// Effect started when a running mission has ended; it is kept so that Update starts it once
	/// and stops it when the countdown is shown again.
	/// </summary>
	Effect effect;
	private string btn_blue = "general.Btn_Blue";
	private string btn_red = "general.Btn_Red";

	public Transform tweenCtn;
	/// <summary>
	/// Static, so every item shares one list; each InitValues clears and refills it, so it holds
	/// the heroes of whichever item loaded last.
	/// </summary>
	public static List<ActorData> hero_data = new List<ActorData>();

	public static int[] requireTypes = null;

	[NonSerialized]
	private ConstDefinition dispatchConstData;
	[NonSerialized]
	private ConstDefinition successRateConstData;
	private int DispatchExpHeroNumcount = 0;        //派遣经验产生占位英雄个数
	private int GlobalDispatchSuccessRate = 0;      //全局成功率影响系数
	/// <summary>
	/// Server time cached by Update only while the mission runs. onMissionOp compares it with the
	/// end time, so it is 0 until Update has run in that state.
	/// </summary>
	private long currentTime = 0;
	//====成功率系数、派遣位系数数据加载=============================================================

	private void InitValues() {
		// A missing table row leaves the previous value in place rather than resetting it.
		dispatchConstData = ElviTix.TableUtility.TableManager.GetInstance().GetData<ConstDefinition>(DispatchSlotID);
		if(dispatchConstData != null) {
			DispatchExpHeroNumcount = dispatchConstData.intValue;
		}
		successRateConstData = ElviTix.TableUtility.TableManager.GetInstance().GetData<ConstDefinition>(DispatchSuccessRate);
		if(successRateConstData != null) {
			GlobalDispatchSuccessRate = successRateConstData.intValue;
		}

		DispatchTaskType dispatchtask = ElviTix.TableUtility.TableManager.GetInstance().GetData<DispatchTaskType>(dis_misInfo.type);
		// Skill types the mission asks for, taken from a comma-separated table string; stored
		// statically and passed to the success-rate calculation.
		requireTypes = MainToolkit.StringToIntArray(dispatchtask.missionskill, ',', false);
		//创建匹配英雄所需资料
		hero_data.Clear();
		int[] actors = MainToolkit.StringToIntArray(dis_misInfo.actors, ',', false);
		ActorData actor = null;
		if(actors.Length > 0) {
			for(int i = 0; i < actors.Length; i++) {
				// Each listed actor id is looked up among unlocked heroes and added in order,
				// whatever the lookup returns.
				actor = HeroManager.GetInstance().GetUnlockedActor(actors[i]);
				hero_data.Add(actor);

			}
		}

		// A stored positive rate wins; a rate of 0 or below counts as unset, so it is computed
		// from the heroes and required skills.
		if(dis_misInfo.successRate > 0){
			missionSuccessRate = dis_misInfo.successRate;
		} else {
			missionSuccessRate = DispatchManager.TotalSuccessRate(dis_misInfo, hero_data, requireTypes);
		}
	}

	public void OnDiapatchMisInfoLoad() {
		tweens = boundRoot.GetComponents<TweenCtrl>();
		DispatchTaskType dispatchtask = ElviTix.TableUtility.TableManager.GetInstance().GetData<DispatchTaskType>(dis_misInfo.type);

		dispatchNeedExp = DispatchManager.CreateExp(dis_misInfo);
		// When the recommended level exceeds the player's, both labels use colours 1 and 2 from
		// OutLineColor; otherwise they use 3 and 4.
		if (dis_misInfo.recommadvel > DispatchManager.GetInstance().Myadvel){
			lvLabel.effectStyle = UILabel.Effect.Outline;
			lvLabel.effectColor = OutLineColor(1);
			lvLabel.color = OutLineColor(2);
			lvLabel.text = string.Format("LV");

			titleLabel.effectStyle = UILabel.Effect.Outline;
			titleLabel.effectColor = OutLineColor(1);
			titleLabel.color = OutLineColor(2);
			titleLabel.text = string.Format("{0}", dis_misInfo.recommadvel);
		}else{
			lvLabel.effectStyle = UILabel.Effect.Outline;
			lvLabel.effectColor = OutLineColor(3);
			lvLabel.color = OutLineColor(4);
			lvLabel.text = string.Format("LV");
			
			titleLabel.effectStyle = UILabel.Effect.Outline;
			titleLabel.effectColor = OutLineColor(3);
			titleLabel.color = OutLineColor(4);
			titleLabel.text = string.Format("{0}", dis_misInfo.recommadvel);
		}

		labelBG.text = MainToolkit.LookUpDictionary(dispatchtask.tasktypename);
		dispatchBg.color = SpriteTaskNameColor(dispatchtask.tasknameColor);
		
		GHelper.setSprite(iconAddition1Panel, dispatchtask.icon);

		exp.text = dispatchNeedExp.ToString();

		// InitValues runs here, after the display fields are set, and fills the hero_data that
		// OnDispatchLoad reads right after this method returns.
		InitValues();

		// Both panels are active but fully transparent, so they keep their layout while hidden.
		noHeroPanel.gameObject.SetActive(true);
		showHeroResult.gameObject.SetActive(true);
		noHeroPanel.alpha = 0;
		showHeroResult.alpha = 0;

		// State 2 is a claimable mission; its time label shows the needed time in green.
		if(dis_misInfo.state == 2) {
			GHelper.setSprite(dispatchButton.m_Icon, btn_blue);
			missionNeedTime.text = string.Format(GameDefines.STRING_COLOR_GREEN + "{0}{1}{2}",
			                                     MainToolkit.LookUpDictionary(120637), DispatchManager.NeedTimeTransform(dis_misInfo.needtime), MainToolkit.LookUpDictionary(120653));
		}
		// Any active button is reset to blue with a fixed label; Update later replaces both while
		// the mission runs.
		if(dispatchButton.gameObject.activeSelf) {
			GHelper.setSprite(dispatchButton.m_Icon, btn_blue);
			dispatchButton.m_Label.text = MainToolkit.LookUpDictionary(120639);
		}
		
		if(dispatchtask.tasknameColor == 2) {
			ribbionNowPanel.gameObject.SetActive(true);
		} else {
			ribbionNowPanel.gameObject.SetActive(false);
		}
		
		for(int i = 0; i < rewards.Length; i++) {
			rewards[i].gameObject.SetActive(false);
		}

	}

	//==================派遣控件创建****==============================================================
	override protected void Update() {
		base.Update();
		// Only a running mission changes per frame; in every other state the success tip stays
		// hidden.
		if(dis_misInfo.state == (int)DispatchState.mission_ING) {
			currentTime = DataManager.GetIntance().UserData.currentTime;
			if(currentTime > dis_misInfo.endtimer) {
				if (dispatchButton.gameObject.activeSelf){
					GHelper.setSprite(dispatchButton.m_Icon, btn_blue);
					dispatchButton.m_Label.text = MainToolkit.LookUpDictionary(120641);
				}
				missionNeedTime.gameObject.SetActive(false);
				ConstrainTip.gameObject.SetActive(true);	
				// A rate above 100 skips the text update, leaving the labels as they were.
				if(missionSuccessRate <= 100) {
					ConstrainTip.gameObject.SetActive(true);
					int temp = missionSuccessRate;
					successChance.text = string.Format(DispatchManager.ShowSuccessRateColor(missionSuccessRate) + "{0}", MainToolkit.LookUpDictionary(120645));
					ConstrainTip.text = string.Format(DispatchManager.ShowSuccessRateColor(temp) + "{0}%",missionSuccessRate);
				}
				// The null check keeps one effect alive instead of starting a new one every frame.
				if(effect == null)
					effect = EffectManager.GetIntance().play(1301, null, container.gameObject);
			} else {
				if(effect != null) {
					effect.stop();
					effect = null;
				}
				ConstrainTip.gameObject.SetActive(false);
				// The time difference is divided by 1000 and then read as seconds: 3,725,000 gives
				// 3725, shown as 01:02:05.
				int overTime = (int)(dis_misInfo.endtimer - currentTime) / 1000;
				missionNeedTime.text = string.Format(GameDefines.STRING_COLOR_RED + "{0}{1:00}:{2:00}:{3:00}",
				                                     MainToolkit.LookUpDictionary(120638), overTime / 3600, (overTime % 3600) / 60, overTime % 60);
				if(dispatchButton.gameObject.activeSelf) {
					GHelper.setSprite(dispatchButton.m_Icon, btn_red);
					dispatchButton.m_Label.text = MainToolkit.LookUpDictionary(120640);
				}
			}
		} else {
			ConstrainTip.gameObject.SetActive(false);
		}

	}


	public void OnDispatchLoad(List<TaskReward> reword) {
		OnDiapatchMisInfoLoad();
		// With a null list, the reward slots stay hidden as OnDiapatchMisInfoLoad left them, and
		// the button gets no handler.
		if(null == reword) {
			return;
		}
		taskRewordList = reword;
		tweenCtn.gameObject.SetActive(taskRewordList.Count > 0);

		if(tweenCtn.gameObject.activeSelf) {
			for(int i = 0; i < taskRewordList.Count; i++) {
				// Rewards beyond the number of slots are not shown.
				if (i >= rewards.Length)
					continue;

				rewards[i].gameObject.SetActive(i < taskRewordList.Count);
				if(rewards[i].gameObject.activeSelf) {
					string[] iconNames = TaskReward.GetIconAndBox(taskRewordList[i]);
					GHelper.setSprite(rewards[i].m_Icon, iconNames[0]);
					GHelper.setSprite(rewards[i].m_SubIcon, iconNames[1]);
					// The hero bonus from hero_data is a fraction added to 1, and the result is
					// rounded up: a count of 10 with a bonus of 0.25 shows 13.
					int toDis = Mathf.CeilToInt(taskRewordList[i].count *(1f + DispatchManager.NumAddCount(hero_data, taskRewordList[i])));
					rewards[i].m_Label.text = toDis.ToString();  //影响因子(当前是英雄加成)
					// The number is hidden when the base count is below 1.
					rewards[i].m_Label.gameObject.SetActive(taskRewordList[i].count >= 1);   
					rewards[i].onOp = onRewardShow;
					//物品浮板
				}
			}
		}
		dispatchButton.force = true;
		dispatchButton.onOp = onMissionOp;
	}

	#region 回调方法
	void onRewardShow(GameObject go) {
		int taskReward = -1;
		// The clicked slot is found by matching its game object. Its index also picks the reward
		// entry, which exists because only slots with a reward were turned on.
		for(int i = 0; i < rewards.Length; i++) {
			if(go == rewards[i].gameObject) {
				taskReward = i;
				break;
			}
		}
		if(taskReward >= 0 && taskReward < rewards.Length) {
			// The info component is added on the first click and reused afterwards.
			RuinsShowReward ruinsInfo = NGUITools.AddMissingComponent<RuinsShowReward>(rewards[taskReward].gameObject);
			if(null != ruinsInfo) {
				ruinsInfo.ShowRewardInfo(taskRewordList[taskReward]);
			}
		}
	}


	void onMissionOp(GameObject go) {
		// A claimable mission is handed to the task window through UIStat and a static field
		// before the jump.
		if(dis_misInfo.state == (int)DispatchState.mission_READAY) {
			UIStat.Instance.SetValue("DISMISINFO", dis_misInfo);
			DispatchTaskWindow.rewardInfo = taskRewordList;
			WindowActor.Instance.JumpToWindow("UI_DispatchTask", WindowActor.JumpType.forward, null, null);
		} else if(dis_misInfo.state == (int)DispatchState.mission_ING) {
			// A running mission past its end time claims its reward: the packet carries this id,
			// TASKDONE is replaced by a one-item list, and the request is sent only if the
			// dispatch window is open to receive the reply. Before the end time, the button opens
			// the task window as it does for a claimable mission.
			if (currentTime > dis_misInfo.endtimer) {
				List<DispatchMissionInfo> disInfo = new List<DispatchMissionInfo>();
				disInfo.Add(dis_misInfo);
				CSDispatchReward reward = PacketDistributed.CreatePacket (MessageID.CSDispatchReward) as CSDispatchReward;
				reward.AddIds(dis_misInfo.id);
				DataManager.GetIntance().UserData.RemoveValue<List<DispatchMissionInfo>>("TASKDONE");
				UIStat.Instance.SetValue("TASKDONE", disInfo);
				DispatchWindow window = WindowManager.GetInstance().findWindow("UI_Dispatch") as DispatchWindow;
				if(window != null) {
					MainToolkit.GetInstance().Request(reward, MessageID.SCDispatchReward, window.OnDispatchAward);
				}
			} else {
				UIStat.Instance.SetValue("DISMISINFO", dis_misInfo);
				DispatchTaskWindow.rewardInfo = taskRewordList;
				WindowActor.Instance.JumpToWindow("UI_DispatchTask", WindowActor.JumpType.forward, null, null);
			}
		}
	}
	#endregion


	/// <summary>
	/// Background tint by the task's name colour: 1 and 2 are fixed colours at 210/255 alpha, and
	/// any other value gives blue.
	/// </summary>
	public static Color SpriteTaskNameColor(int misson) {
		switch(misson) {
		case 1:
			return new Color(39f / 255, 255f / 255, 183f / 255, 210f / 255);
		case 2:
			return new Color(231f / 255, 134f / 255, 7f / 255, 210f / 255);
		default:
			return Color.blue;
		}
	}
	
	/// <summary>
	/// Odd cases are outline colours and even cases are text colours for the level labels; unknown
	/// values give blue.
	/// </summary>
	public static Color OutLineColor(int misson) {
		switch(misson) {
		case 1:
			return new Color(189f / 255, 0f, 22f / 255, 255f / 255);
		case 2:
			return new Color(255f / 255, 94f / 255, 128f / 255, 255 / 255);
		case 3:
			return new Color(81f / 255, 61f / 255, 20f / 255, 255f / 255);
		case 4:
			return new Color(255f / 255, 222f / 255, 156f / 255, 255 / 255);
		default:
			return Color.blue;
		}
	}
}
