/*
 * Reads up to 10 goods ids from cell 1, a comma list that fills the slots in order. Missing slots
 * are 0 and pieces past the tenth are dropped, so "4,9" gives 4, 9 and eight zeros; id and ids
 * return this same array.
 */
using System;

namespace ElviTix.TableUtility {
	public class ShopGroup : TableBase {
		private int[] goodsID = new int[10];

		public ShopGroup() {
		}
		public int[] GoodsID {
			get {
				return goodsID;
			}
		}
		public int[] id { get { return goodsID; } }
		public int[] ids { get { return goodsID; } }
		public override void init(string[] param) {
			base.init(param);

			var splited0 = param[1].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			for (int i = 0; i < 10; i++) {
				if (i < filled0) {
					int.TryParse(param[1].Split(new char[] { ',' })[i], out this.goodsID[i]);
				} else {
					this.goodsID[i] = 0;
				}
			}
		}
	}
}
