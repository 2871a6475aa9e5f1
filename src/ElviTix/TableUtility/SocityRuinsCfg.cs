/*
 * Reads a guild ruins configuration row: base.init, then cells 1 to 12 by position, so the row
 * needs 13 cells. Cells 1 to 7 are comma lists padded into arrays of three or five slots, each
 * allocated with the object and refilled in place. Cells 8 to 12 become int arrays through ToInts.
 */
using System;

namespace ElviTix.TableUtility {
	public class SocityRuinsCfg : TableBase {
		/// <summary>
		/// Widths: three slots for altarId, jiandaoNum, effectNum, buffId and reward; five for
		/// oilStrong and buffTime.
		/// </summary>
		private int[] altarId = new int[3];
		private int[] jiandaoNum = new int[3];
		private int[] effectNum = new int[3];
		private int[] oilStrong = new int[5];
		private int[] buffId = new int[3];
		private int[] buffTime = new int[5];
		private int[] reward = new int[3];

		public SocityRuinsCfg() {
		}
		public int[] AltarId {
			get {
				return altarId;
			}
		}
		public int[] JiandaoNum {
			get {
				return jiandaoNum;
			}
		}
		public int[] EffectNum {
			get {
				return effectNum;
			}
		}
		public int[] OilStrong {
			get {
				return oilStrong;
			}
		}
		public int[] BuffId {
			get {
				return buffId;
			}
		}
		public int[] BuffTime {
			get {
				return buffTime;
			}
		}
		public int[] Reward {
			get {
				return reward;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			// Example for cell 1: "11,12" gives 11, 12, 0, and "11,12,13,14" keeps only 11, 12,
			// 13.
			var splited0 = param[1].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			for (int i = 0; i < 3; i++) {
				if (i < filled0) {
					int.TryParse(param[1].Split(new char[] { ',' })[i], out this.altarId[i]);
				} else {
					this.altarId[i] = 0;
				}
			}

			var splited1 = param[2].Split(new char[] { ',' });
			int filled1 = splited1.Length;
			for (int i = 0; i < 3; i++) {
				if (i < filled1) {
					int.TryParse(param[2].Split(new char[] { ',' })[i], out this.jiandaoNum[i]);
				} else {
					this.jiandaoNum[i] = 0;
				}
			}

			var splited2 = param[3].Split(new char[] { ',' });
			int filled2 = splited2.Length;
			for (int i = 0; i < 3; i++) {
				if (i < filled2) {
					int.TryParse(param[3].Split(new char[] { ',' })[i], out this.effectNum[i]);
				} else {
					this.effectNum[i] = 0;
				}
			}

			// Oil strength takes five slots, so "1,2,3" leaves the last two at 0.
			var splited3 = param[4].Split(new char[] { ',' });
			int filled3 = splited3.Length;
			for (int i = 0; i < 5; i++) {
				if (i < filled3) {
					int.TryParse(param[4].Split(new char[] { ',' })[i], out this.oilStrong[i]);
				} else {
					this.oilStrong[i] = 0;
				}
			}

			var splited4 = param[5].Split(new char[] { ',' });
			int filled4 = splited4.Length;
			for (int i = 0; i < 3; i++) {
				if (i < filled4) {
					int.TryParse(param[5].Split(new char[] { ',' })[i], out this.buffId[i]);
				} else {
					this.buffId[i] = 0;
				}
			}

			// Buff times take five slots while buff ids take three, so the two lists need not
			// match in length.
			var splited5 = param[6].Split(new char[] { ',' });
			int filled5 = splited5.Length;
			for (int i = 0; i < 5; i++) {
				if (i < filled5) {
					int.TryParse(param[6].Split(new char[] { ',' })[i], out this.buffTime[i]);
				} else {
					this.buffTime[i] = 0;
				}
			}

			// Reward ids keep at most three entries.
			var splited6 = param[7].Split(new char[] { ',' });
			int filled6 = splited6.Length;
			for (int i = 0; i < 3; i++) {
				if (i < filled6) {
					int.TryParse(param[7].Split(new char[] { ',' })[i], out this.reward[i]);
				} else {
					this.reward[i] = 0;
				}
			}

			// Columns 8 on, read under the names callers use.
			this._dungeonIdList = ToInts(param[8]);

			// Columns 9 on, read under the names callers use.
			this._FogName = ToInts(param[9]);
			// Map descriptions, difficulty levels and battle info ids each come from their own
			// cell through ToInts.
			this._mapDescList = ToInts(param[10]);
			this._difficultLevelList = ToInts(param[11]);
			this._battleInfoID = ToInts(param[12]);
		}

		// Columns and values under the names callers use.
		private int[] _dungeonIdList = new int[0];
		/// <summary>
		/// These ToInts arrays start empty, so they are non-null before init runs.
		/// </summary>
		public int[] dungeonIdList { get { return this._dungeonIdList; } }

		// Columns and values under the names callers use.
		private int[] _FogName = new int[0];
		public int[] FogName { get { return this._FogName; } }
		private int[] _mapDescList = new int[0];
		public int[] mapDescList { get { return this._mapDescList; } }
		private int[] _difficultLevelList = new int[0];
		public int[] difficultLevelList { get { return this._difficultLevelList; } }
		private int[] _battleInfoID = new int[0];
		public int[] battleInfoID { get { return this._battleInfoID; } }
	}
}
