namespace ElviTix.TableUtility {
	public class HeroQuality : TableBase {
		public HeroQuality() { }

		private string NAME;
		public string NAME_ => NAME;

		private int MAIN;
		public int MAIN_ => MAIN;

		private float ATKPROPPEN;
		public float ATK_PROP_PEN => ATKPROPPEN;

		private float DEFPROPPEN;
		public float DEF_PROP_PEN => DEFPROPPEN;

		private float MAGPROPPEN;
		public float MAG_PROP_PEN => MAGPROPPEN;

		private float RESPROPPEN;
		public float RES_PROP_PEN => RESPROPPEN;

		private float SPIRITPROPPEN;
		public float SPIRIT_PROP_PEN => SPIRITPROPPEN;

		private float VALUE8;
		public float VALUE_8 => VALUE8;

		// The row's columns under the names its callers use: the shown quality, the box sprite and
		// the six scales that a hero of this grade multiplies its attributes by.
		public int quality => MAIN;
		public int rarity => MAIN;
		public int dwBoxIcon => MAIN;
		public string boxSprite => NAME;
		public float addattack => ATKPROPPEN;
		public float adddefend => DEFPROPPEN;
		public float addhp => MAGPROPPEN;
		public float addhealed => RESPROPPEN;
		public float addblood => SPIRITPROPPEN;
		public float addpower => VALUE8;
		private float ASUPGRADE;
		private float HITUPGRADE;
		private float CRTUPGRADE;
		private float EVADEUPGRADE;
		private float REACTIONUPGRADE;
		public float mASUpgrade => ASUPGRADE;
		public float mHitUpgrade => HITUPGRADE;
		public float mCRTUpgrade => CRTUPGRADE;
		public float mEvadeUpgrade => EVADEUPGRADE;
		public float mReactionUpgrade => REACTIONUPGRADE;

		public override void init( string[] a ) {
			base.init( a );
			// The name keeps everything except the line-break escape, which becomes a real break.
			NAME = a[1];
			NAME = NAME.Replace( "\\n", "\n" );

			// The quality ratios below are floats that become 0 when a cell is blank or
			// unparsable.
			int.TryParse( a[2], out MAIN );
			ATKPROPPEN = ToFloat( a[3] );
			DEFPROPPEN = ToFloat( a[4] );
			MAGPROPPEN = ToFloat( a[5] );
			RESPROPPEN = ToFloat( a[6] );
			SPIRITPROPPEN = ToFloat( a[7] );
			VALUE8 = ToFloat( a[8] );
			// Columns 9 on (the per-grade upgrades of the secondary stats) are read when the row has
			// them.
			if ( a.Length > 13 ) {
				ASUPGRADE = ToFloat( a[9] );
				HITUPGRADE = ToFloat( a[10] );
				CRTUPGRADE = ToFloat( a[11] );
				EVADEUPGRADE = ToFloat( a[12] );
				REACTIONUPGRADE = ToFloat( a[13] );
			}
		}
	}
}
