using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Dynamic price row: a goods id, two parallel lists of up to 20 entries, and the current
	/// price.
	/// </summary>
	public class ShopDynamicPrice : TableBase {
		private int goodsID;
		private int[] targetID = new int[20];
		private int[] targetChange = new int[20];
		private int priceNow;

		public ShopDynamicPrice() {
		}
		public int GoodsID {
			get {
				return goodsID;
			}
		}
		public int[] TargetID {
			get {
				return targetID;
			}
		}
		public int[] TargetChange {
			get {
				return targetChange;
			}
		}
		public int PriceNow {
			get {
				return priceNow;
			}
		}
		// The price steps under the names callers use: targetID holds how many may be bought at
		// each step and targetChange the price of that step.
		public int[] _mMaxCounts { get { return targetID; } }
		public int[] _mPrices { get { return targetChange; } }
		public int[] m_yuanbaolist { get { return targetChange; } }
		public int[] m_actionlist { get { return targetID; } }
		// Columns 5 on, read when the row has them: the most times the goods can be bought (0 for
		// no cap) and the currency the prices are paid in.
		private int maxCount;
		private int currencyType;
		public int _mMaxCount { get { return maxCount; } }
		public int _mCurrencyType { get { return currencyType; } }
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.goodsID);

			// Only the count of pieces is taken here; the loop splits the cell again for each
			// entry.
			var splited0 = param[2].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			// Always fills exactly 20 slots. Example: "3,7" gives 3, 7 and then eighteen zeros.
			// Pieces past the 20th are dropped.
			for (int i = 0; i < 20; i++) {
				if (i < filled0) {
					// A non-numeric piece such as an empty one from "3,,7" becomes 0 instead of
					// failing.
					int.TryParse(param[2].Split(new char[] { ',' })[i], out this.targetID[i]);
				} else {
					this.targetID[i] = 0;
				}
			}

			var splited1 = param[3].Split(new char[] { ',' });
			int filled1 = splited1.Length;
			// Same padding as TargetID, but the two lists are not checked to have equal length.
			for (int i = 0; i < 20; i++) {
				if (i < filled1) {
					int.TryParse(param[3].Split(new char[] { ',' })[i], out this.targetChange[i]);
				} else {
					this.targetChange[i] = 0;
				}
			}

			int.TryParse(param[4], out this.priceNow);
			if (param.Length > 6) {
				int.TryParse(param[5], out this.maxCount);
				int.TryParse(param[6], out this.currencyType);
			}
		}
	}
}
