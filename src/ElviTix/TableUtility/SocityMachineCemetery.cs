/*
 * Reads a guild machine cemetery row: base.init, then cells 1 to 18 by position, so the row needs
 * 19 cells. Cells 3 to 5 are comma lists padded into three 45-slot paths and cell 8 into six
 * slots. Cells 6, 7, 13 and 15 must be JSON arrays, several list cells go through ToInts, and
 * cells 17 and 18 stay raw text.
 */
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
	public class SocityMachineCemetery : TableBase {
		private int beginTime;
		private int duration;
		/// <summary>
		/// Each path has 45 slots; shorter lists end in zeros and longer ones are cut at 45.
		/// </summary>
		private int[] path0 = new int[45];
		private int[] path1 = new int[45];
		private int[] path2 = new int[45];
		private JArray eventer;
		private JArray adddata;
		private int[] thma = new int[6];

		public SocityMachineCemetery() {
		}
		public int BeginTime {
			get {
				return beginTime;
			}
		}
		public int Duration {
			get {
				return duration;
			}
		}
		public int[] Path0 {
			get {
				return path0;
			}
		}
		public int[] Path1 {
			get {
				return path1;
			}
		}
		public int[] Path2 {
			get {
				return path2;
			}
		}
		public JArray Eventer {
			get {
				return eventer;
			}
		}
		public JArray Adddata {
			get {
				return adddata;
			}
		}
		public int[] Thma {
			get {
				return thma;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.beginTime);

			int.TryParse(param[2], out this.duration);

			// Example: "1,2,3" gives path0 1, 2, 3 followed by 42 zeros; the other two paths are
			// padded the same way, each on its own.
			var splited0 = param[3].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			for (int i = 0; i < 45; i++) {
				if (i < filled0) {
					int.TryParse(param[3].Split(new char[] { ',' })[i], out this.path0[i]);
				} else {
					this.path0[i] = 0;
				}
			}

			var splited1 = param[4].Split(new char[] { ',' });
			int filled1 = splited1.Length;
			for (int i = 0; i < 45; i++) {
				if (i < filled1) {
					int.TryParse(param[4].Split(new char[] { ',' })[i], out this.path1[i]);
				} else {
					this.path1[i] = 0;
				}
			}

			var splited2 = param[5].Split(new char[] { ',' });
			int filled2 = splited2.Length;
			for (int i = 0; i < 45; i++) {
				if (i < filled2) {
					int.TryParse(param[5].Split(new char[] { ',' })[i], out this.path2[i]);
				} else {
					this.path2[i] = 0;
				}
			}

			// Cells 6 and 7 must hold JSON arrays; an object or a plain value makes the cast
			// throw.
			this.eventer = (JArray)JsonConvert.DeserializeObject(param[6].ToString());

			this.adddata = (JArray)JsonConvert.DeserializeObject(param[7].ToString());

			// The list in cell 8 keeps at most six entries, zero-padded.
			var splited3 = param[8].Split(new char[] { ',' });
			int filled3 = splited3.Length;
			for (int i = 0; i < 6; i++) {
				if (i < filled3) {
					int.TryParse(param[8].Split(new char[] { ',' })[i], out this.thma[i]);
				} else {
					this.thma[i] = 0;
				}
			}

			// Columns 9 on, read under the names callers use.
			this._bosspage = ToInts(param[9]);
			// mid and fbid are single integers, 0 when blank.
			int.TryParse(param[10], out this._mid);
			int.TryParse(param[11], out this._fbid);
			// drop and first are int arrays from ToInts, each followed by a JSON filter array in
			// the next cell.
			this._drop = ToInts(param[12]);
			this._dropFilter = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(param[13]);
			this._first = ToInts(param[14]);
			this._firstFilter = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(param[15]);

			// Columns 16 on, read under the names callers use.
			this._HeroOfNumberRecommended = ToInts(param[16]);
			// Description and difficulty icons keep the raw cell text, with no line-break
			// replacement.
			this._description = param[17];
			this._iconsOfDifficulty = param[18];
		}

		// Columns and values under the names callers use.
		private int[] _bosspage = new int[0];
		public int[] bosspage { get { return this._bosspage; } }
		private int _mid;
		public int mid { get { return this._mid; } }
		private int _fbid;
		public int fbid { get { return this._fbid; } }
		private int[] _drop = new int[0];
		public int[] drop { get { return this._drop; } }
		private Newtonsoft.Json.Linq.JArray _dropFilter;
		public Newtonsoft.Json.Linq.JArray dropFilter { get { return this._dropFilter; } }
		private int[] _first = new int[0];
		public int[] first { get { return this._first; } }
		private Newtonsoft.Json.Linq.JArray _firstFilter;
		public Newtonsoft.Json.Linq.JArray firstFilter { get { return this._firstFilter; } }
		/// <summary>
		/// id is the base class DropID.
		/// </summary>
		public int id { get { return DropID; } }

		// Columns and values under the names callers use.
		private int[] _HeroOfNumberRecommended = new int[0];
		public int[] HeroOfNumberRecommended { get { return this._HeroOfNumberRecommended; } }
		private string _description = string.Empty;
		public string description { get { return this._description; } }
		private string _iconsOfDifficulty = string.Empty;
		public string iconsOfDifficulty { get { return this._iconsOfDifficulty; } }
	}
}
