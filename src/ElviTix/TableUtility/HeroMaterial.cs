/*
 * Parses one material row: after base.init, columns 1 to 5 are each deserialized as JSON arrays
 * for grow, talent, attribute, life and property, exposed as read-only JArray properties.
 */
namespace ElviTix.TableUtility {
	public class HeroMaterial : TableBase {
		public HeroMaterial() { }

		private Newtonsoft.Json.Linq.JArray GROW;
		public Newtonsoft.Json.Linq.JArray GROW_ => GROW;

		private Newtonsoft.Json.Linq.JArray TALENT;
		public Newtonsoft.Json.Linq.JArray TALENT_ => TALENT;

		private Newtonsoft.Json.Linq.JArray ATTRIBUTE;
		public Newtonsoft.Json.Linq.JArray ATTRIBUTE_ => ATTRIBUTE;

		private Newtonsoft.Json.Linq.JArray LIFE;
		public Newtonsoft.Json.Linq.JArray LIFE_ => LIFE;

		private Newtonsoft.Json.Linq.JArray PROPERTY;
		public Newtonsoft.Json.Linq.JArray PROPERTY_ => PROPERTY;

		public override void init( string[] a ) {
			base.init( a );
			// Each cast needs a JSON array in the cell; an object or scalar throws
			// InvalidCastException, and malformed text throws while parsing, either of which stops
			// the rest of init.
			GROW = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject( a[1].ToString() );
			TALENT = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject( a[2].ToString() );
			ATTRIBUTE = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject( a[3].ToString() );
			LIFE = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject( a[4].ToString() );
			PROPERTY = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject( a[5].ToString() );
		}
	}
}
