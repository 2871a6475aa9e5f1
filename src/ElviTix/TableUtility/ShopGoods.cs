using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Shop goods row, columns 1 to 10; every numeric cell defaults to 0 when it does not parse.
	/// </summary>
	public class ShopGoods : TableBase {
		public int id;
		public int price;
		private int condition;
		private int rmbPrice;
		private int utmstPrice;
		private string script;
		private int count;
		private int limited;
		private int dynamicprice;
		private int quest;

		public ShopGoods() {
		}
		public int ID {
			get {
				return id;
			}
		}
		public int Price {
			get {
				return price;
			}
		}
		public int Condition {
			get {
				return condition;
			}
		}
		public int RmbPrice {
			get {
				return rmbPrice;
			}
		}
		public int UtmstPrice {
			get {
				return utmstPrice;
			}
		}
		public string Script {
			get {
				return script;
			}
		}
		public int Count {
			get {
				return count;
			}
		}
		public int Limited {
			get {
				return limited;
			}
		}
		public int Dynamicprice {
			get {
				return dynamicprice;
			}
		}
		public int Quest {
			get {
				return quest;
			}
		}
		// The row under the names callers use: the row key is the goods id, column 1 the item
		// it sells, limited the most that can be bought and dynamicprice its price row.
		public int Id { get { return DropID; } }
		public int Key { get { return DropID; } }
		public int mIndex { get { return DropID; } }
		public int index { get { return DropID; } }
		public int m_ItemID { get { return id; } }
		public int appearance { get { return id; } }
		public int m_Price { get { return price; } }
		public int _mPriceIndex { get { return dynamicprice; } }
		public int _mMaxCount { get { return limited; } }
		public int mGoodPrice { get { return price; } }
		public int sortId { get { return DropID; } }
		public int vipLevel { get { return condition; } }
		public int mVIPLv { get { return condition; } }
		// Columns 11 on, read when the row has them: the currency the price is paid in, the shop
		// (type) the goods belong to, the goods' tab index in it and the goods type (14 artifact).
		private int currencyTypeValue;
		private int shopTypeValue;
		private int shopIndexValue;
		private int goodsTypeValue;
		public int m_CurrencyType { get { return currencyTypeValue; } }
		public int priceCurrency { get { return currencyTypeValue; } }
		public int consumeId { get { return currencyTypeValue; } }
		public int shopType { get { return shopTypeValue; } }
		public int _mShopType { get { return shopTypeValue; } }
		public int shopId { get { return shopTypeValue; } }
		public int shopIndex { get { return shopIndexValue; } }
		public int _mType { get { return goodsTypeValue; } }
		public int genre { get { return goodsTypeValue; } }
		public int discountPrice { get { return price; } }
		public override void init(string[] param) {
			base.init(param);

			// An unparsable id yields 0, so several bad rows would share id 0.
			int.TryParse(param[1], out this.id);

			int.TryParse(param[2], out this.price);

			int.TryParse(param[3], out this.condition);

			int.TryParse(param[4], out this.rmbPrice);

			int.TryParse(param[5], out this.utmstPrice);

			this.script = param[6];
			// Turns escaped "\n" sequences in the cell into real line breaks.
			this.script = this.script.Replace("\\n", "\n");

			int.TryParse(param[7], out this.count);

			int.TryParse(param[8], out this.limited);

			// Stored as a plain int; this class does not look up the matching ShopDynamicPrice
			// row.
			int.TryParse(param[9], out this.dynamicprice);

			int.TryParse(param[10], out this.quest);

			if (param.Length > 14) {
				int.TryParse(param[11], out this.currencyTypeValue);
				int.TryParse(param[12], out this.shopTypeValue);
				int.TryParse(param[13], out this.shopIndexValue);
				int.TryParse(param[14], out this.goodsTypeValue);
			}
		}
	}
}
