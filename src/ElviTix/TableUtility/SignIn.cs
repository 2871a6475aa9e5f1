using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Sign-in row; column 1 is a JSON array and column 2 the id.
	/// </summary>
	public class SignIn : TableBase {
		private JArray reward;
		private int id;

		public SignIn() {
		}
		public JArray Reward {
			get {
				return reward;
			}
		}
		public int Id {
			get {
				return id;
			}
		}
		// The day's reward is the first entry of the array; its optional "vip" value is the VIP
		// level that doubles it (0: none).
		public JToken prize {
			get {
				return (reward != null && reward.Count > 0) ? reward[0] : null;
			}
		}
		public int reqVip {
			get {
				return prize != null ? prize.Value<int>("vip") : 0;
			}
		}
		public override void init(string[] param) {
			base.init(param);

			// Throws if the cell is not valid JSON or holds something other than an array.
			this.reward = (JArray)JsonConvert.DeserializeObject(param[1].ToString());

			int.TryParse(param[2], out this.id);
		}
	}
}
