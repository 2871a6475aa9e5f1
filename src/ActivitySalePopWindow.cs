/*
 * Popup for one activity sale. UpdateGoodsInfo fills it from the sale and item tables using
 * SyncSaleManager's current sale. The confirm button either sends the player to buy diamonds for
 * the missing amount or requests the purchase from the server. On success it locks both buttons
 * and plays the item's tween; after a fixed delay it restores the item, reloads the sales window
 * and hides the popup. The static ActivityIndex, shared through m_Selected, picks which entry of
 * IsSaleStateList is checked.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix.Manager;
using Object = UnityEngine.Object;

public class ActivitySalePopWindow : MonoBehaviour {
    public ActivitySalesWindow mWindow;

    public ButtonAgent m_BtnPopClose;

    public ButtonAgent m_BtnYes;

    private ItemBase itembase = null;

    private ActivitySales activitySales = null;

    public UISprite m_ItemIcon;

    public UILabel m_ItemName;

    public UISprite m_ItemIconBg;

    public UISprite m_SprFragIcon;

    public UILabel m_TxtHasCount;

    public UILabel m_ItemNum;

    public UISprite m_Diam;

    public Transform m_Item;

    public UILabel m_Price;

    public UILabel m_ItemDescription;

    public UISprite Sprite_Over;

    public static int ActivityIndex;
    public static int m_Selected { get { return ActivityIndex; } set { ActivityIndex = value; } }

    //移动的物体的初始坐标
    protected Vector3 m_OldMovePosition = Vector3.zero;
    //移动的物体的初始尺寸
    protected Vector3 m_OldMoveScale = Vector3.one;

    /// <summary>
    /// Records the item's starting position and scale so the purchase animation can be undone
    /// later.
    /// </summary>
    protected void Start() {
        m_BtnPopClose.enabled = true;
        m_BtnPopClose.m_Clicked = BtnPopClose_Click;
        m_BtnYes.m_Clicked = BtnYes_Click;
        m_OldMovePosition = m_Item.transform.localPosition;
        m_OldMoveScale = m_Item.transform.localScale;
    }

    private void BtnPopClose_Click(GameObject go) {
        mWindow.m_ActivitySalePop.gameObject.SetActive(false);
    }

    private void BtnYes_Click(GameObject go) {
        // The coupon count is truncated to int before comparing; with price 300 and 120 coupons
        // the player is sent to buy 180, and no purchase request is sent.
        if (SyncSaleManager.salePrice > (int)PlayerManager.GetInstance().m_Coupon) {
            PropShopWindow.BuyDiamond(SyncSaleManager.salePrice - (int)PlayerManager.GetInstance().m_Coupon);
            return;
        }

        // A sale state of 1 disables the button instead of sending a request.
        if (SyncSaleManager.IsSaleStateList[ActivityIndex] == 1) {
            m_BtnYes.enabled = false;
            return;
        }
        var message = PacketDistributed.CreatePacket(MessageID.CSBuySale) as CSBuySale;
        message.m_SaleID = SyncSaleManager.saleID;
        MainToolkit.Instance.Request(message, MessageID.SCBuySale, BuySaleProcess);
    }

    void Update() {
    }

    protected void OnDestroy() {

    }

    public void UpdateGoodsInfo() {
        // Requires the current sale ID to have an ActivitySales row whose item ID has an ItemBase
        // row; both results are used directly.
        activitySales = TableManager.GetInstance().GetData<ActivitySales>(SyncSaleManager.saleID);
        itembase = TableManager.GetInstance().GetData<ItemBase>(activitySales.m_ItemID);
        if (SyncSaleManager.IsSaleStateList[ActivityIndex] == 1) {
            Sprite_Over.alpha = 1.0f;
        } else {
            Sprite_Over.alpha = 0;
        }
        m_ItemIcon.gameObject.SetActive(true);
        GHelper.setSprite(m_ItemIcon, itembase.m_ItemIcon);
        GHelper.setSprite(m_ItemIconBg, Formatter.ReflectItemBaseBoxSpr(itembase));
        // Item types 2 and 3 show the fragment marker.
        if (itembase.m_ItemType == 2 || itembase.m_ItemType == 3) {
            m_SprFragIcon.gameObject.SetActive(true);
        } else {
            m_SprFragIcon.gameObject.SetActive(false);
        }

        m_ItemName.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(itembase.m_ItemName));
        m_TxtHasCount.text = BagData.mData.CountItem(itembase.m_ItemTypeID).ToString();
        m_ItemNum.text = activitySales.m_SellNum.ToString();
        m_ItemDescription.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(itembase.m_ItemDesc));
        m_Price.text = SyncSaleManager.salePrice.ToString();
    }

    private void BuySaleProcess(int result, object msg) {
        // Only result 0 is handled. Both colliders are turned off so no click lands while the item
        // animates, and the owned count is refreshed from the bag.
        if (result == 0) {
            m_BtnYes.GetComponent<BoxCollider>().enabled = false;
            m_BtnPopClose.GetComponent<BoxCollider>().enabled = false;
            m_Item.GetComponent<TweenCtrl>().Play(TweenCtrl.PlayMode.Normal);
            m_TxtHasCount.text = BagData.mData.CountItem(itembase.m_ItemTypeID).ToString();
            StartCoroutine(PlayBuySaleEffect());
        }
    }

    IEnumerator PlayBuySaleEffect() {
        // Fixed wait for the animation and particles before the popup is reset.
        yield return new WaitForSeconds(2.3f);
        m_BtnYes.GetComponent<BoxCollider>().enabled = true;
        m_BtnPopClose.GetComponent<BoxCollider>().enabled = true;
        ParticleSystem[] particles = mWindow.m_ActivitySalePop.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particles.Length; ++i) {
            particles[i].gameObject.SetActive(false);
        }
        //恢复道具移动前状态
        m_Item.transform.localPosition = m_OldMovePosition;
        m_Item.transform.localScale = m_OldMoveScale;
        // Any rect left at zero alpha, inactive ones included, is set back to 1 so the item is
        // visible when the popup reopens.
        UIRect[] rec = m_Item.gameObject.GetComponentsInChildren<UIRect>(true);
        for (int i = 0; i < rec.Length; i++) {
            if (rec[i].alpha == 0) {
                rec[i].alpha = 1;
            }
        }
        // Refreshes the sales window found by name, if it is open, before hiding the popup.
        ActivitySalesWindow window = WindowManager.Instance.findWindow("ActivitySalesWindow") as ActivitySalesWindow;
        if (null != window) {
            window.Reload();
            window.UpdateRewardInfo();
        }
        mWindow.m_ActivitySalePop.gameObject.SetActive(false);
    }
}
