using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Skill damage row holding a two-slot float list, a JSON array, script text and a two-slot int
	/// list.
	/// </summary>
	public class SkillHurt : TableBase {
		private int cdAdd;
		private float[] bonus = new float[2];
		private int drain;
		private int effNum;
		private int exposeAdd;
		private float forceBonus;
		private JArray range;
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
			// Fills two floats with culture-dependent parsing. Example: "1.5" gives 1.5 and 0.
			for (int i = 0; i < 2; i++) {
				if (i < filled0) {
					float.TryParse(param[2].Split(new char[] { ',' })[i], out this.bonus[i]);
				} else {
					this.bonus[i] = 0f;
				}
			}

			int.TryParse(param[3], out this.drain);

			int.TryParse(param[4], out this.effNum);

			int.TryParse(param[5], out this.exposeAdd);

			float.TryParse(param[6], out this.forceBonus);

			// Column 7 must be a JSON array, otherwise the cast or the parse throws.
			this.range = (JArray)JsonConvert.DeserializeObject(param[7].ToString());

			this.rangeScript = param[8];
			// Restores real line breaks from escaped "\n".
			this.rangeScript = this.rangeScript.Replace("\\n", "\n");

			var splited1 = param[9].Split(new char[] { ',' });
			int filled1 = splited1.Length;
			// Two ints padded with zero. This list is kept separate from Bonus and has its own
			// column.
			for (int i = 0; i < 2; i++) {
				if (i < filled1) {
					int.TryParse(param[9].Split(new char[] { ',' })[i], out this.bonus_format[i]);
				} else {
					this.bonus_format[i] = 0;
				}
			}
		}
	}
}
