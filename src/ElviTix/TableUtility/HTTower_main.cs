/*
 * Fills one tower main row from a string array. base.init runs first, then columns 1 and 6 become
 * JSON arrays and columns 2 to 5, 7 and 8 become integers, all read back through getters.
 */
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
			price = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject( a[1].ToString() );
			// int.TryParse leaves the field at 0 when a column is empty or not a whole number, so
			// a blank life, attack, defence or rank reads as 0 rather than failing.
			int.TryParse( a[2], out MAINLife );
			int.TryParse( a[3], out MAINAtk );
			int.TryParse( a[4], out MAINDef );
			int.TryParse( a[5], out MAINRank );

			// Columns 6 on, read under the names callers use.
			this._item = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(a[6]);
			int.TryParse(a[7], out this._pages);
			int.TryParse(a[8], out this._process);
		}

		// Columns and values under the names callers use.
		private Newtonsoft.Json.Linq.JArray _item;
		public Newtonsoft.Json.Linq.JArray item { get { return this._item; } }
		private int _pages;
		public int pages { get { return this._pages; } }
		private int _process;
		public int process { get { return this._process; } }
	}
}
