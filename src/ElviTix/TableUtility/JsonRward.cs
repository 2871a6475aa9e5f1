namespace ElviTix.TableUtility
{
	/// <summary>
	/// Row whose reward list is stored as JSON text in column 1.
	/// </summary>
	public class JsonRward : TableBase
	{
		public Newtonsoft.Json.Linq.JArray rewards;
		public Newtonsoft.Json.Linq.JArray Rewards { get { return this.rewards; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			// The cast needs the JSON to be an array. An object or a scalar throws here.
			this.rewards = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(columns[1].ToString());
		}


		// Columns and values under the names callers use.
		public Newtonsoft.Json.Linq.JArray _rewards { get { return Rewards; } }
		public Newtonsoft.Json.Linq.JArray Data { get { return Rewards; } }
		public Newtonsoft.Json.Linq.JArray mRewards { get { return Rewards; } }
		public Newtonsoft.Json.Linq.JArray items { get { return Rewards; } }
		public Newtonsoft.Json.Linq.JArray mList { get { return Rewards; } }
		public RewardTexts rewardTexts { get { return new RewardTexts(this.reward); } }
		public Newtonsoft.Json.Linq.JToken[] reward { get { return this.rewards == null ? new Newtonsoft.Json.Linq.JToken[0] : new System.Collections.Generic.List<Newtonsoft.Json.Linq.JToken>(this.rewards).ToArray(); } }

		/// <summary>
		/// The rewards as rewardTexts callers read them: each reward's JSON by index (Length of them), and
		/// the whole list's JSON as the text.
		/// </summary>
		public class RewardTexts
		{
			Newtonsoft.Json.Linq.JToken[] rewards;
			public RewardTexts(Newtonsoft.Json.Linq.JToken[] rewards) { this.rewards = rewards; }
			public int Length { get { return this.rewards.Length; } }
			public string this[int i] { get { return this.rewards[i].ToString(Newtonsoft.Json.Formatting.None); } }
			public override string ToString() { return new Newtonsoft.Json.Linq.JArray(this.rewards).ToString(Newtonsoft.Json.Formatting.None); }
		}
	}
}
