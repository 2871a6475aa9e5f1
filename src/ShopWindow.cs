/*
 * Shop window that builds its buy-confirm popup at start, fills goods descriptions and plays a buy
 * animation. After the daily reset resyncs shop attributes, it refreshes the grid. Its static side
 * runs the coin and diamond pouch flow: NofityUsePockets totals the pouches found in the bag and
 * asks the player. UseMoneyPockets and OnItemUsed then send one use request at a time, shrinking
 * the head of s_CoinDiamondPockets until it is empty, and report the totals. m_IncetOne holds the
 * live window between Start and OnDestroy, so static callbacks touch the grid only while the
 * window is open.
 */
using System.Collections.Generic;
using UnityEngine;
using com.elvitix.mo.message;

public class ShopWindow : WindowActor {
	public const int PAGE_RECHARGE = 20;
	public const int PAGE_DIAMOND = 12;
	public const int PAGE_COIN = 1;
	public const int PAGE_ABYSS = 2;
	public const int DAYFLASH_PAGES = 501;
	public const int PAGE_RESOURCE = 502;

	public GridSupport m_Grids;
	// This window's panel depth, above which the buy popup is placed.
	protected int panelDepth { get { return _topLayer; } }

	public ButtonAgent m_BtnClose;
	public ButtonAgent m_BtnBag;

	protected ButtonAgent m_BtnBuyClose;
	protected UILabel m_Label;
	protected UILabel m_DescLabel;
	protected UILabel descLabel { get { return m_DescLabel; } }

	public UnityEngine.Object buyPanelParent;
	public UnityEngine.Object mainParent;
	public Transform popTF;
	protected BuyConfirmPopup buyPanel;
	protected BuyConfirmPopup m_refWnd { get { return buyPanel; } }
	public Transform pop1;
	public Transform detailsPage { get { return pop1; } }
	// The tip popup closed with the buy popup, and the bar of the shop's currencies.
	public Transform tipPopup;
	public CurrencyCounter currencyBar;
	public UISprite m_BuyW;
	public UISprite m_ItemIconW;
	public UISprite m_ItemBGW;
	public TweenCtrl m_tweenW;
	public UILabel m_valueW;
	public UILabel m_bonusValueW;
	protected ElviTix.Manager.GoodsObject m_CurGoods;
	static public int sCurPage;

	protected static int sIndex = -1;
	protected static List<ElviTix.Manager.GoodsObject> sInfos = new List<ElviTix.Manager.GoodsObject>();
	/// <summary>
	/// Pouch items of each kind found in the bag, rebuilt by UpdateRaiseMoneyItemInfo;
	/// s_CoinDiamondPockets is the queue one run consumes, created on first use.
	/// </summary>
	static List<BagData.Item> G_PktCoin = new List<BagData.Item>();
	static List<BagData.Item> G_PktDiamond = new List<BagData.Item>();
	static List<BagData.Item> s_CoinDiamondPockets = null;
	/// <summary>
	/// Totals for the current run, computed before the prompt and shown in the closing messages.
	/// </summary>
	static int s_GotCoin = 0;
	static int s_GotDiamond = 0;
	/// <summary>
	/// True from the player's confirmation until the queue empties or a request fails.
	/// </summary>
	static public bool s_IsUsingPockets = false;

	static ShopWindow m_IncetOne = null;
	static WindowStack m_WindowProcessor { get { return WindowStack.instance; } }

	// The shop's grid, selected goods and labels under the names the shop windows use.
	protected ElviTix.Manager.GoodsObject focusGoods { get { return m_CurGoods; } set { m_CurGoods = value; } }
	protected UILabel m_titleLabel { get { return m_Label; } }
	protected ElviTix.Manager.GoodsObject m_goods { get { return m_CurGoods; } set { m_CurGoods = value; } }
	protected BuyConfirmPopup goodWindow { get { return buyPanel; } }
	protected UnityEngine.Object goodItem { get { return prefabItem; } }
	protected static int StoreShowID { get { return m_iShowTargetGoodsId; } set { m_iShowTargetGoodsId = value; } }
	/// <summary>The template each goods item of the grid is made from (set on the view).</summary>
	public UnityEngine.Object prefabItem;
	/// <summary>The store GameStore.OpenStore opened last, which the shop window shows.</summary>
	public static int m_StoreID;
	public static int m_iStoreID { get { return m_StoreID; } }
	/// <summary>The goods the shop selects when it opens; -1 for none.</summary>
	public static int m_iShowTargetGoodsId = -1;
	/// <summary>The goods whose prices the shop last asked the server to sync.</summary>
	public static List<ElviTix.Manager.GoodsObject> m_SyncGoodsList = new List<ElviTix.Manager.GoodsObject>();
	/// <summary>
	/// True only between Start and OnDestroy, while m_IncetOne holds the live window.
	/// </summary>
	public static bool mIsShowing { get { return m_IncetOne != null; } }

	public AbyssGoodsItem m_CurGoodsItem
	{
		get { return this.m_Grids.CurItem as AbyssGoodsItem; }
	}

	protected override void Start() {
		base.Start();
		// Instantiates popTF under buyPanelParent. The popup's child at index 1 becomes the
		// details page, so the prefab's child order matters.
		GameObject obj = ComponentToolkit.Instantiate (popTF, "MainShop", buyPanelParent);
		this.buyPanel = obj.GetComponentInChildren<BuyConfirmPopup> ();
		this.buyPanel.myWin = this;
		this.pop1 = obj.transform.GetChild (1);
		buyPanel.gameObject.SetActive (false);
		pop1.gameObject.SetActive (false);
		obj.SetActive (true);
		this.m_Label = buyPanel.itemDesc;
		this.m_DescLabel = buyPanel.m_descitemprice;
		this.m_BtnBuyClose = buyPanel.m_BtnBuyCloseWindow;
		if((bool)m_BtnBag) {
			this.m_BtnBag.onClick = new UIEventListener.VoidDelegate(BtnBag_Click);
		}
		this.m_BtnBuyClose.onClick = new UIEventListener.VoidDelegate(BtnPopClose1_Click);
		this.m_BtnClose.onClick = new UIEventListener.VoidDelegate(BtnClose_Click);
		if((bool)this.m_BuyW) {
			m_BuyW.gameObject.SetActive(false);
		}
		// Places the buy popup one depth above this window's panel so it draws over the grid.
		PanelLayer childLayer = new PanelLayer(buyPanel.transform);
		childLayer.SetPanelDepth(panelDepth + 1);
		CleanLayer();
		// Registers the window for the static callbacks only after the popup is wired. The
		// bag-removal listener is added only if missing, so reopening the shop does not register
		// it twice.
		m_IncetOne = this;
		// 监听背包数据
		if (!BagData.Instance.OnRemove.Contains (OnRemoveBagItem))
			BagData.Instance.OnRemove.Add (OnRemoveBagItem);
	}

	protected override void Update() {
	}

	static public void Reset(int index) {
		ShopWindow.sIndex = index;
	}

	private void BtnClose_Click(GameObject go) {
		ShopWindow.m_WindowProcessor.JumpToWindow(null, WindowActor.JumpType.forback);
	}

	private void BtnPopClose1_Click(GameObject go) {
		pop1.gameObject.SetActive (false);
	}

	private void BtnBag_Click(GameObject go) {
		BagWindow.Reset(0UL, 0, null, new int[]{ 1, 2, 7, 3 });
		ShopWindow.m_WindowProcessor.JumpToWindow("BagWindow", WindowActor.JumpType.forward);
	}

	protected override void OnDestroy() {
		m_IncetOne = null;
		base.OnDestroy();
	}

	public void UpdateEquipSkillDescript(ElviTix.Manager.GoodsObject goods) {
		m_Label.text = goods.ItemDescript;
		// Shows the price as "name:number".
		m_DescLabel.text = string.Format ("{0}:{1}", goods.ItemPriceName, goods.ItemNumber);
	}

	public void UpdateEquipSuitDescript(ElviTix.Manager.GoodsObject goods) {
		m_Label.text = goods.ItemDescript;
		m_DescLabel.text = string.Empty;
		// Each non-empty suit effect goes on its own line with a trailing newline; null effects
		// leave the label empty.
		if (goods.SuitEffects != null) {
			string[] effects = goods.SuitEffects;
			for (int i = 0; i < effects.Length; i++) {
				if (string.IsNullOrEmpty (effects [i]))
					continue;
				m_DescLabel.text += effects [i] + "\n";
			}
		}
	}
		
	public void PlayBuyEffect(ElviTix.Manager.GoodsObject goods, Transform startTF) {
		// The whole effect is skipped when no tween is assigned; otherwise m_BuyW and m_ItemIconW
		// are needed. The animation starts from startTF when one is given, otherwise from wherever
		// m_BuyW was left.
		if((bool)m_tweenW) {
			m_BuyW.gameObject.SetActive(true);
			if ((bool)m_ItemBGW)
				m_ItemBGW.gameObject.SetActive (goods.IsAdvance);
			GHelper.setSprite (m_ItemIconW,goods.ItemIcon);
			if ((bool)m_valueW) {
				// The quantity label is hidden for goods flagged IsZero.
				m_valueW.gameObject.SetActive (!goods.IsZero);
				if (!goods.IsZero)
					m_valueW.text = goods.ItemNumber.ToString ();
			}
			GHelper.setSprite (m_BuyW,goods.ItemBuyBG);
			if ((bool)startTF) {
				m_BuyW.transform.position = startTF.position;
			}
			m_tweenW.Play(TweenCtrl.PlayMode.forward);
		}
	}

	public void UpdateGoodsInfo() {
		// Reapplies the selected grid item's own goods so it redraws with fresh values.
		AbyssGoodsItem item = m_Grids.CurItem as AbyssGoodsItem;
		ElviTix.Manager.GoodsObject goobj = item.GetGoods ();
		item.SetGoods (goobj);
	}

	static public void OnDayFlash() {
		int[] typeArr = new int[]{ 1, 2};
		// Resyncs types 1 and 2 for sInfos; CheckForUpdate refreshes the open grid when the reply
		// arrives.
		ElviTix.Manager.GoodsManager.singleton.SyncShopAttribute (sInfos, typeArr, CheckForUpdate);
		// 重置公会捐献记录
		if (ElviTix.Sociaty.SociatyManager.singleton != null && ElviTix.Sociaty.SociatyManager.singleton.member != null && ElviTix.Sociaty.SociatyManager.singleton.member.raise != null)
			ElviTix.Sociaty.SociatyManager.singleton.member.raise.ResetRaiseRecord ();
	}

	static public void CheckForUpdate(int code,object result) {
		// Ignores failures and does nothing when the window is closed. Grid item i gets the i-th
		// goods matched by the shop filter for the manager's current data type, so the grid needs
		// at least as many items as there are results.
		if (0 != code || null == m_IncetOne)
			return;
		List<ElviTix.Manager.GoodsObject> infos = ElviTix.Manager.GoodsManager.singleton.FindGoods (new ElviTix.Manager.GoodsShopFitler(ElviTix.Manager.GoodsManager.singleton.myDataType, false));
		for (int i = 0; i < infos.Count; i++) {
			AbyssGoodsItem equipItem = m_IncetOne.m_Grids.GetItemComponent<AbyssGoodsItem> (i);
			equipItem.SetGoods (infos [i]);
		}
	}

	/// <summary>
	/// Entry point for the pouch prompt. It returns early while a run is in progress
	/// (s_IsUsingPockets), so a second call cannot start an overlapping run.
	/// </summary>
	static public void NofityUsePockets() {
		// A new run starts when the queue does not exist yet or no run is active; otherwise the
		// call returns at once.
		if (null == s_CoinDiamondPockets || !s_IsUsingPockets) {
			if (null == s_CoinDiamondPockets)
				s_CoinDiamondPockets = new List<BagData.Item> ();
		} else {
			return;
		}
		// 计算总数
		UpdateRaiseMoneyItemInfo ();
		// Nothing is offered when the bag holds no pouches.
		if (G_PktCoin.Count == 0 && G_PktDiamond.Count == 0)
			return;
		s_GotCoin = 0;
		s_GotDiamond = 0;
		foreach (BagData.Item item in G_PktCoin) {
			// Each stack adds its item table's second entry times its count. Example: 3 pouches
			// worth 100 each add 300.
			s_GotCoin += item.GoodsInfo.ItemTable [1] * (int)item.Number;
		}
		foreach (BagData.Item item in G_PktDiamond) {
			s_GotDiamond += item.GoodsInfo.ItemTable [1] * (int)item.Number;
		}
		// The queue holds coin pouches first, then diamond pouches.
		s_CoinDiamondPockets.Clear ();
		s_CoinDiamondPockets.AddRange (G_PktCoin);
		s_CoinDiamondPockets.AddRange (G_PktDiamond);
		// The totals go into UI params before the prompt so message 115 can show them.
		UIParamsPool.Pool.Declare ("goldnum", s_GotCoin);
		UIParamsPool.Pool.Declare ("diamnum", s_GotDiamond);
		// 询问是否使用
		MsgCenter.ShowMessage (115, OnUsePocketsRet);
	}

	static public void UseMoneyPockets () {
		// Uses the head of the queue, capped at the item table's third entry per request. Example:
		// 25 pouches with a cap of 10 sends 10. The same count is stored under USING_ITEM with no
		// remainder, and OnItemUsed handles the reply.
		CSUseItem send = PacketDistributed.CreatePacket (MessageID.CSUseItem) as CSUseItem;
		ItemInfo info = new ItemInfo ();
		info.ItemID = s_CoinDiamondPockets [0].GoodsInfo.ItemID;
		info.ItemNum = Mathf.Min ((int)s_CoinDiamondPockets [0].Number, s_CoinDiamondPockets [0].GoodsInfo.ItemTable [2]);
		send.Item = info;
		BagWindow.UsingItem item = new BagWindow.UsingItem ();
		item.GoodsInfo = s_CoinDiamondPockets [0];
		item.Count = Mathf.Min ((int)item.GoodsInfo.Number, item.GoodsInfo.ItemTable [2]);
		item.Remain = 0;
		UIStat.Instance.SetValue<BagWindow.UsingItem> ("USING_ITEM", item);
		MainToolkit.Instance.Request (send, MessageID.SCUseItemRet,new MainToolkit.RecieveNetMsgBrodcast[]{OnItemUsed});
	}

	static public bool OnUsePocketsRet(int index) {
		// Choosing button 1 or 3 starts the run; any other choice leaves the flag false and
		// nothing is sent.
		if (3 == index || 1 == index) {
			ShopWindow.s_IsUsingPockets = true;
			UseMoneyPockets ();
			return false;
		}
		return false;
	}

	static public void OnItemUsed(int code,object userObj) {
		if (0 == code) {
			// On success the head loses one cap's worth. Continuing the example, 25 becomes 15,
			// then 5; on the third reply 5 is not above 10, so the item is removed. Each success
			// sends the next request until the queue is empty.
			if ((int)s_CoinDiamondPockets [0].Number > s_CoinDiamondPockets [0].GoodsInfo.ItemTable [2])
				s_CoinDiamondPockets [0].Number = (MyInt)((int)s_CoinDiamondPockets [0].Number - s_CoinDiamondPockets [0].GoodsInfo.ItemTable [2]);
			else
				s_CoinDiamondPockets.RemoveAt (0);

			if (s_CoinDiamondPockets.Count > 0) {
				UseMoneyPockets ();
			}
			else {
				ShopWindow.s_IsUsingPockets = false;
				// When the queue is empty, the run ends and a message is shown for each currency
				// whose total is above zero.
				if (s_GotCoin > 0) {
					MsgCenter.ShowMessage (47, string.Format("itemName={0} itemNum={1}",Strings.LookUpDictionary (30681),s_GotCoin));
				}
				if (s_GotDiamond > 0) {
					MsgCenter.ShowMessage (47, string.Format("itemName={0} itemNum={1}",Strings.LookUpDictionary (30680),s_GotDiamond));
				}
			}
		}
		else {
			// A failure ends the run and shows the error code. The rest of the queue stays until
			// the next NofityUsePockets call clears and refills it.
			ShopWindow.s_IsUsingPockets = false;
			MsgCenter.ShowMessage (code);
		}
	}

	/// <summary>
	/// Empties every static list and removes the bag listener, which Start adds again.
	/// </summary>
	static public void ClearMemoryInfo() {
		G_PktCoin.Clear ();
		G_PktDiamond.Clear ();
		if (null != s_CoinDiamondPockets)
			s_CoinDiamondPockets.Clear ();
		sInfos.Clear ();
		BagData.Instance.OnRemove.Remove (OnRemoveBagItem);
	}

	/// <summary>
	/// Classifies each container by the function in its first item's table and treats the whole
	/// container as that function. Empty containers are skipped.
	/// </summary>
	static public void UpdateRaiseMoneyItemInfo () {
		G_PktCoin.Clear ();
		G_PktDiamond.Clear ();
		var conlist = DataManager.Instance.bag.ContainerList;
		foreach (var cont in conlist.Values) {
			if (cont.Count <= 0)
				continue;
			var func = (GameDefines.ItemFunction)cont [0].GoodsInfo.ItemTable [0];
			switch (func) {
			case GameDefines.ItemFunction.raise_coin :
				G_PktCoin.AddRange (cont);
				break;
			case GameDefines.ItemFunction.raise_diamond :
				G_PktDiamond.AddRange (cont);
				break;
			}
		}
	}

	/// <summary>
	/// Removing any pouch item rebuilds both lists; other removals are ignored.
	/// </summary>
	static void OnRemoveBagItem (BagData.Item md) {
		var func = (GameDefines.ItemFunction)md.GoodsInfo.ItemTable [0];
		switch (func) {
		case GameDefines.ItemFunction.raise_coin :
		case GameDefines.ItemFunction.raise_diamond :
			UpdateRaiseMoneyItemInfo ();
			break;
		}
	}
}
