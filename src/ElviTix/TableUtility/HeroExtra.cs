namespace ElviTix.TableUtility {
	public class HeroExtra : TableBase {
		public HeroExtra() { }

		private int[] TYPE = new int[6];
		public int[] TYPE_ => TYPE;

		private float[] LIFE = new float[6];
		public float[] LIFE_ => LIFE;

		// The row's columns under the names callers use: attribute types and their values.
		public int[] staAttr => TYPE;
		public int[] equipDelta => TYPE;
		public int[] unlock_desc => TYPE;
		public float[] staAttrValue => LIFE;
		public float[] deltaValues => LIFE;
		public float[] unlock_value => LIFE;

		public override void init( string[] a ) {
			base.init( a );
			// Six slots are filled; "1,2" gives {1, 2, 0, 0, 0, 0}.
			int TYPE_MAXNUMBER = a[1].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 6; i++ ) {
				if ( i < TYPE_MAXNUMBER ) {
					int.TryParse( a[1].Split( new char[] { ',' } )[ i ], out TYPE[ i ] );
				} else {
					TYPE[ i ] = 0;
				}
			}

			// floating point number type
			int LIFE_MAXNUMBER = a[2].Split( new char[] { ',' } ).Length;
			// Six slots as well; parsing uses the invariant culture's decimal point.
			for ( int i = 0; i < 6; i++ ) {
				if ( i < LIFE_MAXNUMBER ) {
					LIFE[ i ] = ToFloat( a[2].Split( new char[] { ',' } )[ i ] );
				} else {
					LIFE[ i ] = 0.0f;
				}
			}
		}
	}
}
