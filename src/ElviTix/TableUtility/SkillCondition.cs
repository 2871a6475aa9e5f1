using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Skill condition row: a type number plus name and description text.
	/// </summary>
	public class SkillCondition : TableBase {
		private int conditionType;
		private string name;
		private string desc;

		public SkillCondition() {
		}
		public int ConditionType {
			get {
				return conditionType;
			}
		}
		public string Name {
			get {
				return name;
			}
		}
		public string Desc {
			get {
				return desc;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.conditionType);

			this.name = param[2];
			// Both text cells have escaped "\n" turned into real line breaks.
			this.name = this.name.Replace("\\n", "\n");

			this.desc = param[3];
			this.desc = this.desc.Replace("\\n", "\n");
		}
	}
}
