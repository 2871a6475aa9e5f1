/*
 * Reads a guild skill row: base.init, then cells 1 to 20 by position, so the row needs 21 cells.
 * Cell 7 fills two prestige level slots, cell 8 is description text with backslash-n pairs made
 * line breaks, cell 12 goes through ToInts and cell 15 stays raw text. The rest are integers that
 * read 0 when unparsable.
 */
using System;

namespace ElviTix.TableUtility {
	public class SociatySkill : TableBase {
		private int sociatyKind;
		private int lv;
		private int skillType;
		private int needMoney;
		private int condition;
		private int pair;
		/// <summary>
		/// Two slots, filled from cell 7.
		/// </summary>
		private int[] prest_level = new int[2];
		private string skill_description;
		private int buffId;
		private int follow;

		public SociatySkill() {
		}
		public int SociatyKind {
			get {
				return sociatyKind;
			}
		}
		public int Lv {
			get {
				return lv;
			}
		}
		public int SkillType {
			get {
				return skillType;
			}
		}
		public int NeedMoney {
			get {
				return needMoney;
			}
		}
		public int Condition {
			get {
				return condition;
			}
		}
		public int Pair {
			get {
				return pair;
			}
		}
		public int[] Prest_level {
			get {
				return prest_level;
			}
		}
		public string Skill_description {
			get {
				return skill_description;
			}
		}
		public int BuffId {
			get {
				return buffId;
			}
		}
		public int Follow {
			get {
				return follow;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.sociatyKind);

			int.TryParse(param[2], out this.lv);

			int.TryParse(param[3], out this.skillType);

			int.TryParse(param[4], out this.needMoney);

			// condition and pair are plain integers; a blank cell reads 0.
			int.TryParse(param[5], out this.condition);

			int.TryParse(param[6], out this.pair);

			// "3,6" gives 3 and 6, "3" gives 3 and 0, and an empty cell gives 0 and 0.
			var splited0 = param[7].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			for (int i = 0; i < 2; i++) {
				if (i < filled0) {
					int.TryParse(param[7].Split(new char[] { ',' })[i], out this.prest_level[i]);
				} else {
					this.prest_level[i] = 0;
				}
			}

			this.skill_description = param[8];
			this.skill_description = this.skill_description.Replace("\\n", "\n");

			int.TryParse(param[9], out this.buffId);

			int.TryParse(param[10], out this.follow);

			// Columns 11 on, read under the names callers use.
			int.TryParse(param[11], out this._requiredLevel);
			// name is an int array from cell 12, not text; the field starts empty before init.
			this._name = ToInts(param[12]);
			int.TryParse(param[13], out this._job_suitable);
			int.TryParse(param[14], out this._pid);
			// The icon picture name is kept as raw text.
			this._icon_pic = param[15];
			int.TryParse(param[16], out this._exp);
			int.TryParse(param[17], out this._exp_required);
			int.TryParse(param[18], out this._mineral);
			int.TryParse(param[19], out this._min_lv_required);
			// Cell 20 is the last cell read.
			int.TryParse(param[20], out this._cost);
		}

		// Columns and values under the names callers use.
		private int _requiredLevel;
		public int requiredLevel { get { return this._requiredLevel; } }
		private int[] _name = new int[0];
		public int[] name { get { return this._name; } }
		private int _job_suitable;
		public int job_suitable { get { return this._job_suitable; } }
		private int _pid;
		public int pid { get { return this._pid; } }
		private string _icon_pic = string.Empty;
		public string icon_pic { get { return this._icon_pic; } }
		private int _exp;
		public int exp { get { return this._exp; } }
		private int _exp_required;
		public int exp_required { get { return this._exp_required; } }
		private int _mineral;
		public int mineral { get { return this._mineral; } }
		private int _min_lv_required;
		public int min_lv_required { get { return this._min_lv_required; } }
		private int _cost;
		public int cost { get { return this._cost; } }
		/// <summary>
		/// buff_id is another name for BuffId, cell 9.
		/// </summary>
		public int buff_id { get { return BuffId; } }
	}
}
