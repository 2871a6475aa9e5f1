/*
 * Reads a summon row: base.init, then cells 1 to 17 by position, so the row needs 18 cells. Cells
 * 1 and 11 must be JSON arrays, cells 3 and 16 are floats, the range script turns backslash-n
 * pairs into line breaks, and the other cells are integers or raw text.
 */
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
	public class SkillSummon : TableBase {
		private JArray pack;
		private int activeNums;
		private float activeTime;
		private int dieHp;
		private int dieType;
		private string rangeScript;
		private int follow_target;
		private int mtype;

		public SkillSummon() {
		}
		public JArray Pack {
			get {
				return pack;
			}
		}
		public int ActiveNums {
			get {
				return activeNums;
			}
		}
		public float ActiveTime {
			get {
				return activeTime;
			}
		}
		public int DieHp {
			get {
				return dieHp;
			}
		}
		public int DieType {
			get {
				return dieType;
			}
		}
		public string RangeScript {
			get {
				return rangeScript;
			}
		}
		public int Follow_target {
			get {
				return follow_target;
			}
		}
		public int Mtype {
			get {
				return mtype;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			// The JArray cast throws if the cell holds a JSON object or another non-array value.
			this.pack = (JArray)JsonConvert.DeserializeObject(param[1].ToString());

			// Counts and HP values that fail to parse read as 0.
			int.TryParse(param[2], out this.activeNums);

			// activeTime uses the same ToFloat conversion as lifeTime in cell 16.
			this.activeTime = ToFloat(param[3]);

			int.TryParse(param[4], out this.dieHp);

			int.TryParse(param[5], out this.dieType);

			this.rangeScript = param[6];
			this.rangeScript = this.rangeScript.Replace("\\n", "\n");

			int.TryParse(param[7], out this.follow_target);

			int.TryParse(param[8], out this.mtype);

			// Columns 9 on, read under the names callers use.
			int.TryParse(param[9], out this._upgradeId);
			int.TryParse(param[10], out this._summonId);
			this._summonList = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(param[11]);
			// Passive buffs stay as the raw cell text; nothing here splits or parses them.
			this._passiveBuffs = param[12];
			int.TryParse(param[13], out this._placeType);
			int.TryParse(param[14], out this._appearEffect);
			int.TryParse(param[15], out this._ࡏ);
			this._lifeTime = ToFloat(param[16]);
			// Cell 17 is the last cell read.
			int.TryParse(param[17], out this._temporary);
		}

		// Columns and values under the names callers use.
		private int _upgradeId;
		public int upgradeId { get { return this._upgradeId; } }
		private int _summonId;
		public int summonId { get { return this._summonId; } }
		private Newtonsoft.Json.Linq.JArray _summonList;
		public Newtonsoft.Json.Linq.JArray summonList { get { return this._summonList; } }
		private string _passiveBuffs = string.Empty;
		public string passiveBuffs { get { return this._passiveBuffs; } }
		private int _placeType;
		public int placeType { get { return this._placeType; } }
		private int _appearEffect;
		public int appearEffect { get { return this._appearEffect; } }
		private int _ࡏ;
		public int ࡏ { get { return this._ࡏ; } }
		private float _lifeTime;
		public float lifeTime { get { return this._lifeTime; } }
		private int _temporary;
		public int temporary { get { return this._temporary; } }
	}
}
