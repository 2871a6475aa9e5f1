/*
 * Runs the pre-battle lineup screen. It lists the player's non-support heroes as toggle slots and
 * keeps the chosen ones, at most four, in HeroManager's bag. It spawns and places a model for each
 * chosen hero and plays link animations for pairs that share a fetter buff. Startup is a coroutine
 * that sets the button mode, restores a temporary or saved lineup and pet, and only then hooks the
 * clicks. Update then moves the displayed team force toward the computed one, drains the model
 * spawn queue and steps the fetter display. Lineups are stored as "ids|petId" strings under record
 * keys prefixed by account and server, and for graves the fight button waits on a network reply
 * under a timeout timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;
using com.elvitix.mo.message;
using static TipView;
using ElviTix;
using ElviTix.Manager;
using ElviTix.Sociaty;

public class ChooseHeroWindow : WindowActor
{
	public const string WindowName = "ChooseHeroWindow";
	public const string ԧ = WindowName;
	WindowStatement WindowStatement { get { return statement; } }
	/// <summary>
	/// UIStat keys: the lineup type being set, and the force of the lineup last sent.
	/// </summary>
	public const string lineupTypeKey = "ChooseHeroWindow.LineupType";
	public const string lineupForceKey = "ChooseHeroWindow.LineupForce";
	/// <summary>
	/// MAX_TEAM_FORCE and LastForceTicksKey both resolve to the same key that BattleMaxFightPower
	/// builds, so a read or write through any of the three hits one record.
	/// </summary>
	public static string MAX_TEAM_FORCE { get { return BattleMaxFightPower; } }
	public static string LastForceTicksKey { get { return BattleMaxFightPower; } }
	/// <summary>
	/// Window_Type, chooceType and eType all read and write the static ChooseType, so setting any
	/// of them changes the mode StartProcess picks when the window opens.
	/// </summary>
	public static ArtifactChooseWindow.ArtifactChoseType Window_Type { get { return ChooseType; } set { ChooseType = value; } }
	public static ArtifactChooseWindow.ArtifactChoseType chooceType { get { return ChooseType; } set { ChooseType = value; } }
	public static ArtifactChooseWindow.ArtifactChoseType eType { get { return ChooseType; } set { ChooseType = value; } }
	/// <summary>
	/// Wraps EnterJumpType. StartProcess deletes the temporary lineup record only when this is
	/// JumpType.forward, so returning to the window by another jump keeps an unsaved lineup.
	/// </summary>
	public static WindowActor.JumpType s_JumpType { get { return EnterJumpType; } set { EnterJumpType = value; } }
	/// <summary>
	/// Set when the ruins battle this lineup was chosen for has paid off.
	/// </summary>
	[System.NonSerialized]
	public bool isFinish;
	/// <summary>
	/// Builds the per-mode lineup key from accountId and serverId plus a mode suffix. For example,
	/// account 7, server 2 and ruins id 15 give "7.2.ruins_lineup_15". Graves append graveScene,
	/// material raids append the activity templateId, and the tower key has no suffix. Any other
	/// sub-game type yields string.Empty, which SaveSelectedHeros, LoadSelectedHeros and OnCarryPet
	/// each treat as the "no mode lineup" branch.
	/// </summary>
	public static string LineupRecordKey { get {
        string strKey = string.Empty;
        if( GGameLogic.currentSubGameType == ( int )GameType.GAME_TYPE_INSTANCE ) {
            RuinsData ruinsData = DataManager.Instance.mRuins[DataManager.m_sCurRuinsEntry];
            strKey = string.Format( "{0}.{1}.ruins_lineup_" ,PlayerManager.GetInstance().accountId ,PlayerManager.GetInstance().serverId );
            return strKey += ruinsData.ruinsId;
        }

        if( GGameLogic.currentSubGameType == ( int )GameType.GAME_TYPE_GRAVE ) {
            strKey = string.Format( "{0}.{1}.grave_lineup_" ,PlayerManager.GetInstance().accountId ,PlayerManager.GetInstance().serverId );
            return strKey += GraveManager.Instance._data.graveScene;
        }

        if( GGameLogic.currentSubGameType == (int)GameType.GAME_TYPE_MATERIAL_RAID ) {
			strKey = string.Format( "{0}.{1}.material_lineup_" ,PlayerManager.GetInstance().accountId ,PlayerManager.GetInstance().serverId );
			return strKey += ActivityManager.Instance.data.templateId;
		}
		
        if( GGameLogic.currentSubGameType == (int)GameType.GAME_TYPE_TOWER_RAID) {
            strKey = string.Format("{0}.{1}.tower_lineup",PlayerManager.GetInstance().accountId ,PlayerManager.GetInstance().serverId);
            return strKey;
        }
                    
        return strKey;
    } }
	
	/// <summary>
	/// These keys share the accountId.serverId prefix, so records of different accounts or servers
	/// kept in one RecordSet do not collide.
	/// </summary>
	static public string MaxFightRecord { get { return string.Format ("{0}.{1}.PlayerManager.FightMax", PlayerManager.GetInstance ().accountId , PlayerManager.GetInstance ().serverId); } }
	static public string TempLineupRecord { get { return string.Format ("{0}.{1}.TempHeroList", PlayerManager.GetInstance ().accountId , PlayerManager.GetInstance ().serverId); } }
	static public string BattleMaxFightPower { get { return string.Format ("{0}.{1}.MaxFight", PlayerManager.GetInstance ().accountId , PlayerManager.GetInstance ().serverId); } }
	public static string BattlePetRecord { get {
			return string.Format ("{0}.{1}.BattlePet", PlayerManager.GetInstance ().accountId, PlayerManager.GetInstance ().serverId);
		} }
	override public string layoutPath {
		get {
			return WindowName;
		}
	}
    public GridSupport m_Grid;
    public UILabel m_FarWarriorStat;
    public UILabel m_AssistantStat;
    public UILabel m_NearWarriorStat;
	public UILabel m_TankStat;
    public UILabel m_FightNum;
    public UILabel m_FightMaxNum;
    public Transform m_RuinsTimeRoot;
    public UILabel mTxtRestTime;
    public bool m_bNetworkDone;
    public ButtonAgent m_FightButton;
    public ButtonAgent m_ChangeEquipBtn;
    public ButtonAgent m_Pet;
    public ButtonAgent m_SaveBtn;
    /// <summary>
    /// Three link colours indexed by FettersInfo.bitMask, which GetNewColor sets to 0, 1 or 2.
    /// FettersColor falls back to index 2 for an unknown key.
    /// </summary>
    private Color[] m_FetterColors = { new Color( 1f ,13f / 255f ,98f / 255f ) ,new Color( 1f ,64f / 255f ,224f / 255f ) ,new Color( 0.30701f ,228f / 255f ,1f ) };
	
    /// <summary>
    /// Stays -1 until InitArtifactInfo runs, which happens only when the pet button is shown. While
    /// it is -1, OnGainedFocus skips refreshing the pet sprite.
    /// </summary>
    int mNowFightPetID = -1;                 //判断玩家是否选择了新的宠物
    /// <summary>
    /// The force counter steps once every m_ForceFixTime seconds. UpdateDeltaForce sizes each step
    /// so the whole gap closes in about m_ForceMaxTime seconds, which with the defaults is about 10
    /// steps.
    /// </summary>
    public float m_ForceFixTime = 0.4f;
    public float m_ForceMaxTime = 4f;
    [SerializeField]
    private float m_FetterPeroid = 1.5f;
    private float m_FetterTimer = 1f;
	
    /// <summary>
    /// m_ShowedForce is the number on the label and m_BestForce is the force computed from the bag
    /// and the carried pet. Update starts CloseToForce whenever they differ.
    /// </summary>
    MyInt m_ShowedForce;
    MyInt m_BestForce;
    /// <summary>
    /// Size of one counter step, always at least 1 once it has been computed.
    /// </summary>
    int m_DeltaForce;
    int m_iNowFightPetID;
    /// <summary>
    /// Highest team force seen so far. StartProcess seeds it from the BattleMaxFightPower record or
    /// the player's Force, whichever is larger, and UpdateDeltaForce raises it.
    /// </summary>
    MyInt m_MaxFight;
    /// <summary>
    /// Stays false until StartProcess has loaded the lineup, so the force-change sound in
    /// UpdateChosenStat does not play during the initial load.
    /// </summary>
    bool m_ForceDirty;
    /// <summary>
    /// Snapshot of LineupRecordKey taken at startup. An empty value switches saving, loading and
    /// the pet window mode to their no-key branches.
    /// </summary>
    string m_sCopyHeroKey;
    SociatyMachineBeast m_MachineBeast;
    
    public static ArtifactChooseWindow.ArtifactChoseType ChooseType;                      //选择宠物窗口类型
	
    /// <summary>
    /// Guard that keeps Update from starting a second CloseToForce while one is running. It is set
    /// at the coroutine's start and cleared after the counter reaches the target.
    /// </summary>
    bool m_OnlyForceRaise;
	/// <summary>
	/// Heroes in the order the player chose them, trimmed to the newest four by
	/// AddFinalSelectedHero. This list is what SaveSelectedHeros and OnChangeEquipClick write out.
	/// </summary>
	List<int> m_SelectedHeroIds = new List<int>();
    Dictionary<int,LineupSlot> m_AllHeroSlots = new Dictionary<int ,LineupSlot>();
    /// <summary>
    /// FIFO of hero ids that still need a model. SelectHero appends to it and OnPopHeroProcess
    /// empties it on the next Update.
    /// </summary>
    LinkedList<int> m_SpawnHeroIds = new LinkedList<int>();
    /// <summary>
    /// Model per hero id. A deselected hero's model stays here until its exit move finishes and
    /// OnModelShowOver removes it.
    /// </summary>
    Dictionary<int, ChooseHeroModel> m_HeroModels = new Dictionary<int, ChooseHeroModel>();
    /// <summary>
    /// Fetters keyed by FettersKey, so each unordered hero pair has at most one entry.
    /// </summary>
    Dictionary<int, FettersInfo> m_Fetters = new Dictionary<int ,FettersInfo>();
    /// <summary>
    /// The link tween now playing and its fetter key. SelectHero refuses deselection while the
    /// tween is set, and TryRemoveHeroFetters interrupts and clears it.
    /// </summary>
    TweenCtrl m_FetterModelTween;
    int m_FetterModelKey;
    /// <summary>
    /// Set when the bag changes. The next OnPopHeroProcess then calls RepositionModel once, however
    /// many heroes changed.
    /// </summary>
    bool m_ArrangeHeroModel;
    bool m_ShowFetters;
    /// <summary>
    /// Bit 1 marks colour 0 as in use and bit 2 marks colour 1. Colour 2 is shared and never takes
    /// a bit.
    /// </summary>
    int m_FetterBitMask;
    string m_sDefaultFightBtnTitle;
    
    /// <summary>
    /// Which bag message OnArrangeBagOption showed (61 or 62) and how many 8-slot pages it offered
    /// to buy. OnArrangeBagOptionResult reads both.
    /// </summary>
    int m_iBuyQuestMsgId = 0;
	int m_iBuyBagNum = 0;
	
	/// <summary>
	/// Blocks repeat fight taps while a grave entry request is pending. OnFightConfirm restarts it,
	/// and Update treats reaching zero as a timeout.
	/// </summary>
	public TimeManager.CountDownTimer m_NetworkTimer;
	public UISprite m_SprArtifact;		//英雄携带的器灵头像
	public Transform m_ModelRoot;               //英雄模型ROOT
	public Object m_ModelOriginal;				//模型预制
	
	public static WindowActor.JumpType EnterJumpType;	//	窗口跳转类型

	public Transform m_MP;
	public Transform m_MP0;
	public Transform m_MP1;
	public Transform m_MP2;
	public Transform m_MP3;
    /// <summary>
    /// Indices 0 to 3 are the four lineup spots. Any other index, including the -1 used for new
    /// spawns and the -1 that RepositionModel passes for heroes no longer in the bag, returns the
    /// off-lineup point m_MP.
    /// </summary>
    public Transform GetModelPosition( int nPosIndex )
    {
        switch( nPosIndex ) {
            case 0:
                return m_MP0;
            case 1:
                return m_MP1;
            case 2:
                return m_MP2;
            case 3:
                return m_MP3;
            default:
                return m_MP;
        }
    }
    
    /// <summary>
    /// Refreshes the job counters against their display caps and shows the current displayed force.
    /// It then recomputes the target force and the step size and updates the better-equipment tip.
    /// </summary>
    public void UpdateChosenStat()
    {
		int TankCount, NearWarriorCount, FarWarriorCount, SupportCount;
		HeroManager.GetInstance().CountChoseHero( out TankCount, out NearWarriorCount, out FarWarriorCount, out SupportCount );
		m_TankStat.text = TankCount +  "/1";
        m_NearWarriorStat.text = NearWarriorCount + "/4";
        m_AssistantStat.text = SupportCount + "/4";
        m_FarWarriorStat.text = FarWarriorCount + "/4";
        m_FightNum.text = m_ShowedForce.ToString();

        // The target force counts the bag and the carried pet together. Update animates
        // m_ShowedForce toward this value rather than jumping to it.
        m_BestForce = ( MyInt )HeroToolkit.TheHeroTeamForce( HeroManager.GetInstance().bag ,PetManager.GetInstance().CarriedHeroPetID ,true );
        UpdateDeltaForce();
		CheckBetterEquip();
        // The sound plays only after startup (m_ForceDirty), only when the number is about to
        // change, and only when sound 213 is not already playing, so rapid toggles do not stack
        // it.
        if( m_ForceDirty && m_ShowedForce != m_BestForce && SEToolkit.FindAudioSrc( 213 ) == null )
			AudioSystem.Instance.play( 213,null,AudioSystem.SwitchType.Fade,null );
	}
	
	/// <summary>
	/// A successful purchase (status 0) moves on to the fight check. Any other status leaves the
	/// flow where it is.
	/// </summary>
	private void OnBuyBagSlotRet( int status , object kvalue ) 
	{
		if( status == 0 ) 
		{
			CheckMoreHeroChoose();
		}
	}
	
	/// <summary>
	/// On result 1, message 61 is followed by message 28, while message 62 buys the offered pages
	/// when there are any. Any other result skips the purchase and continues to the fight check.
	/// The handler always returns true.
	/// </summary>
	private bool OnArrangeBagOptionResult( int result ) {
		if( result == 1 ) {
			if( m_iBuyQuestMsgId == 61 ) {
				MsgCenter.ShowMessage( 28 );
			}else if( m_iBuyBagNum > 0 ) {
                GoodsManager.Instance.BuySpecialGoods(1, m_iBuyBagNum, OnBuyBagSlotRet);
			}
		}
		else {
			CheckMoreHeroChoose();
		}
		return true;
	}
	
	/// <summary>
	/// Tries a one-key decompose of equipment not worn by heroes first. Only when that is refused
	/// does it offer to buy enough bag pages to round the free space up to whole pages.
	/// </summary>
	private void OnArrangeBagOption(  ) 
	{
		OneKeyDecomposeFilter filter = new OneKeyDecomposeFilter( false );			//筛选掉英雄已经装备
		List<BagData.Item> items = BagData.Instance.FindEquipments(filter);
		if( BatchDecompose.DecomposeProcess.GetOnekeyDecompose( items , 5 ) ) {		//进行分解
			m_iBuyQuestMsgId = 61;
		}
		else {			//不满一页补齐一页
			m_iBuyQuestMsgId = 62;
			
			// Example: capacity 30 and SlotInit 20 give 11 free slots. 11/8 is 1 with remainder 3,
			// so 2 pages are offered, and buyBagNum becomes 16 because << 3 multiplies by 8 slots
			// per page.
			int free_grid_num = BagData.Instance.capacity - PlayerManager.GetInstance().SlotInit + 1;
			int buy_page_num = (free_grid_num/8);
			if( (free_grid_num%8) != 0 )
				buy_page_num ++;
			m_iBuyBagNum = buy_page_num;
			Goods goods = GoodsManager.Instance.FindGoods(1,true);
        	UIParamsPool.instance.Declare("costDiam" ,goods.GetPrice( m_iBuyBagNum ).golden);
        	UIParamsPool.instance.Declare("buyBagNum" ,m_iBuyBagNum << 3);
		}
			
		MsgCenter.ShowMessage( m_iBuyQuestMsgId , OnArrangeBagOptionResult );
	}
	
	/// <summary>
	/// With fewer than four heroes chosen and at least one unchosen hero that CanSelectHero
	/// accepts, the player is asked with message 17, and the answer goes to OnFightConfirm.
	/// Otherwise the fight is confirmed directly as result 1. CanSelectHero also overwrites the
	/// errorType parameter while this scan runs.
	/// </summary>
	void CheckMoreHeroChoose() 
	{
		if(HeroManager.GetInstance().bag.Count < 4)
		{
			bool bNewHeroFoundInSpawn = false; 
            foreach( int actId in HeroManager.GetInstance().heroDict.Keys ) {
                if ( HeroManager.GetInstance().bag.Contains( actId ) ) {
					continue;
				}
				if( CanSelectHero( actId ) ) {
					bNewHeroFoundInSpawn = true;
					break;
				}
			}
			if( bNewHeroFoundInSpawn ) {
				MsgCenter.ShowMessage( 17 ,OnFightConfirm );
				return;
			}
		}
		OnFightConfirm( 1 );
	}
	
	void OnFightBegin( GameObject go ) 
	{
		if( WindowStatement != WindowActor.WindowStatement.active ) {
			return;
		}
        
		// A pending grave request (timer not ready with time left) swallows taps. Once Update
		// marks the timer ready, the button works again.
		if( !m_NetworkTimer.ready && m_NetworkTimer.leftTime > 0f )
		{
			return;
		}
		if( HeroManager.GetInstance().bag.Count <= 0 ) { 
			MsgCenter.ShowMessage( 8 );
			return;
		}
		
		CheckMoreHeroChoose();
	}
	
    /// <summary>
    /// Results 1 and 3 both proceed. The lineup is saved first so the record matches what enters
    /// battle. Grave fights wait for SCEnterGrave before JumpToFight, and every other mode calls
    /// JumpToFight at once with status 0. The method returns true on every path.
    /// </summary>
    bool OnFightConfirm( int result ) 
	{
        if( result == 1 || result == 3 ) {
			m_bNetworkDone = true;
            SaveSelectedHeros();
			
			if(GGameLogic.currentSubGameType == (int)GameType.GAME_TYPE_GRAVE)
			{
				CSEnterGrave PBmsg = PacketDistributed.CreatePacket( MessageID.CSEnterGrave ) as CSEnterGrave;
				PBmsg.graveID = GraveManager.Instance._data.graveScene;
	            SociatyManager.Instance.SendMessage( PBmsg ,MessageID.SCEnterGrave ,JumpToFight  );
	            
	            // Restarting the timer and clearing ready both blocks further taps and arms the
	            // timeout check in Update.
	            m_NetworkTimer.ResetTime(m_NetworkTimer.allTime);
	            m_NetworkTimer.ready = false;
			}
            else 	//单机进战斗
				JumpToFight(0 , null);
        }
		return true;
    }
	
    /// <summary>
    /// Battle starts only when the status is 0 and GraveManager.StartFight returns true. The
    /// non-grave path passes status 0, so it then depends on StartFight alone.
    /// </summary>
    private void JumpToFight(int status,object param)
	{
		if(status == 0 && GraveManager.Instance.StartFight())
		{
			GGameLogic.reqEnterBattle();
		}
	}

    void OnChangeEquipClick( GameObject go ) 
	{
        // The unsaved lineup goes into the temporary record as e.g. "3,8,12|5" so that
        // LoadSelectedHeros restores it when the equipment window returns here. StartProcess only
        // deletes it when the window is entered forward.
        string lineup = MainToolkit.ArrayToString( m_SelectedHeroIds.ToArray() ,',' );
		//宠物ID在依附英雄阵容记录后
        lineup += "|" + PetManager.GetInstance().CarriedHeroPetID;
        RecordManager.Instance.RecordSet.SetString( TempLineupRecord ,lineup );
        HeroListWindow.SetFightHeroFilter();
		//跳转
        WindowActor.windowStack.JumpToWindow( "HeroListWindow" ,WindowActor.JumpType.forward ,null ,null );
    }
	
    /// <summary>
    /// With the save button shown, an empty lineup is refused with message 56. SaveSelectedHeros
    /// also calls this with the button hidden; the lineup is then written as LINEUP_COPY without
    /// the check and without navigating back.
    /// </summary>
    void OnSaveBtnClick( GameObject go ) {
		if( (m_SelectedHeroIds.Count == 0 && m_SaveBtn.gameObject.activeSelf) )
        {
			MsgCenter.ShowMessage(56);
			return;
		}
        // Clearing the temporary record first keeps a later LoadSelectedHeros from preferring the
        // stale unsaved lineup over the one just stored.
        RecordManager.Instance.RecordSet.DeleteKey( TempLineupRecord );

        ChooseType = ArtifactChooseWindow.ArtifactChoseType.none;
        HeroToolkit.SetLineup( m_SelectedHeroIds, PetManager.GetInstance().CarriedHeroPetID,LineupType.LINEUP_COPY );
		
		if( m_SaveBtn.gameObject.activeSelf )
		{
			//跳转
			WindowActor.windowStack.JumpToWindow( null, WindowActor.JumpType.forback ,null ,null );
		}
    }

    protected override void Start() 
	{
        // The default title is cached before any coroutine runs because UpdateFightBtnState may
        // replace the text and needs the original to restore it.
        m_sDefaultFightBtnTitle = m_FightButton.text;
        StartCoroutine( StartProcess() );
    }
	
    IEnumerator StartProcess() 
	{
        // Copy mode shows Save instead of Fight only in single-game mode. In any other mode
        // ChooseType is reset to none and both buttons keep their current state.
        if( ChooseType == ArtifactChooseWindow.ArtifactChoseType.Copy ) {
            if( GGameLogic.currentSubGameType == ( int )GameType.GAME_TYPE_SINGLE ) {
                m_FightButton.gameObject.SetActive( false );
                m_SaveBtn.gameObject.SetActive( true );
            }else {
                ChooseType = ArtifactChooseWindow.ArtifactChoseType.none;
            }
        } else {
			m_FightButton.gameObject.SetActive( true );
			m_SaveBtn.gameObject.SetActive( false );
		}
		
		if( GGameLogic.currentSubGameType == ( int )GameType.GAME_TYPE_GRAVE ) {
			// Both callbacks fire on a daily cycle: one 600 seconds before graveAppearTime,
			// converted to hours, and one at graveAppearTime. For example, 72000 s gives about
			// 19.83 h and 20 h. OnDestroy unregisters both by the same names.
			TimeManager.Instance.RegistAffairs( "chw.graveReset.start" ,UpdateFightBtnState ,TimeCycle.day ,( GraveManager.Instance.graveAppearTime - 600f ) / 3600f ,true );
			TimeManager.Instance.RegistAffairs( "chw.graveReset.end" ,UpdateFightBtnState ,TimeCycle.day ,GraveManager.Instance.graveAppearTime / 3600f ,true );
			UpdateFightBtnState();
        }

        if( EnterJumpType == WindowActor.JumpType.forward ) {
            RecordManager.Instance.RecordSet.DeleteKey( TempLineupRecord );
        }

        // If the gang is not loaded yet, the machine-beast hookup waits for the load event.
        // Otherwise it happens now.
        if( SociatyManager.Instance._myGang == null ) {
            SociatyManager.Instance.AddEventListener( SociatyLoadGangEvent ,GangEvent.load_my_gang );
        }else {
            AddMachineBeastInitCallBack();
        }
		
		int maxFight = RecordManager.Instance.RecordSet.GetInt( BattleMaxFightPower , 0 );
		m_MaxFight = (MyInt)Mathf.Max( maxFight , PlayerManager.GetInstance().Force);
		m_FightMaxNum.text = m_MaxFight.ToString();
		
		base.Start();
		
		// Only the hidden template is deactivated. OnPopHeroProcess activates each copy made from
		// it.
		GameObject temp = m_ModelOriginal as GameObject;
		if(temp)
		{
			temp.SetActive( false );
		}
		temp = null;
		
		m_SprArtifact.visible = true;
		m_sCopyHeroKey = LineupRecordKey;

        //新手英雄选择
        int[] aNewbie = null;
		// Outside single-game mode the newbie support heroes are prepared (arena passes false) and
		// their ids go to LoadSelectedHeros. The pet button then also requires
		// mbNoCanEquipSupportHero to be false. In every mode it needs the 32768u function flag and
		// at least one pet.
		if( GGameLogic.currentSubGameType != ( int )GameType.GAME_TYPE_SINGLE ) {
            aNewbie = HeroManager.GetInstance().InitSupportHero(DataManager.Instance.mGlobalValue.newbieSupportId, !( GGameLogic.currentSubGameType == ( int )GameType.GAME_TYPE_ARENA ) );
			m_Pet.gameObject.SetActive( PlayerManager.GetInstance().HasAnyFunc( 32768u ) && !HeroManager.GetInstance().mbNoCanEquipSupportHero && PetManager.GetInstance().petList.Count > 0);
		}
		else
			m_Pet.gameObject.SetActive( PlayerManager.GetInstance().HasAnyFunc( 32768u ) && PetManager.GetInstance().petList.Count > 0);
		InitHeros();
		// Click handlers are attached only after this frame, so taps before then do nothing.
		yield return null;
		
		m_FightButton.onClick = OnFightBegin;
		m_ChangeEquipBtn.onClick = OnChangeEquipClick;
		m_SaveBtn.onClick = OnSaveBtnClick;
		
		LoadSelectedHeros( aNewbie );
		
		// Must follow LoadSelectedHeros, which fills m_iNowFightPetID from the parsed lineup. An
		// id of 0 or an unknown id falls back to the first pet.
		LoadSelectedPet( m_iNowFightPetID );
		
		//如果有携带神兵的英雄,设置和加载相应的神兵头像
		if(m_Pet.gameObject.activeSelf)
		{
			m_Pet.onClick = OnCarryPet;
			InitArtifactInfo();
		}
		yield return null;
		
        // From here on, force changes may play the counter sound in UpdateChosenStat.
        m_ForceDirty = true;
		
		// Ruins entry is refused when the gang record's account is 0 (the entry is removed) or
		// when the ruins creator is no longer a gang member (the entry is flagged for erase).
		// Either case sets m_bNetworkDone, which stops the countdown in Update. Otherwise the
		// countdown row is shown.
		if( GGameLogic.currentSubGameType == ( int )GameType.GAME_TYPE_INSTANCE ) {
            RuinsData data = DataManager.Instance.mRuins[DataManager.m_sCurRuinsEntry];
            if (SociatyManager.Instance.mGangRecord.account == 0)
            {
                m_bNetworkDone = true;
                DataManager.Instance.mRuins.Remove(DataManager.m_sCurRuinsEntry);
                MsgCenter.ShowMessage(160, onQuitConfirm);
            }
            else if (SociatyManager.Instance._myGang.FindMember((int)data.creator) == null)
            {
                m_bNetworkDone = true;
                data.m_bErase = true;
                MsgCenter.ShowMessage(161, onQuitConfirm);
            }
            else
            {
                m_RuinsTimeRoot.gameObject.SetActive(true);
            }
        }
        SociatyManager.Instance.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
    }
	
	/// <summary>
	/// Runs when the window regains focus, for example after the equipment or pet window. It
	/// refreshes stats and model equipment, and updates the pet sprite and plays sound 250 only
	/// when the carried pet changed and still exists.
	/// </summary>
	protected void OnGainedFocus()
	{
		UpdateChosenStat();
		foreach(ChooseHeroModel model in m_HeroModels.Values )
			model.UpdateEquipment();
		
		if(mNowFightPetID != -1 && mNowFightPetID != PetManager.GetInstance().CarriedHeroPetID)
		{
			PetData data = PetManager.GetInstance().FindPet(PetManager.GetInstance().CarriedHeroPetID);
			if(data != null)
			{
				AudioSystem.Instance.play( 250 ,null,AudioSystem.SwitchType.Fade,null );
				GHelper.setSprite(m_SprArtifact,data.uiFashionId);
				mNowFightPetID = PetManager.GetInstance().CarriedHeroPetID;
			}
		}
	}
	
    protected override void OnDisable() 
	{
        base.OnDisable();
        // Snapping the shown force to the target means the counter does not resume a half-finished
        // count when the window is shown again.
        m_ShowedForce = m_BestForce;
        m_FightNum.text = m_ShowedForce.ToString();
    }
	
    /// <summary>
    /// Undoes startup's registrations: the two grave time affairs, the better-equipment tip, both
    /// gang listeners and the machine-beast handler.
    /// </summary>
    protected override void OnDestroy() 
	{
		TimeManager.Instance.UnRegistAffairs("chw.graveReset.start");
		TimeManager.Instance.UnRegistAffairs("chw.graveReset.end");
        m_AllHeroSlots.Clear();
        m_HeroModels.Clear();
        TipManager.RemoveTip("Hero.BetterEquip");
        base.OnDestroy();
		m_Grid = null;
        m_ModelOriginal = null;
        if( SociatyManager.Instance != null ) {
            SociatyManager.Instance.RemoveEventListener( SociatyLoadGangEvent ,GangEvent.load_my_gang );
            SociatyManager.Instance.RemoveEventListener( SociatyMemberQuitEvent ,GangEvent.quit_member );
        }
        if( m_MachineBeast != null ) {
            m_MachineBeast.DataChange -= DataChange;
        }
    }
	
	/// <summary>
	/// Creates one toggle slot per non-support hero, all unchecked, and registers it by hero id. It
	/// then sorts the grid with the guide order while a guide runs. Any exception is logged and
	/// ends the loop.
	/// </summary>
	void InitHeros() 
	{
		try 
		{
	        foreach(ActorData data in HeroManager.GetInstance().heroDict.Values) {
				if(HeroManager.GetInstance().IsSupportHero(data.id))
					continue; 
				
	            // Item names look like "A9#Tank": hero id and job name. GuideCompare matches on
	            // these exact names.
	            string key = "A"+data.id+"#"+data.job;
	            GridItem item = m_Grid.AddItem(key);
				LineupSlot slot= item.GetComponent<LineupSlot>();
				slot.mManager = this;
                slot.m_GroupFrame.isChecked = false;
				slot.m_GroupFrame.name = "Toggle_false";
				slot.g_sHeroData = data;
	            m_AllHeroSlots.Add(data.id,slot);
	        }
			
			UpdateChosenStat();
			
			if ( GuideSystem.Instance.isGuiding() ) {
				m_Grid.Reposition( false, new GuideCompare(),true ,false );
            }
			else {
				m_Grid.Reposition( false , new GridSupport.DefaultCompare() ,true ,false );
            }
		}catch ( System.Exception e ) {
			LogManager.GetInstance().LogException( "初始化英雄错误." ,e ,LogManager.ModuleFilter.Default ,null );
		}
	}
	
	/// <summary>
	/// Returns true only when the bag actually changed. Passing updateUI false skips the stats
	/// refresh so batch loads can refresh once at the end. The slot toggle is always synced to the
	/// final state, so a refused selection unchecks its slot again.
	/// </summary>
	public bool SelectHero( ActorData heroData , bool bIsSelect , bool updateUI = true) {
		if( heroData == null ) {
			return false;
		}
		// A hero whose model is still in m_HeroModels, including one whose exit move has not
		// finished, cannot be reselected yet.
		if( bIsSelect && m_HeroModels.ContainsKey( heroData.id ) ) {
			return false;
		}
		// Deselection waits until the link tween finishes, so the tween never points at a model
		// being removed.
		if( !bIsSelect && m_ShowFetters && m_FetterModelTween != null ) {
            return false;
        }
		bool bUpdateUI = false;
		bool bSelected = HeroManager.GetInstance().bag.Contains( heroData.id );
		// XOR is true only when the requested state differs from the current bag membership.
		// Requests that change nothing fall through to the toggle sync.
		if( bSelected ^ bIsSelect ) {
			if( bIsSelect ) {
                if( CanSelectHero( heroData.id ) ) {
				    if( HeroManager.GetInstance().GetUnlockedActor( heroData.id ) != null ) {
				        AddFinalSelectedHero( heroData.id );
				    }
		            HeroManager.GetInstance().bag.Add( heroData.id );
                    if( !m_SpawnHeroIds.Contains( heroData.id ) ) {
                        m_SpawnHeroIds.AddLast( heroData.id );
                    }
                    TryMarkHeroFetters();
				    // The bag is kept in job order, so the model spot indices that RepositionModel
				    // assigns follow job order rather than the order of picking.
				    MainToolkit.SortHeroListByJob( HeroManager.GetInstance().bag );
				    bSelected = true;
				    bUpdateUI = true;
                }
			}
			else {
				if( !HeroManager.GetInstance().IsSupportHero( heroData.id ) ) {
					m_SelectedHeroIds.Remove( heroData.id );	//从出征次序缓存中移除自主选择的英雄
				}
				HeroManager.GetInstance().bag.Remove( heroData.id );
                m_SpawnHeroIds.Remove( heroData.id );
				// The model stays until RepositionModel sends it to m_MP and OnModelShowOver
				// destroys it.
				m_ArrangeHeroModel = true;
                TryRemoveHeroFetters( heroData.id );
				bSelected = false;
				bUpdateUI = true;
			}
		}
		if( updateUI ) {
			if( bUpdateUI ) {
				UpdateChosenStat();
			}
		}
		
		LineupSlot slot;
		if( m_AllHeroSlots.TryGetValue( heroData.id ,out slot ) && slot.m_GroupFrame.isChecked ^ bSelected ) {
			slot.m_GroupFrame.isChecked = bSelected;
		}

		return bUpdateUI;
    }

    //判断是否能够挑选某个英雄
    public bool CanSelectHero( int actId ) {
		//死亡的英雄不允许选择
		if(SkyPath.CheckHeroLife(actId) == false)
		{
            UIParamsPool.instance.Declare( "errorType" ,"dead" );
            return false;
        }
        if( HeroManager.GetInstance().bag.Count >= 4 ) {
            UIParamsPool.instance.Declare( "errorType" ,"full" );
			return false;
        }
        if( !HeroManager.GetInstance().CanSelectHero( actId ) ) {
            UIParamsPool.instance.Declare( "errorType" ,"fullJob" );
            return false;
        }
        UIParamsPool.instance.NotDeclare( "errorType" );
        return true;
    }
	
	protected override bool OnWindowEvent(WindowActor.WindowEvent cEvt)
	{
		switch(cEvt)
		{
		case WindowActor.WindowEvent.onGainedFocus:
            OnGainedFocus();
			break;
		case WindowActor.WindowEvent.onLostFocus:
            // Losing focus keeps this window's trace in the stack sequence. The handler returns
            // true for every event.
            WindowActor.windowStack.KeepLastWinTraceInSequence(WindowName);
            break;
		case WindowActor.WindowEvent.onDestroy:
			break;
		}
		
		return true;
	}

	/// <summary>
	/// Drops the unsaved lineup and resets ChooseType on close. For ruins it also sends payoff code
	/// 2 and switches the mode to single game. Returns true.
	/// </summary>
	protected override bool OnCloseThisClick()
	{
        RecordManager.Instance.RecordSet.DeleteKey( TempLineupRecord );
		if(GGameLogic.currentSubGameType == (int)GameType.GAME_TYPE_INSTANCE)
		{
			RuinsData data = DataManager.Instance.mRuins[DataManager.m_sCurRuinsEntry];
			data.SendRunisPayOff(2); 
			// The area is left unfought: the next battle is no ruins fight.
			GGameLogic.currentSubGameType = (int)GameType.GAME_TYPE_SINGLE;
			GGameLogic.fightType = 0;
		}
		// The guild nest's or the tower's fight is left unfought: the next battle is neither's.
		else if(GGameLogic.curGameState == 327680 || GGameLogic.curGameState == 4609)
			GGameLogic.curGameState = 0;
        ChooseType = ArtifactChooseWindow.ArtifactChoseType.none;

        return true;
    }
	
	/// <summary>
	/// Writes the newest four chosen ids plus the pet, e.g. [1,3,8,12,20] with pet 5 gives
	/// "3,8,12,20|5". With no mode key it falls back to OnSaveBtnClick, which stores the lineup as
	/// LINEUP_COPY instead.
	/// </summary>
	void SaveSelectedHeros() 
	{
        if( !string.IsNullOrEmpty( m_sCopyHeroKey) ) {
            string lineup = string.Empty;
            bool bFirst = true;
            for( int i = Mathf.Max( 0 ,m_SelectedHeroIds.Count - 4 ) ; i < m_SelectedHeroIds.Count ; i++ ) {
                if ( !bFirst ) {
                    lineup += ",";
                }
                bFirst = false;
                lineup += m_SelectedHeroIds[i];
            }
            lineup += "|" + PetManager.GetInstance().CarriedHeroPetID;
            RecordManager.Instance.RecordSet.SetString( m_sCopyHeroKey ,lineup );
            Debug.Log( "Debug:Save Copy Lineup: " + lineup );
        }else {
            OnSaveBtnClick( null );
        }
    }
	
	/// <summary>
	/// Stores only the carried pet id, as a string, under the account and server pet key.
	/// </summary>
	public static void SaveSelectedPet()
	{
        RecordManager.Instance.RecordSet.SetString( BattlePetRecord ,PetManager.GetInstance().CarriedHeroPetID.ToString() );
	}
	
	/// <summary>
	/// Moves the hero to the end of the pick order and drops the oldest while more than four
	/// remain. For example, [1,2,3,4] plus 2 gives [1,3,4,2], and then plus 5 gives [3,4,2,5].
	/// </summary>
	void AddFinalSelectedHero(int actId)
	{
		if ( HeroManager.GetInstance().GetUnlockedActor(actId) != null )
		{
			{
				m_SelectedHeroIds.Remove( actId );			//该英雄如果已存在先消除
				m_SelectedHeroIds.Add( actId );
				while( m_SelectedHeroIds.Count > 4 ) {	//最多记录4个出战英雄
					m_SelectedHeroIds.RemoveAt( 0 );
				}
			}
		}
	}
	
	/// <summary>
	/// Sorts the array in place with pairwise swaps, keeping the front candidate in idx1 and data1
	/// after each swap. Locked heroes (null data) move behind unlocked ones. Entries whose job
	/// fails HasSupportJob come before those whose job passes it. Within a group, tanks come first
	/// and then higher hero force.
	/// </summary>
	void SortDefaultSelect(int[] aSelectIds)
	{
		for ( int i = 0; i < aSelectIds.Length - 1; i++ )
		{
			int idx1 = aSelectIds[i];
			ActorData data1 = HeroManager.GetInstance().GetUnlockedActor( idx1 );
			for ( int j = i + 1; j < aSelectIds.Length; j++ )
			{
				int idx2 = aSelectIds[j];
				ActorData data2 = HeroManager.GetInstance().GetUnlockedActor( idx2 );
				bool swap = false;
				if ( data1 == null ) {
					swap = true;
				}else {
					if (data2 == null)
					{
                        continue;
					}
                    bool b1 = HeroManager.GetInstance().HasSupportJob( data1.job );
                    bool b2 = HeroManager.GetInstance().HasSupportJob( data2.job );
                    if (b1 ^ b2) {
					    if (b2)
					    {
						    swap = true;
					    }
					}else {
					    if (data1.job == JobType.Tank && data2.job != JobType.Tank) {
						    continue;
					    }
					    if (data1.job != JobType.Tank && data2.job == JobType.Tank)
					    {
						    swap = true;
					    }else if (HeroToolkit.TheHeroForce(data1) < HeroToolkit.TheHeroForce(data2) ) {
							swap = true;
					    }
					}
				}
				if( swap ) {
					aSelectIds[i] = idx2;
					aSelectIds[j] = idx1;
					idx1 = idx2;
					data1 = data2;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the bag and selects the newbie support ids first, counting how many were added. It
	/// then loads one lineup source, in priority order: the temporary record, HeroManager's fight
	/// list when there is no mode key, or the mode record. Heroes are then selected until four are
	/// in the bag.
	/// </summary>
	void LoadSelectedHeros(int[] aSelectIds) 
	{
		string tmpStr = RecordManager.Instance.RecordSet.GetString( m_sCopyHeroKey , string.Empty );
        bool bLineupLoaded = false;
        int[] idArray; 
		int bHaveNewbieSupporter = 0;
		HeroManager.GetInstance().bag.Clear();
		if( aSelectIds != null ) {
            for( int i = 0; i < aSelectIds.Length; i++ ) {
                // A zero id ends the newbie list, so later entries are ignored.
                if ( aSelectIds[i] == 0 ) {
                    break;
                }
                if( SelectHero( HeroManager.GetInstance().GetFightHero( aSelectIds[i] ), true, false ) ) {
					bHaveNewbieSupporter ++;
				}
            }
		}
		
        string specialLineup = RecordManager.Instance.RecordSet.GetString(TempLineupRecord , string.Empty);
        // The temporary record wins because OnChangeEquipClick writes it on the way to the
        // equipment window, and the player expects the same unsaved lineup on return.
        if ( !string.IsNullOrEmpty(specialLineup) ) {
            bLineupLoaded = MainToolkit.ParseLineup( specialLineup ,out idArray ,out m_iNowFightPetID);
		}
		else if ( string.IsNullOrEmpty( m_sCopyHeroKey ) ) {
			idArray = HeroManager.GetInstance().m_FightHeroId.ToArray();	//章节副本无阵容 才会强制读取
		 	m_iNowFightPetID = PlayerManager.GetInstance().m_BattlePetId;
            bLineupLoaded = true;
		}
		else {
			bLineupLoaded = MainToolkit.ParseLineup( tmpStr ,out idArray ,out m_iNowFightPetID );
		}
		
		if(bLineupLoaded == true)
		{
			m_SelectedHeroIds.Clear();
			// The Clear also drops any newbie heroes just added to the pick order. The sort below
			// then reorders only idArray, so m_SelectedHeroIds keeps the loaded order.
			m_SelectedHeroIds.AddRange(idArray);
			
			//新手有助学英雄
			if(bHaveNewbieSupporter>0)
				SortDefaultSelect(idArray);
			
            // Both the four-hero cap and CanSelectHero are checked before selecting, so ids that
            // cannot be chosen are skipped instead of ending the loop.
            for( int i = 0; i < idArray.Length; i++ ) {
                if( HeroManager.GetInstance().bag.Count >= 4 ) {
                    break;
                }
                if( CanSelectHero(idArray[i]) ) {
                    SelectHero( HeroManager.GetInstance().GetFightHero( idArray[i] ), true ,false );
                }
            }
		}
		
		MainToolkit.SortHeroListByJob( HeroManager.GetInstance().bag );
		        
		UpdateChosenStat();
		
		CheckBetterEquip();
	}
	
	/// <summary>
	/// Id 0 or an id PetManager cannot find carries the first pet in petList, or 0 when the player
	/// has no pets.
	/// </summary>
	public static void LoadSelectedPet(int nHeroID)
	{
		if( nHeroID == 0 || PetManager.GetInstance().FindPet( nHeroID ) == null ) {
            if( PetManager.GetInstance().petList.Count != 0 ) {
                PetManager.GetInstance().CarriedHeroPetID = PetManager.GetInstance().petList[0].iPetID;
            }else {
                PetManager.GetInstance().CarriedHeroPetID = 0;
			}
		}else
		{
            PetManager.GetInstance().CarriedHeroPetID = nHeroID;
        }
    }
	
    /// <summary>
    /// The step is a fixed fraction of the current gap. For example, shown 1000, target 2000, 0.4
    /// and 4 give a step of 100, so about 10 steps of 0.4 s. The same call records a new highest
    /// force and writes it to BattleMaxFightPower.
    /// </summary>
    void UpdateDeltaForce() 
	{
        if( m_ShowedForce != m_BestForce ) {
            m_DeltaForce = Mathf.Max( 1 ,( int )( Mathf.Abs( ( int )m_ShowedForce - ( int )m_BestForce ) * m_ForceFixTime / m_ForceMaxTime ) );
        }
        if( ( int )m_BestForce > ( int )m_MaxFight ) {
            m_FightMaxNum.text = m_BestForce.ToString();
            m_MaxFight = m_BestForce;
            RecordManager.Instance.RecordSet.SetInt( BattleMaxFightPower ,( int )m_BestForce );		//算是记录最大小队战力
        }
    }

    /// <summary>
    /// Waits 0.3 s and then for effect 1050 on the label to end or stop. It then steps the shown
    /// force toward the target every m_ForceFixTime seconds. If the target changes meanwhile, the
    /// loop follows the new target with the existing step until another UpdateDeltaForce call
    /// resizes it.
    /// </summary>
    IEnumerator CloseToForce() 
	{
        m_OnlyForceRaise = true;
        yield return new WaitForSeconds( 0.3f );
        UpdateDeltaForce();
        Effect eff = EffectManager.Instance.play( 1050 ,null ,m_FightNum.gameObject ,null ,null ,0 );
        while( eff.mState != Effect.StateType.Over && eff.mState != Effect.StateType.Stop ) {
            yield return null;
        }
            
        while( m_ShowedForce != m_BestForce ) {
            yield return new WaitForSeconds( m_ForceFixTime );
            int delta = Mathf.Abs( ( int )m_BestForce - ( int )m_ShowedForce ); 
            // Within one step of the target, the value snaps exactly to it, so the loop always
            // ends.
            if( delta <= m_DeltaForce ) {
                m_ShowedForce = m_BestForce;
            }else {
                m_ShowedForce = ( MyInt )( ( int )m_ShowedForce + ( ( int )m_ShowedForce <= ( int )m_BestForce ? m_DeltaForce : -m_DeltaForce ) );
            }
            m_FightNum.text = m_ShowedForce.ToString();
        }
        yield return null;
        m_OnlyForceRaise = false;
    }
	
	protected override void Update() 
	{
		if( m_ShowedForce != m_BestForce && !m_OnlyForceRaise ) {
            // Started by name and only when no CloseToForce is running, as m_OnlyForceRaise shows.
            StartCoroutine( "CloseToForce" );
        }

        OnPopHeroProcess();
        
        OnFettersProcess();
		if(GGameLogic.currentSubGameType == ( int )GameType.GAME_TYPE_INSTANCE 
			&& !m_bNetworkDone)
		{
			updateRuinsTime();
		}
		// Reaching zero without a reply counts as a timeout: the timer is re-enabled, message 22
		// is shown and the SCEnterGrave callback is dropped through MainToolkit.m_MsgTransact.
		if(!m_NetworkTimer.ready && m_NetworkTimer.curTime == 0f)
		{
			m_NetworkTimer.ready = true;
			MsgCenter.ShowMessage(22);
			MainToolkit.m_MsgTransact.RemoveMsgCallback(MessageID.SCEnterGrave);
		}
	}
	
	/// <summary>
	/// Shows the shared better-equipment tip when any chosen hero has its own "Hero.{id}.Equip"
	/// tip, and clears it otherwise.
	/// </summary>
	void CheckBetterEquip()
	{
		bool show = false;
        for( int i = 0;  i < HeroManager.GetInstance().bag.Count; i++ ) {
			string tipID = string.Format("Hero.{0}.Equip", HeroManager.GetInstance().bag[i]);
			if(TipManager.HasTip(tipID))
			{
				show = true;
				break;
			}
		}
		
		TipManager.SetTip("Hero.BetterEquip",show);
	}

    /// <summary>
    /// Gives each model its spot index among the bag heroes whose models are not being erased, so
    /// the remaining models close gaps. A model whose hero left the bag gets -1 and moves to m_MP,
    /// and OnModelShowOver then removes it.
    /// </summary>
    void RepositionModel() 
	{
        List<int> tmpList = new List<int>( HeroManager.GetInstance().bag );
        for( int i = tmpList.Count - 1; i >= 0; i-- ) {
            int id = tmpList[i];
            if( m_HeroModels.ContainsKey( id ) && m_HeroModels[id].m_bErase ) {
                tmpList.RemoveAt( i );
            }
        }
        List<ChooseHeroModel> lstModel = new List<ChooseHeroModel>( m_HeroModels.Values );
        for( int i = lstModel.Count - 1; i >= 0; i-- ) {
            ChooseHeroModel model = lstModel[i];
            if( !model )
                continue;
            int nIdx = tmpList.IndexOf( model.m_nHeroTID );
            model.Reposition( this , nIdx , OnModelShowOver );
        }
        lstModel.Clear();
    }
	
	/// <summary>
	/// Creates one model named "chose_{id}" per queued id at the spawn point. Ids without fight
	/// hero data are dropped. After the queue is empty it runs a single reposition if anything
	/// changed.
	/// </summary>
	private void OnPopHeroProcess()
    {
        while( m_SpawnHeroIds.Count > 0 ) {
            int id = m_SpawnHeroIds.First.Value;
            m_SpawnHeroIds.RemoveFirst();
            ActorData data = HeroManager.GetInstance().GetFightHero( id );
            if( data == null ) {
                continue;
            }
            GameObject copy = ComponentToolkit.Instantiate( m_ModelRoot ,"chose_" + id ,m_ModelOriginal );
            copy.SetActive( true );
            copy.transform.position = GetModelPosition( -1 ).position;
            ChooseHeroModel cCHMF = copy.GetComponent<ChooseHeroModel>();
            if( cCHMF ) {
                cCHMF.SetHero( id ,null );
                m_HeroModels[id] = cCHMF;
            }
            copy = null;
            cCHMF = null;
            
            m_ArrangeHeroModel = true;
        }
        if( m_ArrangeHeroModel ) {
            m_ArrangeHeroModel = false;
            RepositionModel();
        }
    }

    /// <summary>
    /// Called when a model finishes moving. Only models flagged for erase are unregistered and
    /// destroyed, which frees the hero for reselection.
    /// </summary>
    private void OnModelShowOver( ChooseHeroModel model ) 
	{
        if( model.m_bErase ) {
            int nHeroId = !model ? 0 : model.m_nHeroTID;
            m_HeroModels.Remove( nHeroId );
            Destroy( model.gameObject );
        }
    }
    
    /// <summary>
    /// Releases the entry's colour bit: colour 0 clears bit 1 and colour 1 clears bit 2. Colour 2
    /// maps to bit 4, which GetNewColor never sets, so clearing it has no effect.
    /// </summary>
    void RemoveFetters( int key ) {
        if( m_Fetters.ContainsKey( key ) ) {
            FettersInfo info = m_Fetters[key];
            m_FetterBitMask &= ~( 1 << (info.bitMask & 31) );
            m_Fetters.Remove( key );
            info = null;
        }
    }
    
    /// <summary>
    /// A pair forms a fetter when either hero's fetterBuffs lists a type -2 buff whose fetterWith
    /// is the other hero. The description comes from desc at the buff's index, or from the last
    /// entry when desc is shorter: index 3 with two entries uses desc[1]. Pairs already keyed are
    /// skipped.
    /// </summary>
    bool TryTriggerFetters( HeroStruct left ,HeroStruct right ) {
        int key = FettersKey( left.actId ,right.actId );
        if( m_Fetters.ContainsKey( key ) ) {
            return false;
        }
        int[] fetterBuffArray;
        int[] fetterDescArray;
        Fetters cFetters = left.fetters;
        FettersInfo info = null;
        if( cFetters != null && Strings.ParseArray( cFetters.fetterBuffs ,out fetterBuffArray ) ) {
            for( int i = 0; i < fetterBuffArray.Length; i++ ) {
                TableBuff cBuff = TableManager.GetInstance().GetData<TableBuff>( fetterBuffArray[i] );
                if ( cBuff != null && cBuff.type == -2 && cBuff.fetterWith == right.actId ) {
                    int desc = 0;
                    if ( Strings.ParseArray( cFetters.desc ,out fetterDescArray ) && fetterDescArray.Length > 0 ) {
                        desc = fetterDescArray[Mathf.Min( i ,fetterDescArray.Length - 1 )];
                    }
                    info = new FettersInfo( left.actId ,right.actId ,desc );
                    break;
                }
            }
        }
        // The right hero's match either creates the entry or adds its description to the left
        // hero's entry. This loop does not stop at the first match, so the last matching buff's
        // description stays.
        cFetters = right.fetters;
        if( cFetters != null && Strings.ParseArray( cFetters.fetterBuffs ,out fetterBuffArray ) ) {
            for( int i = 0; i < fetterBuffArray.Length; i++ ) {
                TableBuff cBuff = TableManager.GetInstance().GetData<TableBuff>( fetterBuffArray[i] );
                if ( cBuff != null && cBuff.type == -2 && cBuff.fetterWith == left.actId ) {
                    int desc = 0;
                    if ( Strings.ParseArray( cFetters.desc ,out fetterDescArray ) && fetterDescArray.Length > 0 ) {
                        desc = fetterDescArray[Mathf.Min( i ,fetterDescArray.Length - 1 )];
                    }
                    if ( info == null ) {
                        info = new FettersInfo( right.actId ,left.actId ,desc );
                    }else {
                        info.AddDesc( right.actId ,left.actId ,desc );
                    }
                }
            }
        }
        if ( info != null ) {
            info.m_Trigger = true;
            info.bitMask = GetNewColor();
            m_Fetters[key] = info;
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Hands out colour 0, then colour 1, while they are free. Any further fetter shares colour 2
    /// without reserving it.
    /// </summary>
    int GetNewColor() {
        int color;
        if( ( m_FetterBitMask & 1 ) == 0 ) {
            m_FetterBitMask |= 1;
            color = 0;
        }else if( ( m_FetterBitMask & 2 ) == 0 ) {
            m_FetterBitMask |= 2;
            color = 1;
        }else {
            color = 2;
        }
        return color;
    }
    
    bool HasFetterTrigger( int key ) {
        return m_Fetters.ContainsKey( key ) && m_Fetters[key].m_Trigger;
    }
    
    void TriggerFettersCallback( int key ) {
        if( m_Fetters.ContainsKey( key ) ) {
            m_Fetters[key].m_Trigger = false;
        }
    }
    
    Color FettersColor( int key ) {
        if( m_Fetters.ContainsKey( key ) ) {
            return m_FetterColors[m_Fetters[key].bitMask];
        }
        return m_FetterColors[2];
    }
	
    //英雄上、替补角色发生了变化，判断羁绊关系，消除无效的羁绊。
    void TryRemoveHeroFetters( int actorId ) {
        List<int> keys = new List<int>( m_Fetters.Keys );
        for( int i = keys.Count - 1 ; i >= 0 ; i-- ) {
            int key = keys[i];
            int leftId ,rightId;
            FettersHeros( key ,out leftId ,out rightId );
            if( leftId == actorId || rightId == actorId ) {
                RemoveFetters( key );
                ChooseHeroModel model1 = m_HeroModels.ContainsKey( leftId ) ? m_HeroModels[leftId] : null;
                ChooseHeroModel model2 = m_HeroModels.ContainsKey( rightId ) ? m_HeroModels[rightId] : null;
                if( model1 ) {
                    model1.DisableFetters( key );
                }
                if( model2 ) {
                    model2.DisableFetters( key );
                }
                if ( m_FetterModelTween ) {
                    m_FetterModelTween.Interrupt();
                    m_FetterModelTween = null;
                }
            }
        }
    }
    
    /// <summary>
    /// Tests every pair in the bag: four heroes give six pairs. Only pairs with no existing key can
    /// trigger, so only fetters new to this selection set m_ShowFetters.
    /// </summary>
    void TryMarkHeroFetters() {
        List<int> idList = new List<int>( HeroManager.GetInstance().bag );
        for ( int i = 0; i < idList.Count - 1; i++ ) {
            for( int j = i + 1; j < idList.Count; j++ ) {
                HeroStruct left = new HeroStruct( idList[i] );
                HeroStruct right = new HeroStruct( idList[j] );
                if( TryTriggerFetters( left, right ) ) {
                    m_ShowFetters = true;
                }
            }
        }
    }
    
    /// <summary>
    /// Works in phases. While a link tween plays it waits. When the tween ends, it shows the
    /// descriptions on both models. Otherwise it counts down the timer, and then plays the first
    /// pending fetter, scanning keys in reverse. allFettersHasTriggered is set when any fetter is
    /// still pending. When none is, the display stops.
    /// </summary>
    void OnFettersProcess() {
        if( m_ShowFetters ) {
            if ( m_FetterModelTween ) {
                if ( m_FetterModelTween.m_bPlaying ) {
                    return;
                }
                m_FetterModelTween = null;
                FettersInfo info = m_Fetters.ContainsKey( m_FetterModelKey ) ? m_Fetters[m_FetterModelKey] : null;
                if ( info != null ) {
                    if ( info.downDesc > 0 ) {
                        ChooseHeroModel model1 = m_HeroModels.ContainsKey( info.downId ) ? m_HeroModels[info.downId] : null;
                        if( model1 ) {
                            model1.TriggerFettersDescript( info.downDesc ,info.upId ,info.downId );
                        }
                    }
                    if ( info.upDesc > 0 ) {
                        ChooseHeroModel model2 = m_HeroModels.ContainsKey( info.upId ) ? m_HeroModels[info.upId] : null;
                        if( model2 ) {
                            model2.TriggerFettersDescript( info.upDesc ,info.downId ,info.upId );
                        }
                    }
                }
            }else if ( m_FetterTimer > 0f ) {
                m_FetterTimer -= Time.deltaTime;
            }else {
                m_FetterTimer = m_FetterPeroid;
                List<int> keys = new List<int>( m_Fetters.Keys );
                bool allFettersHasTriggered = false;
                for( int i = keys.Count - 1; i >= 0 ; i-- ) {
                    int key = keys[i];
                    if( HasFetterTrigger( key ) ) {
                        allFettersHasTriggered = true;
                        // A pair whose models are missing, busy or being erased stays pending and
                        // is retried after the next full period.
                        if( TriggerHeroFetters( key ) ) {
                            TriggerFettersCallback( key );
                            break;
                        }
                    }
                }
                if ( !allFettersHasTriggered ) {
                    m_ShowFetters = false;
                }
            }
        }
    }
    
    /// <summary>
    /// Both models must exist and be neither acting nor erased. Each model draws its side of the
    /// link in the fetter colour. The tween on the first side is retargeted to meet at the midpoint
    /// 70 units above both models. The method returns true whenever the models were ready, even
    /// when no tween played, so the fetter is not retried.
    /// </summary>
    bool TriggerHeroFetters( int key ) {
        int leftId ,rightId;
        FettersHeros( key ,out leftId ,out rightId );
        ChooseHeroModel model1 = m_HeroModels.ContainsKey( leftId ) ? m_HeroModels[leftId] : null;
        ChooseHeroModel model2 = m_HeroModels.ContainsKey( rightId ) ? m_HeroModels[rightId] : null;
        if( null == model1 || null == model2 || model1.m_bActing || model2.m_bActing || model1.m_bErase || model2.m_bErase ) {
            return false;
        }
        Color color = FettersColor( key );
        GameObject obj1 = model1.TriggerFetters( key ,color );
        GameObject obj2 = model2.TriggerFetters( key ,color );
        if ( obj1 != null && obj2 != null ) {
            m_FetterModelTween   = obj1.GetComponent<TweenCtrl>();
            m_FetterModelKey = key;
            if ( m_FetterModelTween ) {
                Vector3 modelOffset = new Vector3( 0f ,70f ,0f );
                Vector3 lPoint = obj1.transform.parent.localToWorldMatrix.MultiplyPoint( obj1.transform.localPosition + modelOffset );
                Vector3 rPoint = obj2.transform.parent.localToWorldMatrix.MultiplyPoint( obj2.transform.localPosition + modelOffset );
                Vector3 cPoint = 0.5f * ( lPoint + rPoint );
                SampleStrFilter filter = new SampleStrFilter( "retarget" ,false );
                List<TweenCtrl.Tweener> tweens = m_FetterModelTween.GetCurves( filter );
                for( int i = tweens.Count - 1; i >= 0 ; i-- ) {
                    TweenCtrl.Tweener item = tweens[i];
                    // Position curves whose name contains "1" move the second model's child, and
                    // the others move the first model's child. The world midpoint is converted
                    // into the mover's parent space.
                    if( item.type == TweenCtrl.TweenType.position ) {
                        if( item.name.Contains( "1" ) ) {
                            item.m_Target = obj2.transform.GetChild( 0 );
                        }else {
                            item.m_Target = obj1.transform.GetChild( 0 );
                        }
                        item.to = item.m_Target.parent.worldToLocalMatrix.MultiplyPoint( cPoint );
                        item.toT = null;
                    }else {
                        if( item.name.Contains( "1" ) ) {
                            item.toT = obj2.transform.GetChild( 0 );
                        }else {
                            item.toT = obj1.transform.GetChild( 0 );
                        }
                    }
                }
                m_FetterModelTween.PlayForward();
            }
        }
        return true;
    }
    
    /// <summary>
    /// Order-independent pair key with the smaller id in the high 16 bits: ids 7 and 3 both give (3
    /// &lt;&lt; 16) | 7 = 196615. FettersHeros can split it back only when the larger id fits in 16
    /// bits and the smaller in 15 bits.
    /// </summary>
    public static int FettersKey( int leftId ,int rightId ) {
        int key;
        if ( leftId > rightId ) {
            key = rightId << 16 | leftId;
        }else {
            key = leftId << 16 | rightId;
        }
        return key;
    }
    
    /// <summary>
    /// Inverse of FettersKey: 196615 gives left 3 and right 7. Left is the smaller id, not
    /// necessarily the FettersInfo upId.
    /// </summary>
    public static void FettersHeros( int fetterKey ,out int left ,out int right ) {
        left = fetterKey >> 16;
        right = fetterKey & 0xffff;
    }
	
	/// <summary>
	/// In ruins, the player's own quit removes the entry (message 160) and the creator's quit flags
	/// it for erase (message 161). Both stop the countdown. In graves, the window closes when the
	/// quitting member's isExist is set.
	/// </summary>
	void SociatyMemberQuitEvent( GangEvent evt ,object arg1 ,params object[] args )
	{
        GangMember quitMember = args[0] as GangMember;
        if ( GGameLogic.currentSubGameType == (int)GameType.GAME_TYPE_INSTANCE ) {
			RuinsData data = DataManager.Instance.mRuins[DataManager.m_sCurRuinsEntry];
            if ( quitMember.userID == PlayerManager.GetInstance().userId ) {
                m_bNetworkDone = true;
                DataManager.Instance.mRuins.Remove( DataManager.m_sCurRuinsEntry );
                MsgCenter.ShowMessage( 160 ,onQuitConfirm );
            }
            else if ( quitMember.userID == data.creator ) {
                m_bNetworkDone = true;
                data.m_bErase = true;
                MsgCenter.ShowMessage( 161 ,onQuitConfirm );
            }
        }
        else if ( GGameLogic.currentSubGameType == (int)GameType.GAME_TYPE_GRAVE ) {
            if ( quitMember.isExist ) {
                WindowActor.windowStack.CloseWindowTotally( WindowName ,false );
            }
        }
    }
	
	/// <summary>
	/// Results 1 and 3 close RuinsActivity if it is open and jump back. Every result returns true.
	/// </summary>
	bool onQuitConfirm ( int result ) {
        if ( result == 1 || result == 3 ) {
            if ( WindowManager.Instance.findWindow( "RuinsActivity" ) ) {
                WindowActor.WindowStack.Instance.CloseWindowTotally( "RuinsActivity" ,false );
            }
            WindowActor.WindowStack.Instance.JumpToWindow( null, WindowActor.JumpType.forback ,null ,null );
            return true;
        }
		return true;
	}
	
	/// <summary>
	/// Shows minutes and seconds left until m_dOpenRefTime, or 00:00 once it has passed.
	/// TimeSpan.Minutes excludes whole hours, so 1 h 5 min 9 s shows "05:09".
	/// </summary>
	void updateRuinsTime()
	{
		if(!DataManager.Instance.mRuins.ContainsKey(DataManager.m_sCurRuinsEntry))
			return;
		
		RuinsData data = DataManager.Instance.mRuins[DataManager.m_sCurRuinsEntry];
		System.DateTime now = MoDateUtil.CurTime;
		System.DateTime closeTime = data.m_dOpenRefTime;
		if(now > closeTime)
		{
			mTxtRestTime.text = Strings.LookUpDictionary(240377) + string.Format("{0:00}:{1:00}", 0, 0);
		}
		else
		{
			System.TimeSpan timeSpan = closeTime - now;
            mTxtRestTime.text = Strings.LookUpDictionary(240377) + string.Format("{0:00}:{1:00}", timeSpan.Minutes,timeSpan.Seconds);
		}
    }

    /// <summary>
    /// Only a missing machine beast is created here, and only that new instance gets the DataChange
    /// handler. A beast the gang already has is stored in m_MachineBeast without subscribing.
    /// </summary>
    void AddMachineBeastInitCallBack() {
        if ( null == m_MachineBeast ) {
            m_MachineBeast = SociatyManager.Instance._myGang._machineBeast;
            if ( m_MachineBeast == null )
			{ 
                SociatyManager.Instance._myGang._machineBeast = new SociatyMachineBeast();
                m_MachineBeast = SociatyManager.Instance._myGang._machineBeast;
                m_MachineBeast.DataChange += DataChange;
            }
        }
    }
    
    /// <summary>
    /// A getBeast change recomputes the target force and step size. Labels and the sound are not
    /// refreshed here; the counter animation in Update shows the new value.
    /// </summary>
    void DataChange( DataChangeType data, object param ) {
        if ( data == DataChangeType.getBeast ) {
            m_BestForce = ( MyInt )HeroToolkit.TheHeroTeamForce( HeroManager.GetInstance().bag ,PetManager.GetInstance().CarriedHeroPetID ,true );
            UpdateDeltaForce();
        }
    }

    void SociatyLoadGangEvent( GangEvent evt ,object arg1 ,params object[] args ) {
        AddMachineBeastInitCallBack();
    }
    
    /// <summary>
    /// In graves, the fight button stays disabled with dictionary text 240612 while
    /// GraveManager._firstEnter is set, and is restored to the cached title otherwise. It runs at
    /// startup and at both registered daily times.
    /// </summary>
    private void UpdateFightBtnState(){
        if ( GGameLogic.currentSubGameType == ( int )GameType.GAME_TYPE_GRAVE ) {
			m_FightButton.isEnabled = !GraveManager.Instance._firstEnter;
        	if ( m_FightButton.isEnabled ) {
		    	m_FightButton.text = m_sDefaultFightBtnTitle;
        	}else {
                m_FightButton.text = Strings.LookUpDictionary(240612);
            }
        }
    }
	
	/// <summary>
	/// Needs a non-empty candidate list after ArtifactFilter. If the carried pet is not a
	/// candidate, the first candidate is carried and shown. Records the carried id so OnGainedFocus
	/// can spot later changes.
	/// </summary>
	void InitArtifactInfo()
	{
		ArtifactChooseWindow.ArtifactFilter();
		PetData mPetData = null;
		foreach( PetData data in ArtifactChooseWindow.candidatePetList )
		{
            if( data.iPetID == PetManager.GetInstance().CarriedHeroPetID ) {
				mPetData = data;
				break;
			}
			
		}
		if(mPetData == null)
		{
			PetManager.GetInstance().CarriedHeroPetID = ArtifactChooseWindow.candidatePetList[0].iPetID;
	        GHelper.setSprite( m_SprArtifact, ArtifactChooseWindow.candidatePetList[0].uiFashionId );
		}
		else
		{
			PetData pet = PetManager.GetInstance().FindPet( PetManager.GetInstance().CarriedHeroPetID );
			if(pet != null)
			{
				GHelper.setSprite( m_SprArtifact, pet.uiFashionId );
			}
		}
		mNowFightPetID = PetManager.GetInstance().CarriedHeroPetID;
	}
	
	/// <summary>
	/// With no mode lineup key the pet window opens in Copy mode, and otherwise in FB_Stroy mode.
	/// On return, OnGainedFocus refreshes the pet sprite if the carried pet changed.
	/// </summary>
	void OnCarryPet( GameObject go ) 
	{
		if( string.IsNullOrEmpty( m_sCopyHeroKey ) ) {
			UIStat.Instance.SetValue<ArtifactChooseWindow.ArtifactChoseType>("ArtifactChooseWindow.ChooseType",ArtifactChooseWindow.ArtifactChoseType.Copy);
		}else {
			UIStat.Instance.SetValue<ArtifactChooseWindow.ArtifactChoseType>("ArtifactChooseWindow.ChooseType",ArtifactChooseWindow.ArtifactChoseType.FB_Stroy);
		}
        WindowActor.windowStack.JumpToWindow( "ArtifactChooseWindow", WindowActor.JumpType.forward, this ,null );
    }
	
	/// <summary>
	/// upId is the hero whose fetter table matched first and downId its partner. downDesc is shown
	/// on the down model and upDesc on the up model. bitMask holds the colour index from
	/// GetNewColor, and m_Trigger marks a link still to be played.
	/// </summary>
	public class FettersInfo
    {
        public int upId;
        public int downId;
        public int bitMask;
        public int downDesc;
        public int upDesc;
        public bool m_Trigger;
        /// <summary>
        /// The colour the line between the two heroes is drawn in.
        /// </summary>
        public int m_ColorID;
        public int aKey { get { return upId; } }
        public int bKey { get { return downId; } }
        public int aDescId { get { return upDesc; } }
        public int bDescId { get { return downDesc; } }
        
        public FettersInfo( int up ,int down ,int downDesc )
        {
            this.upId = up;
            this.downId = down;
            this.downDesc = downDesc;
        }
        
        /// <summary>
        /// Fills the description for whichever direction the id pair matches. A pair that matches
        /// neither direction leaves the entry unchanged.
        /// </summary>
        public void AddDesc( int id ,int fetterId ,int desc ) {
            if ( id == this.upId && fetterId == this.downId ) {
                this.downDesc = desc;
            }else if( id == this.downId && fetterId == this.upId ) {
                this.upDesc = desc;
            }
        }
    }
	
	public class GuideCompare : IComparer<GridItem>
	{
		#region IComparer implementation
        /// <summary>
        /// Compare the specified x and y.
		/// 如果返回值小于0（即负数），那么x就会放在y的前面；如果返回值大于0（即正数），那么y会在x的前面；如果返回值等于0，那么x和y相对次序不变。
        /// </summary>
        /// <param name='x'>
        /// The first parameter.
        /// </param>
        /// <param name='y'>
        /// The second parameter.
        /// </param>
        public int Compare (GridItem x, GridItem y)
		{
			// The four listed names sort before every other item, then ordinary items follow by
			// MainToolkit.Compare on names. When both items are listed names, the y check runs
			// first and returns 1.
			if (y.gameObject.name == "A9#Tank" || 
				y.gameObject.name == "A17#FarWarrior" || 
				y.gameObject.name == "A47#NearWarrior" || 
				y.gameObject.name == "A48#Assistant")
				return 1; 
			if (x.gameObject.name == "A9#Tank" ||
				x.gameObject.name == "A17#FarWarrior" ||
				x.gameObject.name == "A47#NearWarrior" ||
				x.gameObject.name == "A48#Assistant" )
				return -1; 
			return MainToolkit.Compare(x.gameObject.name, y.gameObject.name);
		}
		#endregion

	}

}
