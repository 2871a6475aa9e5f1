/*
 * Keeps the shop's goods for the client in a lazily created single instance. LoadGoods builds one
 * GoodsObject per ShopGoods table row, plus a separate list of special goods, and lookups and
 * filtered searches run over these two lists. A purchase is checked locally against its buy limit
 * and the player's money before a request packet goes to the server, with the reply passed to the
 * caller's callback. The chosen store and chosen goods are kept in UIStat under string keys rather
 * than in fields. OnPlayerVipChanged rewrites the buy limits of the VIP-dependent goods in place
 * and keeps what was already bought.
 */
using System.Collections.Generic;
using ElviTix.TableUtility;
using ElviTix.Sociaty;
using com.elvitix.mo.message;

namespace ElviTix.Manager
{
    class GoodsManager
    {
        #region 属性
        /// <summary>
        /// Rebuilt in full by each LoadGoods call and sorted with GoodsIDCompare; both lists stay
        /// empty until LoadGoods runs, so lookups return null before then.
        /// </summary>
        private List<GoodsObject> _mShopGoodsList = new List<GoodsObject>();
        /// <summary>
        /// Goods that have no ShopGoods row; they are searched only when a caller asks for special
        /// goods, so their ids can match shop ids (Goods_BagSlot8 reports 1, an id also looked up
        /// in the shop list).
        /// </summary>
        private List<Goods> _mSpecGoodsList = new List<Goods>();
        private static GoodsManager _instance = null;

        #endregion


        #region 构造
        private GoodsManager() { }

        /// <summary>
        /// The next Instance read builds an empty manager that needs LoadGoods again, and its
        /// currency listener sets start empty too; the shop window's memory info is cleared as
        /// well.
        /// </summary>
        public static void Destroy()
        {
            _instance = null;
            ShopWindow.ClearMemoryInfo();
        }

        public static GoodsManager Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new GoodsManager();
                }
                return _instance;
            }
        }
        public static GoodsManager instance { get { return Instance; } }
        public static GoodsManager singleton { get { return Instance; } }
        public static GoodsManager GetInstance() { return Instance; }
        public static GoodsManager ref_instance { get { return Instance; } }
        public static GoodsManager Singleton { get { return Instance; } }
        #endregion
        /// <summary>
        /// Rebuilds both lists from scratch, so every bought count, discount and limit synced into
        /// earlier GoodsObject instances is dropped, and callers holding those objects keep the old
        /// copies.
        /// </summary>
        public void LoadGoods()
        {
            _mShopGoodsList.Clear();
            var shopGoods = TableManager.GetInstance().GetDataPool(typeof(ShopGoods));
            foreach (var value in shopGoods.Values)
            {
                var shopData = value as ShopGoods;
                var data = new GoodsObject(shopData);
                _mShopGoodsList.Add(data);
            }
            // Sorting runs once, after all rows are added; the id lookups scan from the end, so
            // when two entries share an id the one sorted later is returned.
            _mShopGoodsList.Sort(new GoodsIDCompare(false));

            _mSpecGoodsList.Clear();
            _mSpecGoodsList.Add(new Goods_BagSlot8());
        }

        /// <summary>
        /// Stored under the UIStat key "Market.ChosenStore". Each alias below reads and writes this
        /// same value.
        /// </summary>
        public int mChosenStore
        {
            get { return UIStat.Instance.GetValue<int>("Market.ChosenStore"); }
            set { UIStat.Instance.SetValue("Market.ChosenStore", value); }
        }

        // The chosen store under the names its callers use.
        public int m_iShopId { get { return mChosenStore; } set { mChosenStore = value; } }
        public int myDataType { get { return mChosenStore; } }
        public int m_Curr_TabID { get { return mChosenStore; } set { mChosenStore = value; } }
        public int selectedShopType { get { return mChosenStore; } set { mChosenStore = value; } }
        /// <summary>
        /// The ushort cast keeps only the low 16 bits, so a store id of 65537 reads back as 1.
        /// </summary>
        public ushort GoodsType { get { return (ushort)mChosenStore; } set { mChosenStore = value; } }

        /// <summary>
        /// Stored in UIStat under its own key; assigning null removes the entry instead of storing
        /// null.
        /// </summary>
        public GoodsObject mChosenGoods
        {
            get { return UIStat.Instance.GetValue<GoodsObject>("Marget.ChosenGoods"); }
            set
            {
                if (value == null)
                {
                    UIStat.Instance.RemoveValue<GoodsObject>("Marget.ChosenGoods");
                }
                else
                {
                    UIStat.Instance.SetValue("Marget.ChosenGoods", value);
                }
            }
        }

        /// <summary>
        /// With isSpec set, only the special list is scanned, from the end, and null is returned
        /// when nothing matches; otherwise the shop-list overload below does the same scan. The
        /// same id can therefore name different goods depending on the flag.
        /// </summary>
        public Goods FindGoods(int goodsId, bool isSpec)
        {
            if (isSpec)
            {
                for (int i = _mSpecGoodsList.Count - 1; i >= 0; --i)
                {
                    Goods data = _mSpecGoodsList[i];
                    if (data.GoodsID == goodsId)
                    {
                        return data;
                    }
                }
                return null;
            }
            else
            {
                return FindGoods(goodsId);
            }
        }

        public GoodsObject FindGoods(int goodsId)
        {
            for(int i = _mShopGoodsList.Count - 1; i >= 0; --i)
            {
                GoodsObject data = _mShopGoodsList[i];
                if (data.GoodsID == goodsId)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Filtering is done by Filter.FilterTargets over the shop list only, so special goods
        /// never appear in this result.
        /// </summary>
        public List<GoodsObject> FindGoods(params Filter<GoodsObject>[] filters)
        {
            return Filter<GoodsObject>.FilterTargets(_mShopGoodsList, filters);
        }

        /// <summary>
        /// Returns a new list: matching shop goods first, then matching special goods when inSpec
        /// is true. A null filter matches everything.
        /// </summary>
        public List<Goods> FindAnyGoods(Filter<Goods> filter, bool inSpec)
        {
            var result = new List<Goods>();

            int count = _mShopGoodsList.Count;
            for (int i = 0; i < count; i++)
            {
                Goods goods = _mShopGoodsList[i];
                if (filter == null || filter.FilterTarget(goods))
                {
                    result.Add(goods);
                }
            }

            if (inSpec)
            {
                count = _mSpecGoodsList.Count;
                for (int i = 0; i < count; i++)
                {
                    var goods = _mSpecGoodsList[i];
                    if (filter == null || filter.FilterTarget(goods))
                    {
                        result.Add(goods);
                    }
                }
            }
            return result;
        }

        public bool BuyGoods(int goodsId)
        {
            return BuyGoods(goodsId, null);
        }

        /// <summary>
        /// A true result means the request was sent, not that the purchase succeeded; the server's
        /// reply reaches onRespond. goodsId must exist in the shop list, since the result of the
        /// lookup is used without a null check.
        /// </summary>
        public bool BuyGoods(int goodsId, MainToolkit.RecieveNetMsgBrodcast onRespond)
        {
            var goods = FindGoods(goodsId);

            // A limit applies only to goods with a dynamic price row whose max count is positive;
            // for those, zero or fewer remaining purchases shows message 43 (same-message repeats
            // ignored) and blocks the request.
            if (goods.mDynamicPriceData != null && goods.mDynamicPriceData._mMaxCount > 0 && goods.mRestBoughtCount <= 0)
            {
                MsgCenter.ShowMessageIgnoreSame(43);
                return false;
            }
            // Money is checked against the discounted price, the amount actually charged, not the
            // undiscounted mPrice.
            if (!goods.mDiscountPrice.IsMoneyEnough())
            {
                PropShopWindow.LackOfMoney(goods.mDiscountPrice);
                return false;
            }
            var msg = PacketDistributed.CreatePacket(MessageID.CSBuyByTable) as CSBuyByTable;
            msg.SetShopGoodsIndex(goodsId);
            MainToolkit.NetMsgCenter.Request(msg, MessageID.SCBuyByTableRet, onRespond);
            return true;
        }

        /// <summary>
        /// index serves both as the count passed to GetPrice and as the packet's mTempIndex; for
        /// Goods_BagSlot8, GetPrice sums that many successive slot prices. No result is returned,
        /// so a lack of money is reported only through PropShopWindow.
        /// </summary>
        public void BuySpecialGoods(int goodsId, int index, MainToolkit.RecieveNetMsgBrodcast onRespond)
        {
            var goods = FindGoods(goodsId, true);
            var price = goods.GetPrice(index);

            if (!price.IsMoneyEnough())
            {
                PropShopWindow.LackOfMoney(price);
                return;
            }

            var msg = PacketDistributed.CreatePacket(MessageID.CSBuySpecial) as CSBuySpecial;
            msg.SetShopGoodsIndex(goodsId);
            msg.mTempIndex = index;
            MainToolkit.NetMsgCenter.Request(msg, MessageID.SCBuySpecialRet, onRespond);
        }

        /// <summary>
        /// Sends one request holding an attribute object per goods, each built for the requested
        /// attribute types. Null or empty inputs send nothing, and onRespond is then never called.
        /// </summary>
        public void SyncShopAttribute(List<GoodsObject> list, int[] types, MainToolkit.RecieveNetMsgBrodcast onRespond)
        {
            if (list == null || types == null || list.Count == 0 || types.Length == 0)
            {
                return;
            }

            var msg = PacketDistributed.CreatePacket(MessageID.CSSyncShopAtt) as CSSyncShopAtt;

            for (int i = 0; i < list.Count; i++)
            {
                msg.AddShopAttIDArray(list[i].BuildAttObj(types));
            }
            MainToolkit.NetMsgCenter.Request(msg, MessageID.SCSyncAttShopRet, onRespond);
        }

        /// <summary>
        /// Sends the same request as SyncShopAttribute but takes the base Goods type, so a
        /// FindAnyGoods result that includes special goods can be synced.
        /// </summary>
        public void SyncNormalShopAttribute(List<Goods> list, int[] types, MainToolkit.RecieveNetMsgBrodcast onRespond)
        {
            if (list == null || types == null || list.Count == 0 || types.Length == 0)
            {
                return;
            }

            var msg = PacketDistributed.CreatePacket(MessageID.CSSyncShopAtt) as CSSyncShopAtt;

            for (int i = 0; i < list.Count; ++i)
            {
                msg.AddShopAttIDArray(list[i].BuildAttObj(types));
            }
            MainToolkit.NetMsgCenter.Request(msg, MessageID.SCSyncAttShopRet, onRespond);
        }

        //货币类
        //1.银币 2.钻石 3.帮贡
        public int GetCurrency(int currency)
        {
            switch ((CurrencyType)currency)
            {
                case CurrencyType.coin:
                    return (int)PlayerManager.GetInstance().mPlayerSilver;
                case CurrencyType.diamond:
                    return (int)PlayerManager.GetInstance().diamond;
                case CurrencyType.gang_feat:
                    return SociatyManager.Instance.mMyData.mBase.mContribute;
                case CurrencyType.arenaPoint:
                case CurrencyType.yanHuoBi:
                case CurrencyType.dragonCoin:
                case CurrencyType.arenaGod:
                case CurrencyType.sheli:
                case CurrencyType.chuanqiBi:
                case CurrencyType.wanlingjinghua:
                    // These currencies are held as items in the currency bag, so their amount is
                    // the count of the matching item id. Any currency not listed in this switch
                    // returns 0.
                    return BagData.currency.CountItem(Currency.Currency2ItemId(currency));
            }
            return 0;
        }


        public delegate void CurrencyCallback(int currency, int val);

        /// <summary>
        /// Listeners keyed by currency type. Each set is a HashSet, so registering the same
        /// delegate twice for one currency still calls it only once.
        /// </summary>
        private Dictionary<int, HashSet<CurrencyCallback>> _mCurrencyCallbackSets = new Dictionary<int, HashSet<CurrencyCallback>>();

        /// <summary>
        /// Calls every listener registered for the currency; a currency with no entry does nothing.
        /// A listener must not change its own set during the call, because HashSet enumeration
        /// throws on modification.
        /// </summary>
        private void NotifyCurrencyChanged(int currency, int val)
        {
            if (_mCurrencyCallbackSets.ContainsKey(currency))
            {
                var callbackSet = _mCurrencyCallbackSets[currency];
                foreach (var callback in callbackSet)
                {
                    callback(currency, val);
                }
            }
        }

        /// <summary>
        /// Turns a bag item change into a currency change. Items that map to no currency type are
        /// ignored, and the amount passed on is re-read from the currency bag.
        /// </summary>
        private void OnItemCountChanged(int itemId, int val)
        {
            CurrencyType ct = Currency.Item2CurrencyType(itemId);
            if (ct == CurrencyType.none)
            {
                return;
            }
            int cnt = BagData.currency.CountItem(itemId);
            NotifyCurrencyChanged((int)ct, cnt);
        }

        /// <summary>
        /// Only silver and diamond changes are forwarded, each with the amount read back from
        /// PlayerManager.
        /// </summary>
        private void OnPlayerDataChanged(int key, object param)
        {
            switch ((PlayerAttType)key)
            {
                case PlayerAttType.player_coin:
                    NotifyCurrencyChanged((int)CurrencyType.coin, (int)PlayerManager.GetInstance().mPlayerSilver);
                    break;
                case PlayerAttType.player_diamond:
                    NotifyCurrencyChanged((int)CurrencyType.diamond, (int)PlayerManager.GetInstance().diamond);
                    break;
            }
        }
        /// <summary>
        /// Nothing changes unless both VIP rows exist. For each goods whose limit Init takes from
        /// the VIP row, the new limit comes from the new row and the count already bought carries
        /// over: old limit 5 with 2 remaining gives 3 bought, so a new limit of 8 leaves 8 - (5 -
        /// 2) = 5.
        /// </summary>
        public void OnPlayerVipChanged(int oldVipLv, int newVipLv)
        {
            VipBase oldTable = TableManager.GetInstance().GetData<VipBase>(oldVipLv);
            VipBase newTable = TableManager.GetInstance().GetData<VipBase>(newVipLv);
            if (oldTable != null && newTable != null)
            {
                GoodsObject goods = FindGoods(12);
                if (goods != null)
                {
                    // The max is set first because the mRestBoughtCount setter on the next line
                    // picks the price tier from max minus rest.
                    goods.mMaxBoughtCount = newTable.synthesis_shop_times;
                    goods.mRestBoughtCount = goods.mMaxBoughtCount - (oldTable.synthesis_shop_times - goods.mRestBoughtCount);
                }
                goods = FindGoods(20);
                if (goods != null)
                {
                    goods.mMaxBoughtCount = newTable.wing_shop_times;
                    goods.mRestBoughtCount = goods.mMaxBoughtCount - (oldTable.wing_shop_times - goods.mRestBoughtCount);
                }
                goods = FindGoods(2);
                if (goods != null)
                {
                    goods.mMaxBoughtCount = newTable.yqb_shop_times;
                    goods.mRestBoughtCount = goods.mMaxBoughtCount - (oldTable.yqb_shop_times - goods.mRestBoughtCount);
                }
                goods = FindGoods(1);
                if (goods != null)
                {
                    goods.mMaxBoughtCount = newTable.arena_shop_times;
                    goods.mRestBoughtCount = goods.mMaxBoughtCount - (oldTable.arena_shop_times - goods.mRestBoughtCount);
                }
                goods = FindGoods(501);
                if (goods != null)
                {
                    goods.mMaxBoughtCount = newTable.bluestone_shop_times;
                    goods.mRestBoughtCount = goods.mMaxBoughtCount - (oldTable.bluestone_shop_times - goods.mRestBoughtCount);
                }
                goods = FindGoods(502);
                if (goods != null)
                {
                    goods.mMaxBoughtCount = newTable.redstone_shop_times;
                    goods.mRestBoughtCount = goods.mMaxBoughtCount - (oldTable.redstone_shop_times - goods.mRestBoughtCount);
                }
            }
        }
    }
}
