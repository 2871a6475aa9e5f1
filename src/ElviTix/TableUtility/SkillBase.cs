using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Skill definition row reading columns 1 to 24, mixing ints, floats, text, JSON arrays and a
	/// two-slot list.
	/// </summary>
	public class SkillBase : TableBase {
		private int kindID;
		private int sectionID;
		private string skillName;
		private int lv;
		private int uiType;
		private int activeSkillType;
		private int skillPoint;
		private int skillType;
		private string desc;
		private int unlockLV;
		private int unlockVip;
		private JArray param;
		private int skillCasting;
		private float range;
		private float width;
		private float cdInOne;
		private int cdID;
		private int[] cdRefresh = new int[2];
		private JArray range2;
		private int buffId;
		private int follow;
		private int type;
		private int effectValue1;
		private int effectValue2;

		public SkillBase() {
		}
		public int KindID {
			get {
				return kindID;
			}
		}
		public int SectionID {
			get {
				return sectionID;
			}
		}
		public string SkillName {
			get {
				return skillName;
			}
		}
		public int Lv {
			get {
				return lv;
			}
		}
		public int UiType {
			get {
				return uiType;
			}
		}
		public int ActiveSkillType {
			get {
				return activeSkillType;
			}
		}
		public int SkillPoint {
			get {
				return skillPoint;
			}
		}
		public int SkillType {
			get {
				return skillType;
			}
		}
		public string Desc {
			get {
				return desc;
			}
		}
		public int UnlockLV {
			get {
				return unlockLV;
			}
		}
		public int UnlockVip {
			get {
				return unlockVip;
			}
		}
		public JArray Param {
			get {
				return param;
			}
		}
		public int SkillCasting {
			get {
				return skillCasting;
			}
		}
		public float Range {
			get {
				return range;
			}
		}
		public float Width {
			get {
				return width;
			}
		}
		public float CdInOne {
			get {
				return cdInOne;
			}
		}
		public int CdID {
			get {
				return cdID;
			}
		}
		public int[] CdRefresh {
			get {
				return cdRefresh;
			}
		}
		public JArray Range2 {
			get {
				return range2;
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
		public int Type {
			get {
				return type;
			}
		}
		public int EffectValue1 {
			get {
				return effectValue1;
			}
		}
		public int EffectValue2 {
			get {
				return effectValue2;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.kindID);

			int.TryParse(param[2], out this.sectionID);

			this.skillName = param[3];
			// Restores real line breaks from escaped "\n" in the name cell.
			this.skillName = this.skillName.Replace("\\n", "\n");

			int.TryParse(param[4], out this.lv);

			int.TryParse(param[5], out this.uiType);

			int.TryParse(param[6], out this.activeSkillType);

			int.TryParse(param[7], out this.skillPoint);

			int.TryParse(param[8], out this.skillType);

			this.desc = param[9];
			this.desc = this.desc.Replace("\\n", "\n");

			int.TryParse(param[10], out this.unlockLV);

			int.TryParse(param[11], out this.unlockVip);

			// Column 12 must hold a JSON array; an object or malformed JSON throws an exception
			// and stops the row.
			this.param = (JArray)JsonConvert.DeserializeObject(param[12].ToString());

			int.TryParse(param[13], out this.skillCasting);

			// float.TryParse uses the current culture, so the decimal separator expected in the
			// cell depends on the machine settings.
			float.TryParse(param[14], out this.range);

			float.TryParse(param[15], out this.width);

			float.TryParse(param[16], out this.cdInOne);

			int.TryParse(param[17], out this.cdID);

			// Two slots. Example: "5" gives 5 and 0; "5,6,9" keeps 5 and 6.
			var splited0 = param[18].Split(new char[] { ',' });
			int filled0 = splited0.Length;
			for (int i = 0; i < 2; i++) {
				if (i < filled0) {
					int.TryParse(param[18].Split(new char[] { ',' })[i], out this.cdRefresh[i]);
				} else {
					this.cdRefresh[i] = 0;
				}
			}

			// Column 19 is also expected to be a JSON array and fails the same way as column 12.
			this.range2 = (JArray)JsonConvert.DeserializeObject(param[19].ToString());

			int.TryParse(param[20], out this.buffId);

			int.TryParse(param[21], out this.follow);

			int.TryParse(param[22], out this.type);

			int.TryParse(param[23], out this.effectValue1);

			// Columns 23 and 24 are the last read; a shorter row throws IndexOutOfRangeException.
			int.TryParse(param[24], out this.effectValue2);
		}
	}
}
