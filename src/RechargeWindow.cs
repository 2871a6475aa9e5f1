/*
 * Fills a recharge screen with purchasable products and shows the player's progress toward the
 * next VIP level. ProductItem draws one product and picks its description from the player's
 * month-card, weekly-gift and first-purchase state. RechargeWindow builds the grid in Start, skips
 * locked products and sorts the rest with ItemComparer. It then listens to PlayerManager
 * notifications 1004 and 1007 to refresh or drop items and to redraw the VIP bar. The listener is
 * registered in Start and removed in OnDestroy.
 */
using System.Collections.Generic;
using System.Collections;
using ElviTix.Common;
using System;
using ElviTix.TableUtility;
using Newtonsoft.Json.Linq;
using com.elvitix.mo.message;
using ElviTix.Sociaty;
using UnityEngine;

public class ProductItem : GridItem
{
    public UISprite icon = null;
    public UISprite cornerIcon = null;
    public UILabel priceLabel = null;
    public UILabel desc = null;
    public UILabel nameLabel = null;
    public UILabel priceTypeLabel = null;

    public GridSupport gridSupport = null;

    /// <summary>
    /// Set only through SetProduct; while it is null, both SetProduct and RefreshVipUI leave the
    /// labels untouched.
    /// </summary>
    OrderManager.Product product = null;
    public OrderManager.Product prod
    {
        get
        {
            return product;
        }
    }

    public void SetProduct(OrderManager.Product prod)
    {
        product = prod;
        if (product == null)
            return;
        RefreshVipUI();

        var mprice = product.price;
        // The name label shows the new price with at most two decimals, so 6.5 reads "6.5" and 30
        // reads "30".
        nameLabel.text = mprice.s4NewPrice.ToString("0.##");

        GHelper.setSprite(icon, product.icon);
        // A positive state both shows the corner badge and picks its sprite by number; state 2
        // uses "Recharge.Spr_Hot2".
        cornerIcon.gameObject.SetActive(prod.state > 0);
        if (prod.state > 0)
            GHelper.setSprite(cornerIcon, "Recharge.Spr_Hot" + prod.state);
        if(priceTypeLabel)
        {
            // The price-type names are one comma-separated constant string, indexed from 1 by
            // s4PriceType.
            string[] priceType = MainToolkit.ConstString(371).Split(',');
            // With three names, s4PriceType 2 shows the second one; 0, negative values and 4 or
            // more show nothing instead of indexing out of range.
            priceTypeLabel.text = mprice.s4PriceType <= 0 || mprice.s4PriceType > priceType.Length ? string.Empty : priceType[mprice.s4PriceType - 1];
        }
    }

    /// <summary>
    /// Called again from RechargeWindow.onDataChanged so that descriptions follow changes to the
    /// player's card and first-purchase state.
    /// </summary>
    public void RefreshVipUI()
    {
        if (product == null)
            return;

        priceLabel.text = product.mincoin;

        // The vipLevel 2 and 3 branches never consult the first-purchase mask; only other products
        // do.
        if (product.vipLevel == 2)//双倍
        {
            if (PlayerManager.GetInstance().month_card_times > 0)//月卡角标
            {
                string resultStr = product.month_card + "\n" + product.content;
                desc.text = Strings.DefaultComplateStr(resultStr);
            }
            else
            {
                string str = product.content;
                desc.text = Strings.DefaultComplateStr(str);
            }
        }
        else if (product.vipLevel == 3)//额外
        {
            if (PlayerManager.GetInstance().gift_card_times > 0)//周礼包角标
            {
                // Extra-type products put the month_card text after the content, while the
                // double-type branch puts it before.
                string resultStr = product.content + "\n" + product.month_card;
                desc.text = Strings.DefaultComplateStr(resultStr);
            }
            else
            {
                string str = product.content;
                desc.text = Strings.DefaultComplateStr(str);
            }
        }
        else if ((PlayerManager.GetInstance().FirstPayRMBMask & (1 << product.product_id - 1)) > 0)//首冲已领取
        {
            string str = product.content;
            desc.text = Strings.DefaultComplateStr(str);
        }
        else
        {
            // The first purchase is not yet claimed for this product, so the month_card text is
            // shown above the content.
            string resultStr = product.month_card + "\n" + product.content;
            desc.text = Strings.DefaultComplateStr(resultStr);
        }
    }
}

public class RechargeWindow : WindowActor
{
    public const string Name = "RechargeWindow";

    public GameObject vipBase = null;
    public GameObject vipMax = null;

    public UILabel vipLevel1 = null;
    public UILabel vipNextDesc = null;
    public UILabel vipLevel2 = null;
    public UISlider vipBar = null;
    public UILabel vipLevelInfo = null;

    public GameObject privilege = null;
    public GameObject privilegeBtn = null;
    public GameObject privilegeClose = null;
    public GameObject privilegeLeft = null;
    public GameObject privilegeRight = null;

    public UILabel privilegeLevel = null;

    public UILabel privilegeText = null;
    public GridSupport grid = null;

    int m_nVip = 0;
    int m_nProviaDiamond = 0;
    /// <summary>
    /// Clock reading taken when the window opens; Start and OnDestroy compare order times against
    /// it.
    /// </summary>
    long oldtime;

    public class Redirector : IWindowRedirect
    {
        public bool RedirectToWindow(string refer, JumpType jump)
        {
            // Always reports success and leaves the redirect to the navigator.
            WindowActor.navigator.RedirectBy(this, refer);
            return true;
        }
    }

    public override string name { get { return Name; } }
    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        oldtime = JDateTime.timeSync.ticks;
        ButtonAgent.GetButtonAgent(privilegeBtn).onClick = onPrivilegeOpen;
        ButtonAgent.GetButtonAgent(privilegeClose).onClick = onPrivilegeClose;
        ButtonAgent.GetButtonAgent(privilegeLeft).onClick = onLeftPrivilege;
        ButtonAgent.GetButtonAgent(privilegeRight).onClick = onRightPrivilege;

        #region 刷新订单,list
        // Refreshes orders still being delivered only if the last order request is more than 20000
        // units of this clock older than the window's opening.
        if (oldtime - OrderManager.self.lastRequestOrderTime > 20000)
            OrderManager.self.DownloadOrdersWithState(OrderState.delivering, null);

        List<OrderManager.Product> products = new List<OrderManager.Product>();
        OrderManager.self.GetProducts(products, null);

        grid.gridClickFun = OnProductClick;

        if (products.Count > 0)
        {
            foreach(OrderManager.Product product in products)
            {
                // Locked products never get a grid item, so every item in the grid starts out
                // unlocked.
                if(OrderManager.self.IsLocked(product))
                {
                    continue;
                }
                // Each item is keyed by its product id as a string.
                ProductItem productItem = grid.AddItem(product.product_id.ToString()) as ProductItem;
                productItem.gridSupport = this.grid;
                productItem.SetProduct(product);
            }
        }
        grid.Reposition(false, new ItemComparer(), true, false);
        #endregion

        #region VIP,钻石信息刷新
        // Runs the 1007 path once by hand to fill the VIP bar before any notification arrives.
        onDataChanged(1007);
        #endregion

        PlayerManager.GetInstance().dataChanged.Add(onDataChanged);
    }

    //点击时，如果锁定重新刷新list
    void OnProductClick(GameObject go)
    {
        // The click counts only when the grid's current selection is the clicked object itself.
        ProductItem productItem = grid.selection as ProductItem;
        if (productItem == null)
            return;

        if (productItem.gameObject != go)
            return;

        // A product can become locked after the list is built, so it is checked again before
        // buying. A locked item is removed from the grid instead of being bought.
        if (OrderManager.self.IsLocked(productItem.prod))
        {
            MsgCenter.ShowMessage(291);
            grid.DestroyItem(productItem);
            grid.Reposition(false);
            return;
        }
        OrderManager.self.BuyProduct(productItem.prod.product_id);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        PlayerManager.GetInstance().dataChanged.Remove(onDataChanged);
        // Refreshes delivering orders on close only if a purchase happened while this window was
        // open and no order request has been made since.
        if (OrderManager.self.lastBuyTime > oldtime && OrderManager.self.lastRequestOrderTime < OrderManager.self.lastBuyTime)
            OrderManager.self.DownloadOrdersWithState(OrderState.delivering, null);
    }
    public void SetVipAndDiam(int vipValue, int diamond)
    {

        #region 加标签
        // The arguments are stored crosswise: m_nVip takes the second, which onDataChanged fills
        // with the VIP level, and m_nProviaDiamond the first, the diamonds charged.
        m_nVip = diamond;
        m_nProviaDiamond = vipValue;
        // At or above the maximum level the bar is simply full, and no table lookups are made.
        if (m_nVip >= PlayerManager.GetInstance().VIP_MAX)
        {
            vipBar.sliderValue = 1;
            vipLevel1.text = m_nVip.ToString();
            vipBase.SetActive(true);
            vipMax.SetActive(false);
        }
        else
        {
            vipBase.SetActive(false);
            vipMax.SetActive(true);
            // The current level is capped at VIP_MAX - 1, so the next level is never above
            // VIP_MAX.
            int vipnow = Mathf.Min(PlayerManager.GetInstance().VIP_MAX - 1, m_nVip);
            int vipnext = vipnow + 1;
            VipBase vipBaseInfoNow = TableManager.GetInstance().GetData<VipBase>(vipnow);
            VipBase vipBaseInfoNext = TableManager.GetInstance().GetData<VipBase>(vipnext);
            vipLevel1.text = vipnow.ToString();
            vipLevel2.text = vipnext.ToString();
            // Progress is measured from the current level's Max_iap threshold. With thresholds 100
            // and 500 and 300 charged, this gives 200, the label reads "200/400", the bar is 0.5
            // and needNum is 200.
            int showvipvalue = Mathf.Max(0, m_nProviaDiamond - vipBaseInfoNow.Max_iap);
            vipLevelInfo.text = string.Format("{0}/{1}", showvipvalue, vipBaseInfoNext.Max_iap - vipBaseInfoNow.Max_iap);
            vipBar.sliderValue = Mathf.Clamp01((float)showvipvalue / (vipBaseInfoNext.Max_iap - vipBaseInfoNow.Max_iap));

            vipNextDesc.text = Strings.DefaultComplateStr(Strings.LookUpDictionary(240565), "needNum", vipBaseInfoNext.Max_iap - m_nProviaDiamond);
        }

        var foreground = ComponentToolkit.FindChildByName(vipBar.gameObject, "Foreground");
        // The bar's foreground child is hidden while the slider is at zero.
        foreground.SetActive(vipBar.sliderValue > 0);
        #endregion
    }

    /// <summary>
    /// Notification 1007 redraws the VIP bar and the product items, while 1004 redraws only the
    /// items. Other IDs are ignored.
    /// </summary>
    private void onDataChanged(int notifyID, object param = null)
    {
        if (notifyID == 1007)
        {
            SetVipAndDiam(PlayerManager.GetInstance().viptotalpayrmb, PlayerManager.GetInstance().VipLev);
        }

        if (notifyID == 1004 || notifyID == 1007)
        {
            bool needreposition = false;
            // Runs from the last index down, so a removal during the loop leaves the lower indexes
            // still to be visited where they were.
            for (int i = grid.itemLength - 1; i >= 0; --i)
            {
                var item = grid.GetActiveItem(i) as ProductItem;
                if (!item)
                    continue;

                if (OrderManager.self.IsLocked(item.prod))
                {
                    grid.DestroyItem(item);
                    needreposition = true;
                }
                else
                {
                    item.RefreshVipUI();
                }
            }
            if (needreposition)
                grid.Reposition(false);
        }

    }

    void onPrivilegeOpen(GameObject go)
    {
        WindowActor.navigator.RedirectToWindow("VIPWindow", WindowActor.JumpType.forward);
    }

    void onPrivilegeClose(GameObject go)
    {
        privilege.SetActive(false);
    }

    /// <summary>
    /// The privilege arrows step the same m_nVip field that SetVipAndDiam writes, within 1 to
    /// VIP_MAX, so the next 1007 notification resets the shown level.
    /// </summary>
    void onLeftPrivilege(GameObject go)
    {
        if (m_nVip <= 1)
            return;

        privilegeLevel.text = (--m_nVip).ToString();
        // Privilege texts are looked up at 240050 plus the level; level 3 reads string 240053.
        privilegeText.text = GHelper.id2Str(240050 + m_nVip);
        privilegeText.ResizeCollider();
    }

    void onRightPrivilege(GameObject go)
    {
        if (m_nVip >= PlayerManager.GetInstance().VIP_MAX)
            return;

        privilegeLevel.text = (++m_nVip).ToString();
        privilegeText.text = GHelper.id2Str(240050 + m_nVip);
        privilegeText.ResizeCollider();
    }


    /// <summary>
    /// 产品列表排序规则，
    /// 1、首冲、双倍、额外
    /// 2、价格排序
    /// 3、产品ID排序
    /// </summary>
    class ItemComparer : IComparer<GridItem>
    {
        /// <summary>
        /// Sorts higher vipLevel first, so 3 comes before 2. Ties go to the lower new price, then
        /// to the lower product id. An item without a product sorts ahead of one that has a
        /// product.
        /// </summary>
        public int Compare(GridItem a, GridItem b)
        {
            var av = a as ProductItem;
            var bv = b as ProductItem;
            if (bv == null || bv.prod == null)
                return 1;
            if (av == null || av.prod == null)
                return -1;

            // 0 vip等级排序，首冲、双倍、额外，
            int vipcompare = bv.prod.vipLevel - av.prod.vipLevel;
            if (vipcompare != 0)
                return vipcompare;


            // 2 价格排序
            double aPrice = av.prod.price.s4NewPrice;
            double bPrice = bv.prod.price.s4NewPrice;
            if (aPrice != bPrice)
                return aPrice - bPrice > 0 ? 1 : -1;

            return av.prod.product_id - bv.prod.product_id;
        }
    }
}
