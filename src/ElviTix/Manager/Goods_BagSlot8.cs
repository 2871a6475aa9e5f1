/*
 * Prices special goods that have no shop table row. The diamond prices come from a constant string
 * as a comma-separated list, one entry per successive purchase, and the bought count synced from
 * the server selects the entry.
 */
using System;
using com.elvitix.mo.message;
using ElviTix.TableUtility;


namespace ElviTix.Manager
{
    public class Goods_BagSlot8 : Goods
    {
        private int[] _mPrice;
        private int _mBoughtCount = 0;

        public Goods_BagSlot8()
        {
            string[] prices = MainToolkit.ConstString(42).Split(',');
            _mPrice = new int[prices.Length];

            for (int i = 0; i < prices.Length; i++)
            {
                // An entry that fails to parse logs an error and stays 0, because TryParse writes
                // 0 on failure.
                if (!int.TryParse(prices[i], out _mPrice[i]))
                {
                    LogManager.GetInstance().LogError("背包格子价格定义格式错误");
                }
            }
        }

        public override int GoodsID
        {
            get { return 1; }
        }

        public override bool mShopLimit
        {
            get { return true; }
        }

        public override Currency mPrice
        {
            get
            {
                int realIndex = UnityEngine.Mathf.Clamp(_mBoughtCount, 0, _mPrice.Length - 1);
                return new Currency(_mPrice[realIndex], (int)CurrencyType.diamond);
            }
        }

        /// <summary>
        /// Sums the prices of the next count purchases, repeating the last price past the end: with
        /// prices 10,20,40 and 1 already bought, count 3 costs 20 + 40 + 40 = 100. A count of 0 or
        /// less costs 0.
        /// </summary>
        public override Currency GetPrice(int count)
        {
            int cost = 0;
            for (int i = 0; i < count; i++)
            {
                int realIndex = UnityEngine.Mathf.Clamp(_mBoughtCount + i, 0, _mPrice.Length - 1);
                cost += _mPrice[realIndex];
            }

            return new Currency(cost, (int)CurrencyType.diamond);
        }

        public override void UpdateInfo(AttStruct attStruct)
        {
            ShopAttType type = (ShopAttType)attStruct._mAttType;
            switch (type)
            {
                case ShopAttType.bought_count:
                    {
                        _mBoughtCount = attStruct._mValue;
                        break;
                    }
            }
        }

    }
}
