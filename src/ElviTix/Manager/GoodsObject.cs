/*
 * Wraps one ShopGoods table row as buyable goods together with its purchase state. Init, run by
 * both constructors, sets the starting price and resolves what the goods deliver. The price is
 * either the row's fixed price or the first tier of a dynamic price row, whose buy limit for some
 * ids comes from the player's VIP row. Delivery is an artifact row, a reward row, or an item row
 * together with its affix row. Server syncs arrive through UpdateInfo and the mRestBoughtCount
 * setter, which move the price to the tier that matches the purchases made. The discounted price
 * is derived on every read, and the many one-line properties are further names for the same data.
 */
using UnityEngine;
using ElviTix.TableUtility;
using ElviTix.Sociaty;
using com.elvitix.mo.message;

namespace ElviTix.Manager
{
    public class GoodsObject : Goods
    {
        /// <summary>
        /// The source row; every derived value reads it, and GoodsID is its mIndex.
        /// </summary>
        private ShopGoods _mTable;
        private Currency _mPrice;
        /// <summary>
        /// Changed only by its setter and by the bought_count sync, so Init always runs while it is
        /// still 0.
        /// </summary>
        private int _mBoughtCount;
        /// <summary>
        /// Null when the row's price index finds no ShopDynamicPrice row; most of the price logic
        /// branches on this.
        /// </summary>
        private ShopDynamicPrice _mDynamicPrice;
        private ArtifactBase _mArtifactData;
        private ItemBase _mItemData;
        private JsonRward _mRwardData;
        private AffixModel _mAffixData;
        private TableGem _mGemData;
        private int _mVipBoughtCount;
        /// <summary>
        /// True only for rows of type 14; it selects the artifact branch of the name, frame and
        /// description properties.
        /// </summary>
        private bool _mNeedDeliverArtifact;

        /// <summary>
        /// Setting this does not recompute the price; the tier moves only when mRestBoughtCount is
        /// set or a bought_count sync follows.
        /// </summary>
        public int mMaxBoughtCount
        {
            get { return _mMaxBoughtCount; }
            set { _mMaxBoughtCount = value; }
        }

        /// <summary>
        /// Multiplier applied by mDiscountPrice; it stays 1 (full price) until a discount sync
        /// arrives.
        /// </summary>
        private float _mDiscount = 1f;
        /// <summary>
        /// -1 means no limit has been set: Init sets a real limit only for goods that have a
        /// dynamic price row.
        /// </summary>
        private int _mMaxBoughtCount = -1;
        /// <summary>
        /// Stays -1 until the server reports a remaining count or a bought_count sync derives one.
        /// </summary>
        private int _mRestBoughtCount = -1;

        /// <summary>
        /// The index must name an existing ShopGoods row, since Init reads the row without a null
        /// check.
        /// </summary>
        public GoodsObject(int shopIndex)
        {
            _mTable = TableManager.GetInstance().GetData<ShopGoods>(shopIndex);
            Init();
        }

        public GoodsObject(ShopGoods table)
        {
            _mTable = table;
            Init();
        }

        public int mBoughtCount
        {
            get { return _mBoughtCount; }
            set { _mBoughtCount = value; }
        }

        public JsonRward mRwardData 
        {
            get { return _mRwardData; }
        }

        public override int GoodsID
        {
            get { return _mTable.mIndex; }
        }

        /// <summary>
        /// False for every table goods, whereas Goods_BagSlot8 reports true.
        /// </summary>
        public override bool mShopLimit
        {
            get { return false; }
        }

        public bool mArtifactGoods
        {
            get { return _mNeedDeliverArtifact; }
        }

        public TableGem mGemData
        {
            get { return _mGemData; }
        }

        // The goods' data under the names callers use.
        public int GoodsCount { get { return mRestBoughtCount; } set { mRestBoughtCount = value; } }
        public int amount { get { return mRestBoughtCount; } set { mRestBoughtCount = value; } }
        public int restCount { get { return mRestBoughtCount; } }
        public int remainCount { get { return mRestBoughtCount; } }
        public int mLeftNum { get { return mRestBoughtCount; } }
        public int Num { get { return mRestBoughtCount; } }
        public int limitCount { get { return mRestBoughtCount; } }
        public int times { get { return mBoughtCount; } set { mBoughtCount = value; } }
        public int buyCount { get { return mRestBoughtCount; } }
        public int templateID { get { return GoodsID; } }
        public int ItemNumber { get { return mTable.Count; } }
        public int m_iGoodsNum { get { return mTable.Count; } }
        public int boughtNum { get { return mBoughtCount; } }
        public Currency mCurrency { get { return mPrice; } }
        public Currency originalPrice { get { return mPrice; } }
        public Currency curPrice { get { return mDiscountPrice; } }
        public Currency m_GoodsPrice { get { return mDiscountPrice; } }
        public string ItemDescript { get { return mDesc; } }
        public string summary { get { return mDesc; } }
        public string tooltip { get { return mNextDesc; } }
        public string m_ItemName { get { return mGoodsName; } }
        public string frameSpr { get { return mLevelBox; } }
        public string m_ItemIconBg { get { return mLevelBox; } }
        public ItemBase itemBase { get { return mItemData; } }
        public JsonRward mRewards { get { return mRwardData; } }
        /// <summary>
        /// Goods without an item row (artifacts and rewards) get a new one-element array holding 0
        /// instead of null.
        /// </summary>
        public int[] m_ResultID { get { return _mItemData != null ? _mItemData.para : new int[1]; } }
        public ItemBase itemInfo { get { return mItemData; } }
        public AffixModel goodsEquip { get { return mAffixData; } }
        public ArtifactBase goodsArtifact { get { return mArtifactData; } }
        public ArtifactBase ItemIDs { get { return mArtifactData; } }
        public ShopGoods goodsInfo { get { return mTable; } }
        public ShopGoods goodsData { get { return mTable; } }
        public ShopGoods ShopConfig { get { return mTable; } }
        public ShopGoods shop { get { return mTable; } }
        public ShopGoods template { get { return mTable; } }
        public ShopGoods m_tableData { get { return mTable; } }
        public ShopGoods mGoodsData { get { return mTable; } }
        public ShopGoods mBase { get { return mTable; } }
        public ShopGoods prototype { get { return mTable; } }
        public ShopGoods wareConf { get { return mTable; } }
        public ShopGoods shopGroup { get { return mTable; } }
        public ShopGoods mGoodData { get { return mTable; } }
        public ShopGoods m_GList { get { return mTable; } }
        public ShopGoods GetGoodsConfig() { return mTable; }
        public ShopDynamicPrice limitInfo { get { return mDynamicPriceData; } }
        public ShopDynamicPrice runtimeLimit { get { return mDynamicPriceData; } }
        public bool isEquip { get { return mIsEuip; } }
        public bool isSkill { get { return mInSkill; } }
        public bool isSkillGoods { get { return mArtifactGoods; } }
        public bool IsArtifact { get { return mArtifactGoods; } }
        public bool isActiveSuit { get { return mHasSuitValue; } }
        public BagData.EquipAttributeValue[] attributes { get { return mFixedAttributes; } }
        public string[] SuitEffects { get { return getGemData; } }

        /// <summary>
        /// 物品图标: the icon of the item that the goods sell, empty for artifacts and rewards.
        /// </summary>
        public string ItemIcon { get { return _mItemData != null ? _mItemData.icon : string.Empty; } }
        public string itemIcon { get { return ItemIcon; } }
        public string iconSpr { get { return ItemIcon; } }
        public string m_ItemIcon { get { return ItemIcon; } }

        /// <summary>
        /// 角标: the item's row marks it.
        /// </summary>
        public bool hasMark { get { return _mItemData != null && _mItemData.Mark != 0; } }

        /// <summary>
        /// 开放层数: the tower layer from which the shop sells these goods, set by the shop window.
        /// </summary>
        public int m_openLevelIdx;
        public int m_TowerLayer { get { return m_openLevelIdx; } }
        public int CanBuy { get { return mRestBoughtCount; } }
        public bool IsZero { get { return ItemNumber == 0; } }
        public string ItemBuyBG { get { return mLevelBox; } }
        public string ItemPriceName { get { return mGoodsName; } }
        /// <summary>
        /// The amount of the discounted price, whatever its currency; GemPrice and cost_diamond
        /// return the same number.
        /// </summary>
        public int mChargePrice { get { return mDiscountPrice.count; } }
        public ShopGoods mCondition { get { return mTable; } }
        // the goods' id, as a ShopGroup row (the tower shop's groups) lists it
        public int m_shopGroupId { get { return GoodsID; } }
        public bool uniqueness { get { return mArtifactGoods; } }
        // A hero fragment can be exchanged for its hero.
        public bool isExchangeable { get { return IsCompose; } }
        public bool IsAdvance { get { return hasMark; } }
        // The goods' own price under the names of the refresh tool's cost.
        public GoodsObject BIBase { get { return this; } }
        public int cost_diamond { get { return mChargePrice; } }
        // The goods' shop rows: its dynamic price row (the grade and count the shop syncs) and its
        // item row (part and grade).
        public ShopDynamicPrice m_shopAttTable { get { return mDynamicPriceData; } }
        public ItemBase m_itemStoreTable { get { return mItemData; } }
        // Values the shop tile reads that nothing sets yet: the camp mark, the activity's icons,
        // whether the gem price is locked.
        public bool isPlantGoods;
        public string[] ActivityShowIcons;
        public bool GemLock;
        public int GemPrice { get { return mChargePrice; } }
        // Hero fragments: their para[0] is the Compose row of the hero they make.
        public bool IsCompose { get { return _mItemData != null && _mItemData.itemType == (int)GameDefines.ItemType.hero_fragment; } }

        public int mVipBoughtCount
        {
            get { return _mVipBoughtCount; }
            set { _mVipBoughtCount = value; }
        }

        /// <summary>
        /// The VIP row is read once, here, at construction, so a later VIP change reaches the limit
        /// only through GoodsManager.OnPlayerVipChanged.
        /// </summary>
        private void Init()
        {
            //动态价格信息
            _mDynamicPrice = TableManager.GetInstance().GetData<ShopDynamicPrice>(_mTable._mPriceIndex);
            // Without a dynamic price row, the price is the row's fixed price in the row's own
            // currency, and the buy limit stays -1.
            if (_mDynamicPrice == null)
            {
                _mPrice = new Currency(_mTable.m_Price, _mTable.m_CurrencyType);
            }
            else
            {
                // The VIP row for the player's current level. Only the six ids below take their
                // limit from it; all other goods keep the dynamic row's own max count.
                var vipTable = TableManager.GetInstance().GetData<VipBase>(PlayerManager.GetInstance().mVipLevel);
                var maxCount = _mDynamicPrice._mMaxCount;

                switch (_mTable.mIndex)
                {
                    case 2:
                        maxCount = vipTable.yqb_shop_times;
                        break;
                    case 1:
                        maxCount = vipTable.arena_shop_times;
                        break;
                    case 501:
                        maxCount = vipTable.bluestone_shop_times;
                        break;
                    case 502:
                        maxCount = vipTable.redstone_shop_times;
                        break;
                    case 12:
                        maxCount = vipTable.synthesis_shop_times;
                        break;
                    case 20:
                        maxCount = vipTable.wing_shop_times;
                        break;
                }
                _mMaxBoughtCount = maxCount;
                // The tier is the bought count clamped to the last usable tier, which is bounded
                // by both the number of prices and the buy limit: with 5 prices and a limit of 3,
                // the tiers run 0 to 2. At construction the bought count is 0, so tier 0 is
                // chosen.
                var index = Mathf.Clamp(_mBoughtCount, 0, Mathf.Min(_mDynamicPrice._mPrices.Length, _mMaxBoughtCount) - 1);
                // With a limit of 0 or below, the upper bound is negative and Mathf.Clamp returns
                // it: Clamp(0, 0, -1) gives -1, which this resets to the first tier.
                if (index < 0)
                {
                    index = 0;
                }
                _mPrice = new Currency(_mDynamicPrice._mPrices[index], _mDynamicPrice._mCurrencyType);
            }

            // What the goods deliver is resolved from m_ItemID against a single table. Type 14
            // takes precedence over shop type 18, and every other goods looks up both an item row
            // and an affix row under the same id.
            if (_mTable._mType == 14)
            {
                _mNeedDeliverArtifact = true;
                _mArtifactData = TableManager.GetInstance().GetData<ArtifactBase>(_mTable.m_ItemID);
            }
            else if (_mTable._mShopType == 18)
            {
                _mRwardData = TableManager.GetInstance().GetData<JsonRward>(_mTable.m_ItemID);
            }
            else
            {
                _mItemData = TableManager.GetInstance().GetData<ItemBase>(_mTable.m_ItemID);
                _mAffixData = TableManager.GetInstance().GetData<AffixModel>(_mTable.m_ItemID);
            }

            // Gem rows are looked up only for items of prop type 6, keyed by the item's own index.
            if (_mItemData != null &&
                _mItemData._mPropType == 6)
            {
                _mGemData = TableManager.GetInstance().GetData<TableGem>(_mItemData.mIndex);
            }
        }

        /// <summary>
        /// Without dynamic pricing this is the row's own max count. Otherwise the purchases made
        /// (limit minus rest) are clamped like the price tier and used to index the per-tier max
        /// counts: limit 5 with 2 remaining gives tier 3 when at least 4 prices exist. While rest
        /// is still -1, the value lands on the last usable tier.
        /// </summary>
        public int mMaxCount
        {
            get
            {
                if (_mDynamicPrice == null)
                {
                    return _mTable._mMaxCount;
                }

                var index = Mathf.Clamp(_mMaxBoughtCount - _mRestBoughtCount, 0, Mathf.Min(_mDynamicPrice._mPrices.Length, _mMaxBoughtCount) - 1);
                if (index < 0)
                {
                    index = 0;
                }
                return _mDynamicPrice._mMaxCounts[index];
            }
        }

        public int mRestBoughtCount
        {
            get { return _mRestBoughtCount; }
            // Setting the remaining count also moves the price to the tier for (limit minus rest)
            // purchases, so this must be set after any change to mMaxBoughtCount.
            set
            {
                _mRestBoughtCount = value;
                if (_mDynamicPrice != null)
                {
                    var index = Mathf.Clamp(_mMaxBoughtCount - _mRestBoughtCount, 0, Mathf.Min(_mDynamicPrice._mPrices.Length, _mMaxBoughtCount) - 1);
                    if (index < 0)
                    {
                        index = 0;
                    }
                    _mPrice = new Currency(_mDynamicPrice._mPrices[index], _mDynamicPrice._mCurrencyType);
                }
                // For goods 22, the "Sociaty.Activity.Ruins" tip shows only while purchases
                // remain, the player has the function flag tested here, guild data exists, and its
                // mine level is nonzero.
                if (GoodsID == 22)
                    TipView.TipManager.SetTip("Sociaty.Activity.Ruins", (PlayerManager.GetInstance().HasAnyFunc(134217728u) && _mRestBoughtCount > 0 && SociatyManager.Instance?.mMyData != null && SociatyManager.Instance?.mMyData.mBase.mMineLevel != 0));
            }
        }

        public ShopDynamicPrice mDynamicPriceData
        {
            get { return _mDynamicPrice; }
        }

        public ShopGoods mTable
        {
            get { return _mTable; }
        }

        public float mDiscount
        {
            get { return _mDiscount; }
        }

        public override Currency mPrice
        {
            get { return _mPrice; }
        }

        /// <summary>
        /// Computed from the current price and discount on every read, so it follows each tier or
        /// discount change without caching.
        /// </summary>
        public Currency mDiscountPrice
        {
            get { return _mPrice.Discount(_mDiscount); }
        }

        public ItemBase mItemData
        {
            get { return _mItemData; }
        }

        public AffixModel mAffixData
        {
            get { return _mAffixData; }
        }

        public ArtifactBase mArtifactData
        {
            get { return _mArtifactData; }
        }

        /// <summary>
        /// Artifact goods take their name from the artifact row and all other goods from the item
        /// row. A missing row gives an empty string, which is always the case for reward goods,
        /// since they have neither row.
        /// </summary>
        public string mGoodsName
        {
            get
            {
                if (mArtifactGoods)
                {
                    if (_mArtifactData == null)
                    {
                        return string.Empty;
                    }
                    return Strings.LookUpDictionary(_mArtifactData.mNameKey);
                }
                else
                {
                    if (_mItemData == null)
                    {
                        return string.Empty;
                    }
                    return Strings.LookUpDictionary(_mItemData.mNameString);
                }
            }
        }

        /// <summary>
        /// Artifact goods pass the last two digits of the artifact level to the frame lookup (level
        /// 312 passes 12); item goods let Formatter pick the frame from this object.
        /// </summary>
        public string mLevelBox
        {
            get
            {
                if (mArtifactGoods)
                {
                    if (_mArtifactData == null)
                    {
                        return string.Empty;
                    }
                    return Formatter.ReflectLevelBoxSpr(_mArtifactData.mLevel % 100);
                }
                else
                {
                    if (_mItemData == null)
                    {
                        return string.Empty;
                    }
                    return Formatter.ReflectGoodsBoxSpr(this);
                }
            }
        }

        /// <summary>
        /// Both descriptions are returned as stored, without the dictionary lookup that the name
        /// uses.
        /// </summary>
        public string mDesc
        {
            get
            {
                if (mArtifactGoods)
                {
                    if (_mArtifactData == null)
                    {
                        return string.Empty;
                    }
                    return _mArtifactData.mDesc;
                }
                else
                {
                    if (_mItemData == null)
                    {
                        return string.Empty;
                    }
                    return _mItemData.mDescString;
                }
            }
        }

        /// <summary>
        /// For artifacts this is the dictionary text of the description key of the row at level +
        /// 1, or empty when that row is missing; for items it is the dictionary text of the value
        /// string.
        /// </summary>
        public string mNextDesc
        {
            get
            {
                if (mArtifactGoods)
                {
                    if (_mArtifactData == null)
                    {
                        return string.Empty;
                    }

                    var next = TableManager.GetInstance().GetData<ArtifactBase>(_mArtifactData.mLevel + 1);

                    if (next == null)
                    {
                        return string.Empty;
                    }

                    return Strings.LookUpDictionary(next.mDescKey);
                }
                else
                {
                    if (_mItemData != null)
                    {
                        return Strings.LookUpDictionary(_mItemData.mValueString);
                    }
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Applies one synced attribute; any type other than the three handled here is ignored.
        /// </summary>
        public override void UpdateInfo(AttStruct attStruct)
        {
            switch ((ShopAttType)attStruct._mAttType)
            {
                case ShopAttType.bought_count:
                    {
                        _mBoughtCount = attStruct._mValue;
                        if (_mDynamicPrice == null)
                        {
                            _mPrice = new Currency(_mTable.m_Price, _mTable.m_CurrencyType);
                        }
                        else
                        {
                            // The tier follows the bought count directly, and the remaining count
                            // is derived from it: limit 5 with 2 bought leaves 3. The field is
                            // written without the setter, so the price chosen here is not
                            // recomputed.
                            var index = Mathf.Clamp(_mBoughtCount, 0, Mathf.Min(_mDynamicPrice._mPrices.Length, _mMaxBoughtCount) - 1);
                            if (index < 0)
                            {
                                index = 0;
                            }
                            _mPrice = new Currency(_mDynamicPrice._mPrices[index], _mDynamicPrice._mCurrencyType);
                            _mRestBoughtCount = mMaxBoughtCount - mBoughtCount;
                            if (GoodsID == 22)
                                TipView.TipManager.SetTip("Sociaty.Activity.Ruins", (PlayerManager.GetInstance().HasAnyFunc(134217728u) && _mRestBoughtCount > 0 && SociatyManager.Instance?.mMyData != null && SociatyManager.Instance?.mMyData.mBase.mMineLevel != 0));
                        }
                        break;
                    }
                case ShopAttType.discount:
                    {
                        // The value is in ten-thousandths, so 8000 becomes 0.8.
                        _mDiscount = attStruct._mValue * 0.0001f;
                        break;
                    }
                case ShopAttType.rest_bought_count:
                    {
                        // Stored without the setter, so the price tier and goods 22's tip stay as
                        // they were.
                        _mRestBoughtCount = attStruct._mValue;
                        break;
                    }
            }
        }


        /// <summary>
        /// Prop type 1 marks equipment; the suit, skill and gem properties below all require it.
        /// </summary>
        public bool mIsEuip
        {
            get { return _mItemData != null && _mItemData._mPropType == 1; }
        }

        public bool mHasSuitValue
        {
            // Only the first suit type entry is checked.
            get { return mIsEuip && _mItemData._mSuitType[0] > 0; }
        }

        public bool mInSkill
        {
            get { return mIsEuip && _mItemData._mSkillTriggerID[0] > 0; }
        }

        public bool mIsStrongStone
        {
            get { return _mItemData != null && _mItemData._mPropType == 3; }
        }

        /// <summary>
        /// Prop types 7, 2 and 3 count as jewelry, so a type 3 item is both a strong stone and
        /// jewelry.
        /// </summary>
        public bool mIsJewelry
        {
            get
            {
                return _mItemData != null &&
                    (_mItemData._mPropType == 7
                    || _mItemData._mPropType == 2 || _mItemData._mPropType == 3);
            }
        }

        /// <summary>
        /// Builds a new two-entry array on each read. Entry 0 comes from the affix attribute type
        /// and base value, entry 1 from the base attribute type and value, and both use the same
        /// level, growth factor and first quality multiplier. A missing affix row logs an error and
        /// returns null.
        /// </summary>
        public BagData.EquipAttributeValue[] mFixedAttributes
        {
            get
            {
                if (_mAffixData == null)
                {
                    LogManager.GetInstance().LogError(string.Format("没有装备({0})的AffixModel信息", _mTable.m_ItemID));
                    return null;
                }

                BagData.EquipAttributeValue[] fixedAttr = new BagData.EquipAttributeValue[2];
                int type = _mAffixData._mAttType;
                int baseValue = _mAffixData._mBaseValue;
                // A strength id of 0 or below makes the level follow the player's current level;
                // otherwise the strength id itself is the level.
                int level = (int)(_mAffixData._mStrengthID <= 0 ? PlayerManager.GetInstance()._mPlayerLevel : (MyInt)_mAffixData._mStrengthID);
                int factor = _mAffixData._mGrowingFactor;
                int qualityMulti = _mAffixData._mQualityMulti[0];

                fixedAttr[0] = new BagData.EquipAttributeValue((HeroAttType)type, HeroToolkit.GetHeroEquipAttribute((HeroAttType)type, baseValue, level, factor, qualityMulti), level);

                type = _mAffixData._mBaseAttType;
                baseValue = _mAffixData._mBaseAttValue;
                fixedAttr[1] = new BagData.EquipAttributeValue((HeroAttType)type, HeroToolkit.GetHeroEquipAttribute((HeroAttType)type, baseValue, level, factor, qualityMulti), level);

                return fixedAttr;
            }
        }

        /// <summary>
        /// Equipment only: builds a bag item from the item index and returns its suit key when that
        /// item tests true; null in every other case.
        /// </summary>
        public string suit_Key
        {
            get
            {
                if (mIsEuip)
                {
                    BagData.Item itemData = new BagData.Item(_mItemData.mIndex);

                    if ((bool)itemData)
                    {
                        return itemData.mSuit_Key;
                    }
                    return null;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Dictionary text for the first skill trigger id of equipment, and null for anything else.
        /// </summary>
        public string skillID
        {
            get
            {
                if (mIsEuip)
                {

                    return MainToolkit.LookUpDictionary(_mItemData._mSkillTriggerID[0]);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns a new two-entry array on each read, holding the dictionary text of the first two
        /// suit types, or null for non-equipment; SuitEffects returns the same value.
        /// </summary>
        public string[] getGemData
        {
            get
            {
                if (mIsEuip)
                {
                    string[] gemStrings = new string[2];

                    gemStrings[0] = MainToolkit.LookUpDictionary(_mItemData._mSuitType[0]);
                    gemStrings[1] = MainToolkit.LookUpDictionary(_mItemData._mSuitType[1]);

                    return gemStrings;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
