namespace ElviTix.TableUtility {
	public class HeroSkills : TableBase {
		public HeroSkills() { }

		private int COST;
		public int COST_ => COST;

		private int CD;
		public int CD_ => CD;

		private int DAMAGE;
		public int DAMAGE_ => DAMAGE;

		private int HEAL;
		public int HEAL_ => HEAL;

		private int DIE;
		public int DIE_ => DIE;

		private string DESP;
		public string DESP_ => DESP;

		private int ICORID;
		public int ICORD_ID => ICORID;

		public override void init( string[] a ) {
			base.init( a );
			int.TryParse( a[1], out COST );
			int.TryParse( a[2], out CD );
			int.TryParse( a[3], out DAMAGE );
			int.TryParse( a[4], out HEAL );
			int.TryParse( a[5], out DIE );
			// The description is taken as-is apart from line-break escapes; cost, cooldown and
			// other numbers become 0 when their cell is bad.
			DESP = a[6];

			DESP = DESP.Replace( "\\n", "\n" );
			int.TryParse( a[7], out ICORID );
		}
	}
}
