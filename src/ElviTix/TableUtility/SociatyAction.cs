/*
 * Reads a guild action row: base.init, then cells 1 to 12 by position, so the row needs 13 cells.
 * Cells 5 and 11 must be JSON arrays, and every other cell is an integer that reads as 0 when it
 * fails to parse.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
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

			// The JArray cast throws for a JSON object or a plain number; the parsed array is
			// stored as is and handed out through ActivityID.
			this.activityID = (JArray)JsonConvert.DeserializeObject(param[5].ToString());

			int.TryParse(param[6], out this.reward);

			int.TryParse(param[7], out this.rate);

			// Columns 8 on, read under the names callers use.
			int.TryParse(param[8], out this._send_content);
			int.TryParse(param[9], out this._daily_cost_time);
			int.TryParse(param[10], out this._cost_time);
			// The same array rule holds for the consume rewards, read straight from the string.
			this._consume_rewards = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(param[11]);
			int.TryParse(param[12], out this._contribution);
		}

		// Columns and values under the names callers use.
		private int _send_content;
		public int send_content { get { return this._send_content; } }
		private int _daily_cost_time;
		public int daily_cost_time { get { return this._daily_cost_time; } }
		private int _cost_time;
		public int cost_time { get { return this._cost_time; } }
		private Newtonsoft.Json.Linq.JArray _consume_rewards;
		public Newtonsoft.Json.Linq.JArray consume_rewards { get { return this._consume_rewards; } }
		private int _contribution;
		public int contribution { get { return this._contribution; } }
		/// <summary>
		/// id is the base class DropID, not a cell read here.
		/// </summary>
		public int id { get { return DropID; } }
	}
}
