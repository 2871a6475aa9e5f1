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
		// The AI's names for the three columns (AISkillCondition): the range kind of the
		// condition, the comma list of skill ids it watches (0: any) and the comma list of
		// strategy ids it tries.
		public int conditionRange { get { return conditionType; } }
		public string skillId { get { return name; } }
		public string battleId { get { return desc; } }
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
