/*
 * Holds one star-map row, keyed by star level and built by TableBuilder from tab-separated cells.
 * init first passes the row to base.init, then reads columns 1 to 7 as ints, with column 6 read as
 * an int list through ToInts, and columns 8 to 25 through ToFloat. The properties only read these
 * fields. Several of them are second names for the same field (money and goldcost, items and
 * goldcost1, attack_1 and attack, among others).
 */
using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// One star of the star map, keyed by star level: its quality, the hero level and grade it
	/// needs, its name text, its gold and item costs, and the attributes it adds.
	/// </summary>
	public class TableStarMap : TableBase {
		/// <summary>
		/// When int.TryParse can't read a cell, such as an empty one, it leaves that field at 0.
		/// For example, an empty column 2 gives need_level 0.
		/// </summary>
		private int _star_quality, _need_level, _gradelimit, _credit_id, _goldcost, _fund;
		private int[] _goldcost1;
		private float _attack, _def, _hurt_boost, _toughness, _hp, _cri_pro, _hitrate_pro, _quick_att_boost, _pre_pro_att_boost;
		private float _goldbase, _ability_3, _ability_4, _blockscore, _physearn, _magearn, _dodgepercent, _ability_9, _ability_10;

		public int star_quality { get { return _star_quality; } }
		public int need_level { get { return _need_level; } }
		public int gradelimit { get { return _gradelimit; } }
		/// <summary>Dictionary id of the star's name.</summary>
		public int credit_id { get { return _credit_id; } }
		public int goldcost { get { return _goldcost; } }
		/// <summary>
		/// money returns the same field as goldcost. The float pairs below (attack_1, defanse_1,
		/// hit_rate, quick, precise) do the same for their first names, so a change to one field
		/// shows under both names.
		/// </summary>
		public int money { get { return _goldcost; } }
		/// <summary>Item counts, one for each item of StarMapManager.g_starsNeeded.</summary>
		public int[] goldcost1 { get { return _goldcost1; } }
		public int[] items { get { return _goldcost1; } }
		public int fund { get { return _fund; } }

		public float attack { get { return _attack; } }
		public float attack_1 { get { return _attack; } }
		public float def { get { return _def; } }
		public float defanse_1 { get { return _def; } }
		public float hurt_boost { get { return _hurt_boost; } }
		public float toughness { get { return _toughness; } }
		public float hp { get { return _hp; } }
		public float cri_pro { get { return _cri_pro; } }
		public float hitrate_pro { get { return _hitrate_pro; } }
		public float hit_rate { get { return _hitrate_pro; } }
		public float quick_att_boost { get { return _quick_att_boost; } }
		public float quick { get { return _quick_att_boost; } }
		public float pre_pro_att_boost { get { return _pre_pro_att_boost; } }
		public float precise { get { return _pre_pro_att_boost; } }

		public float goldbase { get { return _goldbase; } }
		public float ability_3 { get { return _ability_3; } }
		public float ability_4 { get { return _ability_4; } }
		public float blockscore { get { return _blockscore; } }
		public float physearn { get { return _physearn; } }
		public float magearn { get { return _magearn; } }
		public float dodgepercent { get { return _dodgepercent; } }
		public float ability_9 { get { return _ability_9; } }
		public float ability_10 { get { return _ability_10; } }

		public TableStarMap() { }

		override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out _star_quality);
			int.TryParse(row[2], out _need_level);
			int.TryParse(row[3], out _gradelimit);
			int.TryParse(row[4], out _credit_id);
			int.TryParse(row[5], out _goldcost);
			// Column 6 is the row's only list column, and it is read through ToInts.
			_goldcost1 = ToInts(row[6]);
			int.TryParse(row[7], out _fund);
			// From column 8 on, each cell goes through ToFloat. Column 25 is the last one read, so
			// a row with fewer than 26 cells throws on indexing, and TableBuilder logs that line
			// and leaves it out.
			_attack = ToFloat(row[8]);
			_def = ToFloat(row[9]);
			_hurt_boost = ToFloat(row[10]);
			_toughness = ToFloat(row[11]);
			_hp = ToFloat(row[12]);
			_cri_pro = ToFloat(row[13]);
			_hitrate_pro = ToFloat(row[14]);
			_quick_att_boost = ToFloat(row[15]);
			_pre_pro_att_boost = ToFloat(row[16]);
			_goldbase = ToFloat(row[17]);
			_ability_3 = ToFloat(row[18]);
			_ability_4 = ToFloat(row[19]);
			_blockscore = ToFloat(row[20]);
			_physearn = ToFloat(row[21]);
			_magearn = ToFloat(row[22]);
			_dodgepercent = ToFloat(row[23]);
			_ability_9 = ToFloat(row[24]);
			_ability_10 = ToFloat(row[25]);
		}
	}
}
