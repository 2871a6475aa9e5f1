using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Guild action row. Column 5 is a JSON array of activity ids.
	/// </summary>
	public class SociatyAction : TableBase {
		private int kindID;
		private int actionID;
		private int condition;
		private int lv;
		private JArray activityID;
		private int reward;
		private int rate;

		public SociatyAction() {
		}
		public int KindID {
			get {
				return kindID;
			}
		}
		public int ActionID {
			get {
				return actionID;
			}
		}
		public int Condition {
			get {
				return condition;
			}
		}
		public int Lv {
			get {
				return lv;
			}
		}
		public JArray ActivityID {
			get {
				return activityID;
			}
		}
		public int Reward {
			get {
				return reward;
			}
		}
		public int Rate {
			get {
				return rate;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			int.TryParse(param[1], out this.kindID);

			int.TryParse(param[2], out this.actionID);

			int.TryParse(param[3], out this.condition);

			int.TryParse(param[4], out this.lv);

			// Throws unless column 5 holds a valid JSON array.
			this.activityID = (JArray)JsonConvert.DeserializeObject(param[5].ToString());

			int.TryParse(param[6], out this.reward);

			int.TryParse(param[7], out this.rate);
		}
	}
}
