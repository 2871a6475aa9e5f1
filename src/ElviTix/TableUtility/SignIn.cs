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
		public override void init(string[] param) {
			base.init(param);

			// Throws if the cell is not valid JSON or holds something other than an array.
			this.reward = (JArray)JsonConvert.DeserializeObject(param[1].ToString());

			int.TryParse(param[2], out this.id);
		}
	}
}
