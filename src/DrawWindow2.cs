/*
 * Runs a card-draw screen: it shows coin and diamond balances and free-draw countdowns, checks
 * costs before each single or ten-card draw, sends a CSDraw packet and waits for SCDrawRet, then
 * animates the returned rewards as cards flung out from the desk centre. Control passes from a
 * button's pre-click check to its click handler. The handler disables the buttons, clears
 * m_CanDraw, sends the request and starts DisplayRewards. DisplayRewards spins until OnDrawResult
 * restores m_CanDraw and stores m_DrawRetCode and m_DrawRewards. Card widgets in m_Items are
 * created once and reused for later draws. Start loads the cost constants and registers the timer
 * and listeners that OnDestroy removes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;

/// <summary>
/// Window actor for the draw screen; its identity comes from DrawWindowID through the WindowID
/// override.
/// </summary>
public class DrawWindow2 : WindowActor
{
    // Instance fields
    public const string DrawWindowID = "DrawWindow";

	public const int IDC_ZS = 503;
	
    public const int IDC_DIAMOND = 501;
    
    public Object prefab_UI_DrawCard;
    
    public ButtonAgent m_BtnOneDiam;
    
    public ButtonAgent m_BtnTenDiam;
    
    public ButtonAgent m_BtnOneCoin;
    
    public ButtonAgent m_BtnTenCoin;
	
	public ButtonAgent m_BtnShowDiamPool;
    
    public float m_ShowDelay = 1f;
	
	/// <summary>
	/// Minimum number of seconds DisplayRewards waits after the "SpecialIn" tween starts before it
	/// creates the special-hero show, even when the prefab is already loaded.
	/// </summary>
	public float m_SpecialShowDelay = 0.7f;
    
    public Transform m_ShowDiamPoolPanel;
	
    public Transform m_CenterOfDesk;
    
    /// <summary>
    /// Fraction of screen width and height used as the shake offset. For example, 0.05 on a
    /// 1920x1080 screen gives (96, 54) before conversion to world space.
    /// </summary>
    public float m_ShakeAmount = 0.05f;
    
    public float m_FireStrenth = 250f;
    
    public UIWidget m_Ground;
    
    /// <summary>
    /// Grid that holds the card panels. Its widget indices match m_Items indices, because InitItem
    /// joins card i for reward i.
    /// </summary>
    public CycleGrid m_Cards;
    
    /// <summary>
    /// Stagger between cards. Card j is pushed after m_CardDelay * j seconds, so the tenth card (j
    /// = 9) starts 0.9 s after the first.
    /// </summary>
    public float m_CardDelay = 0.1f;
    
    /// <summary>
    /// Effect ID played at the desk centre when the reward list contains a special hero.
    /// </summary>
    public int m_SpecialLight = 1038;
    
    /// <summary>
    /// Seconds waited after the special light starts and before the screen shake begins.
    /// </summary>
    public float m_SpecialShakeTime = 0.2f;
    
    public float m_SpecialLightTime = 0.2f;
    
    /// <summary>
    /// Effect ID played at the desk centre when no reward is a special hero.
    /// </summary>
    public int m_NormalLight = 1034;
    
    /// <summary>
    /// Seconds waited after the normal light starts and before its sound plays; m_NormalLightTime
    /// is then waited after the sound.
    /// </summary>
    public float m_NormalShakeTime = 0.2f;
    
    public float m_NormalLightTime = 0.2f;
    
    public ButtonAgent m_BtnGoOn;
    
    public TweenCtrl m_DrawItemInfo;
    
    public UILabel m_TxtInfo;
    
    public UILabel m_CoinFreeTime;
    
    public UILabel m_DiamFreeTime;
    
    /// <summary>
    /// Pool of card widgets. Slot i is reused for reward i on every draw, and the list never
    /// shrinks, so slots beyond the current reward count just stay hidden.
    /// </summary>
    private List<DrawCard> m_Items = new List<DrawCard>();
    
    public UISprite m_ItemIconOne;
    
    public UILabel m_ItemNumOne;
    
    public UISprite m_ItemIconTen;
    
    public UILabel m_ItemNumTen;
    
    public UILabel m_TxtHelpTip;
    
    /// <summary>
    /// Set by the pre-click handlers to coin or diamond. It is read by the click handlers and by
    /// UpdateAgainBtn.
    /// </summary>
    private DrawType m_LastTouchedDrawType = DrawType.coin;
    
    /// <summary>
    /// Highest index into m_CenterFires that ShowFire lights.
    /// </summary>
    private int m_FireLv;
    
    /// <summary>
    /// Bag item that can stand in for diamonds on a single diamond draw; m_ItemPerDraw is how many
    /// of it one draw needs.
    /// </summary>
    private int m_ItemID = 562;
    
    private int m_ItemPerDraw = 1;

    /// <summary>
    /// Item ID passed to the item info window when that window is shown.
    /// </summary>
    private int m_InfoItemID;

    public UILabel m_TxtCurrentCoin;
    
    public UILabel m_TxtCurrentDiam;
    
    public TweenCtrl m_OfferEFF;
    
    /// <summary>
    /// Fire effects currently playing. ShowFire trims this list as it goes, and DestroyAllFires
    /// empties it.
    /// </summary>
    private List<Effect> m_Fires = new List<Effect>();
    
    /// <summary>
    /// First fire index that the next ShowFire run starts from. DestroyAllFires resets it to 0.
    /// </summary>
    private int m_LastLightFires;
    
    /// <summary>
    /// Guards StartShowFire so only one ShowFire coroutine runs at a time.
    /// </summary>
    private bool m_IsShowingFire;
    
    private int m_LastFireID;
    
    /// <summary>
    /// Effect IDs indexed by fire level. ShowFire skips index 0, so entry 0 is never played.
    /// </summary>
    private int[] m_CenterFires = new int[] { 0, 0x40b, 0x40c, 0x40d };
    
    /// <summary>
    /// Draw costs (m_Coin10 through m_Diam10Item) are filled from MainToolkit.ConstInteger in
    /// Start. They must be loaded before any pre-click check runs.
    /// </summary>
    private int m_Coin10;
    
    private int m_Coin1;
    
    private int m_Diam10;
    
    private int m_Diam1;
    
    private int m_Diam1Item;
    
    private int m_Diam10Item;
    
    /// <summary>
    /// Bag count of the item named by the last packet's ImmorCount, measured in BtnAgain_PreClick.
    /// </summary>
    private int m_DiamFreeCostItems;
    
    /// <summary>
    /// Last packet sent. The Again button resends this same object and may change its DrawType and
    /// ImmorCount in place.
    /// </summary>
    private CSDraw m_LastDrawPack;

    private List<HeroBase> m_HeroPool = new List<HeroBase>();
    
    private List<ItemBase> m_ItemPool = new List<ItemBase>();
    
    /// <summary>
    /// Rewards from the last reply. OnDrawResult replaces them only when the reply's DrawEnd is
    /// positive.
    /// </summary>
    private IList<DrawRewardItem> m_DrawRewards;
    
    /// <summary>
    /// True while the desk is zoomed in. ZoomIn plays only when this is false and ZoomOut only when
    /// it is true, so the two tweens stay paired.
    /// </summary>
    private bool m_IsDrawWithChains;

	public UILabel m_DiamFreeHero;
    
    public UISprite m_SprAgainMoney;
    
    public UILabel m_TxtAgainNeed;
    
    public ButtonAgent m_BtnAgain;
    
    /// <summary>
    /// Result code of the last draw reply. DisplayRewards reads it once m_CanDraw turns true again.
    /// </summary>
    private int m_DrawRetCode;

    public PushEffect m_RewardPusher; // 从抽卡中心点向外发射的特效组件
    
    private float m_TimeCoin;
    
    private float m_TimeDiam;
    
    public TipView m_Free;
    
    /// <summary>
    /// False from the moment a request is sent until OnDrawResult runs. Every draw button checks
    /// it, and DisplayRewards waits on it.
    /// </summary>
    private bool m_CanDraw = true;

    public override string WindowID
    {
        get
        {
            return DrawWindowID;
        }
    }

    // Instance methods
    private string CoinFreeTimeText(float t)
    {
        // Chooses among three texts. With free coin draws left and a positive cooldown, it shows
        // the formatted countdown plus a suffix. With draws left and no cooldown, it shows text
        // 240595. With no draws left, it shows text 240594.
        if (DrawDatas.Instance_.m_CoinLeft > 0)
        {
            if (t > 0f)
            {
                return Strings.FormatTime(t) + Strings.LookUpDictionary(240593, new string[0]);
            }
            return Strings.LookUpDictionary(240595, new string[0]);
        }
        return Strings.LookUpDictionary(240594, new string[0]);
    }

    private string DiamondFreeTimeText(float t)
    {
        // Same as the coin version, except there is no remaining-count check, so only the cooldown
        // decides between countdown and ready text.
        if (t > 0f)
        {
            return Strings.FormatTime(t) + Strings.LookUpDictionary(240593, new string[0]);
        }
        return Strings.LookUpDictionary(240595, new string[0]);
    }
    
    private void OnItemInfoShowed(Window ItemInfo)
    {
        // The cast yields null when another window type is passed in, and then nothing is updated.
        ItemInfoWindow itemInfoWnd = ItemInfo as ItemInfoWindow;
        if (itemInfoWnd)
        {
            itemInfoWnd.m_itemInfo = new SettlementData.ItemInfo(m_InfoItemID, 0);
            itemInfoWnd.updateView();
        }
    }
    
    private int FireLv(int coinCount)
    {
        return 0;
    }
    
    private void OnPlayerMoneyChanged(int nKey, object valueObj = null)
    {
        // Only these two keys refresh a label; every other money key is ignored.
        if (nKey == 0x3ea)
        {
            m_TxtCurrentCoin.text = PlayerManager.GetInstance().m_Coin.ToString();
        }
        else if (nKey == 0x3ec)
        {
            m_TxtCurrentDiam.text = PlayerManager.GetInstance().m_Diamond.ToString();
        }
    }
    
    protected override bool OnWindowEvent(WindowActor.WindowEvent eventType)
    {
        // Reacts only to the resume event, and reports every event as handled by returning true.
        if (eventType == WindowEvent.onResumed)
        {
            m_Cards.WidgetCount_ = base.Depth_ + 1;
        }
        return true;
    }
    
    protected override void Start()
    {
        base.Start();
        m_TxtCurrentCoin.text = PlayerManager.GetInstance().m_Coin.ToString();
        m_TxtCurrentDiam.text = PlayerManager.GetInstance().m_Diamond.ToString();
        PlayerManager.GetInstance().m_MoneyChangedCallback.Add(OnPlayerMoneyChanged);
        // Must run before any button can be clicked, since every pre-click check compares balances
        // against these costs.
        m_FireLv = FireLv(DrawDatas.Instance_.m_CoinAllCount);
        m_Diam1Item = MainToolkit.ConstInteger(0xc);
        m_Diam10Item = MainToolkit.ConstInteger(0xf);
        m_Coin1 = MainToolkit.ConstInteger(10);
        m_Diam1 = MainToolkit.ConstInteger(0xb);
        m_Coin10 = MainToolkit.ConstInteger(0xd);
        m_Diam10 = MainToolkit.ConstInteger(0xe);
        m_DrawItemInfo.gameObject.SetActive(value: false);
        // The single-draw and ten-draw buttons share one handler pair per size. The handler tells
        // coin from diamond by comparing the clicked GameObject.
        m_BtnOneDiam.PreClickCallback_ = BtnOne_PreClick;
        m_BtnOneCoin.PreClickCallback_ = BtnOne_PreClick;
        m_BtnOneDiam.OnClick_ = BtnOne_Click;
        m_BtnOneCoin.OnClick_ = BtnOne_Click;
		m_BtnShowDiamPool.OnClick_ = BtnOpen_Click;
        m_BtnTenDiam.PreClickCallback_ = BtnTen_PreClick;
        m_BtnTenCoin.PreClickCallback_ = BtnTen_PreClick;
        m_BtnTenDiam.OnClick_ = BtnTen_Click;
        m_BtnTenCoin.OnClick_ = BtnTen_Click;
        m_BtnAgain.PreClickCallback_ = BtnAgain_PreClick;
        m_BtnAgain.OnClick_ = BtnAgain_Click;
        m_BtnGoOn.PreClickCallback_ = BtnGoOn_PreClick;
        m_CoinFreeTime.text = CoinFreeTimeText(0f);
        m_DiamFreeTime.text = DiamondFreeTimeText(86400f);
        m_Cards.SelectCallback_ = OnItemSelected;
        // Lights the desk fires up to m_FireLv, starting from m_LastLightFires.
        StartShowFire(0.7f);
        // Overwrites the placeholder texts set just above with the real cooldowns.
        m_CoinFreeTime.text = CoinFreeTimeText(DrawDatas.Instance_.m_CoinCD);
        m_DiamFreeTime.text = DiamondFreeTimeText(DrawDatas.Instance_.m_DiamondCD);
        UpdateBtnOneText();
        UpdateBtnTenText();
        // Calls OnTimeTick every second of real time, repeating without end. The name must match
        // the UnRegistAffairs call in OnDestroy.
        TimeManager.Instance_.RegistAffairs("DrawWindow.OnTimeTick", OnTimeTick, TimeManager.TimeType.real_time, 1f, -1, true);
        TipView.TipManager.AddTipListener("Draw.Free.Coin", OnFreeCoinChanged);
        TipView.TipManager.AddTipListener("Draw.Free.Diam", OnFreeDiamChanged);
        m_RewardPusher.TouchCallback_ = OnTouchReward;
        InitItemPool();
		// Starts the hero hint fully transparent, so ChangeLabel's first pass fades it in while
		// the diamond timer fades out.
		m_DiamFreeHero.color = new Color(m_DiamFreeHero.color.r, m_DiamFreeHero.color.g, m_DiamFreeHero.color.b, 0f); 

        UpdateChangeLabel();
        StartCoroutine(ChangeLabel());
    }
	
	// 初始化池
	private void InitItemPool()
	{
		// 人物
		ConstDefinition defHero = TableManager.GetInstance().GetData<ConstDefinition>(999);
        // Constant 999 holds comma-separated hero IDs. A part that fails to parse becomes ID 0,
        // because TryParse sets its out value to 0 on failure; for example, "12,x,34" gives [12,
        // 0, 34].
        string[] stringHeroIds = defHero.m_PValue.Split(new char[] { ',' });
        int idTemp = 0;
        int[] heroIds = new int[stringHeroIds.Length];
        for (int i = 0; i < stringHeroIds.Length; i++)
        {
            int.TryParse(stringHeroIds[i], out idTemp);
            heroIds[i] = idTemp;
        }
        HeroBase curHero = null;
        for (int i = 0; i < heroIds.Length; i++)
        {
            curHero = TableManager.GetInstance().GetData<HeroBase>(heroIds[i]);
            m_HeroPool.Add(curHero);
        }
        
        // 道具
        ConstDefinition defItem = TableManager.GetInstance().GetData<ConstDefinition>(1000);
        // Constant 1000 holds the item ID list, parsed the same way as the hero list.
        string[] stringItemIds = defItem.m_PValue.Split(',');
        idTemp = 0;
        int[] itemIds = new int[stringItemIds.Length];
        for (int i = 0; i < stringItemIds.Length; i++)
        {
            int.TryParse(stringItemIds[i], out idTemp);
            itemIds[i] = idTemp;
        }
        ItemBase curItem = null;
        for (int i = 0; i < itemIds.Length; i++)
        {
            curItem = TableManager.GetInstance().GetData<ItemBase>(itemIds[i]);
            m_ItemPool.Add(curItem);
		}
		//按稀有度排序
		SortItems();
	}

	
	private void SortItems() 
	{ 
		// Exchange sort into descending quality, in O(n²) steps. For example, qualities [2, 5, 3]:
		// at i=0, 5 is swapped forward to give [5, 2, 3]; at i=1, 3 is swapped with 2 to give [5,
		// 3, 2].
		int i,j;
		HeroBase pHeroTable;
		// 给Hero排序
		for(i = 0; i < m_HeroPool.Count; i++)
		{
			for(j = i+1; j < m_HeroPool.Count; j++)
			{
				if(m_HeroPool[j].m_quality > m_HeroPool[i].m_quality)
				{
					pHeroTable = m_HeroPool[j];
					m_HeroPool[j] = m_HeroPool[i];
					m_HeroPool[i] = pHeroTable;
				}
			}
		}
		ItemBase pItemtable;
		// 给Item排序
		for(i = 0; i < m_ItemPool.Count; i++)
		{
			for(j = i+1; j < m_ItemPool.Count; j++)
			{
				if(m_ItemPool[j].m_nQuality > m_ItemPool[i].m_nQuality)
				{
					pItemtable = m_ItemPool[j];
					m_ItemPool[j] = m_ItemPool[i];
					m_ItemPool[i] = pItemtable;
				}
			}
		}
	}
    
    protected override void OnDestroy()
    {
        // Undoes each registration made in Start, using the same names and delegates.
        TimeManager.Instance_.UnRegistAffairs("DrawWindow.OnTimeTick");
        TipView.TipManager.RemoveTipListener("Draw.Free.Coin", OnFreeCoinChanged);
        TipView.TipManager.RemoveTipListener("Draw.Free.Diam", OnFreeDiamChanged);
        PlayerManager.GetInstance().m_MoneyChangedCallback.Remove(OnPlayerMoneyChanged);
        base.OnDestroy();
    }
    
    private void OnTimeTick()
    {
        // The coin label ticks only while a cooldown runs and free draws remain. Otherwise it
        // keeps its last text until OnFreeCoinChanged or OnDrawDataResult updates it.
        if (DrawDatas.Instance_.m_CoinCD > 0f && DrawDatas.Instance_.m_CoinLeft > 0)
        {
            m_CoinFreeTime.text = CoinFreeTimeText(DrawDatas.Instance_.m_CoinCD);
        }
        if (DrawDatas.Instance_.m_DiamondCD > 0f)
        {
            m_DiamFreeTime.text = DiamondFreeTimeText(DrawDatas.Instance_.m_DiamondCD);
        }
    }
	
	//展示钻石池
	private void BtnOpen_Click(UnityEngine.GameObject task)
	{
		// Hands the sorted hero and item pools to the DrawCheckWindow component on the pool panel.
		m_ShowDiamPoolPanel.GetComponent<DrawCheckWindow>().Init(m_HeroPool, m_ItemPool );

	}
    
    private void OnFreeCoinChanged(string value, bool exist)
    {
        // The single-draw button texts show the free state, so they are rebuilt whenever a free
        // flag changes.
        m_CoinFreeTime.text = CoinFreeTimeText(DrawDatas.Instance_.m_CoinCD);
        UpdateBtnOneText();
    }
    
    private void OnFreeDiamChanged(string value, bool exist)
    {
        m_DiamFreeTime.text = DiamondFreeTimeText(DrawDatas.Instance_.m_DiamondCD);
        UpdateBtnOneText();
    }

    // 同步抽卡属性
    private void SyncDrawAttr()  // 金币数量和钻石数量和抽卡cd
    {
        // Asks for fresh draw counts, cooldowns and free counts. OnDrawDataResult receives the
        // answer.
        DrawDatas.SyncDrawAttr(
            OnDrawDataResult, // 处理抽卡属性后
            new DrawAttType[]
            {
                DrawAttType.coin_count
               ,DrawAttType.diamond_count
               ,DrawAttType.last_coin_delta_time
               ,DrawAttType.last_diamond_delta_time
               ,DrawAttType.coin_free_count
            });
    }
    
    // 显示奖励时的继续或者跳过按钮
    private bool BtnGoOn_PreClick(GameObject gameObject)
    {
        // Skips the reward display and restores the idle screen; returning false does not block
        // the click.
        StartCoroutine("NotDisplayReward");
        return false;
    }
    
    private bool BtnOne_PreClick(GameObject gameObject)
    {
        // Returns true in every refusal case (draw in progress, unknown button, too few coins or
        // diamonds) and false when the draw may go ahead.
        if (!m_CanDraw)
        {
            return true;
        }
        if (gameObject == m_BtnOneDiam.gameObject)
        {
            m_LastTouchedDrawType = DrawType.diamond;
        }
        else if (gameObject == m_BtnOneCoin.gameObject)
        {
            m_LastTouchedDrawType = DrawType.coin;
        }
        else
        {
            return true;
        }
        // A free draw skips both cost checks, because the resolved type is then neither coin nor
        // diamond.
        DrawType type = FixFreeDraw(m_LastTouchedDrawType);
        if (type == DrawType.coin && (int)PlayerManager.GetInstance().m_Coin < m_Coin1)
        {
            MsgCenter.ShowMessage(0x13e3, new string[0]);
            return true;
        }
        // A single diamond draw is refused only when both the bag item and diamonds fall short.
        // For example, with 0 items, m_ItemPerDraw of 1 and diamonds below m_Diam1, it is refused.
        if (type == DrawType.diamond && BagData.m_ItemCount.CountItem(m_ItemID) < m_ItemPerDraw && (int)PlayerManager.GetInstance().m_Diamond < m_Diam1)
        {
            MsgCenter.ShowMessage(0x13e4, new string[0]);
            return true;
        }
        return false;
    }
    
    private bool BtnTen_PreClick(GameObject gameObject)
    {
        if (!m_CanDraw)
        {
            return true;
        }
        if (gameObject == m_BtnTenDiam.gameObject)
        {
            m_LastTouchedDrawType = DrawType.diamond;
        }
        else if (gameObject == m_BtnTenCoin.gameObject)
        {
            m_LastTouchedDrawType = DrawType.coin;
        }
        else
        {
            return true;
        }
        // Ten-card draws use the touched type directly, without FixFreeDraw, so the free flags
        // never apply to them.
        if (m_LastTouchedDrawType == DrawType.coin && (int)PlayerManager.GetInstance().m_Coin < m_Coin10)
        {
            MsgCenter.ShowMessage(0x13e3, new string[0]);
            return true;
        }
        if (m_LastTouchedDrawType == DrawType.diamond && (int)PlayerManager.GetInstance().m_Diamond < m_Diam10)
        {
            MsgCenter.ShowMessage(0x13e4, new string[0]);
            return true;
        }
        return false;
    }

    void EnableDrawBtn(bool isEnable)
    {
        m_BtnOneCoin.Enable = isEnable;
        m_BtnTenCoin.Enable = isEnable;
        m_BtnOneDiam.Enable = isEnable;
        m_BtnTenDiam.Enable = isEnable;
    }
    
    // 如果有免费金币或钻石则重新确定抽卡类型为"xxx免费抽一次"
    private DrawType FixFreeDraw(DrawType type)
    {
        // Any type other than coin or diamond maps to coin.
        if (type == DrawType.coin)
        {
            return (!DrawDatas.Instance_.m_CoinFree ? DrawType.coin : DrawType.free_coin);
        }
        if (type == DrawType.diamond)
        {
            return (!DrawDatas.Instance_.m_DiamondFree ? DrawType.diamond : DrawType.free_diamond);
        }
        return DrawType.coin;
    }
    
    private void BtnOne_Click(GameObject gameObject)
    {
        if (!m_CanDraw)
        {
            return;
        }
        // The order matters. Buttons are disabled first, the packet is sent with OnDrawResult as
        // its callback, and m_CanDraw is cleared before DisplayRewards starts waiting on it.
        EnableDrawBtn(isEnable: false);
        DrawType type = FixFreeDraw(m_LastTouchedDrawType);
        m_LastDrawPack = GetDrawPack((int)type, 1);
        MainToolkit.ShowLoadingSymbol.Request(m_LastDrawPack, MessageID.SCDrawRet, OnDrawResult);
        SDKManager.OnDraw((DrawType)m_LastDrawPack.DrawType, m_LastDrawPack.DrawCount, m_LastDrawPack.ImmorCount);
        // Called with the resolved type, which may be a free type.
        DrawDatas.Instance_.ResetFreeDraw(type);
        UpdateAgainBtn(1);
        m_CanDraw = false;
        StartCoroutine("DisplayRewards");
    }
    
    private void UpdateAgainBtn(int drawCount)
    {
        string iconName;
        if ((bool)m_SprAgainMoney)
        {
            // Coin and free-coin draws show the coin icon and cost. A single diamond draw with
            // enough bag items shows the item icon and m_ItemPerDraw. Any other diamond draw,
            // including a free one, shows the diamond icon and cost. For example, a ten-card coin
            // draw shows m_Coin10.
            if (m_LastTouchedDrawType == DrawType.coin || m_LastTouchedDrawType == DrawType.free_coin)
            {
                iconName = TaskReward.GetSampleIcon(PlayerAttType.player_coin);
                if ((bool)m_TxtAgainNeed)
                {
                    m_TxtAgainNeed.text = ((drawCount != 1) ? m_Coin10.ToString() : m_Coin1.ToString());
                }
            }
            else if (drawCount == 1 && BagData.m_ItemCount.CountItem(m_ItemID) >= m_ItemPerDraw)
            {
                iconName = MainToolkit.FoundItemIcon(m_ItemID);
                if ((bool)m_TxtAgainNeed)
                {
                    m_TxtAgainNeed.text = m_ItemPerDraw.ToString();
                }
            }
            else
            {
                iconName = TaskReward.GetSampleIcon(PlayerAttType.player_diamond);
                if ((bool)m_TxtAgainNeed)
                {
                    m_TxtAgainNeed.text = ((drawCount != 1) ? m_Diam10.ToString() : m_Diam1.ToString());
                }
            }
            GHelper.setSprite(m_SprAgainMoney, iconName);
        }

        // Dictionary text 240097 is split on spaces. Word 0 labels a single draw and word 1 any
        // other count, so that text needs at least two words.
        string strIcons = Strings.LookUpDictionary(240097, new string[0]);
        string[] arrStrTips = strIcons.Split(new char[1] { ' ' });
        m_BtnAgain.ButtonText = arrStrTips[(drawCount != 1) ? 1 : 0];
    }
    
    private void BtnTen_Click(GameObject gameObject)
    {
        if (!m_CanDraw)
        {
            return;
        }
        EnableDrawBtn(isEnable: false);
        // The touched type is sent unchanged, and ResetFreeDraw is not called for ten-card draws.
        m_LastDrawPack = GetDrawPack((int)m_LastTouchedDrawType, 10);
        MainToolkit.ShowLoadingSymbol.Request(m_LastDrawPack, MessageID.SCDrawRet, OnDrawResult);
        SDKManager.OnDraw((DrawType)m_LastDrawPack.DrawType, m_LastDrawPack.DrawCount, m_LastDrawPack.ImmorCount);
        UpdateAgainBtn(10);
        m_CanDraw = false;
        StartCoroutine("DisplayRewards");
    }
    
    private bool BtnAgain_PreClick(GameObject forwardBtn)
    {
        // Returns true to refuse when there is no previous packet, a draw is running, funds are
        // short, or the extra item check fails.
        if (m_LastDrawPack == null || !m_CanDraw)
        {
            return true;
        }
        // Rewrites DrawType 3 to 1 and 4 to 2 inside the stored packet, so this repeat and every
        // later one use the rewritten type.
        int drawCount = m_LastDrawPack.DrawCount;
        if (m_LastDrawPack.DrawType == 3)
        {
            m_LastDrawPack.DrawType = 1;
        }
        else if (m_LastDrawPack.DrawType == 4)
        {
            m_LastDrawPack.DrawType = 2;
        }
        DrawType dt = (DrawType)m_LastDrawPack.DrawType;
        // The item ID is the packet's ImmorCount only when DrawWithImmoKey is set; otherwise it is
        // 0, which skips the item check below.
        int itemID = ((!m_LastDrawPack.DrawWithImmoKey) ? 0 : m_LastDrawPack.ImmorCount);
        if (dt == DrawType.coin && (int)PlayerManager.GetInstance().m_Coin < ((drawCount != 1) ? m_Coin10 : m_Coin1))
        {
            MsgCenter.ShowMessage(0x13e3, new string[0]);
            return true;
        }
        if (dt == DrawType.diamond)
        {
            if (drawCount == 1)
            {
                if (BagData.m_ItemCount.CountItem(m_ItemID) < m_ItemPerDraw && (int)PlayerManager.GetInstance().m_Diamond < m_Diam1)
                {
                    MsgCenter.ShowMessage(0x13e4, new string[0]);
                    return true;
                }
            }
            else if ((int)PlayerManager.GetInstance().m_Diamond < m_Diam10)
            {
                MsgCenter.ShowMessage(0x13e4, new string[0]);
                return true;
            }
        }
        // Item cost for a repeat: m_Diam10Item for a ten-card draw and m_Diam1Item for a single.
        int costItemCount = ((drawCount != 1) ? m_Diam10Item : m_Diam1Item);
        m_DiamFreeCostItems = BagData.m_ItemCount.CountItem(itemID);
        if (itemID > 0 && m_DiamFreeCostItems < costItemCount)//追加判定钻石免费的材料是否足够
        {
            // Shows prompt 59 with RedrawWithoutImmo as its result handler and refuses this click.
            // The handler may click again.
            MsgCenter.ShowMessage(59, new MsgCenter.MsgResult(RedrawWithoutImmo), new string[0]);
            return true;
        }
        return false;
    }
    
    private void BtnAgain_Click(GameObject gameObject)
    {
        if (!m_CanDraw)
        {
            return;
        }
        // Unlike the first draw, the repeat clears the old cards and info panel itself, then
        // resends the same packet object.
        m_CanDraw = false;
        m_BtnAgain.Enable = false;
        m_DrawItemInfo.Play(TweenCtrl.PlayMode.forback);
        m_Cards.ClearWidget();
        HideAllCard();
        MainToolkit.ShowLoadingSymbol.Request(m_LastDrawPack, MessageID.SCDrawRet, OnDrawResult);
        SDKManager.OnDraw((DrawType)m_LastDrawPack.DrawType, m_LastDrawPack.DrawCount, m_LastDrawPack.ImmorCount);
        StartCoroutine("DisplayRewards");
    }
    
    private bool RedrawWithoutImmo(int res)
    {
        // On answer 1, it clears ImmorCount and clicks Again once more. That reruns
        // BtnAgain_PreClick, and with ImmorCount 0 the item ID is 0, so the item check is skipped.
        // The method returns true for every answer.
        if (res == 1)
        {
            m_LastDrawPack.ImmorCount = 0;
            m_BtnAgain.DoBtnClick();
        }
        return true;
    }
    
    private CSDraw GetDrawPack(int type,int count,int immor = 0)
    {
        // Builds a fresh CSDraw. The immor count defaults to 0, and no shown caller passes it.
        CSDraw packet = PacketDistributed.CreatePacket(MessageID.CSDraw) as CSDraw;
        packet.DrawType = type;
        packet.DrawCount = count;
        packet.ImmorCount = immor;
        return packet;
    }
    
    private void OnDrawDataResult(int code, object data)
    {
        // Only a success code refreshes fire level, timer labels and single-draw texts.
        if (code == 0)
        {
            m_FireLv = FireLv(DrawDatas.Instance_.m_CoinAllCount);
            m_CoinFreeTime.text = CoinFreeTimeText(m_TimeCoin);
            m_DiamFreeTime.text = DiamondFreeTimeText(m_TimeDiam);
            UpdateBtnOneText();
        }
    }
    
    private void StartShowFire(float timeToStart)
    {
        // The guard keeps a second ShowFire from starting while one is running.
        if (!m_IsShowingFire)
        {
            m_IsShowingFire = true;
            StartCoroutine("ShowFire", 0.7f);
        }
    }

	IEnumerator ShowFire(float timeToStart)
    {
        // Lights each level from m_LastLightFires up to m_FireLv, skipping level 0. Each fire
        // waits its delay and until its effect exists, then the oldest is stopped whenever more
        // than two are lit. For example, from 0 to 2: level 1 and then level 2 are lit, and the
        // final trim stops level 1, leaving only level 2.
        for (int i = m_LastLightFires; i <= m_FireLv; i++)
        {
            if (i != 0)
            {
                Effect evt4 = EffectManager.Instance_.play(m_CenterFires[i], null, m_CenterOfDesk.gameObject);
                m_Fires.Add(evt4);
                yield return new WaitForSeconds(timeToStart);
                while (!evt4.m_Effect)
                {
                    yield return null;
                }
                if (m_Fires.Count > 2)
                {
                    Effect evt6 = m_Fires[0];
                    evt6.stop();
                    m_Fires.RemoveAt(0);
                }
            }
        }
        // Leaves at most the newest fire burning.
        while (m_Fires.Count > 1)
        {
            Effect evt = m_Fires[0];
            evt.stop();
            m_Fires.RemoveAt(0);
        }
        yield return null;
        m_LastLightFires = m_FireLv;
        m_IsShowingFire = false;
    }
    
    private void OnDrawResult(int code, object data)
    {
        // m_CanDraw is restored for any code, which releases DisplayRewards. That coroutine then
        // reads m_DrawRetCode to choose between showing the rewards or resetting.
        m_DrawRetCode = code;
        this.m_CanDraw = true;
        if (code == 0)
        {
            SCDrawRet r = data as SCDrawRet;
            if (r.DrawEnd > 0)
            {
                SyncDrawAttr();
                this.m_DrawRewards = r.Rewards;
            }
            UpdateAgainBtn((m_LastDrawPack == null) ? 1 : m_LastDrawPack.DrawCount);
            UpdateChangeLabel();
        }
    }
    
    private void UpdateBtnOneText()
    {
        // The coin button shows the free text or the formatted cost. The diamond button prefers
        // the free text, then the item text when enough bag items exist, then the formatted
        // diamond cost.
        DrawType firstOneType = FixFreeDraw(DrawType.coin);
        if (firstOneType == DrawType.free_coin)
        {
            m_BtnOneCoin.ButtonText = Strings.LookUpDictionary(240291, new string[0]);
        }
        else
        {
            m_BtnOneCoin.ButtonText = string.Format(Strings.LookUpDictionary(240289, new string[0]), m_Coin1);
        }
        firstOneType = FixFreeDraw(DrawType.diamond);
        if (firstOneType == DrawType.free_diamond)
        {
            m_BtnOneDiam.ButtonText = Strings.LookUpDictionary(240291, new string[0]);
        }
        else if (BagData.m_ItemCount.CountItem(m_ItemID) >= m_ItemPerDraw)
        {
            m_BtnOneDiam.ButtonText = Strings.LookUpDictionary(241261, new string[0]);
        }
        else
        {
            m_BtnOneDiam.ButtonText = string.Format(Strings.LookUpDictionary(240289, new string[0]), m_Diam1);
        }
    }
    
    private void UpdateBtnTenText()
    {
        // Both ten-card buttons use format 240290 filled with their own cost.
        m_BtnTenCoin.ButtonText = string.Format(Strings.LookUpDictionary(240290, new string[0]), m_Coin10);
        m_BtnTenDiam.ButtonText = string.Format(Strings.LookUpDictionary(240290, new string[0]), m_Diam10);
    }

    void OnItemSelected(int index, bool isSelected)
    {
        // Selections are ignored while the info panel is inactive, that is, during the draw
        // animation. Out-of-range indices play the panel's back tween.
        if (!m_DrawItemInfo.gameObject.activeSelf)
        {
            return;
        }
        if (isSelected && m_Items.Count > index)
        {
            DrawCard item = m_Items[index];
            UpdateDrawItemInfo(item);
            m_DrawItemInfo.Play(TweenCtrl.PlayMode.forward);
        }
        else
        {
            m_DrawItemInfo.Play(TweenCtrl.PlayMode.forback);
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    private void OnTouchReward(object index, float progress)
    {
        // The index is the boxed int that DisplayRewards passed as the first argument of Push.
        // Reaching its target activates that card's panel and plays its round tween.
        UIPanel cardPanel = m_Cards[(int)index] as UIPanel;
        cardPanel.gameObject.SetActive(true);
        TweenCtrl cardTween = cardPanel.GetComponent<TweenCtrl>();
        if ((bool)cardTween)
        {
            cardTween.PlayRound();
        }
    }

    // 更新描述
    void UpdateDrawItemInfo(DrawCard card)
    {
        // Hero cards use the hero's whole-acquire description when IsWhole is set, and otherwise
        // the bag item description. Item cards use the bag description. Both wrap at 80.
        if(!card)
        {
            return;
        }
        switch ((DrawRewardType)card.m_rewardItem.RwdType)
        {
            
            case DrawRewardType.hero:
                if (card.m_rewardItem.IsWhole)
                {
                    m_TxtInfo.text = Strings.WrapString(MainToolkit.LookUpDictionary(card.m_HeroData.m_heroBase.m_WholeAcquireDescriptionRef), 80, "...");
                }else
                {
                    m_TxtInfo.text = Strings.WrapString(card.m_BagItem.m_description, 80, "...");
                }
                
                break;
            case DrawRewardType.item:
                m_TxtInfo.text = Strings.WrapString(card.m_BagItem.m_description, 80, "...");
                break;
            case DrawRewardType.equip:
                // Equipment shows two affix lines (head name and add name, each with its colored
                // value), then the description wrapped at 60. Reward types not listed leave the
                // text unchanged.
                BagData.Item item = card.m_BagItem;
                string text;
                
                BagData.EquipAttribute attribute = item.m_EquipData;
                AffixModel head = attribute.m_AffModel_head;
                text = string.Empty;
                text += string.Format("{0}:{1}\n", Strings.LookUpDictionary(head.m_AffixDisName), Formatter.FormatAttValueWithColor(attribute.attributeBases[head.m_AffixDisName].valueType, attribute.attributeBases[head.m_AffixDisName].value, 1f));
                text += string.Format("{0}:{1}\n", Strings.LookUpDictionary(head.m_AffixDisNameAdd), Formatter.FormatAttValueWithColor(attribute.attributeBases[head.m_AffixDisNameAdd].valueType, attribute.attributeBases[head.m_AffixDisNameAdd].value, 1f));
                text += Strings.WrapString(item.m_description, 60, "...");
                m_TxtInfo.text = text;
                break;
        }
    }
    
    private IEnumerator DisplayRewards()
    {
        // Sequence: zoom in once, wait for the reply, then either reset or build the cards, play
        // the light and sound, fling the cards, show each special hero, and finally open the info
        // panel and enable Again.
        TweenCtrl tweenEff = m_CenterOfDesk.GetComponent<TweenCtrl>();
        m_Cards.SetFrontAngle(0f);
        if ((bool)tweenEff) //扔卡牌背景
        {
            if (!m_IsDrawWithChains)
            {
                tweenEff.reinit();
                m_IsDrawWithChains = true;
                tweenEff.Play(new SampleStrFilter("ZoomIn"), TweenCtrl.PlayMode.forward);
                while (tweenEff.m_IsRotating)
                {
                    yield return null;
                }
            }
        }
        //当播放动画时，暂时屏蔽点击，直到以下结果产生
        while (!m_CanDraw)
        {
            yield return null;
        }
        // A failed reply goes straight to the reset coroutine, so no cards are built.
        if (m_DrawRetCode != 0)
        {
            StartCoroutine("NotDisplayReward");
        }
        else
        {
            List<Vector3> fireWorks = RandomFirePosition(10, Vector3.zero, new Vector2(m_Ground.width * 0.5f, m_Ground.height * 0.5f));
            yield return null;
            int spcItemIndex = -1;
            IList<DrawRewardItem> rewards = m_DrawRewards;
            List<DrawCard> cardWidgets = new List<DrawCard>();
            // InitItem reuses or creates card i and joins it to the grid. spcItemIndex ends as the
            // last special hero's index, and only its sign is tested.
            for (int i = 0; i < rewards.Count; i++)
            {
                DrawRewardItem item = rewards[i];
                DrawCard card = InitItem(i, item);
                if (card.m_isSpecialHeros)
                {
                    spcItemIndex = i;
                }
                cardWidgets.Add(card);
            }
            if (spcItemIndex >= 0)
            {
                // A special result stops the desk fires before its own light, sound and shake.
                DestroyAllFires();
                EffectManager.Instance_.play(m_SpecialLight, null, m_CenterOfDesk.gameObject);
                AudioSystem.Instance_.play(125, null, AudioSystem.SwitchType.Fade);
                yield return new WaitForSeconds(m_SpecialShakeTime);
                // Offset as a fraction of screen size, converted through this transform into world
                // space for iTween.
                Vector3 deltaMove = new Vector3(Screen.width * m_ShakeAmount, Screen.height * m_ShakeAmount, 0f);
                deltaMove = transform.localToWorldMatrix.MultiplyPoint(deltaMove);
                iTween.ShakePosition(gameObject, deltaMove, 1f);
                yield return new WaitForSeconds(m_SpecialLightTime);
            }
            else
            {
                EffectManager.Instance_.play(m_NormalLight, null, m_CenterOfDesk.gameObject);
                yield return new WaitForSeconds(m_NormalShakeTime);
                AudioSystem.Instance_.play(124, null, AudioSystem.SwitchType.Fade);
                yield return new WaitForSeconds(m_NormalLightTime);
            }
            for (int j = 0; j < cardWidgets.Count; j++)
            {
                Vector3 startPostion = m_CenterOfDesk.position;
                // Every card starts at the desk centre. The last argument staggers them by
                // m_CardDelay per index.
                m_RewardPusher.Push(j, startPostion, cardWidgets[j].transform, 0f, 0.1f, m_CardDelay * j);
            }
            // Waits until the pusher reports forwarding and the grid has stopped rotating.
            while (!m_RewardPusher.m_IsForwarding || m_Cards.Rotating_)
            {
                yield return null;
            }
            // For each special hero, in reward order, the card is turned to the front and a
            // full-screen SpecialDrawCard show is created, then the loop waits until that show
            // reaches its hide stage.
            for (int j = 0; j < rewards.Count; j++)
            {
                DrawCard eachCard = m_Items[j];
                if (!eachCard.m_isSpecialHeros)
                {
                    continue;
                }
                m_Cards.FrontItem(j, true);
                while (m_Cards.Rotating_)
                {
                    yield return null;
                }
                if ((bool)tweenEff)
                {
                    tweenEff.Play(new SampleStrFilter("SpecialIn"), TweenCtrl.PlayMode.forward);
                }
                float t = Time.time;
                Object prefab = GetAsset("UI/UI_DrawShow", true);
                // Waits for both conditions: the asset must have loaded and m_SpecialShowDelay
                // must have passed. For example, an asset ready at once still waits 0.7 s.
                while (!prefab || Time.time - t <= m_SpecialShowDelay)
                {
                    yield return null;
                    if (!prefab)
                    {
                        prefab = GetAsset("UI/UI_DrawShow", true);
                    }
                }

                GameObject go = ComponentToolkit.Instantiate(transform, "RewardShow", prefab);
                var showCard = go.GetComponent<SpecialDrawCard>();
                showCard.Display(eachCard);
                yield return null;
                // Also ends if the show object is destroyed first.
                while (showCard && showCard.m_ShowState < SpecialDrawCard.State.hideAnim)
                {
                    yield return null;
                }
                if ((bool)tweenEff)
                {
                    tweenEff.Play(new SampleStrFilter("SpecialOut"), TweenCtrl.PlayMode.forback);
                }
                while (tweenEff.m_IsRotating)
                {
                    yield return null;
                }
            }
            if ((bool)tweenEff)
            {
                tweenEff.Play(new SampleStrFilter("Ready"), TweenCtrl.PlayMode.forward);
                while (tweenEff.m_IsRotating)
                {
                    yield return null;
                }
            }
            // m_Cards.m_CurItemIndex must index into m_Items, since the card under the selection
            // supplies the first description.
            UpdateDrawItemInfo(m_Items[m_Cards.m_CurItemIndex]);
            m_DrawItemInfo.gameObject.SetActive(value: true);
            m_DrawItemInfo.Play(TweenCtrl.PlayMode.forward);
            m_BtnAgain.Enable = true;
        }
    }
    
    private IEnumerator NotDisplayReward()
    {
        // Hides the info panel, clears the grid and hides the cards, then zooms out if the desk is
        // zoomed in. This coroutine is the only shown place that re-enables the draw buttons.
        m_DrawItemInfo.Play(TweenCtrl.PlayMode.forback);
        m_Cards.ClearWidget();
        HideAllCard();
        TweenCtrl tweenEff = m_CenterOfDesk.GetComponent<TweenCtrl>();
        if ((bool)tweenEff)
        {
            if (m_IsDrawWithChains)
            {
                m_IsDrawWithChains = false;
                tweenEff.reinit();
                tweenEff.Play(new SampleStrFilter("ZoomOut"), TweenCtrl.PlayMode.forback);
                while (tweenEff.m_IsRotating)
                {
                    yield return null;
                }
            }
         }
        yield return null;
        m_DrawItemInfo.gameObject.SetActive(value: false);
        EnableDrawBtn(isEnable: true);
    }
    
    private void HideAllCard()
    {
        // Covers every pooled card, including ones left from earlier, larger draws.
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].gameObject.SetActive(value: false);
        }
    }
    
    private DrawCard InitItem(int ii, DrawRewardItem itemInfo)
    {
        DrawCard drawCard;
        // A slot is created only the first time it is needed. For example, a first ten-card draw
        // creates ten cards, and a later single draw reuses card 0. New cards start inactive until
        // OnTouchReward activates them.
        if (ii < m_Items.Count)
        {
            drawCard = m_Items[ii];
        }
        else
        {
            GameObject obj = ComponentToolkit.Instantiate(m_Cards.transform, MainToolkit.NameAs("card", ii), prefab_UI_DrawCard);
            drawCard = obj.GetComponent<DrawCard>();
            m_Items.Add(drawCard);
            obj.SetActive(value: false);
        }
        drawCard.m_rewardItem = itemInfo;
        m_Cards.JoinWidget(drawCard.GetComponent<UIPanel>());
        return drawCard;
    }
    
    private List<Vector3> RandomFirePosition(int count, Vector3 center, Vector2 extendes)
    {
        // Each new point is inserted at a random index from 0 to the current count minus one
        // (index 0 when the list is empty), so the list order is shuffled.
        List<Vector3> ret = new List<Vector3>();
        // Points fill the lower half of the ellipse (180 to 360 degrees) in 30-degree steps, with
        // two rings per step and rings spaced by 0.3 of the radius.
        PointProductor productor = new PointProductor(180f, 360f, 30f, 0.3f, 2);
        while (ret.Count < count)
        {
            Vector2 P = productor.NextRandomPoint((Vector2)center, extendes);
            int pos = (int)(Random.value * ret.Count);
            ret.Insert(pos, P);
        }
        return ret;
    }
    
    public void DestroyAllFires()
    {
        // Stopping by name works because ShowFire is always started by name. Resetting the
        // counters lets the next StartShowFire relight from the first level.
        StopCoroutine("ShowFire");
        m_LastLightFires = 0;
        m_IsShowingFire = false;
        for (int i = 0; i < m_Fires.Count; i++)
        {
            m_Fires[i].stop();
        }
        m_Fires.Clear();
    }

	//内嵌添加TIP动画
	IEnumerator ChangeLabel() 
	{
		// Alternately crossfades the hero hint and the diamond timer in 0.1 alpha steps, one step
		// per frame. Each fade takes about ten frames and is followed by a 2-second pause, and the
		// loop runs for the window's lifetime.
		bool changeLabel = true;
		yield return null;
		while(true)
		{
			if(changeLabel)
			{
				float fendTime = 1f;
				float timeChangeValue = 0;
				while((m_DiamFreeHero.color.a < 1f))
				{
					m_DiamFreeHero.color = new Color(m_DiamFreeHero.color.r, m_DiamFreeHero.color.g, m_DiamFreeHero.color.b, timeChangeValue);
					timeChangeValue += 0.1f;

					m_DiamFreeTime.color = new Color(m_DiamFreeTime.color.r, m_DiamFreeTime.color.g, m_DiamFreeTime.color.b, fendTime);
					fendTime -= 0.1f;

					yield return null;
				}
				changeLabel = false;
				
			}
			else
			{
				float fstrTime = 1f;
				float fendTime = 0;
				while(m_DiamFreeHero.color.a > 0f)
				{
					m_DiamFreeHero.color = new Color(m_DiamFreeHero.color.r, m_DiamFreeHero.color.g, m_DiamFreeHero.color.b, fstrTime);
					fstrTime -= 0.1f;

					m_DiamFreeTime.color = new Color(m_DiamFreeTime.color.r, m_DiamFreeTime.color.g, m_DiamFreeTime.color.b, fendTime);
					fendTime += 0.1f;

					yield return null;
				}
				changeLabel = true;
			}
			yield return new WaitForSeconds(2f);

		}
	}

	private void UpdateChangeLabel()
	{
		int showChest = TaskDataProvider.m_pInstance.GetIntArrayData("HS", 27);

		string strC = Strings.LookUpDictionary(241410);

		// If text 241410 reduces to "0", the label uses DisplayName from Dictionary row 241411;
		// otherwise it shows the text itself.
		strC = Strings.DefaultComplateStr(strC);
		Dictionary dicC = null;

		if(strC == "0")
		{
			dicC = TableManager.GetInstance().GetData<Dictionary>(241411);
			m_DiamFreeHero.text = dicC.DisplayName;
		}
		else
		{
			m_DiamFreeHero.text = strC;
		}
	}	
    public void OnItemClick(GameObject go)
    {
        // Passes the clicked pool entry's reward through the static RewardInfoWindow.m_pTaskRew,
        // then jumps forward to that window.
        TaskReward taskRew = go.GetComponent<ItemPoolTaskReward>().taskRew;
        RewardInfoWindow.m_pTaskRew = taskRew;
        WindowActor.DEG_Manager.JumpToWindow("RewardInfoWindow", WindowActor.JumpType.forward, null, gameObject);
    }

    // Nested types
    public class PointProductor
    {
        // Instance fields
        private float m_StartArchAngle;
        /// <summary>
        /// Angles are stored in radians. m_ArchAngle is the current sector start, and m_LayerCount
        /// is the ring within that sector.
        /// </summary>
        private float m_EndArchAngle;
        private float m_PerArchAngle;
        private float m_DelatDistanceRatio;

        private int m_LayersPerCircle;
        private float m_ArchAngle;
        private int m_LayerCount;

        // Constructors
        public PointProductor(float startArchAngle, float endArchAngle, float perArchAngle, float delatDistanceRatio, int layersPerCircle)
        {
            // Start is normalised into (-180, 180] degrees, and end is placed after it. For
            // example, 180 and 360 give π to 2π radians. If end falls below start, a full turn is
            // added.
            float s = Mathf.DeltaAngle(0f, startArchAngle);
            m_StartArchAngle = s * Mathf.Deg2Rad;
            m_EndArchAngle = (s + Mathf.DeltaAngle(s, endArchAngle)) * Mathf.Deg2Rad;
            if (m_EndArchAngle < m_StartArchAngle)
            {
                m_EndArchAngle += Mathf.PI * 2f;
            }
            m_PerArchAngle = perArchAngle * Mathf.Deg2Rad;
            m_DelatDistanceRatio = delatDistanceRatio;
            m_LayersPerCircle = layersPerCircle;
            m_ArchAngle = m_StartArchAngle;
            m_LayerCount = 0;
            // Reseeds Unity's global Random from the masked frame count shifted left 3, which
            // affects every other user of Random.
            Random.seed = (Time.frameCount & 252645135) << 3;
        }

        // Instance methods
        public Vector2 NextRandomPoint(Vector2 center, Vector2 extendes)
        {
            // The offset is random within the sector, and odd rings are shifted by half a sector.
            // The distance factor is 1 - ratio*(ring + random): with ratio 0.3, ring 0 gives 0.7
            // to 1.0 and ring 1 gives 0.4 to 0.7. After m_LayersPerCircle rings, the sector
            // advances and wraps back to the start at the end angle.
            float diff = m_PerArchAngle * Random.value;
            if (m_LayerCount % 2 == 1)
            {
                diff += m_PerArchAngle * 0.5f;
            }
            float d = 1f - m_DelatDistanceRatio * (m_LayerCount++ + Random.value);
            if (m_LayerCount >= m_LayersPerCircle)
            {
                m_LayerCount = 0;
                m_ArchAngle += m_PerArchAngle;
                if (m_ArchAngle >= m_EndArchAngle)
                {
                    m_ArchAngle = m_StartArchAngle;
                }
            }
            Vector2 result = center;
            // Each axis is scaled by its own extent, so the points lie on an ellipse that fits the
            // ground widget's half size.
            result.x += d * Mathf.Cos(m_ArchAngle + diff) * extendes.x;
            result.y += d * Mathf.Sin(m_ArchAngle + diff) * extendes.y;
            return result;
        }
    }
}
