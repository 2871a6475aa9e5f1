/*
 * Reads a damage row for a skill: base.init first, then cells 1 to 20 by position, so the row
 * needs 21 cells. Cells 2 and 9 are comma lists padded to two slots, cells 7 and 14 are JSON
 * arrays, float cells go through ToFloat, and integer cells that fail to parse give 0.
 */
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
	public class SkillHurt : TableBase {
		private int cdAdd;
		private float[] bonus = new float[2];
		private int drain;
		private int effNum;
		private int exposeAdd;
		private float forceBonus;
		/// <summary>
		/// Public field, also returned by Range; both refer to the same JArray.
		/// </summary>
		public JArray range;
		private string rangeScript;
		private int[] bonus_format = new int[2];

		public SkillHurt() {
		}
		public int CdAdd {
			get {
				return cdAdd;
			}
		}
		public float[] Bonus {
			get {
				return bonus;
			}
		}
		public int Drain {
			get {
				return drain;
			}
		}
		public int EffNum {
			get {
				return effNum;
			}
		}
		public int ExposeAdd {
			get {
				return exposeAdd;
			}
		}
		public float ForceBonus {
			get {
				return forceBonus;
			}
		}
		public JArray Range {
			get {
				return range;
			}
		}
		public string RangeScript {
			get {
				return rangeScript;
			}
		}
		public int[] Bonus_format {
			get {
				return bonus_format;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.cdAdd);

			var splited0 = param[2].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			// Fills two floats with culture-invariant parsing. Example: "1.5" gives 1.5 and 0.
			for (int i = 0; i < 2; i++) {
				if (i < filled0) {
					// A third piece, as in "1,2,3", is ignored.
					this.bonus[i] = ToFloat(param[2].Split(new char[] { ',' })[i]);
				} else {
					this.bonus[i] = 0f;
				}
			}

			int.TryParse(param[3], out this.drain);

			int.TryParse(param[4], out this.effNum);

			int.TryParse(param[5], out this.exposeAdd);

			this.forceBonus = ToFloat(param[6]);

			// Cell 7 must hold a JSON array; any other JSON kind makes the cast throw.
			this.range = (JArray)JsonConvert.DeserializeObject(param[7].ToString());

			this.rangeScript = param[8];
			// Backslash-n pairs in the script text become line breaks.
			this.rangeScript = this.rangeScript.Replace("\\n", "\n");

			// Same two-slot padding as the bonus, but as integers: "2" gives 2 and 0, and a piece
			// that is not an integer gives 0.
			var splited1 = param[9].Split(new char[] { ',' });
			int filled1 = splited1.Length;
			for (int i = 0; i < 2; i++) {
				if (i < filled1) {
					int.TryParse(param[9].Split(new char[] { ',' })[i], out this.bonus_format[i]);
				} else {
					this.bonus_format[i] = 0;
				}
			}

			// Columns 10 on, read under the names callers use.
			int.TryParse(param[10], out this._targetType);
			int.TryParse(param[11], out this._extraTargetShape);
			// ToInts gives the int array behind hitEffects; before init it is an empty array.
			this._hitEffects = ToInts(param[12]);
			int.TryParse(param[13], out this._hurtFamily);
			// Cell 14 is read as a JSON array straight from the string, with the same cast rule as
			// cell 7.
			this._m_iHurtRatio = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(param[14]);
			// Kept as raw text, with no line-break replacement.
			this._mCittaRequire = param[15];
			this._extraHurtPercent = ToFloat(param[16]);
			int.TryParse(param[17], out this._type);
			int.TryParse(param[18], out this._m_iHurtType);
			// Cell 19 is a float; cell 20, the split percent, is the last one read.
			this._m_fHurtRatio = ToFloat(param[19]);
			int.TryParse(param[20], out this._splashPercent);
		}

		// Columns and values under the names callers use.
		private int _targetType;
		public int targetType { get { return this._targetType; } }
		private int _extraTargetShape;
		public int extraTargetShape { get { return this._extraTargetShape; } }
		private int[] _hitEffects = new int[0];
		public int[] hitEffects { get { return this._hitEffects; } }
		private int _hurtFamily;
		public int hurtFamily { get { return this._hurtFamily; } }
		private Newtonsoft.Json.Linq.JArray _m_iHurtRatio;
		public Newtonsoft.Json.Linq.JArray m_iHurtRatio { get { return this._m_iHurtRatio; } }
		private string _mCittaRequire = string.Empty;
		public string mCittaRequire { get { return this._mCittaRequire; } }
		private float _extraHurtPercent;
		public float extraHurtPercent { get { return this._extraHurtPercent; } }
		private int _type;
		public int type { get { return this._type; } }
		private int _m_iHurtType;
		public int m_iHurtType { get { return this._m_iHurtType; } }
		private float _m_fHurtRatio;
		public float m_fHurtRatio { get { return this._m_fHurtRatio; } }
		private int _splashPercent;
		public int splashPercent { get { return this._splashPercent; } }
	}
}
