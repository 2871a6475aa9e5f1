/*
 * Shows the current grave's boss details and starts a grave battle through the hero-choice window.
 * Start caches the grave and registers two daily timer affairs that refresh the fight button. The
 * first Update then runs DoPrepare once, which fills the labels and the recommended-hero and
 * reward slots, and flags the boss model for loading. A later Update, once the window is active,
 * requests the model asynchronously, and OnModelLoaded places it. Fight_Click sets the grave game
 * mode and enemy team before redirecting, while closing resets the mode to single.
 */
using UnityEngine;
using ElviTix.Sociaty;

public class SocFBView : WindowActor {
	static WindowStack WindowLayer { get { return WindowStack.instance; } }

	[SerializeField]
	private string m_Identify = "SocFBview";
	public override string identify {
		get{return m_Identify;}
	}

	public Transform recBoard;
	public UILabel lvLbl;
	public ItemView recProtoItem;
	public Transform[] recommendItems;
	private ItemView[] m_RecItemView;
	public ItemView rewProtoItem;
	public Transform[] rewardItems;
	private ItemView[] m_RewItemView;
	public UILabel bossNameLbl;
	public UILabel contentLbl;
	public Transform m_ModelProto;
	private ModelAI m_Model;
	public ButtonAgent fightBtn;

	private GraveField m_Grave;
	private bool m_InitFlag;
	private bool m_IsModelFlag;
	private string m_FightLabelOriginal;

	protected override void Start () {
        base.Start();
		m_Grave = GraveManager.self.grave;
		// If no grave exists at Start, this flag stays false and DoPrepare never runs, so the view
		// is left unfilled.
		m_InitFlag = m_Grave != null;
		// Captured before the first UpdateBtnState, so the label can be restored after the
		// reset-wait text has replaced it.
		m_FightLabelOriginal = fightBtn.goname;

		// Both affairs fire daily and take their time in hours: the first comes 600 seconds before
		// the grave's start second and the second at it. For example, a start second of 36000
		// gives 9.83 and 10.
		TimeManager.self.RegistAffairs(
			"socview.graveReset.start",
			UpdateBtnState,TimeCycle.day,(GraveManager.self.m_StartSecondOfToday-600f)/3600f,true
		);
		TimeManager.self.RegistAffairs(
			"socview.graveReset.end",
			UpdateBtnState,TimeCycle.day,GraveManager.self.m_StartSecondOfToday/3600f,true
		);

		UpdateBtnState();
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		// Unregistering by the same keys keeps the daily timer from calling UpdateBtnState on a
		// destroyed view.
		TimeManager.self.UnRegistAffairs("socview.graveReset.start");
		TimeManager.self.UnRegistAffairs("socview.graveReset.end");
	}

	void DoPrepare()
	{
		// Rechecks the manager's grave, not the cached one; with none, the window is closed fully
		// and nothing is filled.
		if (GraveManager.self.grave == null)
		{
			WindowLayer.CloseWindowTotally( identify );
			return ;
		}

		if( contentLbl ) {
			contentLbl.text = m_Grave.graveConfigInfo.description;
		}
		if( bossNameLbl ) {
			bossNameLbl.text = m_Grave.bossInfo.name;
		}
		if( fightBtn ) {
			// Added with +=, but DoPrepare runs only once per instance because Update clears
			// m_InitFlag first, so the handler is added once.
			fightBtn.pressed += Fight_Click;
		}
		if( lvLbl ) {
			// The level is shown one-based: index 0 shows Lv1.
			lvLbl.text = "Lv"+(m_Grave.index+1);
		}
		if( recBoard ) {
			recBoard.gameObject.SetActive(m_Grave.isHeroRecEnoughNum);
		}
		LoadRecommendHeros();
		LoadRewards();
		if (m_ModelProto)
		{
			m_IsModelFlag = true;
		}
	}


	private void LoadRecommendHeros()
	{
		// Slot 0 reuses the prototype view itself; other slots get a clone of the prototype under
		// their own transform on first use.
		m_RecItemView = new ItemView[recommendItems.Length];
		if (m_RecItemView.Length>0)
		{
			m_RecItemView[0] = recProtoItem;
		}
		if (recProtoItem && recommendItems.Length>0)
		{
			for (int i=0,imax=recommendItems.Length; i<imax; ++i)
			{
				if (!recommendItems[i])
				{
					continue;
				}
				// A slot is shown only when the config has a positive hero id at the same
				// position. For example, ids {12, 0} show slot 0 and hide slot 1 and every later
				// slot.
				recommendItems[i].gameObject.SetActive(
					i < m_Grave.graveConfigInfo.HeroOfNumberRecommended.Length
					&& m_Grave.graveConfigInfo.HeroOfNumberRecommended[i]>0
				);
				if (!recommendItems[i].gameObject.activeSelf) {
					continue;
				}
				if(!m_RecItemView[i]) {
					GameObject itemObj = ComponentToolkit.Instantiate(
						recommendItems[i],"recommend",
						recProtoItem.gameObject
					);
					m_RecItemView[i] = itemObj.GetComponent<ItemView>();
				}
				// Heroes the player owns are shown from their unlocked actor data; otherwise a
				// HeroStruct is built from the bare id.
				ActorData unlocked = HeroManager.GetInstance().GetUnlockedActor(m_Grave.graveConfigInfo.HeroOfNumberRecommended[i]);
				if (unlocked != null)
				{
					m_RecItemView[i].SetHero(new HeroStruct(unlocked));
				} else {
					m_RecItemView[i].SetHero(new HeroStruct(m_Grave.graveConfigInfo.HeroOfNumberRecommended[i]));
				}
			}
		}
	}


	void LoadRewards()
	{
		m_RewItemView = new ItemView[rewardItems.Length];
		if (m_RewItemView.Length>0)
		{
			m_RewItemView[0] = rewProtoItem;
		}
		if (rewProtoItem && rewardItems.Length>0)
		{
			TaskReward[] rewards;
			// When isFirstTime is set, the first-clear list for the current level is used;
			// otherwise the regular list is used.
			if (m_Grave.isFirstTime) {
				rewards = m_Grave.FirstRewardsAt( m_Grave.index );
			} else {
				rewards = m_Grave.RewardsAt( m_Grave.index );
			}

			for (int i=0,imax=rewardItems.Length; i<imax; ++i)
			{
				if (!rewardItems[i])
				{
					continue;
				}
				// Slots past the reward count are hidden; with 3 rewards and 5 slots, slots 3 and
				// 4 are turned off.
				rewardItems[i].gameObject.SetActive( i < rewards.Length );
				if (i >= rewards.Length) {
					continue;
				}
				if (!m_RewItemView[i])
				{
					GameObject itemObj = ComponentToolkit.Instantiate(
						rewardItems[i],"reward",
						rewProtoItem.gameObject
					);
					m_RewItemView[i] = itemObj.GetComponent<ItemView>();
				}
				m_RewItemView[i].SetReward(rewards[i],false,true);
			}
		}
	}


	protected override void Update ()
	{
		if (m_InitFlag)
		{
			m_InitFlag = false;
			DoPrepare();
		}
		// The model load waits until the window is active, and any earlier model is destroyed
		// first so only one remains.
		if (m_IsModelFlag
			&& (windowStatement==WindowStatement.active))
		{
			m_IsModelFlag = false;
			if (m_Model)
			{
				GameObject.Destroy(m_Model.gameObject);
				m_Model = null;
			}
			ResManager.Instance.loadAsset(m_Grave.bossInfo.model.path,OnModelLoaded);
		}
	}


	void OnModelLoaded(UnityEngine.Object go, object param0,object param1,object param2)
	{
		// Instantiated from m_ModelProto with the loaded asset, then given a ModelAI, a uniform
		// scale from the boss config and a zeroed local position.
		GameObject model = ComponentToolkit.Instantiate(m_ModelProto,"model",go);
		m_Model = model.AddComponent<ModelAI>();

		m_Model.SetUIStatus(UpdateRenderQAsParentPanel.RenderType.top,-1);
		model.transform.localScale = m_Grave.bossInfo.model.scale * Vector3.one;
		model.transform.localPosition = Vector3.zero;
	}


    protected override bool OnCloseThisClick ()
	{
		// Left without a fight: the hero choice's next battle is no grave's.
		GGameLogic.sMode = (int)GameType.GAME_TYPE_SINGLE;
		if (m_Model) {
			// The model is hidden, not destroyed.
			m_Model.gameObject.SetActive(false);
		}
		return true;
	}


	void Fight_Click(UnityEngine.GameObject go)
	{
		// Mode and enemy team are set before the redirect so they are in place when the
		// hero-choice window opens.
		GGameLogic.sMode = (int) BattleCommon.EGameMode.Grave;
		DataManager.Instance.reviseBattleCell.enemy_team = (uint)GraveManager.self.grave.bossInfo.iconNum;
        WindowLayer.RedirectToWindow("ChooseHeroWindow", WindowActor.JumpType.forward, go);
	}


	void UpdateBtnState()
	{
		// Disabled while the grave waits for its reset; the label then shows a dictionary string
		// instead of the captured original.
		fightBtn.enabled = !GraveManager.self.isWaitResetTime;
		if (fightBtn.enabled) {
			fightBtn.goname = m_FightLabelOriginal;
		} else {
			fightBtn.goname = Strings.LookUpDictionary(240612);
		}
	}
}
