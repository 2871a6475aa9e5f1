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
			// Columns 8 on (skill type, points needed, the skill and action it uses, the skills it
			// covers, its max level, the linked skill) are read when the row has them.
			if ( a.Length > 14 ) {
				int.TryParse( a[8], out SKILLTYPE );
				int.TryParse( a[9], out SKILLPOINTS );
				int.TryParse( a[10], out AUTOSKILL );
				int.TryParse( a[11], out ACTION );
				COVERID = a[12];
				int.TryParse( a[13], out LVMAX );
				int.TryParse( a[14], out LINKSKILL );
			}
		}

		private int SKILLTYPE;
		private int SKILLPOINTS;
		private int AUTOSKILL;
		private int ACTION;
		private string COVERID = string.Empty;
		private int LVMAX;
		private int LINKSKILL;
		// The row's columns under the names its callers use.
		public int HeroSkillType => SKILLTYPE;
		public int type => SKILLTYPE;
		public int SkillPoints => SKILLPOINTS;
		public int autoskid => AUTOSKILL;
		public int action => ACTION;
		public string coverID => COVERID;
		public int lvmax => LVMAX;
		public int linkSkill => LINKSKILL;
	}
}
