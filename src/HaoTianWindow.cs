/*
 * Shows the player's HaoTianTower activity that is in the doing state: its top and full reward
 * lists, page and progress counters, explore cost, and whether the next explore is free. Start
 * finds that activity and wires buttons and listeners, and UpdateState then fills every counter
 * from it. Explore_Click locks the UI and sends an explore request. DisplayReward later receives
 * the box and rewards and plays a tween or calls ShowRewards, which starts OnShowReward to fill
 * the result popup, show an optional hero card and unlock the UI. m_CostType and m_UseFreeExplore
 * are set at click time and read again when the rewards arrive.
 */
using UnityEngine;
using com.elvitix.mo.message;
using System.Collections;
using System.Collections.Generic;
using ElviTix.TableUtility;

public class HaoTianWindow : WindowActor
{
	// Window's Prefab name.
	public const string NAME = "HaoTian";
	// Public components.
	public ButtonAgent m_BtnExplore;
	public UILabel m_BookPages;
	public TweenCtrl m_AnimController;
	public TweenCtrl m_HeroAnimController;

	public ItemView[] m_TopRewards;
	public ButtonAgent m_BtnAllRewards;
	public UILabel m_CurrentExploreTokens;
	public UILabel m_CostOfExplore;
	public UISprite m_CostIcon;
	public RealTimeGrid m_RewardsList;
	public UISlider m_ExploreProcess;
	public Popup m_RewardPop;
	public Transform m_FreeMark;

	public ItemView m_ExploreResult;
	public UILabel m_GainedProcess;
	public UILabel m_GainedBookPage;

	public UIToggle m_DisableTweener;

	// Private implementions.
	private int m_CostType = 0;
	private HaoTianTower m_CurrentHaoTian;
	private List<TaskReward> m_BonusRewards;
	private int m_BonusPages = 0;
	private bool m_UseFreeExplore = false;
	private Object m_DrawCardPrefab;
	SpecialDrawCard m_drawCard;
	Effect effect_shine;

	// Property Selector must not be modified.
	public override string SelfName
	{
		get
		{
			return NAME;
		}
	}

	/// <summary>
	/// Turns off detail popups on the top rewards and disables both buttons while a request or
	/// reward display is running. Each path that ends a request calls it with false: ShowRewards
	/// with no rewards, the end of OnShowReward, and DisplayReward with no rewards.
	/// </summary>
	private void LockUIEvent(bool locked)
	{
		for(int i = 0; i < m_TopRewards.Length; i++)
		{
			m_TopRewards[i].m_PopupDetail = !locked;
		}
		m_BtnAllRewards.enabled = !locked;
		m_BtnExplore.enabled = !locked;
	}

	protected override void Start()
	{
		base.Start();

		// Unity's null check on the toggle; Set puts the toggle back to its startsActive value
		// each time the window opens.
		if(m_DisableTweener)
		{
			m_DisableTweener.Set(m_DisableTweener.startsActive);
		}

		m_RewardPop.gameObject.SetActive(false);


		// Only an activity in the doing state is used; with none, the window closes itself, shows
		// message 321 and returns before any listener is added.
		m_CurrentHaoTian = OperateActivityManager.Instance.FindActivityWithType<HaoTianTower>(TaskState.doing);
		if(m_CurrentHaoTian == null)
		{
			WindowActor.windowManager.CloseWindowTotally(SelfName, false);
			MsgCenter.ShowMessageIgnoreSame(321);
			return;
		}
		m_CostType = m_CurrentHaoTian.ExploredTimes;
		m_BtnExplore.mouseClick = Explore_Click;
		for(int i = 0; i < m_TopRewards.Length; i++)
		{
			// RewardAt is 1-based here, so top view 0 shows RewardAt(1) and view 1 shows
			// RewardAt(2).
			m_TopRewards[i].SetReward(m_CurrentHaoTian.RewardAt(i+1));
		}
		TaskReward[] RewardList = m_CurrentHaoTian.rewards;
		for(int i = 0; i < RewardList.Length; i++)
		{
			m_RewardsList.AddItem("r",RewardList[i],i, InitReardItem);
		}
		m_RewardsList.Reposition(false);
		// The whole popup object acts as its own close button.
		ButtonAgent close = ButtonAgent.GetButtonAgent(m_RewardPop.gameObject);
		close.mouseClick = RewardPop_Click;

		UpdateState();
		PlayerManager.GetInstance().onUpdated.Add(OnPlayerAttChanged);
		OperateActivityManager.Instance.eventDispatcher.AddEventListener(OnDailyReload, 6);
	}

	/// <summary>
	/// Grid fill callback: gives the row's child ItemView the TaskReward passed as data; a row
	/// without an ItemView is left as it is.
	/// </summary>
	void InitReardItem(uint _index, int _pos, GridItem _item, object _data, bool _update)
	{
		ItemView pDataItem = _item.GetComponentInChildren<ItemView>();
		if (pDataItem)
		{
			pDataItem.SetReward(_data as TaskReward);
		}
	}

	void UpdateState()
	{
		m_CostType = m_CurrentHaoTian.ExploredTimes;
		// Explore is free once pages reach the maximum, and only when the maximum is above zero.
		// Example: 5/5 is free, 4/5 is not, and 0/0 is not.
		m_UseFreeExplore = (m_CurrentHaoTian.precessPage >= m_CurrentHaoTian.maxProecssPage && m_CurrentHaoTian.maxProecssPage > 0 );

		m_BookPages.text = string.Format("{0}/{1}" , m_CurrentHaoTian.precessPage , m_CurrentHaoTian.maxProecssPage);
		m_BtnExplore.label = Strings.LookUpDictionary(!m_UseFreeExplore ? 240776 : 240777);
		m_CurrentExploreTokens.text = OperateActivityManager.Instance.ExploreTicket.ToString();
		// precess is treated as a percentage: 50 gives 0.5, and 120 is clamped to 1.
		m_ExploreProcess.sliderValue= Mathf.Clamp01(m_CurrentHaoTian.precess/100.0f);

		// A free explore has no cost, so the free mark replaces the cost icon and count.
		TaskReward cost = !m_UseFreeExplore ? HaoTianTower.CostOfExplore(m_CostType) : null;
		if(cost == null)
		{
			m_CostIcon.gameObject.SetActive(false);
			m_FreeMark.gameObject.SetActive(true);
		}
		else
		{
			m_CostOfExplore.text = cost.count.ToString();
			m_CostIcon.gameObject.SetActive(true);
			m_FreeMark.gameObject.SetActive(false);
			GHelper.setSprite(m_CostIcon, TaskReward.GetIcon(cost,m_CostIcon.spriteName));
		}


		// The shine effect starts once when progress reaches 100 and is kept in effect_shine, so
		// repeated refreshes do not stack it; it is stopped and cleared once progress drops below
		// 100.
		if(m_CurrentHaoTian.precess >= 100)
		{
			if (effect_shine == null)
			{
				effect_shine = EffectManager.Instance.play(1319, null, m_ExploreProcess.gameObject);
			}
		}
		else
		{
			if(effect_shine != null) 
			{ 
				effect_shine.stop();
				effect_shine = null;
			}
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy ();

		PlayerManager.GetInstance().onUpdated.Remove(OnPlayerAttChanged);
		OperateActivityManager.Instance.eventDispatcher.RemoveEventListener(OnDailyReload, 6);
		m_DrawCardPrefab = null;
		m_drawCard = null;
		effect_shine = null;
	}

	void Explore_Click(GameObject _go)
	{
		// Stops any running animation and hides the previous result before a new explore.
		m_AnimController.Interrupt();
		m_RewardPop.InactiveThis();
		// Recomputed from the activity at click time; DisplayReward and ShowRewards read these two
		// fields later to choose the animation and the reward page.
		m_CostType = m_CurrentHaoTian.ExploredTimes;
		m_UseFreeExplore = (m_CurrentHaoTian.precessPage >= m_CurrentHaoTian.maxProecssPage && m_CurrentHaoTian.maxProecssPage > 0 );
		TaskReward cost = !m_UseFreeExplore ? HaoTianTower.CostOfExplore(m_CostType) : null;
		// Only a diamond cost is checked against the player's balance here. When diamonds are
		// short, message 6307 is shown with RechargeConfirm, no request is sent and the UI stays
		// unlocked.
		if(cost != null && cost.attType == PlayerAttType.player_diamond
			&& cost.count > PlayerManager.GetInstance().diamond)
		{
			MsgCenter.ShowMessage(6307,RechargeConfirm);
		}
		else
		{
			LockUIEvent(true);
			CSHaoTianExplore req = (PacketDistributed.CreatePacket(MessageID.CSHaoTianExplore)as CSHaoTianExplore);
			// A paid explore sends the explored-times count as cost; a free explore sends 10.
			req.cost = !m_UseFreeExplore ? m_CostType : 10;
			// The UI stays locked until DisplayReward is called with the response.
			MainToolkit.Instance.Request(req,MessageID.SCHaoTianExplore);
		}
	}

	void ShowRewards(TweenCtrl.Tweener _tweener)
	{
		if(m_BonusRewards != null && m_BonusRewards.Count > 0)
		{
			// A paid explore shows the reward at page m_BonusPages; a free explore shows page 1.
			TaskReward result = m_CurrentHaoTian.RewardAt(!m_UseFreeExplore ? m_BonusPages: 1);
			// When that page holds a hero, the first bonus reward with a positive count whose id
			// equals the hero's cardID replaces it. If none matches, the page reward is kept.
			if(result != null && result.type == TaskReward.RewardType.hero)
			{
				HeroBase hero = TableManager.GetInstance().GetData<HeroBase>(result.id);
				int cid = hero.cardID;
				for (int __index = 0, __max = m_BonusRewards.Count; __index < __max ; ++__index )
				{
					var item = m_BonusRewards[__index];
					if(item.count > 0 && item.id == cid)
					{
						result = m_BonusRewards[__index];
						break;
					}
				}
			}
			// A paid explore passes m_CostType as the table key and m_BonusPages as the page; a
			// free explore passes 0 and 1.
			StartCoroutine(OnShowReward(!m_UseFreeExplore ?  m_CostType : 0,!m_UseFreeExplore ? m_BonusPages : 1,result));
		}
		else 
		{
			LockUIEvent(false);
		}
		// Runs in both branches, so counters refresh even when there is nothing to show.
		UpdateState();
	}

	IEnumerator OnShowReward(int _showSum, int _processPages, TaskReward _reward)
	{
		// Waits one frame before filling the result popup.
		yield return null;
		m_ExploreResult.SetReward(_reward);

		// The HTTower_main row keyed by _showSum supplies the gained pages and progress; when no
		// row exists, both show "+0".
		HTTower_main value = TableManager.GetInstance().GetData<HTTower_main>(_showSum);
		if(value != null)
		{
			m_GainedBookPage.text = "+"+ value.pages.ToString();
			m_GainedProcess.text = "+"+ value.process.ToString();
		}
		else 
		{
			m_GainedBookPage.text = "+0";
			m_GainedProcess.text = "+0";
		}

		// A draw card appears only when the reward at _processPages is a hero.
		TaskReward HeroReward = m_CurrentHaoTian.RewardAt(_processPages);
		if(HeroReward != null && HeroReward.type == TaskReward.RewardType.hero)
		{
			// The prefab is loaded synchronously on first use and cached in m_DrawCardPrefab until
			// OnDestroy clears it.
			if(!m_DrawCardPrefab)
				m_DrawCardPrefab = ResManager.Instance.loadAssetSync("UI/UI_DrawShow", ResManager.ResideType.None);
			if(m_DrawCardPrefab)
			{
				RewardHero reward = new RewardHero();
				reward.id = HeroReward.id;
				// An item reward is passed to the card as an item. Any other reward passes hero
				// info built from the unlocked actor's star, blood and life values.
				if(_reward.type == TaskReward.RewardType.item)
				{
					ItemInfo info = new ItemInfo();
					info.id = _reward.id;
					info.num = _reward.count;
					reward.item = info;
				}
				else 
				{
					ActorData actor = HeroManager.GetInstance().GetUnlockedActor(HeroReward.id);
					HeroInfo info = new HeroInfo();
					info.heroId = HeroReward.id;
					info.star = actor.mStar;
					info.blood = actor.mBlood;
					info.lifeValue = actor.mLifeValue;
					reward.hero = info;
				}

				GameObject card = ComponentToolkit.Instantiate(transform,"hero",m_DrawCardPrefab);
				m_drawCard = card.GetComponent<SpecialDrawCard>();

				PanelLayer heroLayer = new PanelLayer(card.transform);
				// Puts the card one panel depth above this window so it draws on top.
				heroLayer.SetPanelDepth(mPanelDepth + 1);

				m_drawCard.Display(reward);
				// The popup opens and the UI unlocks one second after the card starts.
				yield return new WaitForSeconds(1f);
			}
		}
		UICamera.lastTouchGO = m_RewardPop.gameObject;
		m_RewardPop.ActiveThis(false);
		LockUIEvent(false);
	}

	/// <summary>
	/// Stores the box and rewards for ShowRewards. A free explore plays the hero tween. With the
	/// disable toggle checked, rewards show at once. Otherwise the main tween plays. With no
	/// rewards, it only refreshes and unlocks.
	/// </summary>
	public void DisplayReward(int _box, List<TaskReward> _rewards)
	{
		m_BonusRewards = _rewards;
		m_BonusPages = _box;
		if(_rewards != null && _rewards.Count > 0)
		{
			if (m_UseFreeExplore)
			{
				m_HeroAnimController.PlayForward();
			} 
			else if(m_DisableTweener && m_DisableTweener.value)
			{
				ShowRewards(null);
			}
			else
			{
				m_AnimController.PlayForward();
			}
		} 
		else
		{
			UpdateState();
			LockUIEvent(false);
		}
	}

	void RewardPop_Click(GameObject _go)
	{
		m_RewardPop.InactiveThis();
	}

	/// <summary>
	/// Answers 1 and 3 redirect to RechargeWindow; it returns false for every answer.
	/// </summary>
	bool RechargeConfirm(int _value)
	{
		if(_value == 1 || _value == 3)
		{
			WindowActor.windowManager.RedirectToWindow("RechargeWindow");
		}
		return false;
	}

	/// <summary>
	/// Closing is refused while the main reward animation is tweening.
	/// </summary>
	protected override bool OnCloseThisClick ()
	{
		return !m_AnimController.isTweening;
	}

	void OnPlayerAttChanged(int _p,object _v)
	{
		// Only attribute code 102000 refreshes the ticket label.
		if(_p == 102000)
		{
			m_CurrentExploreTokens.text = OperateActivityManager.Instance.ExploreTicket.ToString();
		}
	}

	/// <summary>
	/// Event 6 refreshes the whole state.
	/// </summary>
	void OnDailyReload(int _group, object _data, params object[] _params)
	{
		UpdateState();
	}
}
