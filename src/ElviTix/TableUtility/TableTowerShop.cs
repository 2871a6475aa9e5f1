using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// The sky tower shop of one week: the secret goods group, the goods groups opened by level
	/// with the pass index of each, and the goods groups offered at given stages.
	/// </summary>
	public class TableTowerShop : TableBase {
		private int _awardIdSecret;
		private int[] _openLevel, _pass, _toStages, _goodsGroupID;

		public int awardIdSecret { get { return _awardIdSecret; } }
		/// <summary>ShopGroup ids, each opened at the index given in pass.</summary>
		public int[] openLevel { get { return _openLevel; } }
		public int[] pass { get { return _pass; } }
		public int[] toStages { get { return _toStages; } }
		/// <summary>ShopGroup ids, one for each entry of toStages.</summary>
		public int[] goodsGroupID { get { return _goodsGroupID; } }

		public TableTowerShop() { }

		override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out _awardIdSecret);
			_openLevel = ToInts(row[2]);
			_pass = ToInts(row[3]);
			_toStages = ToInts(row[4]);
			_goodsGroupID = ToInts(row[5]);
		}
	}
}
