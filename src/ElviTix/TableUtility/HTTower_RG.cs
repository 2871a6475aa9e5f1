/*
 * Fills one tower row from a string array. base.init runs on the whole array first, then columns 1
 * and 7 are parsed as JSON arrays and columns 2 to 6 as integer increments, each exposed through a
 * read-only property.
 */
namespace ElviTix.TableUtility {
	public class HTTower_RG : TableBase {
		public HTTower_RG() { }

		private Newtonsoft.Json.Linq.JArray key;
		public Newtonsoft.Json.Linq.JArray KEY => key;

		private int ATKINC;
		public int ATK_INC => ATKINC;

		private int DEFINC;
		public int DEF_INC => DEFINC;

		private int MAGINC;
		public int MAG_INC => MAGINC;

		private int RESINC;
		public int RES_INC => RESINC;

		private int SPIRITINC;
		public int SPIRIT_INC => SPIRITINC;

		public override void init( string[] a ) {
			base.init( a );
			// Column 1 must hold a JSON array: a JSON object or scalar makes the cast throw, and
			// malformed JSON throws from the parser.
			key = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject( a[1].ToString() );
			int.TryParse( a[2], out ATKINC );
			int.TryParse( a[3], out DEFINC );
			int.TryParse( a[4], out MAGINC );
			int.TryParse( a[5], out RESINC );
			int.TryParse( a[6], out SPIRITINC );

			// Columns 7 on, read under the names callers use.
			this._pRg = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(a[7]);
		}

		// Columns and values under the names callers use.
		private Newtonsoft.Json.Linq.JArray _pRg;
		public Newtonsoft.Json.Linq.JArray pRg { get { return this._pRg; } }
	}
}
