/*
 * Shows a purchase confirmation for one shop goods object and sends the buy request. A shop window
 * calls BuyGoods with the goods; BuyGoods stores it, shows the popup and fills either the
 * equipment panel or the item panel. The yes button records the current price and asks
 * GoodsManager to buy, with OnBuyResult as the callback. On success the callback plays effects and
 * refreshes the shown info, and for an artifact shop it hands off to the window; on failure it
 * shows the result code as a message. The goods field is shared state from BuyGoods until
 * OnThisClosed clears it.
 */
using UnityEngine;
using ElviTix.Manager;

public class BuyConfirmPopup : Popup
{
	public ButtonAgent btnClose;
	public ButtonAgent btnBuy;
	public ButtonAgent btnYes;
	public ButtonAgent btnSuit;
	public ButtonAgent btnSkill;
	public UISprite iconSprite;
	public UILabel summaryLabel;
	public UISprite frameSprite;
	public UILabel equiperLabel;
	public UILabel[] attributeNameLabels;
	public UILabel[] attributeValueLabels;
	public UILabel extraLabel;
	public UILabel noteLabel;
	public UILabel itemPriceLabel;
	public UnityEngine.Transform currencyTrans;
	public UILabel tooltipLabel;
	public UISprite jobSprite;
	public UISprite markSprite;
	public UILabel equipPriceLabel;
	public UISprite equipCurrencySprite;
	public UnityEngine.Transform rootTrans;
	public UnityEngine.Transform equipInfoTrans;
	public UnityEngine.Transform normalItemTrans;
	public UnityEngine.Transform skillItemTrans;
	public UILabel skillNameLabel;
	public UnityEngine.Transform itemInfoTrans;
	public UILabel amountLabel;
	public UILabel ownedCountLabel;

	/// <summary>
	/// Filled just before a buy request so OnBuyResult can compare it with the price after the
	/// purchase.
	/// </summary>
	protected float priceBeforeBuy;

	/// <summary>
	/// Set by BuyGoods and cleared on close; most methods read it without a null check, so BuyGoods
	/// must have run first.
	/// </summary>
	protected ElviTix.Manager.GoodsObject goods;

	private ShopWindow shopWindow;
	// Under the names the shop window uses: its own window, the item's text, price and close button.
	public ShopWindow myWin { get { return shopWindow; } set { shopWindow = value; } }
	public UILabel itemDesc { get { return summaryLabel; } }
	public UILabel m_descitemprice { get { return itemPriceLabel; } }
	public ButtonAgent m_BtnBuyCloseWindow { get { return btnClose; } }

	/// <summary>
	/// The summary label and yes button sit differently in the equipment and item layouts;
	/// UpdateEquipmentInfo and UpdateItemInfo each apply their own pair.
	/// </summary>
	public UnityEngine.Vector3 equipSummaryPos = new UnityEngine.Vector3(-36f, 157f, 0f);
	public UnityEngine.Vector3 itemSummaryPos = new UnityEngine.Vector3(-36f, 139f, 0f);
	public UnityEngine.Vector3 equipYesPos = new UnityEngine.Vector3(5f, -152f, 0f);
	public UnityEngine.Vector3 itemYesPos = new UnityEngine.Vector3(5f, -135f, 0f);

	/// <summary>
	/// Same backing field as myWin, so both names see the same window.
	/// </summary>
	public ShopWindow ShopWindow
	{
		get
		{
			return shopWindow;
		}
		set
		{
			shopWindow = value;
		}
	}

	protected virtual void Start()
	{
		// The close button gets both a click and a pre-click handler; the suit and skill buttons
		// get only pre-click handlers.
		btnClose.onClick = new UIEventListener.VoidDelegate(BtnPopClose0_Click);
		btnClose.onPreClick = new TabPage.InterruptCallback(BtnPopClose0_PreClick);
		btnYes.onClick = new UIEventListener.VoidDelegate(BtnYes_Click);
		btnSuit.onPreClick = new TabPage.InterruptCallback(DetailBtn_PreClick);
		btnSkill.onPreClick = new TabPage.InterruptCallback(DetailBtn_PreClick);
	}

	private void BtnPopClose0_Click(UnityEngine.GameObject go)
	{
		if (ShopWindow.tipPopup && ShopWindow.tipPopup.gameObject.activeSelf)
		{
			ShopWindow.tipPopup.gameObject.SetActive(false);
		}
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns false and leaves the popup open while the shop window's details page is showing;
	/// with no shop window, or with the page hidden, it closes the popup and returns true.
	/// </summary>
	private bool BtnPopClose0_PreClick(UnityEngine.GameObject go)
	{
		if (ShopWindow && ShopWindow.detailsPage.gameObject.activeSelf)
		{
			return false;
		}
		BtnPopClose0_Click(go);
		return true;
	}

	private void BtnYes_Click(UnityEngine.GameObject go)
	{
		if (goods == null)
		{
			return;
		}
		// Recorded before the request so a price change made by the purchase can be detected in
		// OnBuyResult.
		priceBeforeBuy = goods.price.value;
		if (GoodsManager.Instance.BuyGoods(goods.goodsInfo.Id, OnBuyResult))
		{
			return;
		}
	}

	/// <summary>
	/// Opens the details page if it is hidden and fills it with suit or skill text, depending on
	/// which button was pressed. Returns whether the page was already open before this click, and
	/// false when there is no shop window.
	/// </summary>
	private bool DetailBtn_PreClick(UnityEngine.GameObject go)
	{
		if (ShopWindow)
		{
			bool activeSelf = ShopWindow.detailsPage.gameObject.activeSelf;
			if (!activeSelf)
			{
				ShopWindow.detailsPage.gameObject.SetActive(true);
			}
			if (go == btnSuit.gameObject)
			{
				ShopWindow.UpdateEquipSuitDescript(goods);
			}
			else if (go == btnSkill.gameObject)
			{
				ShopWindow.UpdateEquipSkillDescript(goods);
			}
			return activeSelf;
		}
		return false;
	}

	/// <summary>
	/// Hides the details page along with the popup and drops goods, so showing the popup again
	/// needs a new BuyGoods call.
	/// </summary>
	protected override void OnThisClosed()
	{
		base.OnThisClosed();
		if (ShopWindow)
		{
			ShopWindow.detailsPage.gameObject.SetActive(false);
		}
		goods = null;
	}

	protected void OnBuyResult(int result, object pData)
	{
		// Zero means success; any other result is passed to MsgCenter as a message id.
		if (result == 0)
		{
			ShopWindow.PlayBuyEffect(goods, iconSprite.transform);
			
			Currency currency = goods.originalPrice;
			// Currency bar item 2 animates when the price still equals the original price, and
			// item 1 animates otherwise.
			if (currency.value == goods.price.value)
			{
				ShopWindow.currencyBar.currencyItems[2].GetComponent<TweenCtrl>().Play(new TweenCtrl.PlayMode[1]);
			}
			else
			{
				ShopWindow.currencyBar.currencyItems[1].GetComponent<TweenCtrl>().Play(new TweenCtrl.PlayMode[1]);
			}
		
			currencyTrans.GetComponent<TweenCtrl>().Play(new TweenCtrl.PlayMode[1]);
			UnityEngine.Debug.Log(Strings.LookUpDictionary(goods.goodsInfo.Id) + "剩余购买次数:" + goods.buyCount);
			UpdateGoodsInfo();
			// Compares the price recorded before the request with the price after the purchase,
			// and shows message 52 when they differ.
			if (priceBeforeBuy != goods.price.value)
			{
				MsgCenter.ShowMessage(52);
			}
		}
		else
		{
			MsgCenter.ShowMessage(result);
		}
	}
	
	/// <summary>
	/// Goods with limit info refresh the shop window and this item panel; other goods only update
	/// the owned count. After an artifact shop purchase this popup is deactivated and the window is
	/// notified.
	/// </summary>
	private void UpdateGoodsInfo()
	{
		if (goods.limitInfo != null)
		{
			ShopWindow.UpdateGoodsInfo();
			UpdateItemInfo();
		}
		else
		{
			ownedCountLabel.text = BagData.Instance.CountItem(goods.goodsInfo.appearance).ToString();
		}
		if (ShopWindow is PropShopWindow)
		{
		}
		else if (ShopWindow is ArtifactShopWindow)
		{
			// The artifact id is split into its hundreds and its last two digits, for example 1203
			// gives 12 and 3.
			Artifact artifact = new Artifact(goods.goodsArtifact.Id / 100, goods.goodsArtifact.Id % 100, 1);
			ArtifactDisplay.ShowArtifact(artifact, WindowActor.JumpType.forward);
			InactiveThis();
			ArtifactShopWindow artifactShopWindow = ShopWindow as ArtifactShopWindow;
			artifactShopWindow.OnBuyResultHandle();
		}
	}

	/// <summary>
	/// Null input is ignored and the popup is left as it was.
	/// </summary>
	public void BuyGoods(ElviTix.Manager.GoodsObject pRettion)
	{
		if (pRettion == null)
		{
			return;
		}
		goods = pRettion;

		base.gameObject.SetActive(true);
		if (goods.isEquip)
		{
			UpdateEquipmentInfo();
		}
		else
		{
			UpdateItemInfo();
		}
	}

	protected void UpdateItemInfo()
	{
		if (itemInfoTrans)
		{
			// Skill goods use the skill sub-panel and no amount label; other goods use the normal
			// sub-panel.
			if (goods.isSkillGoods)
			{
				skillItemTrans.gameObject.SetActive(true);
				normalItemTrans.gameObject.SetActive(false);
			}
			else
			{
				skillItemTrans.gameObject.SetActive(false);
				normalItemTrans.gameObject.SetActive(true);
			}
			itemInfoTrans.gameObject.SetActive(true);
		}
		if (equipInfoTrans)
		{
			equipInfoTrans.gameObject.SetActive(false);
		}
		markSprite.gameObject.SetActive(goods.hasMark);
		summaryLabel.transform.localPosition = itemSummaryPos;
		summaryLabel.text = goods.summary;
		if (amountLabel)
		{
			amountLabel.gameObject.SetActive(!goods.isSkillGoods);
			amountLabel.text = goods.amount.ToString();
		}
		GHelper.setSprite(frameSprite, goods.frameSpr);
		GHelper.setSprite(iconSprite, goods.iconSpr);

		if (!goods.isSkillGoods)
		{
			// The "0" format rounds to a whole number, so 99.6 shows as "100".
			itemPriceLabel.text = goods.price.value.ToString("0");
			ownedCountLabel.text = BagData.Instance.CountItem(goods.goodsInfo.appearance).ToString();
		}
		else
		{
			Currency currency = goods.price;
			// Skill goods show held currency over the required amount rounded up. Holding 80
			// against a price of 99.2 shows "80/100" in red, because 80 is below 100.
			itemPriceLabel.text = string.Format("{0}/{1}", GoodsManager.Instance.GetCurrency(currency.type), UnityEngine.Mathf.Ceil(currency.value));
			if (GoodsManager.Instance.GetCurrency(currency.type) >= UnityEngine.Mathf.Ceil(currency.value))
			{
				itemPriceLabel.color = UnityEngine.Color.green;
			}
			else
			{
				itemPriceLabel.color = UnityEngine.Color.red;
			}
			SkillMsg skillMsg = new SkillMsg(goods.goodsArtifact.skillIds[0]);
			skillNameLabel.text = skillMsg.name;
		}
		GHelper.setSprite(currencyTrans.transform.GetComponent<UISprite>(), goods.price.frameSpr);
		tooltipLabel.text = goods.tooltip;
		btnYes.transform.localPosition = itemYesPos;
		// The collider is resized to the new text, then the parent scroll view, if there is one,
		// is put back to its starting position.
		tooltipLabel.ResizeCollider();
		UnityEngine.Transform parent = tooltipLabel.transform.parent;
		UIScrollView component = parent.GetComponent<UIScrollView>();
		if (component)
		{
			component.ResetPosition();
		}
	}

	private void UpdateEquipmentInfo()
	{
		if (itemInfoTrans)
		{
			itemInfoTrans.gameObject.SetActive(false);
		}
		if (equipInfoTrans)
		{
			equipInfoTrans.gameObject.SetActive(true);
		}
		if (amountLabel)
		{
			amountLabel.gameObject.SetActive(false);
		}
		equipPriceLabel.text = goods.price.value.ToString("0");
		GHelper.setSprite(equipCurrencySprite, goods.price.frameSpr);
		summaryLabel.transform.localPosition = equipSummaryPos;
		summaryLabel.text = goods.summary;
		GHelper.setSprite(frameSprite, goods.frameSpr);
		GHelper.setSprite(iconSprite, goods.iconSpr);

		// typeIds[0] is read as the job type for the icon, and typeIds[1] is declared as the
		// bodyType parameter before the equiper text is built from dictionary entry 240037.
		GHelper.setSprite(jobSprite, Formatter.ReflectJobIconSpr((JobType)goods.goodsEquip.typeIds[0]));
		UIParamsPool.Instance.Declare("equiperName", string.Empty);
		UIParamsPool.Instance.Declare("bodyType", goods.goodsEquip.typeIds[1]);
		equiperLabel.text = Strings.DefaultComplateStr(MainToolkit.LookUpDictionary(240037));
		BagData.EquipAttributeValue[] attributes = goods.attributes;
		// Only the first two attributes are shown, so goods.attributes and both label arrays need
		// at least two entries each.
		for (int i = 0; i < 2; i++)
		{
			attributeNameLabels[i].text = MainToolkit.LookUpDictionary((int)attributes[i].type);
			attributeValueLabels[i].text = Formatter.FormatAttValueWithColor(attributes[i].type, (float)attributes[i].value, 1f);
		}
		// The suit and skill buttons are enabled by the goods flags, and each shows a different
		// dictionary text when disabled.
		btnSuit.isEnable = goods.isActiveSuit;
		if (!btnSuit.isEnable)
		{
			btnSuit.normalText = Strings.LookUpDictionary(240221);
		}
		else
		{
			btnSuit.normalText = Strings.LookUpDictionary(240023);
		}
		btnSkill.isEnable = goods.isSkill;
		btnSkill.normalText = Strings.LookUpDictionary((!btnSkill.isEnable) ? 241193 : 240022);
		btnYes.transform.localPosition = equipYesPos;
	}
}
