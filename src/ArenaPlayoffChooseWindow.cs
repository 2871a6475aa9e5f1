/*
 * Runs the screen where the player picks up to four heroes and an artifact for a fight, with the
 * opponent's lineup shown beside them. It works in two modes chosen by the static lineupType: the
 * cross-server arena, or the GodsWars defend mode, which loads and saves a lineup. Clicks on list
 * items or seated heads update _choosedHero and _myHeroPos. CountChoseHero and UpdateHeroStats
 * then recompute the per-job counts and which heroes can still be picked, and the team force is
 * refreshed. Confirming builds ChoosedHeros and sends either an arena match request or a GodsWars
 * packet. Arena replies then arrive through the ArenaProcessManager callbacks that Start installs
 * and OnDestroy removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using UnityEngine;
using UModule.Net;

// 战神之战选择出战英雄
public class ArenaPlayoffChooseWindow : WindowActor
{
	public new const string WindowKey = "ArenaPlayoffChooseWindow";

  public GridSupport GridHeroList;                //武将列表
  public ArenaHeroListItem HeroListItem;
  public Transform[] HeroSitePosArray;            // 英雄位置
	public ButtonAgent BtnOk;                       // 确认
	public ButtonAgent BtnShowHand;                 // 一键上阵
  public ButtonAgent BtnArtifact;                 // 器灵
	public Transform HaveArtifact;                  // 有器灵
	public Transform HisHaveArtifact;               // 对方有器灵
  public UISprite ArtifactIcon;                   // 器灵图标
	public UISprite AvatarIcon;                     // 对方的器灵图标
	public Transform ArtifactEffectPos;             // 器灵特效位置
	public Transform MyAvatarEffectPos;
  public UILabel TxtName;                         // 玩家名字
	public UILabel TxtEnemyName;                    // 敌人名字
  public UILabel TxtForce;                        // 玩家总战斗力
  public UILabel TxtEnemyForce;                   // 敌人总战斗力
	public UILabel HaveArtifactHint;                // 有器灵的提示
  public Transform[] TheOtherPos;                 // 对方的位置
	public TweenCtrl MaskTweenCtrl;
  /// <summary>
  /// Filled by SendStartFight with the hero ids joined by ',', then '|', then the artifact id, so
  /// heroes 11 and 12 with artifact 5 give "11,12|5"; being static, it outlives this window.
  /// </summary>
  public static string ChoosedHeros;              // 玩家选择的英雄

	private Effect _effContinue;
	private PetData _myArtifact;                    // 所选择的器灵
	/// <summary>
	/// Recomputed by UpdateHeroStats: true while at least one listed hero could still be added,
	/// which makes BtnOk ask for confirmation first.
	/// </summary>
	private bool _couldFight = false;               // 是否还有可以上阵的武将
  private bool _userInHand = false;               // 该玩家手动操作过了
	/// <summary>
	/// Set by SendStartFight and cleared on a server error or an opCode 1 reply; while it is true
	/// in arena mode, closing the window needs confirmation.
	/// </summary>
	public bool CanEnterRome = false;               // 是否已发起进入战场
	private ArenaType _arenaType;                   // 竞技场类型
	private int _otherTeamForce = 0;    // 其它玩家的总战斗力
	public static HeroLineup otherPlayerInfo;       // 其他玩家的阵容
	// Set when the playoff's open time must be shown anew (after a failed start).
	public class OpenTimeState { public bool m_bNeedUpdateTime; }
	public OpenTimeState m_newstOpenTimeChanged = new OpenTimeState();
	/// <summary>
	/// Both properties below alias otherPlayerInfo, so setting either one replaces the enemy lineup
	/// that Start passes to InitEnemyInfo.
	/// </summary>
	public static HeroLineup myLineup { get { return otherPlayerInfo; } set { otherPlayerInfo = value; } }
	public static HeroLineup theEnemyPreFightInfo { get { return otherPlayerInfo; } set { otherPlayerInfo = value; } }
	// Room parameter of the playoff enter request (none set: the request's default).
	public static string arenaAreaId;
	public bool playoffRunning;

	/// <summary>
	/// Update fires the timeout once _waitTime is nonzero and more than _waitTime seconds of real
	/// time have passed since _enterTime; a _waitTime of zero disables the check.
	/// </summary>
	private float _enterTime = 0f;	// 上阵后的时间
	private int _waitTime = 0;				// 上阵后的等待时间

	private int _myTeamForce = 0;
	private int _curMusicID;							// 窗口打开之前的背景音乐
	private List<ActorData> _otherHeros;            // 其他角色的
	private PetData _otherArtifact;                 // 其他角色的器灵
	private int _eliteIndex;            // 其他角色的精英怪位置
	/// <summary>
	/// One view per seat, created lazily the first time that seat is filled and reused afterwards;
	/// the array index is the seat number used as the key in _myHeroPos.
	/// </summary>
	private ItemView[] _heroItemViewArray = new ItemView[4];	// 所有远征队的武将显示对象
	/// <summary>
	/// Start adds keys 0 to 3 with value 0; a seated hero's id replaces the 0.
	/// </summary>
	private Dictionary<int, int> _myHeroPos = new Dictionary<int, int>();        // 位置对于的武将的id,为0表示此位置为空

  // 当前显示的器灵id
  private int _mypetId = -1;
	private List<int> _choosedHero = new List<int>();	// 当前选择的英雄id
	/// <summary>
	/// Count of chosen heroes per SerialType value 0 to 4; heroes whose type is 5 or more are
	/// neither counted nor selectable.
	/// </summary>
	private int[] _jobUseNum = new int[5];
  public static LineupType lineupType = LineupType.LINEUP_ARENA;  // 数据来源
  public static LineupType margetPos { get { return lineupType; } set { lineupType = value; } }

  public override string WindowName {
    get {
      return WindowKey;
    }
  }

  /// <summary>
  /// Combines the player id and zone id, so player 1001 in zone 3 saves under "1001.3.GodsWars",
  /// which keeps lineups separate per character and zone.
  /// </summary>
  private string MySaveKey {
    get {
      return (string.Format("{0}.{1}.GodsWars", PlayerManager.GetInstance().PlayerID, PlayerManager.GetInstance().ZoneID));
    }
  }
  
  protected override void Start() 
  {
    base.Start();

		// 关闭聊天窗口
		WindowManager.Instance.closeWindow("ChatMiniWindow");
		
    // 设置玩家的相关信息
    TxtName.Text = PlayerManager.GetInstance().PlayerName;
    TxtForce.Text = "0";
    for (int i = 0; i < _heroItemViewArray.Length; i++)
    {
      // Marks each of the four seats as empty before any hero is placed.
      _myHeroPos.Add(i, 0);
    }

		// 备份并保存当前的背景音乐, 然后切换背景音乐
		_curMusicID = (AudioSystem.Instance.backgroundMusic != null) ? AudioSystem.Instance.backgroundMusic.Data.ID : 0;
		AudioSystem.Instance.play(8, null, AudioSystem.SwitchType.Fade);

		GridHeroList.OnClickCallback = new UIEventListener.VoidDelegate (OnHeroItemClick);
		// Grid layout is switched off while items are added and laid out once by Reposition,
		// instead of on every AddItem.
		GridHeroList.gridCtrl.grid.enabled = false;
		List<ActorData> data = HeroManager.GetInstance().FindActors();
		GridHeroList.DisableAllGridItem();
    foreach (ActorData actor in data)
    {             
      ArenaHeroListItem heroListItem = GridHeroList.AddItem("HERO"+actor.Id, HeroListItem.gameObject) as ArenaHeroListItem;
      if (heroListItem)
      {
        actor.ResetForce();	// 不需要这个结果,调用这段代码主要是为了防止在未登城之前就查看武将列表中的武将,此时需要更新一次武将属性
				heroListItem.Data = actor;
				heroListItem.CanShow = true;
        // List icons take no clicks themselves; the seat copies instantiated from them turn their
        // collider back on.
        if (heroListItem.HeroHeadIcon.collider)
        {
          heroListItem.HeroHeadIcon.collider.enabled = false;
        }
      }
    }
		GridHeroList.Reposition(true);
		GridHeroList.gridCtrl.grid.enabled = true;
		
		BtnOk.ReleasedHandle = new UIEventListener.VoidDelegate(BtnOk_Click);
    BtnShowHand.ReleasedHandle = new UIEventListener.VoidDelegate(BtnShowHand_Click); // 一键上阵按钮
    BtnArtifact.ReleasedHandle = new UIEventListener.VoidDelegate(BtnArtifactSel_Click); // 器灵按钮
		// 修改背景音乐为远征音乐
		AudioSystem.Instance.play(135, null, AudioSystem.SwitchType.Fade);
		
		// Replaces the singleton's callbacks; OnDestroy sets them back to null, so they only reach
		// this window while it exists.
		ArenaProcessManager.Instance.OnArenaMatch = OnArenaMatchHandle;
		ArenaProcessManager.Instance.EnterRome = OnEnterRome;
		ArenaProcessManager.Instance.FightReady = OnReadyFight;
		ArenaProcessManager.Instance.FightStart = OnFightStart;
		NetworkManager.Instance.onDisconnect = MsgNoResponse;
		// Defend mode hides one-click seating, restores the saved lineup and reads the opponent
		// from the current score's customer JSON.
		if (lineupType == LineupType.LINEUP_GODSWARS_DEFEND) 
		{
      // 隐藏一键上阵按钮
      BtnShowHand.gameObject.SetActive(false);
		  // 设置一些ui控件的状态
			HaveArtifact.gameObject.SetActive(true);
      HaveArtifactHint.gameObject.SetActive(false);
			LoadSelectHeros();
			// 其他玩家的阵容
			JObject json = (JObject)JsonConvert.DeserializeObject(GodsWarsWindow.currScore.customer);
			// A positive robot id takes the enemy from the first pkg entry of that ArenaRobot row;
			// otherwise the enemy is the static otherPlayerInfo.
			int arenaRobotID = json.Value<int>("robot");
			if(arenaRobotID > 0)
			{
				ArenaRobot arr = TableManager.GetInstance().GetData<ArenaRobot>(arenaRobotID);
				// An empty pkg only logs a warning, and no enemy side is built.
				if(arr.pkg.Count <= 0)
				{
					LogManager.GetInstance().LogWarning("arenaRobot cannot find the id:" + arenaRobotID,LogManager.ModuleFilter.Arena);
				}
				else
				{
					JObject tmpr = (JObject)arr.pkg[0];
					ArenaPlayerInfo enemyPlayer = tmpr.ToObject<ArenaPlayerInfo>(); // ArenaPlayerInfo
					InitEnemyInfo(enemyPlayer);
				}
			}
			else
			{
				InitEnemyInfo(otherPlayerInfo);
			}
		}
		else
		{
			InitEnemyInfo(otherPlayerInfo);
		}
  }
	// 敌人准备OK后,开始战斗
	private void OnReadyFight(ArenaProcessManager.Role role)
	{		
	}
	
	// 主角开始战斗
	private void OnFightStart(ArenaProcessManager.Role role)
	{
		// Submitting the open dialog with opCode 0 closes it; since 0 is neither 1 nor 3,
		// onConfirm and OnCloseWindow take no action for it.
		MsgCenter.MsgDialog msgDlg = MsgCenter.Instance.MessageDlg;
		if (msgDlg != null)
		{
			MsgCenter.Submit(msgDlg.ID, 0);
		}
		
		MaskTweenCtrl.Play(TweenCtrl.PlayMode.forback);
		MaskTweenCtrl.autoRemove = true;
    // 存储当前玩家选择的英雄数据
    RecordManager.Instance.PlayerRecord.SetString(ArenaPlayoffChooseEnemyWindow.CurrEnemyKey, ArenaPlayoffChooseEnemyWindow.currEnemy.ID.ToString() + "," + ArenaPlayoffChooseEnemyWindow.HaveFightedNum);
    ArenaProcessManager.Instance.StartFight();
	}
	
	// 统一处理竞技场服返回的消息,分别处理
	private void OnArenaMatchHandle(SCArenaMatch msg)
	{
		// Result 0 means success: opCode 0 connects to the arena server at the returned ip and
		// port, and opCode 1 stops the fight and leaves. Any other result falls through to the
		// error handling below.
		if (msg.result == 0)
		{
			if (msg.opCode == 0)
			{
				// 记录自己是第几个连接的:服务器端应该会分开物理连接和逻辑连接,可能会优化掉此处的处理, 预留处理
				RecordManager.Instance.PlayerRecord.SetInt(ArenaWindow.ExchangeNumKey, 0);
				
				// 连接竞技场服务器
				ArenaProcessManager.Instance.ConnectToArenaServer(msg.ip, msg.port);
			}
			else if (msg.opCode == 1)
			{
				CanEnterRome = false;
				ArenaProcessManager.Instance.StopFight();
				// 直接返回上一层
				WindowStack.Instance.JumpToWindow(null, JumpType.forback);
			}
			return;
		}

		// 这里请求对上线人员的等待时间,以防止等到时间过长的状况
		_waitTime = 0;
		MaskTweenCtrl.Play(TweenCtrl.PlayMode.forback);
		MaskTweenCtrl.autoRemove = true;
		CanEnterRome = false;
    HeroToolkit.SyncPlayerAtt(null, new PlayerAttType[] { 
			PlayerAttType.player_arena_chgNum 
		});
		// 后台抛出错误,告知请求人员
		MsgCenter.ShowMessageIgnoreSame(msg.result);
	}
	
	// 当服务器器端有响应时需要处理此方法,如果有一定的时间没响应则根据情况可以注销此方法,不要检查每条消息是否响应
	private void MsgNoResponse(int code)
	{
		// On a disconnect, only the waiting mask is played back; the window stays open.
		MaskTweenCtrl.Play(TweenCtrl.PlayMode.forback);
		MaskTweenCtrl.autoRemove = true;
	}
	
	
	// 发送英雄配置,准备进入战场
	private void OnEnterRome(ArenaProcessManager.Role role)
	{
		// 添加出战的位置信息
		if (role.IsMe)
		{
			List<ChsHeroInfo>	heroInfoList = new List<ChsHeroInfo>();
			for (int i = 0; i < _choosedHero.Count; i++)
			{
				ActorData actor = HeroManager.GetInstance().GetUnlockedActor(_choosedHero[i]);
				heroInfoList.Add(ArenaProcessManager.BuildChsHeroInfo(actor));
			}
			role.ChooseHeroResult(heroInfoList);
			
			// 当没选择器灵,而玩家实际已经有器灵,默认使用第一个器灵
			if (_myArtifact == null && ArtifactChooseWindow.petList.Count > 0)
			{
				_myArtifact = ArtifactChooseWindow.petList[0];
			}
			role.arenaPetData = _myArtifact;
		}
		else
		{
			List<ChsHeroInfo>	heroInfoList = new List<ChsHeroInfo>();
			for (int i = 0; i < _otherHeros.Count; i++)
			{
				heroInfoList.Add(ArenaProcessManager.BuildChsHeroInfo(_otherHeros[i]));
			}
			role.ChooseHeroResult(heroInfoList);
			role.arenaPetData = _otherArtifact;
		}
	}

	// 当玩家选择了武将
	private void OnHeroItemClick(GameObject go)
	{
		ArenaHeroListItem item = GridHeroList.SelectedData as ArenaHeroListItem;
		if (item == null)
		{
			return;
		}
		
    // A hero that is not seated and not selectable shows message 81; a seated hero passes, so
    // clicking it removes it.
    if (!_choosedHero.Contains(item.Data.Id) && !item.CanShow)
		{
			MsgCenter.ShowMessageIgnoreSame(81);
			return;
		}
		
		// 手动选择武将后隐藏一键上阵按钮
		if (BtnShowHand.gameObject.activeSelf)
		{
			ArtifactChooseWindow.ArtifactFilter();
			BtnShowHand.gameObject.SetActive(false);
			if (!HaveArtifact.gameObject.activeSelf)
			{
				HaveArtifact.gameObject.SetActive(true);
				HaveArtifactHint.gameObject.SetActive(false);
			}
		}
		
    ActorData data = item.Data;
    if (_choosedHero.Contains(data.Id))   // 已经选中need remove
    {
			int posAt = GetMyHeroPos(data.Id);
			_choosedHero.Remove(data.Id);
      _myHeroPos[posAt] = 0;
		  AudioSystem.Instance.play(138);
      _heroItemViewArray[posAt].gameObject.SetActive(false);
    }
    else     // not selected,need add
    {
      // 找一个空位置放入该武将
			int posAt = GetMyHeroPos(0);
			if (_heroItemViewArray[posAt] == null)
			{
				GameObject obj = ComponentToolkit.Instantiate(HeroSitePosArray[posAt], "hero", item.HeroHeadIcon.gameObject);
				_heroItemViewArray[posAt] = obj.GetComponent<ItemView>();
				ButtonAgent button = ButtonAgent.GetButtonAgent(obj);
				button.ReleasedHandle = new UIEventListener.VoidDelegate(OnHeroHeadClick);
				if (obj.collider)
				{
					obj.collider.enabled = true;
				}
			}

			TweenCtrl tweenCtrl = HeroSitePosArray[posAt].GetComponent<TweenCtrl>();
			if (tweenCtrl)
			{
        tweenCtrl.Play(TweenCtrl.PlayMode.forward);
			}
		  AudioSystem.Instance.play(139);
      _heroItemViewArray[posAt].SetHero(item.Data);
      _heroItemViewArray[posAt].gameObject.SetActive(true);
			
      _myHeroPos[posAt] = data.Id;
      _choosedHero.Add(data.Id);
    }
		
		CountChoseHero();
    UpdateHeroStats();
		
		// 刷新玩家方的总战斗力显示
		int artifactForce = _myArtifact == null ? 0 : Mathf.CeilToInt(_myArtifact.petActor.BaseAttribute.force);
		_myTeamForce = HeroToolkit.TheHeroTeamForce(_choosedHero, 0, true) + artifactForce;
		TxtForce.Text = _myTeamForce.ToString();
	}

	// 等待超时后提示并关闭窗口
	protected override void Update()
	{
		// With _waitTime 30 and _enterTime 100, this fires once real time passes 130. Message
		// 343's answer goes to OnCloseWindow, and resetting _waitTime stops it from repeating.
		if (_waitTime != 0 && Time.realtimeSinceStartup - _enterTime > _waitTime)
		{
			MaskTweenCtrl.Play(TweenCtrl.PlayMode.forback);
			MaskTweenCtrl.autoRemove = true;
			MsgCenter.ShowMessage(343, OnCloseWindow);
			_waitTime = 0;
		}
	}
	
	// 更新所有武将的状况
	private void UpdateHeroStats()
	{
    // Each active grid item gets CanShow from CanSelectHero. The UIParamsPool values are declared
    // again for every item, so after the loop they hold those of the last item processed.
    _couldFight = false;
    for (int i = 0; i < GridHeroList.MaxCount; i++)
    {
			ArenaHeroListItem item = GridHeroList.GetActiveItem(i) as ArenaHeroListItem;
			if (!item || item.Data == null)
			{
				continue;
			}
        
			bool canChoosed = CanSelectHero(item.Data);
			if (!canChoosed)    // 选择满
			{
				if (_choosedHero.Contains(item.Data.Id))
				{
					UIParamsPool.Instance.Declare("AHero", 1);
				}
				else
				{
					UIParamsPool.Instance.Declare("AHero", 0);
                
				}
				// A job counts as full only when its count equals HeroToolkit's limit for that
				// SerialType.
				bool isJobFull = (HeroToolkit.TeamHeroLimit(item.Data.SerialType) == _jobUseNum[(int)item.Data.SerialType]);
				if(isJobFull)
				{
					UIParamsPool.Instance.Declare("ACountJob", 1);
					UIParamsPool.Instance.Declare("AJob", (int)item.Data.SerialType);
				}
				else
				{
					UIParamsPool.Instance.Declare("ACountJob", 0);
				}
			}
			else
			{
				UIParamsPool.Instance.Declare("AHero", 0);
				UIParamsPool.Instance.Declare("APreHero", 0);
				UIParamsPool.Instance.Declare("ACountJob", 0);
			}
			item.CanShow = canChoosed;
			if (item.CanShow)
			{
				_couldFight = true;
			}
    }
	}

  private void BtnOk_Click(GameObject go)
  {
		// Checks run in this order: an artifact is required (message 265), then at least one hero
		// (79), then confirmation (17) if more heroes could still be seated.
		if (_myArtifact == null)
		{
			MsgCenter.ShowMessageIgnoreSame(265);
			return;
		}
		
    if (_choosedHero.Count == 0)
    {
			MsgCenter.ShowMessageIgnoreSame(79);
			return;
    }
		
    if (_couldFight)// 还有可以上阵的武将,需要确认
    {
      MsgCenter.ShowMessage(17, onConfirm);
      return;
    }

    SendStartFight();
  }
	
	
	// 发送开始战斗的指令
	private void SendStartFight()
	{
		/// 生成保存的串
		ChoosedHeros = MainToolkit.ArrayToString(_choosedHero.ToArray(), ',');
		// Appends the artifact id after '|'; the checks in BtnOk_Click ensure _myArtifact is set
		// before this runs.
		ChoosedHeros = ChoosedHeros + "|" + _myArtifact.id;
		CanEnterRome = true;
		BtnOk.isEnabled = false;
		// 跨服竞技场模式
		if (lineupType == LineupType.LINEUP_ARENA)
		{
			if(null != MaskTweenCtrl)
			{
				MaskTweenCtrl.Play(TweenCtrl.PlayMode.forward);
			}	
			// 启动战斗计时器
			_waitTime = (int)ArenaProcessManager.CurTime;
			_enterTime = Time.realtimeSinceStartup;
	
	    // 这里不能留在OnDestroy里面执行,否则页面销毁时异步执行
	    GGameLogic.fightType = 131073;
			_arenaType = ArenaType.PLAYOFF;
			ArenaSummaryWindow.selfArenaType = _arenaType;
			ArenaSummaryWindow.callBackWindow = "ArenaPlayoffChooseEnemyWindow";
			
			// 发送选择出战英雄的消息
			SendArenaOpCommand(0);
		}
		else	// 战神竞技案法,进入战斗
		{
			ArenaSummaryWindow.selfArenaType = ArenaType.GODSWARS;
			CSGodsWardChg msg = PacketDistributed.CreatePacket(MessageID.CSGodsWardChg) as CSGodsWardChg;
			msg.SetLineup(ChoosedHeros);
			msg.SetEnemy(GodsWarsWindow.currScore.id);
			msg.SetMyForece(_myTeamForce);
			NetworkManager.Instance.SendSocketMessage(2, (int)MessageID.CSGodsWardChg, msg);
		}
	}
	
	// 双人确认提示框,主要是由于怕出错情况的提示,根据需求决定是否取消
	private bool onConfirm(int opCode)
	{
		// Answers 1 and 3 count as confirmation, the same pair that OnCloseWindow accepts; the
		// method always returns true.
		if (opCode == 1 || opCode == 3)
		{
			SendStartFight();
		}
		return true;
	}
	
	
	
	/// <summary>
	/// 发送竞技场的增删改查操作
	/// </summary>
	/// <param name="ackOpID">
	/// 发送的服务器操作标识符
	/// </param>
	private void SendArenaOpCommand(int ackOpID)
	{
		CSArenaMatch message = PacketDistributed.CreatePacket(MessageID.CSArenaMatch) as CSArenaMatch;
		ArenaInfo arena = new ArenaInfo();
		
		// 参加请求对手匹配类型
		arena.SetPvpChannel((int)_arenaType);
		
		// 对手标识
		arena.SetParam(ArenaPlayoffChooseEnemyWindow.currEnemy.ID);

		// 设置竞技场操作类型
		message.SetOpCode(ackOpID);
		message.SetArenaInfo(arena);
		
		NetworkManager.Instance.SendSocketMessage(2, (int)MessageID.CSArenaMatch, message);
	}

  private void BtnShowHand_Click(GameObject go)
  {
    _userInHand = true;

    AudioSystem.Instance.play(139);
    AudioSystem.Instance.play(126);

    // AddRange appends to the current picks without clearing them. The fighted pet may not be
    // found, which leaves _myArtifact null. InitMyHeros then seats the heroes starting at seat 0.
    _choosedHero.AddRange(HeroManager.GetInstance().TheBasicHeroArray);
    _myArtifact = PetManager.GetInstance().FindPet(PlayerManager.GetInstance().FightedPetId);
    InitMyHeros();
  }

  private void BtnArtifactSel_Click(GameObject go) 
  {
		// 规则过滤,被过滤到的器灵在选择器灵界面不显示
		ArtifactChooseWindow.ArtifactFilter();
    // Tells the artifact window it was opened for the arena; when focus returns, OnWindowEvent
    // applies the new pet.
    UIStat.Instance.SetValue("ArtifactChooseWindow.ChooseType", ArtifactChooseWindow.ArtifactChoseType.Arena);
    WindowActor.Stack.JumpToWindow("ArtifactChooseWindow", JumpType.forward, this, null);
  }
  
  // 关闭窗口,已发起匹配时需要玩家确认
  protected override bool OnCloseThisClick()
  {
  	// Closing is immediate before a match request. After one, arena mode returns false and asks
  	// message 75, leaving the rest to OnCloseWindow, while GodsWars mode closes at once. Both
  	// closing paths restore the music and the chat window.
  	bool canClose = false;
    if (!CanEnterRome)
    {
			canClose = true;
    }
    else
    {
      if (lineupType == LineupType.LINEUP_ARENA)
      {
        MsgCenter.ShowMessage(75, OnCloseWindow);
        return (false);
      }
			else
			{
				canClose = true;
			}
		}
		
		if (canClose)
		{
			if (_curMusicID != 0)
			{
				AudioSystem.Instance.play(_curMusicID);
			}
    	// 显示聊天窗口
	    WindowManager.Instance.showWindow("ChatMiniWindow", true, "CT");
		}
    return canClose;
  }
	
  // 询问确认后关闭窗口
  private bool OnCloseWindow(int opCode)
  {
    // Always returns false, because on confirmation this method does the navigation itself with
    // JumpToWindow.
    if (opCode == 1 || opCode == 3)
    {
			if (_curMusicID != 0)
			{
				AudioSystem.Instance.play(_curMusicID);
			}
    	// 显示聊天窗口
	    WindowManager.Instance.showWindow("ChatMiniWindow", true, "CT");
			
			// 向服务器发送申请离开指今
			ArenaProcessManager.Instance.StopFight();
      // 直接返回上一层
      WindowStack.Instance.JumpToWindow(null, JumpType.forback);
      HeroToolkit.SyncPlayerAtt(null, new PlayerAttType[] { 
			  PlayerAttType.player_arena_chgNum 
		  });
    }
    return false;
  }

	/// <summary>
	/// 判断一个武将是否与当前已经选择的武将冲突或冲满,以判断是否允许再选择这个武将
	/// </summary>
	/// <param name="infoItem">
	/// 选择的玩家武将
	/// </param>
	/// <returns>
	/// 布尔值，true表示可以选择，false表示不能选择
	/// </returns>
	public bool CanSelectHero(ActorData infoItem)
	{
		// The result is false for null, for an already chosen hero and for a job type of 5 or
		// more. Otherwise the job count must be under its limit and fewer than four heroes chosen:
		// with a limit of 2 and two of that job seated, a third is refused even if seats are free.
		if (infoItem == null)
		{
			return (false);
		}
		
    if (_choosedHero.Contains(infoItem.Id))
    {
			return false;
    }

		if ((int)infoItem.SerialType < _jobUseNum.Length)
    {
	    return ( _jobUseNum[(int)infoItem.SerialType] < HeroToolkit.TeamHeroLimit(infoItem.SerialType)
        && _choosedHero.Count < 4);
		}
		return (false);
	}
	
	/// <summary>
	/// 统计当前已选择页了多少数量的职业
	/// </summary>
	public void CountChoseHero()
	{
		// Recounts from zero each time; ids with no unlocked actor are skipped.
		for (int i = 0; i < _jobUseNum.Length; i++)
    {
		  _jobUseNum[i] = 0;
    }

    foreach (int tmp in _choosedHero)
    {
      ActorData inforItem = HeroManager.GetInstance().GetUnlockedActor(tmp);
      if (inforItem == null)
      {
        continue;
      }

			if ((int)inforItem.SerialType < _jobUseNum.Length)
      {
			  _jobUseNum[(int)inforItem.SerialType] ++;
		  }
		}
	}

  /// <summary>
  /// 点击当前已选择出战武将的图像/
  /// 当在武将选择界面,点击武将的图像可以取消该武将,reset状态
  /// </summary>
  /// <param name="go">
  /// 被点击的武将图像
  /// </param>
  private void OnHeroHeadClick(GameObject go)
  {
    // Finds the seat by comparing the clicked object with each seat view; clicks on no known seat
    // are ignored.
    int pos = -1;
    for (int i = 0; i < HeroSitePosArray.Length; i++)
    {
      if (_heroItemViewArray[i] && _heroItemViewArray[i].gameObject == go)
      {
        pos = i;
        break;
      }
    }
		
		if (pos < 0)
		{
			return;
		}
    // The force is recomputed after the removal, so it no longer includes this hero; the job
    // counts and selectability follow.
    _choosedHero.Remove(_myHeroPos[pos]);

    _myHeroPos[pos] = 0;
		AudioSystem.Instance.play(138);
    _heroItemViewArray[pos].gameObject.SetActive(false);


		// 刷新玩家方的总战斗力显示
		int artifactForce = _myArtifact == null ? 0 : Mathf.CeilToInt(_myArtifact.petActor.BaseAttribute.force);
		_myTeamForce = HeroToolkit.TheHeroTeamForce(_choosedHero, 0, true) + artifactForce;
		TxtForce.Text = _myTeamForce.ToString();

    CountChoseHero();
    UpdateHeroStats();
  }


  
  protected override bool OnWindowEvent(WindowActor.WindowEvent windowEvent) 
  {
    WindowEvent wEvent = windowEvent;
    if (wEvent == WindowEvent.onGainedFocus)
    {
      // Only reacts when the artifact slot is shown and PetManager's MypetId differs from the one
      // shown. It then plays the effect, swaps the icon and recomputes the force.
      if (HaveArtifact.gameObject.activeSelf && _mypetId != PetManager.GetInstance().MypetId)
      {
        PetData petData = PetManager.GetInstance().FindPet(PetManager.GetInstance().MypetId);
        if (petData != null)
        {
          EffectManager.Instance.play(1172, null, ArtifactEffectPos.gameObject);
          AudioSystem.Instance.play(250);
          GHelper.setSprite(ArtifactIcon, petData.iconId);
          _mypetId = PetManager.GetInstance().MypetId;
          _myArtifact = petData;
					_myTeamForce = HeroToolkit.TheHeroTeamForce(_choosedHero, 0, true) + Mathf.CeilToInt(_myArtifact.petActor.BaseAttribute.force);
					TxtForce.Text = _myTeamForce.ToString();
        }
      }
    }
    return (true);
  }

	
	/// <summary>
	/// Both overloads fill _otherHeros and _otherArtifact first, because InitHisPlayerInfo reads
	/// them.
	/// </summary>
	private void InitEnemyInfo(HeroLineup value)	// 兼容旧的处理逻辑
	{
		InitOtherHeros(value);
		
		// 玩家的战斗力信息
		InitHisPlayerInfo();
	}
	
	private void InitEnemyInfo(ArenaPlayerInfo value)
	{
		InitOtherHeros(value);
		
		// 玩家的战斗力信息
		InitHisPlayerInfo();
	}
	
	// 用此函数可以解决兼容的问题
	private void InitOtherHeros(HeroLineup hisInfo)
	{
		_otherHeros = new List<ActorData>();
		// Copies the equipment into a linked list and removes each item once it is matched, so a
		// UID is given to at most one hero.
		LinkedList<EquipmentInfo> equipInfoList = new LinkedList<EquipmentInfo>(hisInfo.EquipList);
		for (int i = 0; i < hisInfo.HeroListCount; i++)
		{
			HeroInfo hero = hisInfo.HeroList[i];
			ActorData actor = new ActorData(hero.Id, hero.Quality, hero.Level);
      actor.AddType(ActorType.Enemy);
      actor.IsForView = true;
			actor.UpdateInfo(hero);
			
			// 装备信息
			if (hero.HasEquipment && equipInfoList.Count > 0)
			{
				// Equipment holds UIDs separated by ','; empty entries are skipped, and each UID
				// takes the first remaining item with that UID.
				string[] ids = hero.Equipment.Split(new char[] { ',' });
				for (int index = 0; index < ids.Length; index ++)
				{
					if (string.IsNullOrEmpty(ids[index]))
					{
						continue;
					}
					
					LinkedListNode<EquipmentInfo> lookNode = equipInfoList.First;
					while(lookNode != null)
					{
						EquipmentInfo equipInfo = lookNode.Value;
						if (equipInfo.UID == ids[index])
						{
							equipInfoList.Remove(lookNode);
							HeroToolkit.ChangeEquipment(actor, BagData.Item.NewObject(equipInfo));
							break;
						}
						lookNode = lookNode.Next;
					}
				}
			}
			
			// Runs after the equipment is attached, so Force includes it.
			actor.UpdateFightAttribute();
			
			_otherHeros.Add(actor);
		}
		
		// 宠物的
		ArtifactInfo hisArtifact = hisInfo.Artifact;
		// An artifact of Type 0 counts as none and leaves _otherArtifact unset; in every other
		// case a PetData is built from it.
		if (hisArtifact != null && hisArtifact.Type == 0)		// 当有器灵但器灵为空时
		{
		  hisArtifact = null;
		}
		else
		{ 
		  _otherArtifact = new PetData(hisInfo.Artifact);
		}
	}

  private void InitHisPlayerInfo()
  {
    // Adds each hero's force rounded up, so 812.3 and 640.0 give 813 + 640 = 1453. It also places
    // a head view at TheOtherPos[i] for each hero.
    int hisForce = 0;
    for (int i = 0; i < _otherHeros.Count; i++)
    {
      ActorData actor = _otherHeros[i];
      hisForce += Mathf.CeilToInt(actor.Force);
      GameObject obj = ComponentToolkit.Instantiate(TheOtherPos[i], "hero" + actor.Id, HeroListItem.HeroHeadIcon.gameObject);
      ItemView view = obj.GetComponent<ItemView>();
			view.SetHero(actor);
      view.gameObject.SetActive(true);
    }
		
		if (_otherArtifact != null) {
      GHelper.setSprite(AvatarIcon, _otherArtifact.iconId);
			if (!HisHaveArtifact.gameObject.activeSelf)
			{
				HisHaveArtifact.gameObject.SetActive(true);
			}
    }

		// In arena mode the label ends up showing currEnemy.Force, while the computed total stays
		// in _otherTeamForce.
		if (lineupType == LineupType.LINEUP_ARENA)
		{
			int otherArtifactForce = _otherArtifact == null ? 0 : Mathf.CeilToInt(_otherArtifact.petActor.BaseAttribute.force);
			_otherTeamForce = hisForce + otherArtifactForce;
	    TxtEnemyForce.Text = _otherTeamForce.ToString();
			TxtEnemyName.Text = ArenaPlayoffChooseEnemyWindow.currEnemy.ZoneName;
		  TxtEnemyForce.Text = ArenaPlayoffChooseEnemyWindow.currEnemy.Force.ToString();
		}
		else
		{
			// Here customer is parsed as JSON and read for "fight" and "name". Start also reads "robot"
			// from the same string.
			JObject enemyInfo = (JObject)JsonConvert.DeserializeObject(GodsWarsWindow.currScore.customer);
			TxtEnemyForce.Text = enemyInfo.Value<int>("fight").ToString();
			TxtEnemyName.Text = enemyInfo.Value<string>("name");
		}
	}
	
	// 用此函数可以解决兼容的问题
	private void InitOtherHeros(ArenaPlayerInfo	hisInfo)
	{
		_otherHeros = new List<ActorData>();
		// Each hero takes at most three equipment items, each given a new UID by incrementing
		// ArenaBattleSelector.UID_PLACEHOLDER.
		for (int i = 0; i < hisInfo.m_hero_list.Count; i++)
		{
			MannualHeroInfo mhInfo = hisInfo.m_hero_list[i];
			ActorData actor = new ActorData(mhInfo.id, mhInfo.quality, mhInfo.level);
			actor.StarSkill = mhInfo.star_map;
			actor.ResetTalentSkill(mhInfo.skill_level);
			
			// 装备信息
			for (int index = 0; index < mhInfo.equip_info.Length && index < 3; index ++)
			{
				EquipmentInfo equipInfo = PacketDistributed.CreatePacket(MessageID.EquipmentInfo) as EquipmentInfo;
				equipInfo.UID = (++ArenaBattleSelector.UID_PLACEHOLDER).ToString();
				equipInfo.Name = mhInfo.equip_info[index].id;
				equipInfo.Level = mhInfo.equip_info[index].level;
				equipInfo.Gem = mhInfo.equip_info[index].gem;
				equipInfo.Xilian = mhInfo.equip_info[index].xilian;
				actor.Equipment[index] = BagData.Item.NewObject(equipInfo);
			}
			
			actor.UpdateFightAttribute();
			
			_otherHeros.Add(actor);
		}
		
		_eliteIndex = hisInfo.m_elite_index;
		
		// 宠物的
		ArtifactInfo hisArtifact = new ArtifactInfo();
		// The artifact id packs the type in the hundreds and the id below them: 305 gives Type 3
		// and Id 5.
		hisArtifact.Type = hisInfo.m_artifact_id / 100;
		hisArtifact.Id = hisInfo.m_artifact_id % 100;
		hisArtifact.Level = hisInfo.m_artifact_level;
		_otherArtifact = new PetData(hisArtifact);
	}
	
	// 获得指定的位置号,如果都不存在,则返回-1
	private int GetMyHeroPos(int id)
	{
		// Looking up 0 returns a free seat; -1 means no seat holds the id.
		foreach(KeyValuePair<int, int> pair in _myHeroPos)
		{
			if (id == pair.Value)
			{
				return (pair.Key);
			}
		}
		return (-1);
	}

  protected override void OnDestroy()
  {
    base.OnDestroy();
		// Detaches every callback installed in Start, so the singleton no longer calls into this
		// destroyed window.
		ArenaProcessManager.Instance.OnArenaMatch = null;
		ArenaProcessManager.Instance.EnterRome = null;
		ArenaProcessManager.Instance.FightReady = null;
		ArenaProcessManager.Instance.FightStart = null;
		MsgCenter.MsgDialog msgDlg = MsgCenter.Instance.MessageDlg;
		if (msgDlg != null)
		{
			MsgCenter.Submit(msgDlg.ID, 0);
		}
		
		// 只有是防守方时才保存
		if (lineupType == LineupType.LINEUP_GODSWARS_DEFEND)
		{
	    int petId = 0;
	    string sendTemp = MainToolkit.ArrayToString(_choosedHero.ToArray(), ',');
	
	    if (_myArtifact != null)
	    {
	        petId = _myArtifact.id;
	    }
	    sendTemp = sendTemp + "|" + petId;
			RecordManager.Instance.PlayerRecord.SetString(MySaveKey, sendTemp);
			UIStat.Instance.RemoveValue<int>("ArtifactChooseWindow.ChosenArtifact");
		}
		NetworkManager.Instance.onDisconnect = null;
  }
	
	private void LoadSelectHeros()
	{
		// With nothing saved, the empty default is parsed; heroes are only added when ids come
		// back.
		string lineup = RecordManager.Instance.PlayerRecord.GetString(MySaveKey, string.Empty);
		int[] heroIds = null;
		int petId = 0;
		MainToolkit.ParseLineup(lineup, out heroIds, out petId);
		if (heroIds != null && heroIds.Length > 0)
		{
			_choosedHero.AddRange(heroIds);
		}
			
		// If the saved pet is no longer found, no chosen artifact is recorded.
		if (petId != 0)
		{
			_myArtifact = PetManager.GetInstance().FindPet(petId);
			if (_myArtifact != null)
		  UIStat.Instance.SetValue("ArtifactChooseWindow.ChosenArtifact", _myArtifact.id);
		}
		
		// 当玩家使用保存的数据进入时,根本就没进入过器灵选择界面,因此防止玩家直接按战斗界面,
		// 器灵选择按钮的状态仍旧处于点击前的状态,这里用代码强制更新
		if (!HaveArtifact.gameObject.activeSelf)
		{
			HaveArtifact.gameObject.SetActive(true);
			HaveArtifactHint.gameObject.SetActive(false);
		}
		InitMyHeros();
	}
	
	
	private void InitMyHeros()
	{
	  // The seat tweens and the artifact effect play in every mode except defend.
	  bool showCeremony = lineupType != LineupType.LINEUP_GODSWARS_DEFEND;
    // The count is read on every pass. When an entry with no unlocked actor is removed, the later
    // entries shift down and the loop index steps back, so the next entry is still visited.
    for (int index = 0; index < _choosedHero.Count; index++)
	  {
	    int heroID = _choosedHero[index];
	    ActorData actor = HeroManager.GetInstance().GetUnlockedActor(heroID);
			// 以防意外
			if (actor == null)
			{
				_choosedHero.RemoveAt(index);
				index--;
				continue;
			}
			
	    // Seats follow list order, so hero N goes to seat N; each seat view is created only once.
	    if (!_heroItemViewArray[index])
	    {
	      GameObject obj = ComponentToolkit.Instantiate(HeroSitePosArray[index], "hero" + heroID, HeroListItem.HeroHeadIcon.gameObject);
	      _heroItemViewArray[index] = obj.GetComponent<ItemView>();
				ButtonAgent button = ButtonAgent.GetButtonAgent(obj);
				button.ReleasedHandle = new UIEventListener.VoidDelegate(OnHeroHeadClick);
				if (obj.collider)
				{
					obj.collider.enabled = true;
				}
	    }
		
			// 非防守界面播放上阵动画
			if (showCeremony)
			{
				TweenCtrl tweenCtrl = HeroSitePosArray[index].GetComponent<TweenCtrl>();
				if (tweenCtrl)
				{
				  tweenCtrl.Play(TweenCtrl.PlayMode.forward);
				}
			}
      _heroItemViewArray[index].SetHero(actor);
      _heroItemViewArray[index].gameObject.SetActive(true);
      // Keeps _myHeroPos matching the seat views, so later clicks can find and free this seat.
      _myHeroPos[index] = heroID;
  	}
		
    BtnShowHand.gameObject.SetActive(false);
		
		if (_myArtifact != null)
		{
			// 非防守界面才需要这个特效
			if (showCeremony)
			{
        EffectManager.Instance.play(1172, null, ArtifactEffectPos.gameObject);
			}
			if (!HaveArtifact.gameObject.activeSelf)
			{
			  HaveArtifact.gameObject.SetActive(true);
			  HaveArtifactHint.gameObject.SetActive(false);
			}
			if (_myArtifact != null) 
			{
        GHelper.setSprite(ArtifactIcon, _myArtifact.iconId);
			}
		}
		
		// The force, job counts and selectability are refreshed only when at least one hero is
		// seated.
		if (_choosedHero.Count > 0)
		{
			int artifactForce = _myArtifact == null ? 0 : Mathf.CeilToInt(_myArtifact.petActor.BaseAttribute.force);
			_myTeamForce = HeroToolkit.TheHeroTeamForce(_choosedHero, 0, true) + artifactForce;
			TxtForce.Text = _myTeamForce.ToString();
  	  CountChoseHero();
			UpdateHeroStats();
		}
	}
}
