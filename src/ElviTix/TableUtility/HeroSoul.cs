namespace ElviTix.TableUtility {
	public class HeroSoul : TableBase {
		public HeroSoul() { }

		private int LEVEL;
		public int LEVEL_ => LEVEL;

		private int EXP;
		public int EXP_ => EXP;

		private int TEAM;
		public int TEAM_ => TEAM;

		private int ID;
		public int ID_ => ID;

		// The row's columns under the names callers use: the hero, the soul fragments it takes,
		// the fragments of its team.
		public int itemID => ID;
		public int soulPart => EXP;
		public int m_ComposeNum => EXP;
		public int mPrice => EXP;
		public int mSoulFragment => TEAM;

		public override void init( string[] a ) {
			base.init( a );
			// All four columns become 0 when blank or unparsable, so a missing level reads as
			// level 0.
			int.TryParse( a[1], out LEVEL );
			int.TryParse( a[2], out EXP );
			int.TryParse( a[3], out this.TEAM );
			int.TryParse( a[4], out this.ID );
		}
	}
}
