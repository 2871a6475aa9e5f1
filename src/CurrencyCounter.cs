/*
 * Shows, as a row of views cloned from one template, how much the player holds of each currency a
 * shop's goods are priced in, plus an optional default currency. Start subscribes to player
 * attribute, bag item and guild attribute changes. Each of these, and SetShopId, only sets
 * enabled, so Update runs once on the next frame. That pass rebuilds the currency list through
 * FindCurrencys when the shop changed, refreshes every icon and count, lays out the children again
 * and disables the component. OnDestroy drops the same three subscriptions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElviTix.TableUtility;
using ElviTix;
using ElviTix.Store;
using ElviTix.Manager;
using ElviTix.Sociaty;


/// <summary>
/// 用于计算和更新【货币显示】数量的类
/// 把该组件挂到你想要添加货币显示的位置后bar后，每当任何货币发生变化的时候，就会自动改变所有该容器下面的货币的数量。
/// 容器UI适合用NGUI Grid或者MO Flow Container
/// </summary>
public class CurrencyCounter : MonoBehaviour
{
    /// <summary>
    /// Zero makes Update disable itself at its first check, so nothing shows until SetShopId
    /// supplies a shop.
    /// </summary>
    [SerializeField]
    int m_ShopId;   //用于锁定Shop的筛选条件
    /// <summary>
    /// None adds no extra entry; FindCurrencys shows how a set default is placed.
    /// </summary>
    public CurrencyType m_DefaultCurrency;  //默认的货币，用于Shop没有额外货币时的处理。
    /// <summary>
    /// The template fills slot 0 itself, and every other view is a copy of it.
    /// </summary>
    public ButtonAgent m_CurrencyView;      //View的prefab

    /// <summary>
    /// When set, each shown view gets OnCurrencyViewClick as its click handler, and the handler
    /// checks this flag again.
    /// </summary>
    public bool m_ClickForPath;

    //------Cache-----
    MapChildrenTrans m_MapCT;
    /// <summary>
    /// Either layout component may be absent; Update calls Remap only on the ones found.
    /// </summary>
    FlowChildrenTrans m_FlowCT;
    /// <summary>
    /// Parallel to m_CurrencyViews: index i of one describes index i of the other.
    /// </summary>
    CurrencyType[] m_Currencys;
    ButtonAgent[] m_CurrencyViews;
    /// <summary>The views by currency type (coin 1, diamond 2, ...), as the buy popup plays them; a
    /// currency the bar does not show (the diamonds in a shop of coins alone) plays the bar's first view.</summary>
    public ButtonAgent[] currencyItems
    {
        get
        {
            // Sized so that every CurrencyType value up to wanlingjinghua has a slot, which
            // assumes the shown currencies lie in that range.
            ButtonAgent[] items = new ButtonAgent[(int)CurrencyType.wanlingjinghua + 1];
            for (int i = 0; m_Currencys != null && i < m_Currencys.Length; ++i)
            {
                items[(int)m_Currencys[i]] = m_CurrencyViews[i];
            }
            // Example: a bar that shows only coin puts the coin view in slot 1, and this loop then
            // puts the same view in slot 0, slot 2 and every other empty slot.
            for (int i = 0; m_CurrencyViews != null && m_CurrencyViews.Length > 0 && i < items.Length; ++i)
            {
                items[i] = items[i] ?? m_CurrencyViews[0];
            }
            // A new array is built on each call; before the first Update both source arrays are
            // null and every slot stays null.
            return items;
        }
    }
    /// <summary>
    /// Set by Start and SetShopId; Update reloads the currency list only when this is set or the
    /// list is still null.
    /// </summary>
    bool m_DataChanged = false;
    /// <summary>
    /// The template's sprite name, captured in Start before any copy exists and passed to
    /// CurrencyIcon for every currency.
    /// </summary>
    string m_CurrencySprite = string.Empty;
    //------------

    void Start()
    {
        m_MapCT = GetComponent<MapChildrenTrans>();
        m_FlowCT = GetComponent<FlowChildrenTrans>();

        // Forces the first Update to build the currency list.
        m_DataChanged = true;

        if (m_CurrencyView)
        {
            // Hidden until Update shows it as slot 0, so a bar with no currencies stays empty.
            m_CurrencyView.gameObject.SetActive(false);
            m_CurrencySprite = m_CurrencyView.m_SpriteName;
        }

        if (SociatyManager.self != null)
        {
            SociatyManager.self.AddEventListener(OnSociatyEvent, GangEvent.update_att);
        }
        
        // These handlers, like the guild one above, only set enabled; the refresh itself happens
        // in Update.
        PlayerManager.GetInstance().m_AttChangedNotify.Add(OnPlayerAttChanged);
        BagData.mInstance.m_ItemCountNotify.Add(OnBagItemChanged);
    }

    private void OnDestroy()
    {
        PlayerManager.GetInstance().m_AttChangedNotify.Remove(OnPlayerAttChanged);
        BagData.mInstance.m_ItemCountNotify.Remove(OnBagItemChanged);

        if (SociatyManager.self != null)
        {
            SociatyManager.self.RemoveEventListener(OnSociatyEvent, GangEvent.update_att);
        }

        m_CurrencyViews = null;
        m_Currencys = null;
    }

    private void Update()
    {
        // A later change notification reenables the component only for it to stop here again,
        // until SetShopId supplies a shop.
        if (m_ShopId == 0 || !m_CurrencyView)
        {
            enabled = false;
            return;
        }

        if (m_DataChanged || m_Currencys == null)
        {
            FindCurrencys();
            m_DataChanged = false;
        }

        MainToolkit.TryMalloc(ref m_CurrencyViews, m_Currencys.Length, false);
        if (m_Currencys.Length > 0)
        {
            // Slot 0 is the template itself, so only slots 1 onward are copies.
            m_CurrencyViews[0] = m_CurrencyView;
        }

        for (int i = 0; i < m_CurrencyViews.Length; ++i)
        {
            if (i < m_Currencys.Length)
            {
                // Copies are made only for empty slots, so views built by earlier passes are
                // reused.
                if (!m_CurrencyViews[i])
                {
                    GameObject neo = ComponentToolkit.Copy(m_CurrencyView.gameObject);
                    m_CurrencyViews[i] = neo.GetComponent<ButtonAgent>();
                }
                m_CurrencyViews[i].gameObject.SetActive(true);
                // The icon and the count are read fresh on every pass, which is how a currency
                // change reaches the labels.
                m_CurrencyViews[i].m_SpriteName = Currency.CurrencyIcon((int)m_Currencys[i], m_CurrencySprite);
                m_CurrencyViews[i].m_LableText = Currency.CountCurrency((int)m_Currencys[i]).ToString();
                // Example: currency value 2 names its view "c_2".
                m_CurrencyViews[i].gameObject.name = "c_" + (int)m_Currencys[i];

                if (m_ClickForPath)
                {
                    m_CurrencyViews[i].onClick = OnCurrencyViewClick;
                }
            }
            else if (m_CurrencyViews[i])
            {
                // Views beyond the current count are hidden, not destroyed.
                m_CurrencyViews[i].gameObject.SetActive(false);
            }
        }
        
        // Runs after the set of active views may have changed, so the layout follows it.
        if (m_MapCT)
        {
            m_MapCT.Remap();
        }
        if (m_FlowCT)
        {
            m_FlowCT.Remap();
        }

        // One pass per trigger; any later notification enables the component again.
        enabled = false;
    }

    public void SetShopId(int shopID)
    {
        // The same id returns without a rebuild, even when the shop's goods have changed since.
        if (m_ShopId == shopID)
        {
            return;
        }

        m_ShopId = shopID;
        enabled = true;
        m_DataChanged = true;
    }

    private void FindCurrencys()
    {
        // Each goods entry's consumeId gives the currency it is priced in.
        List<GoodsObject> commoditys = GoodsManager.Instance.FindGoods(new GoodsShopFitler(m_ShopId, false));
        if (commoditys == null || commoditys.Count == 0)
        {
            // Example: no goods with default coin gives [coin]; with default None the array is
            // empty.
            m_Currencys = new CurrencyType[m_DefaultCurrency == CurrencyType.None ? 0 : 1];
            if (m_Currencys.Length > 0)
            {
                m_Currencys[0] = m_DefaultCurrency;
            }
            return;
        }

        // The set keeps each currency once, however many goods use it.
        HashSet<CurrencyType> currencys = new HashSet<CurrencyType>();
        for (int i = 0; i < commoditys.Count; ++i)
        {
            currencys.Add((CurrencyType)commoditys[i].m_GList.consumeId);
        }

        // Example: default coin with goods in diamond and honor gives index 1 and the array [coin,
        // diamond, honor]. With default None, or a default already in the set, index is 0, so slot
        // 0 is overwritten by CopyTo and every currency appears in the set's enumeration order.
        int index = m_DefaultCurrency == CurrencyType.None || currencys.Contains(m_DefaultCurrency) ? 0 : 1;
        m_Currencys = new CurrencyType[index + currencys.Count];
        m_Currencys[0] = m_DefaultCurrency;
        currencys.CopyTo(m_Currencys, index);
    }

    private void OnPlayerAttChanged(int id, object param)
    {
        // Any player attribute change triggers a refresh; id and param are not looked at.
        enabled = true;
    }

    private void OnBagItemChanged(int uid, int count)
    {
        enabled = true;
    }

    private void OnSociatyEvent(GangEvent code, object param, params object[] value)
    {
        enabled = true;
    }

    private void OnCurrencyViewClick(GameObject go)
    {
        if (!m_ClickForPath || m_CurrencyViews == null)
        {
            return;
        }

        //根据点击到了第几个货币，弹出对应路径窗口。
        int clickIndex = -1;
        // Views are matched by GameObject, and the index found selects the currency at the same
        // index in m_Currencys.
        for (int i = 0; i < m_CurrencyViews.Length; ++i)
        {
            if (m_CurrencyViews[i] && m_CurrencyViews[i].gameObject == go)
            {
                clickIndex = i;
                break;
            }
        }

        if (clickIndex == -1)
        {
            return;
        }

        // Only currencies that are items open the item path window; clicking any other currency
        // does nothing.
        if (Currency.IsItem((int)m_Currencys[clickIndex]))
        {
            int itemId = Currency.Currency2ItemId((int)m_Currencys[clickIndex]);
            ItemPathWindow.ShowPath(
                TableManager.GetInstance().GetData<ItemBase>(itemId), 
                WindowActor.JumpType.forward, 
                null);
        }
    }
}
