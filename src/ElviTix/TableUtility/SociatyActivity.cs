/*
 * Reads a guild activity row: cells 1 to 6 always, with cell 4 a JSON array and cell 5 text whose
 * backslash-n pairs become line breaks, then cells 7 to 9 only when the row has at least 10 cells.
 */
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
	public class SociatyActivity : TableBase {
		private int kindID;
		private int activityID;
		private int uiType;
		private JArray reward;
		private string script;
		private int type;

		// Columns 7 on, read when the row has them: the activity points a level takes, the progress
		// target of the stage and the reward background sprite.
		private int activeIntergrationValue;
		private int progress;
		private string backgroundSprite = "";
		/// <summary>
		/// id comes from the base class DropID.
		/// </summary>
		public int id { get { return DropID; } }
		public int activeIntergration { get { return activeIntergrationValue; } }
		public int Progress { get { return progress; } }
		public string background { get { return backgroundSprite; } }

		public SociatyActivity() {
		}
		public int KindID {
			get {
				return kindID;
			}
		}
		public int ActivityID {
			get {
				return activityID;
			}
		}
		public int UiType {
			get {
				return uiType;
			}
		}
		public JArray Reward {
			get {
				return reward;
			}
		}
		public string Script {
			get {
				return script;
			}
		}
		public int Type {
			get {
				return type;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.kindID);

			int.TryParse(param[2], out this.activityID);

			int.TryParse(param[3], out this.uiType);

			this.reward = (JArray)JsonConvert.DeserializeObject(param[4].ToString());

			this.script = param[5];
			this.script = this.script.Replace("\\n", "\n");

			int.TryParse(param[6], out this.type);
			// Rows of 7 to 9 cells skip the whole block, so the points and progress stay 0 and the
			// background stays the empty string even if cells 7 or 8 exist.
			if (param.Length > 9) {
				int.TryParse(param[7], out this.activeIntergrationValue);
				int.TryParse(param[8], out this.progress);
				this.backgroundSprite = param[9];
			}
		}
	}
}
