using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// One floor of the sky tower: its stage (0 for a treasure floor), its reward ids, its
	/// surprise category, the enemy levels by slot and the monster groups drawn from.
	/// </summary>
	public class TableTower : TableBase {
		private int _id, _dungeonId, _fixedId, _intervalId, _jumpCategory;
		private int[] _levels, _mGroupIds;

		public int id { get { return _id; } }
		public int dungeonId { get { return _dungeonId; } }
		/// <summary>JsonRward id of the floor's fixed prize.</summary>
		public int fixedId { get { return _fixedId; } }
		/// <summary>JsonRward id of the one-time reward.</summary>
		public int intervalId { get { return _intervalId; } }
		public int jumpCategory { get { return _jumpCategory; } }
		public int[] levels { get { return _levels; } }
		public int[] mGroupIds { get { return _mGroupIds; } }

		public TableTower() { }

		override public void init(string[] row) {
			base.init(row);
			_id = DropID;
			int.TryParse(row[1], out _dungeonId);
			int.TryParse(row[2], out _fixedId);
			int.TryParse(row[3], out _intervalId);
			int.TryParse(row[4], out _jumpCategory);
			_levels = ToInts(row[5]);
			_mGroupIds = ToInts(row[6]);

			// Columns 7 on, read under the names callers use.
			int.TryParse(row[7], out this._effID);
			// Column 8: how much the floor's monsters' attack and defence are multiplied (1 when empty).
			if (row.Length <= 8 || !float.TryParse(row[8], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out this._multiplier))
				this._multiplier = 1f;
		}

		// Columns and values under the names callers use.
		private int _effID;
		public int effID { get { return this._effID; } }
		private float _multiplier = 1f;
		public float m_Multiplier { get { return this._multiplier; } }
	}
}
