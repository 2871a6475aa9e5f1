/*
 * Shows the dispatch mission grid with the player's dispatch level, daily task count and energy
 * bar, and animates the claiming of finished missions. Start copies level, energy and the mission
 * list from DispatchManager and builds the grid, ordered by a packed integer key. The one-key
 * button sends one reward request for every claimable mission. ShowAward then runs a chain: item
 * tweens, an experience message, an optional treasure box that waits for Award_Click, an animated
 * energy fill, a grid rebuild and possibly a level-up popup. While the chain runs, m_AwardsPlaying
 * and disabled colliders block input, and the end of AddExpAndUpdate or Level_Click restores them.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using com.elvitix.mo;

public class DispatchWindow : WindowActor
{
	public class DispatchMisCompare : IComparer<GridItem>
	{
		/// <summary>
		/// Orders by ascending SortDisMisRule key, so a smaller key comes first. If either item is
		/// not a DispatchItem, it falls back to comparing GameObject names through
		/// MainToolkit.Compare.
		/// </summary>
		public int Compare (GridItem x,GridItem y)
		{
			DispatchItem dispatchX = x as DispatchItem;
			DispatchItem dispatchY = y as DispatchItem;
			if (dispatchX == null || dispatchY == null) {
				return MainToolkit.Compare (x.gameObject.name, y.gameObject.name);
			}
			return SortDisMisRule (dispatchX) - SortDisMisRule (dispatchY);
		}
	}

	public const string ClassName = "UI_Dispatch";
	public const int const_ID = 172;
	/// <summary>
	/// Key under which OneKey_Click stores the list of claimed missions in UIStat, after removing
	/// the same key from the player config.
	/// </summary>
	public const string Mis_State_Not_Receive = "TASKDONE";
	#region UIComponment
	public UILabel m_LabelTaskNum;
	public UISlider m_YouLiSlider;
	public UILabel m_LevelLabel;
	public UILabel m_PercentLabel;
	public ButtonAgent m_BtnOneKey;

	public GridSupport m_Grid;
	private DispatchItem m_DispatchItem;
	public TreasureDisplay m_TreasureDisplay;
	public ButtonAgent m_GetAwards;
	#endregion
	#region LevelUP 
	private ConstDefinition m_constData;
	private int m_oldLevel;
	private int m_oldVit;
	private int m_TotalVit;
	/// <summary>
	/// Static, so it is shared by every window instance. AddExpAndUpdate checks it at the end of
	/// the claim chain, and DispatchLevelUp and Level_Click clear it.
	/// </summary>
	public static bool m_DispatchLevelUp = false;
	public static bool needShowLevel { get { return m_DispatchLevelUp; } set { m_DispatchLevelUp = value; } }
	public static int m_DispatchLevelUpNum = 0;
	public ButtonAgent m_LevelUp;
	public UILabel m_LabelOld;
	public UILabel m_LabelNew;
	public Transform m_LevelUpTab;
	public UILabel m_LabelUp2;
	
	#endregion
	
	public GameObject m_ModelRoot;
	private DispatchItem[] m_doneDispatchItem;
	
	private List<DispatchMissionInfo> m_awardsMInfo = new List<DispatchMissionInfo>();
	private List<TaskReward> m_AwardsList = new List<TaskReward>();
	/// <summary>
	/// Set when GetAwardsProcess starts and cleared only where input is restored. Update reads it
	/// to keep the one-key collider off meanwhile.
	/// </summary>
	private bool m_AwardsPlaying = false;
	
    #region public var and func

	public List<DispatchMissionInfo> m_DispatchMisList = new List<DispatchMissionInfo>();
	/// <summary>
	/// Seconds to wait after the item tweens, pause between the later claim steps, and seconds of
	/// fill per full energy bar in AddExpAndUpdate.
	/// </summary>
	public float m_ItemTweenTime = 1.0f;
	public float m_BaseRewardTime = 0.3f;
	public float unitTime = 1.0f;
	
	/// <summary>
	/// 设置当前窗口的资源名
	/// </summary>
	/// <value>资源名</value>
	public override string ResName {
		get {
			return DispatchWindow.ClassName;
		}
	}
	
	#endregion
	
	protected override void Start ()
	{
		base.Start ();
		InitAllValue ();
	}
	
	
	public void InitAllValue()
	{
		m_oldLevel = DispatchManager.m_info.Lvl;
		m_oldVit = DispatchManager.m_info.Energy;
		m_DispatchMisList = DispatchManager.GetInstance().m_MisInfo;		
	
		InitDispatchInfo ();
		InitDispatchWindow ();
		InitDispatchItem ();
	}
	
	protected override void Update ()
	{
		bool hasMissionDone = false;
		for (int i = 0; i < m_DispatchMisList.Count; i++) {
			// A mission is claimable when it is in STARTED_END and today's remaining dispatch
			// count exceeds its TimesLimit. OneKey_Click and SortDisMisRule use the same test.
			if (m_DispatchMisList[i].State == com.elvitix.mo.message.DispatchMissionState.DISPATCH_STATE_STARTED_END && DataManager.MyPlayerInfo.DispatchCounter.TodayLeftTimes > m_DispatchMisList[i].TimesLimit) {
				hasMissionDone = true;
			}
		}
		
		// This runs every frame, so the one-key button follows mission state without an event. Its
		// collider is re-enabled each frame while it is active and no claim animation is running.
		m_BtnOneKey.gameObject.SetActive(hasMissionDone);
		
		if (m_BtnOneKey.gameObject.activeSelf) {
			m_BtnOneKey.IsGonnaPlayAudio = true;
			m_BtnOneKey.GetComponent<BoxCollider>().enabled = !m_AwardsPlaying;
			m_BtnOneKey.onClick = OneKey_Click;		
		}
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		m_Grid.Clear();
	}
	
    protected override bool OnWindowEvent(WindowEvent e)
    {
        switch (e)
        {
            case WindowEvent.onGainedFocus:
                break;
            case WindowEvent.onLostFocus:
                break;
     		
        }
        return true;

    }
	public void InitDispatchInfo()
	{
		m_GetAwards.gameObject.SetActive(false);
		m_TreasureDisplay.gameObject.SetActive(false);
		m_LevelUp.gameObject.SetActive(false);
	}
	
	public void InitDispatchWindow()
	{
		m_LabelTaskNum.gameObject.SetActive (true);
		// Reads the table row for m_oldLevel, not the live level, so callers set m_oldLevel first.
		// The task label shows remaining over daily limit: DailySendTask 5 with 2 executed gives
		// "3/5". The energy text is capped at EnergyLimit but the slider gets the raw ratio;
		// energy 150 with limit 100 shows "100/100" and a ratio of 1.5.
		DispatchBase data = TableManager.GetInstance().GetData<DispatchBase>(m_oldLevel);
		m_LabelTaskNum.text = string.Format("{0}/{1}",data.DailySendTask - DispatchManager.m_info.MissionExecutedCounter, data.DailySendTask); 
		
		m_YouLiSlider.gameObject.SetActive (true);
		m_PercentLabel.gameObject.SetActive (true);
		m_PercentLabel.text = string.Format ("{0}/{1}", m_oldVit < data.EnergyLimit ? m_oldVit : data.EnergyLimit , data.EnergyLimit);
		m_YouLiSlider.value = (float)m_oldVit/data.EnergyLimit;	
		
		m_LevelLabel.gameObject.SetActive (true);
		m_LevelLabel.text = m_oldLevel.ToString ();
		
		// m_constData supplies MaxDispatchLevel, which AddExpAndUpdate relies on.
		m_constData = TableManager.GetInstance().GetData<ConstDefinition>(const_ID);
		
		if(m_constData == null){
			return;
		}
	}
	
	// 还原Indexsort
	public void InitDispatchItem()
	{
		// Clears and rebuilds the grid from m_DispatchMisList. If a mission's task type has no
		// table row, the method returns there, so later missions get no item and Reposition is not
		// called. Exceptions are logged instead of thrown.
		try {
			m_Grid.Clear ();
			DispatchTaskType[] type = new DispatchTaskType[m_DispatchMisList.Count];
			for (int i = 0; i < m_DispatchMisList.Count; i++) {
				m_AwardsList = new List<TaskReward> ();
				m_AwardsList = DispatchManager.CreateAward(m_DispatchMisList[i]);
				type [i] = TableManager.GetInstance().GetData<DispatchTaskType>(m_DispatchMisList[i].DispatchTaskType);
				
				if(type[i] == null){
					return;
				}
				
				// Each item is named with the decimal SortDisIndex key. The comparator only uses
				// names when an item is not a DispatchItem.
				string str = SortDisIndex(m_DispatchMisList[i]).ToString();
				m_DispatchItem = m_Grid.AddItem(str) as DispatchItem;
				m_DispatchItem.DispatchMissionInfo = m_DispatchMisList[i];
				m_DispatchItem.MissionStar = type [i].Star;
				m_DispatchItem.OnDispatchLoad (m_AwardsList);

			}
			m_Grid.Reposition (false,new DispatchMisCompare(),true,false);
		} catch (Exception e) {
			LogManager.GetInstance().LogException("初始化派遣任务列表错误.", e, LogManager.ModuleFilter.Default, null);	
		}
	}
	
	/// <summary>
	/// Packs sort fields from high to low bits: a bit that is 0 only for in-progress missions, a
	/// bit that is 0 only for claimable ones, 3 bits of 4 - State, 3 bits of 4 - Star (0 when the
	/// task type is missing), 6 bits of ConstInteger(3) - Quality, and 7 bits of Id % 100.
	/// In-progress missions come first, then claimable ones, then the rest. Within each group,
	/// higher state, star and quality come first. A field only stays in its slot while its value
	/// fits the width.
	/// </summary>
	public static int SortDisMisRule(DispatchItem dispatch){
		int rate = 0;
		rate |= dispatch.DispatchMissionInfo.State == DispatchMissionState.DISPATCH_STATE_STARTED_ING ? 0 : 1;
		rate <<= 1;
		rate |= (dispatch.DispatchMissionInfo.State == DispatchMissionState.DISPATCH_STATE_STARTED_END && 
		         DataManager.MyPlayerInfo.DispatchCounter.TodayLeftTimes > dispatch.DispatchMissionInfo.TimesLimit) ? 0 : 1;
		rate <<= 3;
        rate |= 4 - (int)dispatch.DispatchMissionInfo.State;
		DispatchTaskType k = TableManager.GetInstance().GetData<DispatchTaskType>(dispatch.DispatchMissionInfo.DispatchTaskType);
		rate <<= 3;
		if(k == null)
			rate |= 0;
		else
			rate |= 4 - k.Star;
		rate <<= 6;
		rate |= MainToolkit.ConstInteger(3) - dispatch.DispatchMissionInfo.Quality;
		rate <<= 7;
		rate |= dispatch.DispatchMissionInfo.Id % 100;
		
		return rate;
	}
	
	/// <summary>
	/// Packs the lower three fields of SortDisMisRule. For Star 3, a quality difference of 1 and Id
	/// 1205: 1 &lt;&lt; 6 = 64, OR 1 = 65, &lt;&lt; 7 = 8320, OR 5 = 8325.
	/// </summary>
	public static int SortDisIndex(com.elvitix.mo.message.DispatchMissionInfo dispatch){
		int rate = 0;
		DispatchTaskType k = TableManager.GetInstance().GetData<DispatchTaskType>(dispatch.DispatchTaskType);
		if(k == null)
			rate |= 0;
		else
			rate |= 4 - k.Star;
		rate <<= 6;
		rate |= MainToolkit.ConstInteger(3) - dispatch.Quality;
		rate <<= 7;
		rate |= dispatch.Id % 100;
		
		return rate;
	}
	
	public void OneKey_Click(GameObject go)
	{
		bool sendOneKey = false;
		// 遍历派遣任务 获取档前完成并且可以领取的任务
		for (int i = 0; i < m_DispatchMisList.Count; i++) {
			// The first pass only checks whether any mission is claimable. The second pass
			// collects every claimable id into one request.
			if(m_DispatchMisList[i].State == DispatchMissionState.DISPATCH_STATE_STARTED_END && DataManager.MyPlayerInfo.DispatchCounter.TodayLeftTimes > m_DispatchMisList[i].TimesLimit){
				sendOneKey = true;
				break;
			}
		}
		
		if (sendOneKey) {
			List<DispatchMissionInfo> infoList = new List<DispatchMissionInfo>();
			CSDispatchReward dispatch = PacketDistributed.CreatePacket(MessageID.CSDispatchReward) as CSDispatchReward;
			for (int i = 0; i < m_DispatchMisList.Count; i++) {
				if(m_DispatchMisList[i].State == DispatchMissionState.DISPATCH_STATE_STARTED_END && DataManager.MyPlayerInfo.DispatchCounter.TodayLeftTimes > m_DispatchMisList[i].TimesLimit){
					dispatch.AddIds(m_DispatchMisList[i].Id);
					infoList.Add(m_DispatchMisList[i]);
				}
			}
			DataManager.MyPlayerInfo.Config.RemoveValue<List<DispatchMissionInfo>>(Mis_State_Not_Receive);
			UIStat.Instance.SetValue(Mis_State_Not_Receive,infoList);
			MainToolkit.Net.Request (dispatch, MessageID.SCDispatchReward, OnDispatchAward);
		}
		else{
			// With nothing claimable, it shows message 64 and sends no request.
			MsgCenter.ShowMessageIgnoreSame(64, new string[0]);
			return;
		}
	}
	
	public void OnDispatchAward(int result,object packet) {

		if ( result == 0 ) {
			
		}
	}
	
	
	/// <summary>
	/// Stores the claimed missions and the energy gained in fields, because Award_Click and the end
	/// of AddExpAndUpdate read them later, outside this call.
	/// </summary>
	public void ShowAward(List<com.elvitix.mo.message.DispatchMissionInfo> info, int exp, int lastVit, List<TaskReward> Awards){
		m_awardsMInfo = info;
		m_TotalVit = lastVit;
		StartCoroutine (GetAwardsProcess (m_awardsMInfo, exp, lastVit, Awards));
	}
	
	public IEnumerator GetAwardsProcess(List<com.elvitix.mo.message.DispatchMissionInfo> info, int exp, int lastVit, List<TaskReward> Awards){
		
		m_DefaultCloseButton.GetComponentInChildren<BoxCollider>().enabled = false;
		m_AwardsPlaying = true;
		
		if (m_BtnOneKey.gameObject.activeSelf) {
			m_BtnOneKey.GetComponent<BoxCollider>().enabled = false;
		}
		
		bool finishMisFlag = false;
		for (int i = 0; i < m_Grid.ItemCount; i++) {
			DispatchItem disItem = m_Grid.GetActiveItem(i) as DispatchItem;
			disItem.transform.GetComponent<BoxCollider>().enabled = false;
			
			if (disItem != null) {
				// Matches grid items to claimed missions by Id; an item needs at least three
				// tweens. An in-progress item plays tween 1, hides its sending marker and sets
				// finishMisFlag. An unstarted item plays tween 0 and hides its unsent marker.
				for (int k = info.Count - 1; k >= 0; k--) {
					if (disItem.DispatchMissionInfo.Id == info[k].Id && disItem.m_twTween != null && disItem.m_twTween.Length >= 3) {
						if (disItem.DispatchMissionInfo.State == DispatchMissionState.DISPATCH_STATE_STARTED_ING) {
							disItem.m_twTween[1].PlayForward ();
							finishMisFlag = true;
							disItem.m_SendingItem.gameObject.SetActive (false);
						}
						else if (disItem.DispatchMissionInfo.State == DispatchMissionState.DISPATCH_STATE_UNSTART) {
							disItem.m_twTween[0].PlayForward ();
							disItem.m_UnsendItem.gameObject.SetActive (false);
						}
					}
				}
			}
		}
		
		yield return new WaitForSeconds (m_ItemTweenTime);
		
		string color = PlayerProperty.NameOfPlayerAtt(com.elvitix.mo.message.PlayerAttType.player_dispatch_exp);
		if (!String.IsNullOrEmpty(color)) {
			MsgCenter.ShowMessage(242,new string[]{"itemName="+color,"itemNum="+exp});			
		}
		yield return new WaitForSeconds (m_BaseRewardTime);
		
		// The treasure box is shown only when there are rewards and an in-progress item was
		// matched. That path stops here until Award_Click starts the energy animation. The other
		// path starts it at once.
		if (Awards.Count > 0 && finishMisFlag) {
			m_GetAwards.gameObject.SetActive(true);
			m_GetAwards.IsGonnaPlayAudio = true;
			m_GetAwards.onClick = Award_Click;
			//处理宝箱
			m_TreasureDisplay.SetRewards (Awards.ToArray (), false);
			m_TreasureDisplay.StartShow (OpenRewardBox, BoxStateChanged, m_ModelRoot, false, null);
			m_TreasureDisplay.OpenBox ();
		}
		else{
			StartCoroutine (AddExpAndUpdate (lastVit));
		}
	}
	
	private bool OpenRewardBox(bool state)
	{
		return true;
	}
	
	private bool BoxStateChanged(bool state)
	{
		return true;
	}
	private void Award_Click(GameObject go)
	{
		m_TreasureDisplay.StopShow();
		m_GetAwards.gameObject.SetActive(false);
		
		StartCoroutine (AddExpAndUpdate (m_TotalVit));
	}
	
	public void DispatchLevelUp()
	{
		// 弹出升级提示
		m_LevelUp.gameObject.SetActive (true);
		m_DispatchLevelUp = false;
		TweenCtrl tweenCtrl = m_LevelUp.GetComponent<TweenCtrl>();
		if(null != tweenCtrl)
			tweenCtrl.PlayForward();
		m_LevelUp.IsGonnaPlayAudio = true;
		m_LevelUp.onClick = Level_Click;
		// Assumes a gain of exactly one level, showing Lvl - 1 and Lvl. The extra daily tasks are
		// the difference in DailySendTask between the two rows, so 5 to 6 shows 1. Input stays
		// blocked until Level_Click.
		m_LabelOld.text = (DispatchManager.m_info.Lvl - 1).ToString();
		m_LabelNew.text = DispatchManager.m_info.Lvl.ToString();
		// 升级后等级派遣数量增加
		DispatchBase oldLevel = TableManager.GetInstance().GetData<DispatchBase>(DispatchManager.m_info.Lvl-1);
		DispatchBase newLevel = TableManager.GetInstance().GetData<DispatchBase>(DispatchManager.m_info.Lvl);
		int taskNum = newLevel.DailySendTask - oldLevel.DailySendTask;
		if(taskNum>0){
			m_LabelUp2.text = string.Format(MainToolkit.LookUpDictionary(120656),taskNum);
			m_LevelUpTab.gameObject.SetActive(true);
		}
		else{
			m_LevelUpTab.gameObject.SetActive(false);
		}
		
		UITable table = m_LevelUp.transform.GetComponentInChildren<UITable>();
		if((bool)table)
			table.repositionNow = true;
	}
	private void Level_Click(GameObject go)
	{
		if (m_LevelUp.gameObject.activeSelf) {
			m_LevelUp.gameObject.SetActive(false);
			m_DispatchLevelUp = false;
		}
		m_AwardsPlaying = false;
		m_DefaultCloseButton.GetComponentInChildren<BoxCollider>().enabled = true;
		if (m_BtnOneKey.gameObject.activeSelf) {
			m_BtnOneKey.GetComponent<BoxCollider>().enabled = true;
		}
		for ( int i = 0 ; i < m_Grid.ItemCount ; i++) {
			DispatchItem disItem = m_Grid.GetActiveItem(i) as DispatchItem;
			disItem.transform.GetComponent<BoxCollider>().enabled = true;
		}	
	}
	/// <summary>
	/// 经验条增加
	/// </summary>
	/// <returns>The exp and update.</returns>
	/// <param name="lastVit">Last vit.</param>
	private IEnumerator AddExpAndUpdate(int lastVit) {
		WaitForSeconds delay = new WaitForSeconds(0.01f);
		DispatchBase levelData = TableManager.GetInstance().GetData<DispatchBase>(m_oldLevel);
		int levelLimit = levelData.EnergyLimit;
		// lastVit becomes total energy counted from the start of the current level, and timer
		// starts at the current fill fraction, which matches the slider value when unitTime is 1.
		lastVit += m_oldVit;
		float timer = levelLimit <= 0 ? 0 : m_oldVit / (float)levelLimit;
		
		while (lastVit > 0 && levelLimit > 0) {
			timer += Time.deltaTime;
			// A level is consumed once a full bar's time has passed, enough energy remains and the
			// level is below MaxDispatchLevel. The loop ends when the displayed energy reaches
			// what is left. With energy 40 of limit 100 and 150 gained, lastVit is 190. At a full
			// bar it drops to 90 and the level rises. With a new limit of 120, filling stops near
			// value 0.75, where 0.75 × 120 = 90.
			if (timer >= unitTime && lastVit >= levelLimit && m_oldLevel < m_constData.MaxDispatchLevel)	{
				timer -= unitTime;
				lastVit -= levelLimit;
				levelData = TableManager.GetInstance().GetData<DispatchBase> (++m_oldLevel);
				levelLimit = levelData.EnergyLimit;
				m_LevelLabel.text = m_oldLevel.ToString();
			}
			
			float value = timer / unitTime;
			m_oldVit = (int)(value * levelLimit);
			
			int temp	= lastVit - m_oldVit;
			if (temp <= 0)	{
				temp = 0;
			}
			
			if (temp > 0)	{
				m_YouLiSlider.value = value;
				m_PercentLabel.text = string.Format ("{0}/{1}", m_oldVit<levelData.EnergyLimit ? m_oldVit : levelData.EnergyLimit , levelData.EnergyLimit);
				yield return delay;
			}
			else {
				break;
			}
		}
		
		yield return new WaitForSeconds (m_BaseRewardTime);
		
		// After the animation, the real level and energy are reloaded from DispatchManager, so the
		// final display does not depend on rounding in the loop.
		m_oldLevel = DispatchManager.m_info.Lvl;
		m_oldVit = DispatchManager.m_info.Energy;
		InitDispatchWindow ();
		
		yield return new WaitForSeconds (m_BaseRewardTime);
		
		// Each claimed mission's grid item plays tween 2 and is remembered at that mission's
		// index, so it can be destroyed after the pause.
		m_doneDispatchItem = new DispatchItem[m_awardsMInfo.Count];
		for (int i = 0; i < m_Grid.ItemCount; i++) {
			DispatchItem dispatch = m_Grid.GetActiveItem(i) as DispatchItem;
			if (dispatch != null) {
				for (int k = 0; k < m_awardsMInfo.Count; k++) {
					if (dispatch.DispatchMissionInfo.Id == m_awardsMInfo[k].Id && dispatch.m_twTween != null && dispatch.m_twTween.Length >= 3) {
						m_doneDispatchItem[k] = dispatch;
						dispatch.m_twTween[2].PlayForward ();
					}					
				}
			}
		}
		
		yield return new WaitForSeconds (m_BaseRewardTime);
		// 移除要重新放置到新位置上面的Item
		for (int i = 0; i < m_doneDispatchItem.Length; i ++) {
			if(m_doneDispatchItem[i] != null) {
				m_Grid.DestroyItem(m_doneDispatchItem[i]);
			}
		}
		
		// The list is re-read from DispatchManager before repositioning, and InitDispatchItem then
		// clears and rebuilds the whole grid from it.
		m_DispatchMisList = DispatchManager.GetInstance().m_MisInfo;
		m_Grid.Reposition(false,new DispatchMisCompare(),false,false);
		
		yield return new WaitForSeconds (m_BaseRewardTime);
		
		InitDispatchItem();
		
		yield return new WaitForSeconds(m_BaseRewardTime);
		
		// On a level-up, input stays locked and the popup's Level_Click unlocks it. Otherwise the
		// close button, the one-key button and every grid item are re-enabled here.
		if(m_DispatchLevelUp)
		{
			DispatchLevelUp();
		}
		else
		{
			m_AwardsPlaying = false;
			m_DefaultCloseButton.GetComponentInChildren<BoxCollider>().enabled = true;
			if (m_BtnOneKey.gameObject.activeSelf) {
				m_BtnOneKey.GetComponent<BoxCollider>().enabled = true;
			}
			for ( int i = 0 ; i < m_Grid.ItemCount ; i++) {
				DispatchItem disItem = m_Grid.GetActiveItem(i) as DispatchItem;
				disItem.transform.GetComponent<BoxCollider>().enabled = true;
			}			
		}
	}
}
