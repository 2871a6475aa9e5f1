namespace ElviTix.TableUtility
{
	/// <summary>
	/// Row whose reward list is stored as JSON text in column 1.
	/// </summary>
	public class JsonRward : TableBase
	{
		Newtonsoft.Json.Linq.JArray rewards;
		public Newtonsoft.Json.Linq.JArray Rewards { get { return this.rewards; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			// The cast needs the JSON to be an array. An object or a scalar throws here.
			this.rewards = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(columns[1].ToString());
		}

	}
}
