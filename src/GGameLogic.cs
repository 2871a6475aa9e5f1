/*
 * Static hub for the client's flow between login, the main screen and battles. It holds the coarse
 * game phase in state and an entrance code in CurrentEntrance. Many alias properties read or write
 * one of these two fields. reqEnterBattle and reqBattleResult branch on the entrance code to the
 * offline, activity/ladder or normal copy path. Those paths build packets from the FBData and
 * SettlementData held by DataManager, and the entry paths clear and refill that data, so a result
 * is built from the battle entered last. The login methods keep the user name, password and login
 * type in private static fields, which activeAccount later reuses.
 */
using UnityEngine;
using com.elvitix.mo.message;
using UModule.Net;
using ElviTix;
using System.Collections.Generic;
using System;
using ElviTix.TableUtility;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public static class GGameLogic
{
	#region 游戏状态
	/// <summary>
	/// Coarse phase of the client; reMain switches on it to decide how to return to the main
	/// screen, and only Main and Battle lead anywhere there.
	/// </summary>
	public enum GameState
	{
		Update,
		Login,
		SelectServer,
		Loading,
		Main,
		Battle,
		LadderGameOngoing,
	}

	/// <summary>
	/// Backing field for every GameState property except gameState: CurrentState, curState, iState,
	/// eGameState, State and Status all read and write it directly, so setting one changes them
	/// all.
	/// </summary>
	public static GameState state;
	public static GameState CurrentState
	{
		get {
			return state;
		}
		set {
			state = value;
		}
	}
	public static GameState curState { get { return state; } set { state = value; } }
	// The phase, where the ladder's fight (SkyPath) stands as its entrance (4609): its result takes the fight's time.
	public static GameState gameState {
		get { return CurrentEntrance == EntranceLadder ? GameState.LadderGameOngoing : state; }
		// Setting LadderGameOngoing only changes CurrentEntrance and leaves state as it was, so
		// the plain aliases still report the previous phase.
		set { if( value == GameState.LadderGameOngoing ) CurrentEntrance = EntranceLadder; else state = value; }
	}
	/// <summary>
	/// Despite its name this is an int alias of CurrentEntrance, not of state.
	/// </summary>
	public static int curGameState { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	// The main city's map level (its chapter) and the login state, kept across scenes.
	public static int mainMapLevelId;
	public static int login_state;
	public static bool isZero;
	public static GameState iState { get { return state; } set { state = value; } }
	public static GameState eGameState { get { return state; } set { state = value; } }
	public static GameState State { get { return state; } set { state = value; } }
	public static GameState Status { get { return state; } set { state = value; } }
	// The main map level that some features refuse while the player is on it (none known).
	public const int SPECIAL_LEVEL = -1;

	// What the current battle is: its fight type, the scene it changes to, its line, mode and
	// logic, and the plain values that windows set before entering it.
	public enum ENUM_FIGHT_TYPE
	{
		Battle_Type_Default,
		Battle_Type_Story,
		Battle_Type_Sky_Path,
		Battle_Type_Nine_Magic_City,
		Battle_Type_God,
		Battle_Type_Ruins_Of_Sky,
	}
	public static ENUM_FIGHT_TYPE CurrentFightType;
	public enum SceneState
	{
		None,
		Arena,
		Behead,
	}
	public static SceneState m_changeMapState;
	public enum GameLogicType
	{
		LOGICTYPE_NONE,
		LOGICTYPE_ELIMINATE_FB_BIOG,
	}
	public static GameLogicType m_enGameLogicType;
	public static CurLineMode line;
	public static GameMode GameMode;
	public static GGameMode mGameMode;
	public static LevelTpye LevelType;
	// The battle by its entrance: the tower's (4609), a ruins area's (196609, fought as a team).
	public static BATTLE_TYPE mCurBattleType { get { return CurrentEntrance == EntranceLadder ? BATTLE_TYPE.BT_TOWER : CurrentEntrance == 196609 ? BATTLE_TYPE.BT_RUINS | BATTLE_TYPE.BT_TEAM : BATTLE_TYPE.BT_NONE; } }
	public static eConBattleType m_ConBattleType;
	/// <summary>
	/// Shared with sMode, which reads and writes this same field.
	/// </summary>
	public static int currentSubGameType;
	/// <summary>
	/// Shared with mEditProcess, which reads and writes this same field.
	/// </summary>
	public static int s_dungeonType;
	public static int beat_mosterid;
	public static int nextForwardWID;
	// The entrance fought last; the tower's summary clears it.
	public static int lastDoorID { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	public static int nSelectedHero;
	public static int m_warType;
	// The arena's name for the kind of copy being fought (its start sets it; BattleWindow lays out by it).
	public static int mEditProcess { get { return s_dungeonType; } set { s_dungeonType = value; } }
	// The kind of battle a window names before the hero choice (BattleCommon.EGameMode), read as its game type.
	public static int sMode { get { return currentSubGameType; } set { currentSubGameType = value; } }
	public static int ResMapID;
	public static bool bNewMessage;
	// The game's own support address; none is set, so an empty one is shown.
	public static string supportEmail = string.Empty;
	/// <summary>
	/// Returns userName as set by reg, login or quikLogin; after quikLogin it holds the device id.
	/// </summary>
	public static string AccountId { get { return userName; } }
	#endregion

	#region 消息号
	/// <summary>
	/// Each request method sends one packet type under one of these ids; MsgLogin is used by reg,
	/// activeAccount, login and quikLogin alike.
	/// </summary>
	const int MsgLogin = 10001;
	const int MsgGetBulletin = 10005;
	const int MsgEnterCopy = 10101;
	const int MsgGetCopyInfo = 10105;
	const int MsgCopyPayoff = 10108;
	const int MsgSweep = 10121;
	#endregion

	#region 关卡成绩
	/// <summary>
	/// Ratings kept in CopyInfo.State and sent as the payoff Result; a larger value is a better
	/// outcome, which reqFBResult relies on when comparing ratings.
	/// </summary>
	const int ResultNotPlayed = 1;
	const int ResultFailed = 2;
	const int ResultOneStar = 3;
	const int ResultTwoStars = 4;
	const int ResultThreeStars = 5;
	#endregion

#region 流程方法
	#region BattleScene
	/// <summary>
	/// Stops the battle clock if the battle window is open, then resets drop, pet, player-func,
	/// manual-selector, copy and guild state. Finally it either starts the table video or loads
	/// Main; on the video path, onVedioFinish does the load.
	/// </summary>
	public static void exitStartScene() {
		BattleWindow battleWindow = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
		if( battleWindow != null ) {
			battleWindow.bClockRunning = false;
		}

		GuideSystem.Instance.syncGuideProgress();
		DropManager.Instance.clear();
		PetManager.GetInstance().petOnShowID = 0;
		PlayerManager.GetInstance().RemoveFunc(16);
		PlayerManager.GetInstance().RemoveFunc(16384);
		PlayerManager.GetInstance().RemoveFunc(32768);
		MannualBattleSelector.RecoverInfos();
		DataManager.Instance.fbData.clear();
		ElviTix.Sociaty.SociatyManager.Instance.myGang = null;
		if(!playVedio()) SceneManager.Instance.loadScene("Main");
	}

	/// <summary>
	/// Returns true only when it started playback, which tells exitStartScene to leave the scene
	/// load to onVedioFinish; a video name shorter than 5 characters counts as none.
	/// </summary>
	private static bool playVedio() {
		DungeonSchedule dungeon = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule),19) as DungeonSchedule;
		string dungeonVedio = dungeon.vedio;
		if(string.IsNullOrEmpty(dungeonVedio) || dungeonVedio.Length < 5) return false;

		// The mask window is shown first, and its load callback starts the fade.
		WindowManager.Instance.showWindow("SitcomMaskWindow",true,"CT1",onFadeWindowLoadFinish);
		GHelper.playVedio(new string[]{dungeonVedio},onVedioFinish,true,true);
		return true;
	}

	/// <summary>
	/// Marks the mask as pooled and fades it with a 0.5 duration argument.
	/// </summary>
	private static void onFadeWindowLoadFinish(Window window) {
		SitcomMaskWindow fadewindow = window as SitcomMaskWindow;
		fadewindow.IsFromPool = true;
		fadewindow.fade(true,0.5f,null);
	}

	/// <summary>
	/// Main is loaded only when the callback reports UIMovie.State.playing; any other state returns
	/// without loading.
	/// </summary>
	private static void onVedioFinish(UIMovie.State state) {
		if(state != UIMovie.State.playing) return;
		SceneManager.Instance.loadScene("Main");
	}
	#endregion

	#region 返回战斗场景
	/// <summary>
	/// The offline entrance builds the battle locally and loads its scene without a server request;
	/// every other entrance sends CSEnterCopy.
	/// </summary>
	public static void reqEnterBattle() {
		if( CurrentEntrance == EntranceOfflineBattle ) {
			reqOfflineBattle();
			return;
		}
		reqEnterFB();
	}

	public static void reqBattleResult() {
		// When GConfig.GUIDE is set and serverId is zero or below, no result is sent at all.
		if(GConfig.GUIDE && PlayerManager.GetInstance().serverId <= 0) return;
		// Activity and ladder share the payoff builder that adds ladder time and spacetime,
		// offline only loads Main and sends nothing, and all others, the guide included, use
		// reqFBResult.
		if( CurrentEntrance == EntranceActivity || CurrentEntrance == EntranceLadder ) {
			reqActivtyResult();
		}
		else if( CurrentEntrance == EntranceOfflineBattle ) {
			SceneManager.Instance.loadScene("Main",null,true);
		}
		else {
			reqFBResult();
		}
	}

	/// <summary>
	/// Builds CSCopyPayoff for a normal copy and updates the local CopyInfo ratings before the
	/// server answers, keeping the prior id and state in fbData.savedInfo. Game speed is reset to 1
	/// and the clock stopped first.
	/// </summary>
	private static void reqFBResult() {
		GRoot.Instance.speed = 1f;

		BattleWindow bw = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
		bw.stopClock();

		CSCopyPayoff request = (CSCopyPayoff)PacketDistributed.CreatePacket(MessageID.CSCopyPayoff);
		FBData fbData = DataManager.Instance.fbData;
		SettlementData settleData = DataManager.Instance.stlData;

		request.Copyid = (int)fbData.curDungeonId;
		request.Totalframe = BagData.Instance.enableEnlarge ? 1 : 0;
		request.Sdamageinfo = settleData.mqe;

		CopyInfo thisCopyinfo = fbData.copyInfo((int)fbData.curDungeonId);

		// On a loss, a copy never played before is marked failed locally so it shows as attempted;
		// an already rated copy keeps its rating, and the request reports failure either way.
		if( !DataManager.Instance.stlData.Finish ) {
			if( thisCopyinfo.State == ResultNotPlayed ) {
				fbData.savedInfo.CopyID = (int)fbData.curDungeonId;
				fbData.savedInfo.State = thisCopyinfo.State;
				thisCopyinfo.CopyID = (int)fbData.curDungeonId;
				thisCopyinfo.State = ResultFailed;
			}
			request.Result = ResultFailed;
		}
		else {
			// First clear means the stored rating had no star yet, that is 1 (not played) or 2
			// (failed).
			settleData.firstClear = thisCopyinfo.State < ResultOneStar;

			// Dead heroes set the stars: 0 deaths gives 5 (three stars), 1 gives 4, and 2 or more
			// gives 3.
			switch( BattleSceneManager.GetInstance()._deadCountOfHero ) {
				case 0:
					request.Result = ResultThreeStars;
					break;
				case 1:
					request.Result = ResultTwoStars;
					break;
				default:
					request.Result = ResultOneStar;
					break;
			}

			// Only a better run overwrites. A stored 4 with this run's 3 changes nothing; a stored
			// 3 with this run's 5 becomes 5 while savedInfo keeps 3.
			if( request.Result > thisCopyinfo.State ) {
				fbData.savedInfo.CopyID = (int)fbData.curDungeonId;
				fbData.savedInfo.State = thisCopyinfo.State;
				thisCopyinfo.CopyID = (int)fbData.curDungeonId;
				thisCopyinfo.State = request.Result;

				DungeonSchedule ds = TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule),thisCopyinfo.CopyID) as DungeonSchedule;
				if( ds.nextCopy != 0 ) {
					CopyInfo nextCopyinfo = fbData.copyInfo(ds.nextCopy);
					// The copy named by ds.nextCopy is lifted to at least this copy's new rating and
					// never lowered. A value of 0 means there is no such copy.
					if( nextCopyinfo.State < thisCopyinfo.State ) {
						nextCopyinfo.State = thisCopyinfo.State;
					}
				}
			}

			// Ratings run 3 to 5 for one to three stars, so Result - 2 gives the star count to mark:
			// three stars (5) sets entries 0 to 2, one star (3) sets only entry 0.
			for( int i = 0;i < request.Result - 2;i++ ) {
				settleData.threeStars[i] = true;
			}
		}



		// Task fight data is appended in list order to both kinds of payoff.
		List<SDataStruct> fightDatas = TaskDataProvider.Instance.FightDatas();
		for( int i = 0,imax = fightDatas.Count;i < imax;i++ ) {
			request.AddSData(fightDatas[i]);
		}

		request.ComboAwardTotal = DataManager.Instance.comboData.ComboAwardTotal;

		// Guide battles go through SendSocketMessage with first argument 2 and record the nest
		// index on a win; every other battle uses SendToGameServer.
		if(CurrentEntrance == EntranceGuide){//新手指引中的战斗
			if(DataManager.Instance.stlData.Finish) RecordManager.Instance.mPlayerData.SetInt(PainkillWindow.PainkillIsWin,PainkillManager.GetInstance().nestIndex);
			NetworkManager.Instance.SendSocketMessage(2,MsgCopyPayoff,request);
		}else{
			NetworkManager.Instance.SendToGameServer(MsgCopyPayoff,request);
		}
	}

	/// <summary>
	/// Clears the previous settlement and refills fbData.heroList with each bag hero's id, next
	/// level and exp, support heroes included, before sending the enter request.
	/// </summary>
	private static void reqEnterFB() {
		DataManager.Instance.stlData.clear();
		DataManager.Instance.fbData.heroList.Clear();
		List<int> fightbag = HeroManager.GetInstance().bag;
		for( int i = 0,imax = fightbag.Count;i < imax;i++ ) {
			ActorData hero = HeroManager.GetInstance().GetFightHero(fightbag[i]);
			DataManager.Instance.fbData.heroList.Add(new FBData.HeroInfo(hero.mnHeroID,(int)hero.mHeroNextLv,hero.mnExpNum));
		}

		CSEnterCopy request = (CSEnterCopy)PacketDistributed.CreatePacket(MessageID.CSEnterCopy);
		FBData fbData = DataManager.Instance.fbData;

		request.Copyid = (int)fbData.curDungeonId;
		// Support heroes stay in heroList but are left out of the request's hero list.
		for( int i = 0;i < fightbag.Count;i++ ) {
			if( !HeroManager.GetInstance().IsSupportHero(fightbag[i]) ) {
				request.AddHeroList(fightbag[i]);
			}
		}
		request.SetArtifactId(PetManager.GetInstance().petOnShowID);

		NetworkManager.Instance.SendToGameServer(MsgEnterCopy,request);
	}

	/// <summary>
	/// Uses cached chapter info when present and hands it to FightFBWindow only if that window is
	/// open; otherwise it asks the server for the selected chapter.
	/// </summary>
	public static void reqFBInfo() {
		FBData fbData = DataManager.Instance.fbData;
		List<CopyInfo> chapterInfo = fbData.chapterInfo(fbData.selectChapterId);
		if(chapterInfo != null) {
			FightFBWindow fbw = WindowManager.Instance.findWindow("FightFBWindow") as FightFBWindow;
			if(fbw != null) {
				fbw.onRequestFbInfo(chapterInfo);
			}
		} else {
			CSGetCopyInfo request = (CSGetCopyInfo)PacketDistributed.CreatePacket(MessageID.CSGetCopyInfo);
			request.Charptedid = DataManager.Instance.fbData.selectChapterId;
			NetworkManager.Instance.SendToGameServer(MsgGetCopyInfo,request);
		}
	}

	/// <summary>
	/// Uses the same death-based stars as reqFBResult, but a loss reports 1 rather than 2, and no
	/// local CopyInfo is changed.
	/// </summary>
	private static void reqActivtyResult() {
		GRoot.Instance.speed = 1f;

		BattleWindow bw = WindowManager.Instance.findWindow("BattleWindow") as BattleWindow;
		bw.stopClock();

		CSCopyPayoff request = (CSCopyPayoff)PacketDistributed.CreatePacket(MessageID.CSCopyPayoff);
		FBData fbData = DataManager.Instance.fbData;
		SettlementData settleData = DataManager.Instance.stlData;

		request.Copyid = (int)fbData.curDungeonId;
		request.Totalframe = request.Totalframe = BagData.Instance.enableEnlarge ? 1 : 0;

		if( !DataManager.Instance.stlData.Finish ) {
			request.Result = ResultNotPlayed;
		}
		else {
			switch( BattleSceneManager.GetInstance()._deadCountOfHero ) {
				case 0:
					request.Result = ResultThreeStars;
					break;
				case 1:
					request.Result = ResultTwoStars;
					break;
				default:
					request.Result = ResultOneStar;
					break;
			}

			for( int i = 0;i < request.Result - 2;i++ ) {
				settleData.threeStars[i] = true;
			}
		}

		List<SDataStruct> fightDatas = TaskDataProvider.Instance.FightDatas();
		for( int i = 0,imax = fightDatas.Count;i < imax;i++ ) {
			request.AddSData(fightDatas[i]);
		}

		if( CurrentEntrance == EntranceLadder ) {
			LadderCopyInfo ladderCopyInfo = SkyPath.instance.GetSummeryInfo();
			if( ladderCopyInfo == null ) ladderCopyInfo = new LadderCopyInfo();
			// Battle seconds become milliseconds truncated to int: 83.25 s gives 83250.
			ladderCopyInfo.SetTime((int)(bw.GetBattleSecond() * 1000));
			TowerSummaryWindow.timeShow = ladderCopyInfo.Time;
			request.Ladderinfo = ladderCopyInfo;
		}

		request.ComboAwardTotal = DataManager.Instance.comboData.ComboAwardTotal;

		// Spacetime is sent only when it is non-zero.
		if(DataManager.Instance.fbData.spacetime != 0) {
			request.Spacetime = DataManager.Instance.fbData.spacetime;
		}

		NetworkManager.Instance.SendToGameServer(MsgCopyPayoff,request);
	}

	/// <summary>
	/// Returns before clearing anything when the dungeon has no table row. Otherwise it refills
	/// heroList, skipping heroes that come back null, rebuilds the monster groups from the tables,
	/// clears the rewards and loads the dungeon's scene; no packet is sent.
	/// </summary>
	private static void reqOfflineBattle() {
		FBData fbData = DataManager.Instance.fbData;
		DungeonSchedule dungeonSchedule = TableManager.GetInstance().GetData<DungeonSchedule>((int)fbData.curDungeonId);
		if(dungeonSchedule == null) return;

		DataManager.Instance.stlData.clear();
		DataManager.Instance.fbData.heroList.Clear();
		List<int> fightbag = HeroManager.GetInstance().bag;
		for(int i = 0,imax = fightbag.Count;i < imax;i++) {
			ActorData hero = HeroManager.GetInstance().GetFightHero(fightbag[i]);
			if(hero != null) DataManager.Instance.fbData.heroList.Add(new FBData.HeroInfo(hero.mnHeroID,(int)hero.mHeroNextLv,hero.mnExpNum));
		}

		fbData.monsterGroups.Clear();

		fbData.rewardItems.Clear();

		// Each monster group's MonsterIds list ends at its first zero entry, and entries after that are
		// ignored. Group ids with no table row are skipped.
		for (int i = 0; i < dungeonSchedule.monsterGroups.Length; i++) {
			MonsterGroup monsterGroup = TableManager.GetInstance().GetData<MonsterGroup>(dungeonSchedule.monsterGroups[i]);
			if(monsterGroup == null) continue;
			CopyMonsterGroup cmg = new CopyMonsterGroup();
			cmg.MonsterAi = monsterGroup.m_ai;
			for (int j = 0; j < monsterGroup.MonsterIds.Length; j++) {
				if(monsterGroup.MonsterIds[j] == 0) break;
				CopyMonsterInfo cmi = new CopyMonsterInfo();
				cmi.MonsterID = monsterGroup.MonsterIds[j];
				cmg.AddMonsterList(cmi);
			}
			fbData.monsterGroups.Add(cmg);
		}
		SceneManager.Instance.loadScene(dungeonSchedule.loadScene,null,true);
	}
	#endregion

	//选择等级，先进入战役
	public static void reqOfflineFb(int dungeonid, WindowActor.JumpType jumptype) {
		// The offline entrance is set first so that reqEnterBattle and reqBattleResult later take
		// the offline path.
		CurrentEntrance = EntranceOfflineBattle;
		DataManager.Instance.fbData.curDungeonId = (MyInt)dungeonid;

		// For none and forback the bag is replaced by the dungeon's support heroes, zero ids
		// dropped, and the battle starts at once; other jump types open ChooseHeroWindow with the
		// bag unchanged.
		switch (jumptype) {
		case WindowActor.JumpType.none:
		case WindowActor.JumpType.forback:
			int[] array = HeroManager.GetInstance().InitSupportHero(dungeonid);
			HeroManager.GetInstance().bag.Clear();
			for (int i = 0; i < array.Length; i++) {
				if (array[i] != 0) 
				HeroManager.GetInstance().bag.Add(array[i]);
			}
			reqOfflineBattle();
			break;
		default:
			WindowActor.wndMgr.RedirectToWindow("ChooseHeroWindow",WindowActor.JumpType.forward);
			break;
		}

	}

	//扫荡
	public static void reqMoopingUpResult(int times) {
		// An empty bag is first reloaded from the saved record. Non-support heroes are looked up
		// in m_Heros by indexer, so a bag id missing there throws KeyNotFoundException. Unlike
		// reqEnterFB, the request lists every bag hero, support ones included.
		DataManager.Instance.moopingUpData.clear();
		FBData fbData = DataManager.Instance.fbData;
		fbData.heroList.Clear();
		List<int> fightbag = HeroManager.GetInstance().bag;
		if (fightbag.Count < 1) {
			LoadSelectedHeros();
			fightbag = HeroManager.GetInstance().bag;
		}
		Dictionary<int, ActorData> unlockedHeroes = HeroManager.GetInstance().m_Heros;
		for (int i = 0, imax = fightbag.Count; i < imax; i++) {
			if (!HeroManager.GetInstance().IsSupportHero(fightbag[i])) {
				ActorData hero = unlockedHeroes[fightbag[i]];
				DataManager.Instance.fbData.heroList.Add(new FBData.HeroInfo(hero.mnHeroID, (int)hero.mHeroNextLv, hero.mnExpNum));
			}
		}

		CSSweep request = (CSSweep)PacketDistributed.CreatePacket(MessageID.CSSweep);
		request.CopyID = (int)fbData.curDungeonId;
		request.Times = times;
		for (int i = 0; i < fightbag.Count; i++) {
			request.AddHeroList(fightbag[i]);
		}
		NetworkManager.Instance.SendToGameServer(MsgSweep,request);
	}

	/// <summary>
	/// Per-player record key of the form account.mid.BattleHero.
	/// </summary>
	private static string BattleHeroRecordKey {
		get {
			return string.Format("{0}.{1}.BattleHero", PlayerManager.GetInstance().account, PlayerManager.GetInstance().mid);
		}
	}

	/// <summary>
	/// Reads the saved hero ids as a JSON int list; a null result gives an empty bag. The loop
	/// walks backwards so RemoveAt never skips an entry, dropping ids that are not unlocked, and
	/// the bag is replaced by this new list.
	/// </summary>
	private static void LoadSelectedHeros() {
		string heroinfo = RecordManager.Instance.mPlayerData.GetString(BattleHeroRecordKey, string.Empty);
		List<int> lhero = JsonConvert.DeserializeObject<List<int>>(heroinfo);
		if (lhero == null) {
			lhero = new List<int>();
		}
		for (int i = lhero.Count - 1; i >= 0; i--) {
			if (HeroManager.GetInstance().GetUnlockedActor(lhero[i]) == null) {
				lhero.RemoveAt(i);
			}
		}
		HeroManager.GetInstance().bag = lhero;
	}
#endregion

#region 连接相关
	#region 流程方法
	/// <summary>
	/// Marks the gateway interrupted and unblocks scene switching before loading Login.
	/// </summary>
	public static void reLogin() {
		GGameGateWay.Interrupted(false);
		SceneManager.Instance.blockedSwitch = false;
		SceneManager.Instance.loadScene("Login");
	}

	/// <summary>
	/// Any state other than Main or Battle, LadderGameOngoing included, leaves the screen as it is.
	/// </summary>
	public static void reMain() {
		switch(state) {
		case GameState.Update:
		case GameState.Login:
		case GameState.SelectServer:
		case GameState.Loading:
			break;
		case GameState.Main:
			//关闭所有对话框
			//跳到主界面
			if(GuideSystem.Instance.isGuiding()) {
				reLogin();
			}else if(!WindowActor.wndMgr.TryBackToWindow("MainWindow")) {
				WindowActor.wndMgr.CloseAllWindow();
				WindowActor.wndMgr.JumpToWindow("MainWindow",WindowActor.JumpType.forward,null);
			}
			break;
		case GameState.Battle:
			SceneManager.Instance.loadScene("Main");
			break;
		}
	}

	public static void reSend(bool reEnterBattle) {
		NetworkManager.Instance.ReSend(reEnterBattle);
	}

	public static void resetSocketSendState() {
		NetworkManager.Instance.ResetSocketSendState();
	}

	//错误处理
	public static void onGameReqFaied(MessageID id,int errorCode) {
		if (MsgCenter.ShowMessage(errorCode))
			reMain();
	}
	#endregion

#region login,reg,quiklogin
	public static string UserName
	{
		get
		{
			return userName;
		}
	}

	public static LoginType CurrentLoginType
	{
		get
		{
			return loginType;
		}
	}

	//新用户注册
	public static void reg(string username, string password) {
		// Registration is a CSLogin with login type 1. The credentials are stored after sending,
		// so activeAccount can resend them.
		CSLogin request = (CSLogin)PacketDistributed.CreatePacket(MessageID.CSLogin);
		request.ChannelId = 888;
		request.DeviceId = SystemInfo.deviceUniqueIdentifier;
		request.Version = GRoot.Instance.m_Version.fullVersion;
		request.LoginType = 1;
		JObject json = new Newtonsoft.Json.Linq.JObject();
		json["uid"] = new JValue(username);
		json["password"] = new JValue(password);
		GDevice.SetSystemInfoJson(json);
		request.ChannelJson = Newtonsoft.Json.JsonConvert.SerializeObject(json);
		NetworkManager.Instance.SendToGameServer(MsgLogin,request);
		loginType = LoginType.REGISTER;
		SDKDefines.SDKUserInfo userinfo = SDKManager.UserInfo;
		userinfo.userId = username;
		userinfo.userName = username;
		userinfo.loginType = "inside_regist";
		userName = username;
		GGameLogic.password = password;
	}

	//激活账号
	public static void activeAccount(string activationCode) {
		// Needs credentials left by reg or login; otherwise nothing is sent and the login window
		// opens. After quikLogin the password is empty, so this branch is taken.
		if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password)) {
			WindowActor.wndMgr.RedirectToWindow("LoginWindow",WindowActor.JumpType.forward);
			return;
		}
		CSLogin request = (CSLogin)PacketDistributed.CreatePacket(MessageID.CSLogin);
		request.ChannelId = (int)SDKManager.CurrentChannel;
		request.DeviceId = SystemInfo.deviceUniqueIdentifier;
		request.Version = GRoot.Instance.m_Version.fullVersion;
		request.LoginType = 0;
		JObject json = new Newtonsoft.Json.Linq.JObject();
		json["uid"] = new JValue(userName);
		json["password"] = new JValue(password);
		json["activation_code"] = new JValue(activationCode);
		GDevice.SetSystemInfoJson(json);
		request.ChannelJson = Newtonsoft.Json.JsonConvert.SerializeObject(json);
		NetworkManager.Instance.SendToGameServer(MsgLogin,request);
	}

	//重连login
	public static void login(string username, string password) {
		// A prefix before the first slash picks the channel. With IOS/abc, type 888 is sent with
		// userid abc. With xy/abc, the other channel is used, with HJChannel xy. With /abc or abc,
		// the inside channel and type 0 are used. uid always carries the full name.
		CSLogin request = (CSLogin)PacketDistributed.CreatePacket(MessageID.CSLogin);
		request.LoginType = 0;
		Newtonsoft.Json.Linq.JObject json = new Newtonsoft.Json.Linq.JObject();
		json["uid"] = new JValue(username);
		json["password"] = new JValue(password);

		int chnIdx = username.IndexOf('/');
		var channel = Channel.INSIDE;
		if (chnIdx > 0) {
			var channelSource = username.Substring(0, chnIdx);
			if (channelSource == "IOS") {//IOS
				channel = Channel.WELTEVEL_IOS;
				request.LoginType = 888;
				json["userid"] = new JValue(username.Substring(chnIdx + 1));
			} else if (channelSource.Length > 0) {
				channel = Channel.WELTEVEL_HJ;
				request.LoginType = 888;
				json["HJAppId"] = new JValue("");
				json["HJUid"] = new JValue(username.Substring(chnIdx + 1));
				json["userid"] = new JValue(username.Substring(chnIdx + 1));
				json["HJChannel"] = new JValue(channelSource);
			}
		}
		request.ChannelId = (int)channel;
		request.DeviceId = SystemInfo.deviceUniqueIdentifier;
		request.Version = GRoot.Instance.m_Version.fullVersion;
		GDevice.SetSystemInfoJson(json);
		request.ChannelJson = Newtonsoft.Json.JsonConvert.SerializeObject(json);
		NetworkManager.Instance.SendToGameServer(MsgLogin,request);
		loginType = LoginType.LOGIN;
		SDKDefines.SDKUserInfo userinfo = SDKManager.UserInfo;
		userinfo.userId = username;
		userinfo.userName = username;
		userinfo.loginType = "inside_login";
		userName = username;
		GGameLogic.password = password;
	}

	//uuid登录
	public static void quikLogin() {
		// Device-id login with type 2 and no uid or password in the JSON; afterwards userName is
		// the device id and password is empty.
		CSLogin request = (CSLogin)PacketDistributed.CreatePacket(MessageID.CSLogin);
		request.ChannelId = 888;
		request.DeviceId = GDevice.deviceId;
		request.Version = GRoot.Instance.m_Version.fullVersion;
		request.LoginType = 2;
		JObject json = new Newtonsoft.Json.Linq.JObject();
		GDevice.SetSystemInfoJson(json);
		request.ChannelJson = Newtonsoft.Json.JsonConvert.SerializeObject(json);
		NetworkManager.Instance.SendToGameServer(MsgLogin,request);
		loginType = LoginType.QUICK_LOGIN;
		userName = request.DeviceId;
		password = string.Empty;
	}
	#endregion

#region notice
	//Notice
	public class Notice
	{
		public int Version;
		string content;

		public Notice() {
			Version = -1;
			string path = Application.persistentDataPath + "/notice.txt";
			if(!System.IO.File.Exists(path)) {
				return;
			}
			string text = System.IO.File.ReadAllText(path);
			int commaIndex = text.IndexOf(',');
			if(commaIndex < 0) {
				return;
			}
			if(!int.TryParse(text.Substring(0,commaIndex),out Version)) {
				return;
			}
			content = text.Substring(commaIndex + 1);
		}

		public string Content
		{
			get
			{
				return content != null ? content : string.Empty;
			}
			set
			{
				content = value;
			}
		}

		public int noticeID { get { return Version; } set { Version = value; } }
		public string mBody { get { return Content; } set { Content = value; } }
		public string noticeBoardContent { get { return Content; } }

		/// <summary>
		/// Writes the same version,content format the constructor reads, so a saved notice loads
		/// back unchanged.
		/// </summary>
		public void save() {
			string file_content = Version.ToString() + "," + Content;
			System.IO.File.WriteAllText(Application.persistentDataPath + "/notice.txt",file_content);
		}
	}

	/// <summary>
	/// Shared cache: CurrentNotice returns null until Instance, Singleton or getNotice creates it.
	/// </summary>
	static Notice notice;

	public static Notice CurrentNotice
	{
		get
		{
			return notice;
		}
	}
	// The stored notice under the names callers use; read from its file on first use.
	public static Notice Instance { get { if (notice == null) { notice = new Notice(); } return notice; } }
	public static Notice Singleton { get { return Instance; } }

	/// <summary>
	/// Sends the cached version, or -1 when the version is zero or below, which covers a missing or
	/// unreadable file.
	/// </summary>
	public static void getNotice() {
		if(notice == null) {
			notice = new Notice();
		}
		CSGetBulletin request = (CSGetBulletin)PacketDistributed.CreatePacket(MessageID.CSGetBulletin);
		request.Id = notice.Version <= 0 ? -1 : notice.Version;
		NetworkManager.Instance.SendToGameServer(MsgGetBulletin,request);
	}
#endregion

#endregion

	#region 临时字段
	public static bool CanPingDirectly = false;//是否可以直接互相ping
	
	// 进入副本的类型
	const int EntranceActivity = 4608;
	const int EntranceLadder = 4609;
	const int EntranceOfflineBattle = 262144;
	const int EntranceGuide = 327680;

	/// <summary>
	/// The default 0 matches none of the codes, so enter and result take the normal copy path.
	/// Every int alias, curGameState and lastDoorID included, writes this one field and changes
	/// that route.
	/// </summary>
	public static int CurrentEntrance = 0;
	// The entrance code under the names callers use (4609 ladder, 327680 guide, ...).
	public static int fightType { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	public static int dungeonId { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	public static int m_baseID { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	public static int m_iTalentGroupAmmount { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	public static int fightState { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	public static int curStage { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	public static int battleType { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	public static int CurrentMode { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	public static int s_current_scene { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	public static int pkHurt { get { return CurrentEntrance; } set { CurrentEntrance = value; } }
	// The guild boss signed up for (0x30004), set at the sign-up, not a fight's entrance: its own value.
	public static int s_uFbEnter;
	
	/// <summary>
	/// Set by reg, login and quikLogin; activeAccount reads userName and password, and AccountId
	/// and UserName expose userName.
	/// </summary>
	static string userName;
	static string password;
	static LoginType loginType;
	#endregion
}
