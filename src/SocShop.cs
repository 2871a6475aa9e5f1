/*
 * Gang shop: a shop window fixed to store type 13 that lists that store's goods in a grid and
 * shows the member's gang feats. Start fills the grid and reselects any goods whose shopIndex
 * matches the static selectedIndex, opening the buy popup for it. It then closes the window for
 * members with position 0. Listeners for attribute updates keep the feats label current, and
 * listeners for member quits offer to close the shop when the local player leaves.
 */
using ElviTix.Manager;
using ElviTix.Store;
using com.elvitix.mo.message;
using System.Collections.Generic;

using ElviTix.Sociaty;

public class SocShop : ShopWindow
{
    public const string NAME = "SocShop";

    public UILabel lblFeats;
    public UILabel lblTitle;
    public UILabel tabBar;

    // The shop window's parts under the names this window uses.
    GridSupport grid { get { return m_Grids; } }
    UnityEngine.Object itemTempl { get { return prefabItem; } }
    /// <summary>
    /// Static, so a value set before the window opens makes Start preselect that goods; Start
    /// resets it to -1 after use, so the preselection happens once.
    /// </summary>
    static int selectedIndex { get { return sIndex; } set { sIndex = value; } }
    GoodsObject m_Goods { get { return m_CurGoods; } set { m_CurGoods = value; } }
    BuyConfirmPopup store { get { return buyPanel; } }

    public override string Identity { get { return NAME; } }

    protected override void Start()
    {
        base.Start();

        GoodsGridItem selItem = null;
        List<GoodsObject> goods = null;

        GoodsManager.Singleton.selectedShopType = 13;
        tabBar.text = GameStore.StoreName(13);
        lblTitle.text = Strings.LookUpDictionary(240091);

        lblFeats.text = SociatyManager.Singleton.member.gang_feats.ToString();

        goods = GoodsManager.Singleton.FindGoods(new GoodsShopFitler(13, false));
        for (int i = 0; i < goods.Count; i++)
        {
            GoodsObject good = goods[i];
            GoodsGridItem item = grid.AddItem(MainToolkit.NameAs(good.template.Key), itemTempl) as GoodsGridItem;
            item.SetGoods(good);
            if (item.GetGoods().template.shopIndex == selectedIndex)
            {
                selItem = item;
            }
        }
        grid.onItemActiveItem = OnGoodsSelected;
        grid.Reposition(false, new GridSupport.DefaultCompare(), false, false);

        if (null != selItem)
        {
            int iSelected = grid.FindActiveIndex(selItem.gameObject);
            grid.Select(iSelected);
            // Opens the buy popup for the preselected goods, as a click would.
            OnGoodsSelected(0);
            selectedIndex = -1;
        }

        // Members with position 0 get the window closed before any listener is registered.
        if (0 == SociatyManager.Singleton.member.position)
        {
            WindowStack.Singleton.CloseWindowTotally(NAME);
            return;
        }

        SociatyManager.Singleton.AddEventListener(UpdateMemberAttEvent, GangEvent.update_att);
        SociatyManager.Singleton.AddEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);

        NofityUsePockets();
    }

    /// <summary>
    /// Empty override with no base call, so the base class's Update does not run for this window.
    /// </summary>
    protected override void Update()
    {
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        
        SociatyManager.Singleton.RemoveEventListener(UpdateMemberAttEvent, GangEvent.update_att);
        SociatyManager.Singleton.RemoveEventListener(SociatyMemberQuitEvent, GangEvent.quit_member);
    }

    /// <summary>
    /// Skips when the selection isn't an AbyssGoodsItem or its checkmark is showing; otherwise
    /// passes the selected goods to the buy popup.
    /// </summary>
    void OnGoodsSelected(int iSelected)
    {
        AbyssGoodsItem selItem = grid.CurSelection as AbyssGoodsItem;

        if (!selItem || selItem.checkmark.gameObject.activeSelf)
            return;

        m_Goods = selItem.GetGoods();
        if (null != m_Goods)
            store.BuyGoods(m_Goods);
    }

    void UpdateMemberAttEvent(GangEvent type, object sender, params object[] args)
    {
        // args[0] carries the attribute type as a boxed int; only gang feats changes refresh the
        // label.
        PlayerAttType t = (PlayerAttType)(int)args[0];

        if (t == PlayerAttType.player_gang_feats)
        {
            lblFeats.text = SociatyManager.Singleton.member.gang_feats.ToString();
        }
    }

    void SociatyMemberQuitEvent(GangEvent evt, object sender, params object[] args)
    {
        GangMember gang_member = args[0] as GangMember;

        // Reacts only when the quitting member is the local player; args[0] must be a GangMember.
        if (gang_member.player_id == PlayerManager.GetInstance().playerId)
        {
            MsgCenter.ShowMessage(168, onQuitGangMember);
        }
    }

    /// <summary>
    /// Buttons 1 and 3 close the shop; the callback returns true for every button.
    /// </summary>
    bool onQuitGangMember(int iButton)
    {
        if (iButton == 3 ||
            iButton == 1)
        {
            WindowStack.Singleton.CloseWindowTotally(NAME);
        }

        return true;
    }
}
