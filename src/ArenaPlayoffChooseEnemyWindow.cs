/*
 * Shows the playoff opponents and the rank's reward table, and lets the player pick an opponent to
 * fight or buy a reset. On creation it requests the enemy list and reward records. When the static
 * dicEnemyInfo cache is null, lineups are read from per-index files on disk, and only names
 * without a file are requested from the server before InitEnemyInfo fills the rows. Choosing an
 * enemy stores its lineup, player info and win count in statics and jumps to
 * ArenaPlayoffChooseWindow. The first pending reward record is claimed, and its copy animation
 * replays RW_starNum times.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using com.elvitix.mo.message;
using System.Collections.Generic;
using ElviTix.TableUtility;
using ElviTix.Manager;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Core.Utils;

public class ArenaPlayoffChooseEnemyWindow : WindowActor {
	public const string NAME = "ArenaPlayoffChooseEnemyWindow";
	// The window stack that this window jumps through.
	static WindowStack m_WindowManager { get { return WindowStack.instance; } }

	#region UI define

	public UISprite mSprDanIcon;
	
	public UILabel[] mTxtRewardCount;
	public UISprite mSprRewardStar;
	public UISprite[] mSprRewardIcons;
	public UISprite[] mSprRewardBoxes;
	public ItemView[] mItemViews;
	public Transform[] mTransRewards;

	public UILabel mTxtPlayoffGroup;
	public UILabel mTxtTip;
	public UILabel mTxtResetChg;

	public ButtonAgent mBtnReset;
	public ButtonAgent mBtnFight;

	#endregion

	//for recording the infomation

	#region data define

	public static PlayerObjInfo enemyInfo;
	// The window last opened (the fight's loading reads it once the window is cleared for the
	// fight), and the power of the chosen enemy's lineup.
	public static ArenaPlayoffChooseEnemyWindow Inst { get; private set; }
	/// <summary>
	/// Recomputed on every read from ArenaPlayoffChooseWindow.otherPlayerInfo, not from enemyInfo;
	/// it is 0 when that is null.
	/// </summary>
	public int enemyPower { get { return ArenaPlayoffChooseWindow.otherPlayerInfo != null ? CalcLineupFight(ArenaPlayoffChooseWindow.otherPlayerInfo) : 0; } }
	public static PlayerObjInfo currEnemy { get { return enemyInfo; } }
	/// <summary>
	/// Holds the chosen enemy's win count, copied in onConfirmEnemy.
	/// </summary>
	public static int HaveFightedNum { get { return enemyCount; } }

	public UISprite[] mSprEneIcons;
	public UISprite[] mSprStars0;
	public UISprite[] mSprStars1;
	public UISprite[] mSprStars2;
	public UISprite[] mSprStars3;
	public UISprite[] mSprStars4;
	public UILabel[] mTxtEneNames;
	public UILabel[] mTxtEneFights;
	public UILabel[] mTxtEnePoints;
	public UIToggle[] mToggles;

	private VipBase nextVip;

	#region 敌人信息

	//存储敌人阵容信息（Name-Lineup）
	public static Dictionary<string, ArenaPlayoffLineup> dicEnemyInfo;

	//存储玩家打过的次数（0-3）
	public static int enemyCount = 0;

	/// <summary>
	/// Read in Start; both buttons compare playoffChgNum against it.
	/// </summary>
	private int maxArenaCount = 0;
	#endregion
	#endregion

	#region 奖励信息

	public TweenCtrl m_RewardCopyCtrl;
	
	public RewardItem[] m_RewardCopy;

	#endregion

	#region 进程控制

	//保存战果星星的数组
	private UISprite[][] mSpriteStars = new UISprite[5][];

	//播放间隔时间
	public float interval = 0.5f;

	/// <summary>
	/// Remaining plays of the reward copy animation, taken from RW_starNum and counted down in
	/// OnRewardEffectOver.
	/// </summary>
	private int copyRewardCount;
	#endregion

	#region internal

	/// <summary>
	/// Filled in InitRewardInfo, one entry per nonzero reward id.
	/// </summary>
	private List<TaskReward> lstCopyRewards = new List<TaskReward>();
	
	//保存领取过的奖励记录
	private List<RewardRecordInfo> lstRewardRecord = new List<RewardRecordInfo>();

	//目前应当生成的本地记录
	private List<string> lstRecordNeedToSave = new List<string>();
	
	//当前所选listitem
	private int chosenEnemy = - 1;

	//远程對手
	private List<ArenaPlayoffEnemy> lstEnemy = new List<ArenaPlayoffEnemy>();
	#endregion

	#region 本地存储规则

	/// <summary>
	/// Every record key is scoped by zone ID and open ID, so each account on each zone keeps its
	/// own entries.
	/// </summary>
	public string recordRaceInfo {
		get{
			return string.Format("{0}.{1}.LocalRaceInfo", PlayerManager.GetInstance().zoneID,PlayerManager.GetInstance().openId);
		}
	}

	public string recordLineup{
		get{
			string tmp = string.Format("{0}.{1}.ArenaPlayoffLineup_", PlayerManager.GetInstance().zoneID,PlayerManager.GetInstance().openId);
			// The file name is the MD5 of the key, under persistentDataPath; NameAs later appends
			// the mode and enemy index.
			return Application.persistentDataPath + "/" + tmp.ToMD5();
		}
	}

	/// <summary>
	/// The record enemy info.
	/// </summary>
	public static string recordEnemyInfo{
		get{
			return string.Format("{0}.{1}.LastEnemyInfo", PlayerManager.GetInstance().zoneID, PlayerManager.GetInstance().openId);
		}
	}

	public static string CurrEnemyKey { get { return recordEnemyInfo; } }
	public static string ArenaPlayoffConnectID { get { return recordFirstEntry; } }

	public static string recordFirstEntry{
		get{
			// InitEnemyInfo plays the toggle tweens only while this flag is true; OnDestroy writes
			// it false.
			return string.Format("{0}.{1}.ArenaFirstEntryPlayoff", PlayerManager.GetInstance().zoneID,PlayerManager.GetInstance().openId);
		}
	}

	#endregion

    public override string Name
    {
        get
        {
            return NAME;
        }
    }

	protected override void Start () {
		base.Start ();
		Inst = this;
		// Takes ArenaPlayoffWindow out of the window sequence that this window jumps through.
		m_WindowManager.RemoveWinFromSequence("ArenaPlayoffWindow");

		if(m_RewardCopyCtrl){
			m_RewardCopyCtrl.onFinished = OnRewardEffectOver;
		}

		#region 数据预处理
		nextVip = NextVip;
		maxArenaCount = MainToolkit.ConstInteger(217);

		mSpriteStars[0] = mSprStars0;
		mSpriteStars[1] = mSprStars1;
		mSpriteStars[2] = mSprStars2;
		mSpriteStars[3] = mSprStars3;
		mSpriteStars[4] = mSprStars4;

		InitUIEvents();

		GoodsObject refreshTool = GoodsManager.Instance.FindGoods(501);
		
		// Fight stays enabled while challenges remain; reset is enabled only once they are used up
		// and either refresh goods are owned or a higher VIP row exists. E.g. max 5 and 5 used
		// with no goods and no next VIP leaves both buttons off.
		mBtnFight.isEnabled = (PlayerManager.GetInstance().playoffChgNum < maxArenaCount);
		
		mBtnReset.isEnabled = (!mBtnFight.isEnabled) && ((refreshTool != null && refreshTool.Num > 0) ||(nextVip != null));
		
		PlayerManager.GetInstance().onDataChanged.Add(onPlayerDataChange);

		GHelper.setSprite(mSprDanIcon, "Ach_lv.Format"+PlayerManager.GetInstance().serverType);
		// Remaining over maximum, e.g. max 5 with 2 used gives "3/5".
		string strChgNum = string.Format("{0}/{1}", (maxArenaCount - PlayerManager.GetInstance().playoffChgNum),maxArenaCount);
		mTxtResetChg.text = String.Format(Strings.LookUpDictionary(240728), strChgNum);

		#endregion

	}

	protected override void Update() {
	}

	#region UI Event

	void InitUIEvents(){
		mBtnFight.onPress = BtnFight_Click;
		mBtnReset.onPress = BtnReset_Click;
		for (int i = 0; i < mToggles.Length; i ++) {
			if (null != mToggles[i]) {
				mToggles[i].onValueChange.Add(new EventDelegate(onToggleChanged));
			}
		}
	}
	#endregion

	#region UI display struct

	/// <summary>
	/// Before a fight the last enemy is stored as "name,winCount". When that enemy now has more
	/// wins than recorded (e.g. "A,1" and winCount 2), the record is deleted and the stars animate
	/// instead of being set at once.
	/// </summary>
	void InitEnemyInfo() {
		bool isFirstEntry = RecordManager.Instance.userRecord.GetBoolean(recordFirstEntry, false);
		string strLast = RecordManager.Instance.userRecord.GetString(recordEnemyInfo, string.Empty);

		//战斗后返回，是否需要播放获取的胜场加1动画
		string enemyChanged = string.Empty;
		int changedWinCount = 0;
		if(!string.IsNullOrEmpty(strLast)) {
			string[] chChange = strLast.Split(',');
			enemyChanged = chChange[0];
			int.TryParse(chChange[1], out changedWinCount);
		}

		for (int i = 0; i < lstEnemy.Count; i ++) {
			if(lstEnemy[i] == null)
				continue;
			
			bool bMarkStarEffect = lstEnemy[i].userName.Equals(enemyChanged) && lstEnemy[i].winCount > changedWinCount;
			
			// Every listed name must already be in dicEnemyInfo; both load paths fill it before
			// calling here.
			PlayerObjInfo enemy = dicEnemyInfo[lstEnemy[i].userName].player;
			//icon
			GHelper.setSprite(mSprEneIcons[i], MainToolkit.FoundHeadIcon(enemy.headIcon));
			mSprEneIcons[i].enabled = true;
			//name
			mTxtEneNames[i].text = enemy.name;
			//burserk
			mTxtEneFights[i].text = enemy.burserk.ToString();
			//point
			mTxtEnePoints[i].text = lstEnemy[i].burserk.ToString();
			
			//显示玩家
			mToggles[i].gameObject.SetActive(true);
			
			if(bMarkStarEffect) {
				RecordManager.Instance.userRecord.DeleteKey(recordEnemyInfo);
				StartCoroutine(showStarInfo(i));
			}
			else {
				//Star
				int starIndex = 0;
				// The first winCount stars show without their child effect; the rest of the row,
				// walked to the length of mSprStars0, is hidden.
				for (starIndex = 0; starIndex < lstEnemy[i].winCount; starIndex ++){
					mSpriteStars[i][starIndex].transform.GetChild(0).gameObject.SetActive(false);
					mSpriteStars[i][starIndex].gameObject.SetActive(true);
				}
				for (;starIndex < mSprStars0.Length; starIndex ++) {
					mSpriteStars[i][starIndex].gameObject.SetActive(false);
				}

				//获得Toggle上的TweenCtrl控件，播放曝光效果。动画效果复原
				if (isFirstEntry) {
					TweenCtrl playoffTweenCtrl = mToggles[i].GetComponent<TweenCtrl>();
					if(null != playoffTweenCtrl){
						playoffTweenCtrl.Play(TweenCtrl.PlayMode.Forward);
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns on each won star's effect child, waits interval, then shows the star; with 2 wins and
	/// 0.5 s the second star appears after 1 s.
	/// </summary>
	private IEnumerator showStarInfo(int index){
		int starIndex = 0;
		//Star
		for (starIndex = 0; starIndex < lstEnemy[index].winCount; starIndex ++){
			mSpriteStars[index][starIndex].transform.GetChild(0).gameObject.SetActive(true);
			yield return new WaitForSeconds(interval);
			mSpriteStars[index][starIndex].gameObject.SetActive(true);
		}
		for (;starIndex < mSprStars0.Length; starIndex ++) {
			mSpriteStars[index][starIndex].gameObject.SetActive(false);
		}
		yield return null;
	}
	//初始化Reward相关信息
	void InitRewardInfo(){
		
		// The server type is declared in UIParamsPool before the tip string is completed.
		UIParamsPool.Instance.Declare("type", PlayerManager.GetInstance().serverType);
		mTxtTip.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240729));
		// The group label's string key is offset by the server type.
		mTxtPlayoffGroup.text = Strings.LookUpDictionary(240729 + PlayerManager.GetInstance().serverType);

		ArenaPlayOffs arena = TableManager.GetInstance().GetData<ArenaPlayOffs>(PlayerManager.GetInstance().userRank);
		int[] itemID = arena.ArenaReward_1;
		int[] itemCount = arena.Number;
		// Only server type 1 shows the star sprite; types 2 and 3 swap in their own reward and
		// count arrays, and any other type keeps the first set.
		mSprRewardStar.gameObject.SetActive(PlayerManager.GetInstance().serverType == 1);
		if(PlayerManager.GetInstance().serverType == 2){
			itemID = arena.Arena_Reward_2;
			itemCount = arena.Number2;
		}
		else if(PlayerManager.GetInstance().serverType == 3){
			itemID = arena.Arena_Reward_3;
			itemCount = arena.Number3;
		}
		int i = 0;
		for(i = 0; i < itemID.Length; i ++) {
			// A zero id hides that slot; slots past the id array's length are hidden by the loop
			// below.
			if(itemID[i] == 0){
				mTransRewards[i].gameObject.SetActive(false);
				continue;
			}
			TaskReward data = new TaskReward();
			data.type = TaskReward.RewardType.item;
			data.id = itemID[i];
			data._count = itemCount[i];
            string[] iconandbox = TaskReward.GetIconAndBox(data);
            GHelper.setSprite(mSprRewardIcons[i], iconandbox[0]);
            GHelper.setSprite(mSprRewardBoxes[i], iconandbox[1]);
			mTxtRewardCount[i].text = data.count.ToString();
			mTransRewards[i].gameObject.SetActive(true);
			mItemViews[i].SetReward(data);
			lstCopyRewards.Add(data);
		}

		for(;i < mTransRewards.Length; i ++) {
			mTransRewards[i].gameObject.SetActive(false);
		}
	}

	#endregion

	#region UI OP

	void BtnGetReward_Click(GameObject go){

	}

	void onToggleChanged() {
		for (int i = 0; i < mToggles.Length; i ++) {
			// chosenEnemy keeps its previous value when no toggle of the group is active.
			if (mToggles[i] == UIToggle.GetActiveToggle(mToggles[0].group)) {
				chosenEnemy = i; 
				break;
			}
		}
	}

	void BtnFight_Click(GameObject go){
		// Nothing is chosen yet, so fight does nothing.
		if (chosenEnemy == -1)
			return;

		// An enemy with 3 or more wins needs confirmation first; message 330 passes the clicked
		// button to onConfirmEnemy.
		if(lstEnemy[chosenEnemy].winCount >= 3){
			MsgCenter.ShowMessage(330, onConfirmEnemy);
		}
		else{
			onConfirmEnemy(1);
		}
	}
	
	bool onConfirmEnemy(int clickId)
	{
		// Buttons 1 and 3 proceed; any other id just closes the message, which returning true
		// allows.
		if(clickId == 1 || clickId == 3){
			ArenaPlayoffChooseWindow.lineupType = LineupType.LINEUP_ARENA;
			// The enemy's stored lineup goes to the choose window as myLineup, together with its
			// player info and win count.
			ArenaPlayoffChooseWindow.myLineup = dicEnemyInfo[lstEnemy[chosenEnemy].userName].heroLineup;
			enemyInfo = dicEnemyInfo[lstEnemy[chosenEnemy].userName].player;
			enemyCount = lstEnemy[chosenEnemy].winCount;
			m_WindowManager.JumpToWindow("ArenaPlayoffChooseWindow", WindowActor.JumpType.forward, this, null);
		}
		return true;
	}
	
	#endregion
	/// <summary>
	/// 点击刷新记录，如果有刷新道具，则提示购买刷新，如果没有刷新道具，则检测VIP等级，提示提升VIP
	/// </summary>
	/// <param name="go">Go.</param>
	void BtnReset_Click(GameObject go){
		GoodsObject refreshTool = GoodsManager.Instance.FindGoods(501);
		// Without a goods object, neither the purchase nor the VIP prompt is shown.
		if(refreshTool == null)
			return;
		if(refreshTool.Num > 0) {
			UIParamsPool.Instance.Declare("costDiam", refreshTool.BIBase.cost_diamond);
			MsgCenter.ShowMessage(325, onConfirm);
		}
		else if(null != nextVip) {
			// Extra challenges gained, e.g. next VIP 3 minus current 1 gives 2.
			UIParamsPool.Instance.Declare("incNum", nextVip.IncreaseChgNum - HeroToolkit.CurVipInfo.IncreaseChgNum);
			UIParamsPool.Instance.Declare("nextVip", nextVip.NextVip);
			MsgCenter.ShowMessage(227, onIncVip);
		}
	}
	/// <summary>
	/// VIP弹窗结果处理
	/// </summary>
	bool onIncVip(int clickId)
	{
		if (clickId == 3 || clickId == 1) {
			
			m_WindowManager.RedirectToWindow("RechargeWindow", WindowActor.JumpType.popup, null);
		}
		return true;
	}

	bool onConfirm(int iResult)
	{
		if (iResult == 3 || iResult == 1) {
			GoodsManager.Instance.BuyGoods(501);
		}
		
		return true;
	}

	void onPlayerDataChange(int type, object data) {
		// A VIP change recomputes the next VIP and the reset button; a challenge-count change
		// refreshes the label and both buttons.
		switch ((PlayerAttType)type) {
		case PlayerAttType.player_vip:
			nextVip = NextVip;
			GoodsObject refreshTool = GoodsManager.Instance.FindGoods(501);
			bool bCanFight = PlayerManager.GetInstance().playoffChgNum < maxArenaCount;
			mBtnReset.isEnabled = !bCanFight && ((refreshTool != null && refreshTool.Num > 0) ||(null != nextVip));
			break;
		case PlayerAttType.player_arena_chgNum:
			onResetHandle();
			break;
		}
	}
	
	/// <summary>
	/// Walks the VIP table upward from the current level until a row raises IncreaseChgNum above
	/// the current value; when the rows run out, tmp is null. E.g. level 3 with 2 current, rows 4
	/// (2) and 5 (4), returns row 5.
	/// </summary>
	public VipBase NextVip{
		get{
			int index = PlayerManager.GetInstance().vip;
			int cur = HeroToolkit.CurVipInfo.IncreaseChgNum;
			VipBase tmp = null;
			do{
				tmp = TableManager.GetInstance().GetData<VipBase>(++ index);
				if(null != tmp && tmp.IncreaseChgNum > cur) {
					return tmp;
				}
			}while(null != tmp);
			return tmp;
		}
	}

	void onResetHandle(){
		string strChgNum = string.Format("{0}/{1}", (maxArenaCount - PlayerManager.GetInstance().playoffChgNum),maxArenaCount);
		mTxtResetChg.text = String.Format(Strings.LookUpDictionary(240728), strChgNum);
		GoodsObject refreshTool = GoodsManager.Instance.FindGoods(501);
		
		mBtnFight.isEnabled = (PlayerManager.GetInstance().playoffChgNum < maxArenaCount);
		
		mBtnReset.isEnabled = (!mBtnFight.isEnabled) && ((refreshTool != null && refreshTool.Num > 0) ||(nextVip != null));
	}

	protected override void OnDestroy ()
	{
		// Unregisters the listener added in Start.
		PlayerManager.GetInstance().onDataChanged.Remove(onPlayerDataChange);

		RecordManager.Instance.userRecord.SetBoolean(recordFirstEntry, false);

		base.OnDestroy ();
	}

	protected override bool OnWindowEvent (WindowEvent eventType)
	{
		switch(eventType) {
		case WindowActor.WindowEvent.onCreated:
			InitRewardInfo();

			// Requests a sync of the challenge count alongside the enemy and reward requests.
			HeroToolkit.SyncPlayerAtt(null, new PlayerAttType[]{ PlayerAttType.player_arena_chgNum});
			
			CSGetArenaEnemy enemyReq = PacketDistributed.CreatePacket (MessageID.CSGetArenaEnemy) as CSGetArenaEnemy;
            MainToolkit.Server.Request(enemyReq, MessageID.SCGetArenaEnemy, onGetEnemyHandle);

            CSGetRewardRecord reward = PacketDistributed.CreatePacket(MessageID.CSGetRewardRecord) as CSGetRewardRecord;
			reward.AddTypes(5);
            MainToolkit.Server.Request(reward, MessageID.SCGetRewardRecord, HandleGetRewardRecord);
			break;
		}
		
		return true;
	}
	
	void onGetEnemyHandle(int iResult, object data) {
		if(iResult == 0) {
			
			SCGetArenaEnemy enemy = data as SCGetArenaEnemy;
			
			// Appends to lstEnemy, which nothing here clears.
			lstEnemy.AddRange(enemy.enemiesList);
			
			// With no cache, every name is queued and ReadFromLocalMachine drops the ones found on
			// disk; with a cache, rows are drawn at once.
			if(dicEnemyInfo == null) {
				for(int i = 0;i < lstEnemy.Count;i ++) {
					lstRecordNeedToSave.Add(lstEnemy[i].userName);
				}
				
				ReadFromLocalMachine();
			}
			else {
				InitEnemyInfo();
			}
		}
		else {
			MsgCenter.ShowMessage(iResult);
		}
	}
	
	void onGetEnemyLineupHandle(int iResult, object data) {
		if(iResult == 0) {
			//更新已有记录数据
			SCGetEnemyLineup enemy = data as SCGetEnemyLineup;
			
			if(dicEnemyInfo == null) {
				dicEnemyInfo = new Dictionary<string, ArenaPlayoffLineup>();
			}
			
			//更新本地数据
			for(int i = 0;i < enemy.lineupsCount;i ++) {
				// Names already cached keep their first lineup.
				if(!dicEnemyInfo.ContainsKey(enemy.lineupsList[i].userName)) {
					dicEnemyInfo.Add(enemy.lineupsList[i].userName,enemy.lineupsList[i]);
				}
			}
			
			// New lineups are written to disk before the rows are drawn.
			SaveEnemyInfoToLocal();
			
			InitEnemyInfo();
		}
		else
		{
			MsgCenter.ShowMessage(iResult);
		}
	}

	private void HandleGetRewardRecord(int result, object data){
		if(result == 0){
			//成功获取领取记录
			SCGetRewardRecord recordInfo = data as SCGetRewardRecord;
			
			//当有领取记录的时候执行领取奖励动作
			if(recordInfo.rewardRecordsCount > 0) {
				// Only the first record is claimed; its RW_starNum sets how many times the
				// animation plays.
				lstRewardRecord.AddRange(recordInfo.rewardRecordsList);
				
				JObject jObj = (JObject)JsonConvert.DeserializeObject(lstRewardRecord[0].recordJson);

				copyRewardCount = jObj.Value<int>("RW_starNum");

				//发送获取奖励请求
				CSGetRewardNG reward = PacketDistributed.CreatePacket(MessageID.CSGetRewardNG) as CSGetRewardNG;
				reward.SetRecord(this.lstRewardRecord[0]);
				MainToolkit.Server.Request(reward, MessageID.SCGetRewardNG, HandleGetRewardNG);
			}
		}
		else{
			MsgCenter.ShowMessage(result);
		}
	}
	
	private void HandleGetRewardNG(int result, System.Object data) {
		if(result == 0) {
			// Drops the claimed record once the server accepts it.
			lstRewardRecord.RemoveAt(0);
			PlayRewardEffect();
		}
		else{
			MsgCenter.ShowMessage(result);
		}
	}

	private void PlayRewardEffect(){
		if(!m_RewardCopyCtrl) {
			return;
		}

		int playCount = 0;
		for(int i = 0; i < m_RewardCopy.Length; i ++){
			if(!m_RewardCopy[i])
				continue;
			// A copy shows only where a reward exists for its index, starting from the matching
			// reward slot's position.
			m_RewardCopy[i].gameObject.SetActive(i < lstCopyRewards.Count && null != lstCopyRewards[i]);
			if(m_RewardCopy[i].gameObject.activeSelf) {
				m_RewardCopy[i].transform.position = mTransRewards[i].position;
				m_RewardCopy[i].TaskReward = lstCopyRewards[i];
				playCount ++;
			}
		}

		if(playCount > 0)
			m_RewardCopyCtrl.Play(TweenCtrl.PlayMode.Forward);
	}

	private void OnRewardEffectOver(TweenCtrl.PlayMode mode, bool forward) {
		for(int i = 0; i < m_RewardCopy.Length; i ++) {
			if(m_RewardCopy[i]) {
				m_RewardCopy[i].gameObject.SetActive(false);
			}
		}
		// With RW_starNum 3, the first play comes from HandleGetRewardNG and two more follow here,
		// stopping when the count reaches 0.
		copyRewardCount --;
		if(copyRewardCount > 0){
			PlayRewardEffect();
		}
	}

	/// <summary>
	/// Drops the cached lineups, so the next load reads from disk and the server again.
	/// </summary>
	public static void Clear(){
		if(dicEnemyInfo != null)
		{
			dicEnemyInfo.Clear();
			dicEnemyInfo = null;
		}
	}

	#region LocalRecord
	
	void SaveEnemyInfoToLocal() {
		int iCount = 0;
		
		string save = MainToolkit.NameAs(recordLineup, "Playoff", ArenaWindow.excessMode.excessCount);
		
		// The enemy list order sets the file index, matching how reading maps index i to
		// lstEnemy[i].
		foreach(ArenaPlayoffEnemy ene in lstEnemy)
		{
			ArenaPlayoffLineup eneLienup = dicEnemyInfo[ene.userName];
			string dataPath = MainToolkit.NameAs(save, iCount ++);
			if(File.Exists(dataPath))
			{
				// CreateNew fails on an existing file, so the old copy is deleted first.
				File.Delete(dataPath);
			}
			
			FileStream fs = new FileStream(dataPath, FileMode.CreateNew);
			
			byte[] buffer = eneLienup.ToByteArray();
			
			fs.Write(buffer, 0, buffer.Length);
			
			fs.Flush();
			
			fs.Close();
		}
	}
	
	void ReadFromLocalMachine() {
		//Delete Arena Lienup Info
		string backPath = string.Empty;
		// Deletes the lineup files of the other modes 1 to excessCount−1 for each enemy index,
		// keeping only the current mode's files.
		for (int i = 1; i < ArenaWindow.excessMode.excessCount; i ++) {
			backPath = MainToolkit.NameAs(recordLineup, "Playoff", i);
			for(int j = 0;j < lstEnemy.Count;j ++) {
				string dataPath = MainToolkit.NameAs(backPath, j);
				if (File.Exists(dataPath))
					File.Delete(dataPath);
			}
		}
		
		if(dicEnemyInfo == null) {
			dicEnemyInfo = new Dictionary<string, ArenaPlayoffLineup>();
		}
		
		string load = MainToolkit.NameAs(recordLineup, "Playoff", ArenaWindow.excessMode.excessCount);
		for(int i = 0;i < lstEnemy.Count;i ++) {
			string dataPath = MainToolkit.NameAs(load, i);
			if(File.Exists(dataPath)) {
				FileStream fs = new FileStream(dataPath, FileMode.Open);
				byte[] buffer = new byte[fs.Length];

				fs.Read(buffer,0,buffer.Length);

				fs.Close();
				
				ArenaPlayoffLineup eneLienup = new ArenaPlayoffLineup();
				eneLienup.ParseFrom(buffer);
				
				dicEnemyInfo.Add(lstEnemy[i].userName, eneLienup);
				
				if(lstRecordNeedToSave.Contains(lstEnemy[i].userName))
				{
					lstRecordNeedToSave.Remove(lstEnemy[i].userName);
				}
			}
		}
		
		// Only names with no file on disk are requested; if none remain, the rows are drawn
		// straight away.
		if(lstRecordNeedToSave.Count > 0) {
			CSGetEnemyLineup go = PacketDistributed.CreatePacket (MessageID.CSGetEnemyLineup) as CSGetEnemyLineup;
			for(int i = 0;i < lstRecordNeedToSave.Count;i ++) {
				go.AddIds(lstRecordNeedToSave[i]);
			}
			MainToolkit.Server.Request(go, MessageID.SCGetEnemyLineup, onGetEnemyLineupHandle);
		}
		else {
			InitEnemyInfo();
		}
	}
	#endregion

	#region static Method

	/// <summary>
	/// 计算阵容战斗力算法
	/// </summary>
	/// <returns>阵容战斗力.</returns>
	/// <param name="lineup">阵容数据.</param>
	public static int CalcLineupFight(HeroLineup lineup){
		// Sums each hero's fight value rounded up after equipping it, then adds the artifact's pet
		// fight. E.g. 1234.2 and 980.6 give 1235 + 981 = 2216.
		int burserk = 0;
		
		// A linked copy of the equipment list lets each equipment be matched and removed once, so
		// two heroes cannot claim the same item.
		LinkedList<EquipmentInfo> lstEquips = new LinkedList<EquipmentInfo>(lineup.equipmentsList);
		
		for (int i = 0; i < lineup.heroCount; i ++) {
			HeroInfo heroInfo = lineup.heroList[i];
			ActorData proto = new ActorData (heroInfo.version, heroInfo.proto, heroInfo.weaponProto);
			proto.AddType (ActorType.Enemy);
			proto.isPlayoff = true;
			proto.UpdateInfo(heroInfo);

			// Only real heroes get equipment, matched by the comma-separated ids in their string;
			// empty entries are skipped.
			if (heroInfo.isReal && lstEquips.Count > 0) {
				string[] arrEquipInfo = heroInfo.equipments.Split(',');
				for (int j =0; j < arrEquipInfo.Length; j ++) {
					if (string.IsNullOrEmpty(arrEquipInfo[j])) {
						continue;
					}
					
					for (LinkedListNode<EquipmentInfo> crt = lstEquips.First; crt != null; crt = crt.Next) {
						EquipmentInfo equipInfo = crt.Value;
						if (equipInfo._id_str == arrEquipInfo[j]) {
							lstEquips.Remove(crt);
							HeroToolkit.ChangeEquipment(proto, BagData.Item.NewObject (equipInfo));
							break;
						}
					}
				}
			}
			
			proto.UpdateFightAttribute();

			burserk += Mathf.CeilToInt (proto.mBurserk);
		}
		ArtifactInfo artifact = lineup.artifact;
		// An artifact with proto 0 adds nothing.
		if (artifact != null && artifact.proto == 0) {
			artifact = null;
		}
		else {
			PetData ad = new PetData(artifact);
			burserk += Mathf.CeilToInt(ad.template.mFight.mBurserk);
		}
		
		return burserk;
	}

	#endregion
}
