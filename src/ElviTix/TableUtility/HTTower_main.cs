namespace ElviTix.TableUtility {
	public class HTTower_main : TableBase {
		public HTTower_main() { }

		private Newtonsoft.Json.Linq.JArray price;
		public Newtonsoft.Json.Linq.JArray Main_Price => price;

		private int MAINLife;
		public int Main_Life => MAINLife;

		private int MAINAtk;
		public int Main_Atk => MAINAtk;

		private int MAINDef;
		public int Main_Def => MAINDef;

		private int MAINRank;
		public int MAIN_RANK => MAINRank;

		public override void init( string[] a ) {
			base.init( a );
			// The price cell must be a JSON array, or the cast throws; an empty cell leaves
			// Main_Price null.
			price = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject( a[1].ToString() );
			// Unparsable cells become 0 without any error, for each stat here.
			int.TryParse( a[2], out MAINLife );
			int.TryParse( a[3], out MAINAtk );
			int.TryParse( a[4], out MAINDef );
			int.TryParse( a[5], out MAINRank );
		}
	}
}
