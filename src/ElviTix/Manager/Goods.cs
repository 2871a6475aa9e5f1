/*
 * Models purchasable shop goods and their prices. Goods is an abstract base whose price, id and
 * special flag come from subclass properties. It filters incoming shop attribute results by id,
 * hands each attribute to the subclass, and builds ShopAttObj requests keyed the same way.
 * Currency pairs an amount with a currency type and maps types to icons, item ids and the player's
 * balance, which IsMoneyEnough compares with the rounded-up price. Two filters pick GoodsObject
 * entries by shop type or by goods id, each with a flag that inverts the test.
 */
using System;
using UnityEngine;
using com.elvitix.mo.message;
using ElviTix.TableUtility;
using ElviTix.Manager;
using ElviTix.Sociaty;
namespace ElviTix.Manager
{

    /// <summary>
    /// 商品
    /// price : 商品价格
    /// </summary>
    public abstract class Goods
    {
        protected Goods()
        {
        }

        /// <summary>
        /// price, m_RealPrice and mPrice all yield the subclass's value.
        /// </summary>
        public Currency price
        {
            get { return mPrice; }
        }

        public abstract Currency mPrice { get; }
        public Currency m_RealPrice { get { return mPrice; } }


        /// <summary>
        /// The base ignores discount and returns the full price; subclasses may override this.
        /// </summary>
        public virtual Currency GetPrice(int discount)
        {
            return price;
        }

        public abstract void UpdateInfo(AttStruct att);

        public void UpdateInfo(ShopAttResult shop)
        {
            // Special goods are matched on specialId and others on goodId, so a result for another
            // item is dropped before any attribute is applied.
            if (isSpecial && goodId != shop.specialId)
            {
                return;
            }
            if (!isSpecial && goodId != shop.goodId)
            {
                return;
            }
            // Each of the first attCounter attributes goes to the subclass's UpdateInfo in order.
            for (int i = 0; i < shop.attCounter; i++)
            {
                UpdateInfo(shop.GetAttValues(i));
            }
        }

        public void UpdateInfo(System.Collections.Generic.IList<AttStruct> atts)
        {
            foreach (AttStruct attStruct in atts)
            {
                UpdateInfo(attStruct);
            }
        }

        public bool isSpecial { get { return mShopLimit; } }
        public abstract bool mShopLimit { get; }
        public int goodId { get { return GoodsID; } }
        public abstract int GoodsID { get; }

        /// <summary>
        /// Returns null for a null or empty id array. The id setter is chosen by isSpecial,
        /// matching the key UpdateInfo checks on results, and attribute ids are added in the order
        /// given.
        /// </summary>
        public ShopAttObj BuildAttObj(int[] attIds)
        {
            if (attIds == null || attIds.Length < 1)
            {
                return null;
            }
            ShopAttObj attOpj = new ShopAttObj();
            if (isSpecial)
            {
                attOpj.SetSpecialGoodsId(goodId);
            }
            else
            {
                attOpj.SetGoodsId(goodId);
            }

            for (int i = 0; i < attIds.Length; i++)
            {
                attOpj.AddGoodsAttId(attIds[i]);
            }

            return attOpj;
        }
    }

    /// <summary>
    /// 货币
    /// value：价格
    /// type：货币类型
    /// </summary>
    public struct Currency
    {
        public float value;
        public int type;

        public Currency(float v, int vt)
        {
            value = v;
            type = vt;
        }

        /// <summary>
        /// Rounds up, so 12.3 becomes 13. Every int alias below goes through this, while the float
        /// aliases return the raw value.
        /// </summary>
        public int count
        {
            get
            {
                return Mathf.CeilToInt(value);
            }
        }

        /// <summary>
        /// Scales only the amount and keeps the type: 100 with 0.8 gives 80.
        /// </summary>
        public Currency Discount(float d)
        {
            return new Currency(value * d, type);
        }

        public string icon
        {
            get
            {
                // Unknown types give an empty icon name.
                return CurrencyIcon(type, string.Empty);
            }
        }

        // The amount, type and icon under the names the shop and activity windows use.
        public enum Type
        {
            /// <summary>
            /// Takes the numeric value of CurrencyType.diamond, so the two can be cast into each
            /// other.
            /// </summary>
            DIAMOND = CurrencyType.diamond,
        }
        public int price { get { return count; } }
        public int costNum { get { return count; } }
        public int golden { get { return count; } }
        public int m_NeedDiam { get { return count; } }
        public float num { get { return value; } }
        public float m_Price { get { return value; } }
        public float mValue { get { return value; } }
        public float mTrialPrice { get { return value; } }
        public int currence_type { get { return type; } }
        public string m_CurrencyIcon { get { return icon; } }
        public string iconResName { get { return icon; } }
        public string frameSpr { get { return icon; } }


        public static string CurrencyIcon(int type, string defaultIcon)
        {
            // Returns the sprite name for each listed type and defaultIcon for any other type.
            switch ((CurrencyType)type)
            {
                case CurrencyType.coin:
                    return "itemicons0.jinbi";
                case CurrencyType.diamond:
                    return "itemicons0.zuanshi";
                case CurrencyType.arenaPoint:
                    return "itemicons0.baihubi";
                case CurrencyType.yanHuoBi:
                    return "itemicons0.yanhuobi";
                case CurrencyType.dragonCoin:
                    return "itemicons0.qinglongbi";
                case CurrencyType.gang_feat:
                    return "itemicons0.feats";
                case CurrencyType.arenaGod:
                    return "itemicons0.godlistcoin";
                case CurrencyType.sheli:
                    return "itemicons0.shelizi";
                case CurrencyType.qiangZheBi:
                    return "itemicons0.qiangzhebi";
                case CurrencyType.chuanqiBi:
                    return "itemicons1.xinfacanjuan";
                case CurrencyType.wanlingjinghua:
                    return "itemicons0.chuanqibi";
                default:
                    return defaultIcon;
            }
        }

        /// <summary>
        /// The eight types listed here are held as bag items. IsPlayerAttribute covers coin,
        /// diamond and gang_feat, and any other type is neither.
        /// </summary>
        public static bool IsItem(int type)
        {
            switch ((CurrencyType)type)
            {
                case CurrencyType.arenaPoint:
                case CurrencyType.yanHuoBi:
                case CurrencyType.dragonCoin:
                case CurrencyType.arenaGod:
                case CurrencyType.sheli:
                case CurrencyType.qiangZheBi:
                case CurrencyType.chuanqiBi:
                case CurrencyType.wanlingjinghua:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsPlayerAttribute(int type)
        {
            switch ((CurrencyType)type)
            {
                case CurrencyType.coin:
                case CurrencyType.diamond:
                case CurrencyType.gang_feat:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// 支付货币
        /// </summary>
        /// <param name="type"></param>
        public static int CountCurrency(int type)
        {
            // Uses the same grouping as IsItem and IsPlayerAttribute. Player attributes are read
            // from PlayerManager or from SociatyManager's mSociaty, item types count bag items
            // through Currency2ItemId, and unknown types give 0.
            switch ((CurrencyType)type)
            {
                case CurrencyType.coin:
                    {
                        // The balances are cast to int.
                        return (int)PlayerManager.GetInstance().coin;
                    }
                case CurrencyType.diamond:
                    {
                        return (int)PlayerManager.GetInstance().diamond;
                    }
                case CurrencyType.gang_feat:
                    {
                        return SociatyManager.Instance.mSociaty.feat;
                    }
                case CurrencyType.arenaPoint:
                case CurrencyType.yanHuoBi:
                case CurrencyType.dragonCoin:
                case CurrencyType.arenaGod:
                case CurrencyType.sheli:
                case CurrencyType.qiangZheBi:
                case CurrencyType.chuanqiBi:
                case CurrencyType.wanlingjinghua:
                    {
                        return BagData.instance.CountItem(Currency2ItemId(type));
                    }
            }

            return 0;
        }

        /// <summary>
        /// Compares against the rounded-up count, so a price of 9.2 needs a balance of at least 10.
        /// </summary>
        public bool IsMoneyEnough()
        {
            return CountCurrency(this.type) >= this.count;
        }


        /// <summary>
        /// 货币类型转化道具ID
        /// </summary>
        /// <param name="moneyType"></param>
        /// <returns></returns>
        public static int Currency2ItemId(int moneyType)
        {
            // Each type maps to a fixed item id, and unknown types give 0.
            switch ((CurrencyType)moneyType)
            {
                case CurrencyType.coin: return 1002;
                case CurrencyType.diamond: return 1004;
                case CurrencyType.gang_feat: return 100003;
                case CurrencyType.arenaPoint: return 684;
                case CurrencyType.yanHuoBi: return 682;
                case CurrencyType.dragonCoin: return 683;
                case CurrencyType.arenaGod: return 612;
                case CurrencyType.sheli: return 681;
                case CurrencyType.qiangZheBi: return 680;
                case CurrencyType.chuanqiBi: return 900;
                case CurrencyType.wanlingjinghua: return 909;
                default: return 0;
            }
        }

        public static CurrencyType Item2CurrencyType(int itemId)
        {
            // Covers only the eight item-backed ids, so 682 maps back to yanHuoBi while 1002, 1004
            // and 100003 give none. A round trip through Currency2ItemId therefore holds only for
            // item-backed types.
            switch (itemId)
            {
                case 682:
                    return CurrencyType.yanHuoBi;

                case 683:
                    return CurrencyType.dragonCoin;

                case 684:
                    return CurrencyType.arenaPoint;
                case 612:
                    return CurrencyType.arenaGod;
                case 681:
                    return CurrencyType.sheli;
                case 680:
                    return CurrencyType.qiangZheBi;
                case 900:
                    return CurrencyType.chuanqiBi;
                case 909:
                    return CurrencyType.wanlingjinghua;
                default:
                    return CurrencyType.none;
            }
        }
    }

    /// <summary>
    /// Keeps goods by the shopType of their shop config.
    /// </summary>
    public class GoodsShopFitler : Filter<GoodsObject>
    {
        private int m_goodsShopId;
        private bool m_bNoEqual;

        public GoodsShopFitler(int goodsShopId, bool bNoEqual)
        {
            this.m_goodsShopId = goodsShopId;
            this.m_bNoEqual = bNoEqual;
        }

        /// <summary>
        /// The single-argument form keeps only equal matches.
        /// </summary>
        public GoodsShopFitler(int goodsShopId) : this(goodsShopId, false)
        {
        }

        public int goodsShopId
        {
            get { return this.m_goodsShopId; }
            set { this.m_goodsShopId = value; }
        }

        public bool bNoEqual
        {
            get { return this.m_bNoEqual; }
            set { this.m_bNoEqual = value; }
        }

        public override bool FilterTarget(GoodsObject go)
        {
            if (go == null)
            {
                return false;
            }

            // XOR with m_bNoEqual inverts the match. An object with shop type 3 tested against id
            // 3 passes when the flag is false and fails when it is true. A null object fails
            // either way.
            return (go.ShopConfig.shopType == m_goodsShopId) ^ m_bNoEqual;
        }
    }

    /// <summary>
    /// Keeps goods by whether their goodId is in a list.
    /// </summary>
    public class GoodsShopIdFitler : Filter<GoodsObject>
    {
        private System.Collections.Generic.List<int> m_goodsShopIdList;
        private bool m_bNoEqual;

        public GoodsShopIdFitler(System.Collections.Generic.List<int> goodsShopIdList, bool bNoEqual)
        {
            this.goodsShopIdList = goodsShopIdList;
            this.m_bNoEqual = bNoEqual;
        }

        public System.Collections.Generic.List<int> goodsShopIdList
        {
            get { return this.m_goodsShopIdList; }
            set { this.m_goodsShopIdList = value; }
        }

        public bool bNoEqual
        {
            get { return this.m_bNoEqual; }
            set { this.m_bNoEqual = value; }
        }

        public override bool FilterTarget(GoodsObject go)
        {
            if (go == null)
            {
                return false;
            }

            // The list is searched for go.goodId with Contains, a linear search, and bNoEqual
            // inverts the result as in GoodsShopFitler. A null object fails either way.
            return (goodsShopIdList.Contains(go.goodId)) ^ m_bNoEqual;
        }
    }
}
