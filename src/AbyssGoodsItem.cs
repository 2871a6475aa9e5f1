/*
 * Fills one shop grid cell from a GoodsObject after the base class has taken it. It sets the icon
 * and name, and a rarity marker for compose goods. It then shows either a locked-tower hint or up
 * to three price slots, driven by the shop's shared sales values. Last come the buy-limit hint and
 * the gem price or artifact-unlock details. Every call reads the static
 * PropShopData.shopSlaesValues, so all cells show the same price pair.
 */
using UnityEngine;
using System;
using com.elvitix.mo.message;
using ElviTix.CommonSpace;
using ElviTix.Manager;
using ElviTix.TableUtility;

public class AbyssGoodsItem : GoodsGridItem {
    public UISprite m_ItemIcon;

    public UISprite m_ItemIconBg;

    public UISprite[] m_PriceIcon;

    public UILabel[] m_PriceLab;

    public UILabel m_ItemName;

    public UILabel m_PriceForGem;

    public Transform m_RewardPreview;

    public Transform m_CostItemRoot;

    public UILabel m_Describe;

    public UILabel m_BuyMaxHint;

    public UISprite m_SprFragIcon;

    public UISprite m_SpriteCampicon;

    public Transform m_UnlockArti;

    public UILabel m_ArtiLockMessage;
    public UISprite checkmark;
    public UISprite soldOutImg;
    public UISprite disableImg;
    public ButtonAgent m_btnConfirm;

    public override void SetGoods(GoodsObject Act) {
        base.SetGoods(Act);

        ShopSalesValues shopState = PropShopData.shopSlaesValues;
        // A rate of exactly 1 selects the single-price layout below; any other value shows two
        // prices.
        float rate = shopState.m_ModelFree;

        GHelper.setSprite(m_ItemIcon, Act.m_ItemIcon);
        GHelper.setSprite(m_ItemIconBg, Act.m_ItemIconBg);
        m_SpriteCampicon.gameObject.SetActive(Act.isPlantGoods);
        m_UnlockArti.gameObject.SetActive(false);
        m_ItemName.text = Act.m_ItemName;
        // The rarity marker needs both the Compose row keyed by the first result ID and its
        // HeroBase row; if either lookup returns null the marker is left as it was.
        if(Act.IsCompose) {
            Compose compose = TableManager.GetInstance().GetData<Compose>(Act.m_ResultID[0]);
            if(compose != null) {
                HeroBase hb = TableManager.GetInstance().GetData<HeroBase>(compose.m_HeroBaseID);
                if(hb != null) {
                    GHelper.setSprite(m_SprFragIcon, Formatter.ReflectRarityIcon(hb.m_HeroRarity));
                    m_SprFragIcon.gameObject.SetActive(true);
                }
            }
        }

        // Goods whose tower layer is not yet open show no price, only the reward preview and a
        // text formatted with the required layer.
        if(!PropShopWindow.IsTowerShopGoodsOpen(Act)) {
            for(int j = 0; j < m_PriceIcon.Length; j++) {
                m_PriceIcon[j].gameObject.SetActive(false);
                m_PriceLab[j].gameObject.SetActive(false);
            }
            m_RewardPreview.gameObject.SetActive(true);
            m_Describe.text = String.Format(Strings.LookUpDictionary(240259), Act.m_TowerLayer);
            m_Describe.gameObject.SetActive(true);
        } else {
            m_RewardPreview.gameObject.SetActive(false);
            m_Describe.gameObject.SetActive(false);
            for(int i = 0; i < m_PriceIcon.Length; i++) {
                // The XOR sets the layout: with rate 0.8, slots 0 and 1 show and slot 2 hides;
                // with rate 1, only slot 2 shows. Slot 1 reads the gem price, the others the
                // original price. m_PriceLab must be at least as long as m_PriceIcon.
                bool open = (rate != 1f) ^ (i == 2);
                m_PriceIcon[i].gameObject.SetActive(open);
                m_PriceLab[i].gameObject.SetActive(open);
                Currency price = (i != 1) ? shopState.m_OriginalPrice : shopState.m_PriceForGem;
                if(open) {
                    GHelper.setSprite(m_PriceIcon[i], price.m_CurrencyIcon);
                    // Prices round up before display, so 12.3 shows as 13.
                    m_PriceLab[i].text = Mathf.Ceil(price.m_Price).ToString("0");
                }
            }
        }

        if(Act.ActivityShowIcons != null && Act.CanBuy <= 0) {
            m_BuyMaxHint.gameObject.SetActive(true);
        } else {
            m_BuyMaxHint.gameObject.SetActive(false);
        }
        // Unity's object test is false when the label is unassigned or destroyed, so cells without
        // a gem label skip this block.
        if(m_PriceForGem) {
            if(!Act.IsArtifact) {
                m_PriceForGem.gameObject.SetActive(!Act.GemLock);
                if(!Act.GemLock) {
                    m_PriceForGem.text = Act.GemPrice.ToString();
                }
            } else {
                m_PriceForGem.gameObject.SetActive(false);
                string tips = null;
                // The unlock overlay was hidden at the top of the method, so it shows here only
                // for artifacts that cannot be unlocked, with the reason returned through tips.
                if(!ArtifactShopWindow.IsArtifactCanUnlock(Act.ItemIDs, out tips)) {
                    m_ArtiLockMessage.text = tips;
                    m_UnlockArti.gameObject.SetActive(true);
                }
            }
        }
    }
}
