using System.Globalization;

namespace ElviTix.TableUtility {
	public class HeroGrow : TableBase {
		public HeroGrow() { }

		private float MAXATKINIT;
		public float MAX_ATK_INIT => MAXATKINIT;

		private float MAXDEFINIT;
		public float MAX_DEF_INIT => MAXDEFINIT;

		private float MAXMAGINIT;
		public float MAX_MAG_INIT => MAXMAGINIT;

		private float MAXRESINIT;
		public float MAX_RES_INIT => MAXRESINIT;

		private float MAXSPIRITINIT;
		public float MAX_SPIRIT_INIT => MAXSPIRITINIT;

		private int ATTRPOINT;
		public int ATTR_POINT => ATTRPOINT;

		private float ATKGROW;
		public float ATK_GROW => ATKGROW;

		private float DEFGROW;
		public float DEF_GROW => DEFGROW;

		private float MAGGROW;
		public float MAG_GROW => MAGGROW;

		private float RESGROW;
		public float RES_GROW => RESGROW;

		private float SPIRITGROW;
		public float SPIRIT_GROW => SPIRITGROW;

		private float MAXATKADD;
		public float MAX_ATK_ADD => MAXATKADD;

		private float MAXDEFADD;
		public float MAX_DEF_ADD => MAXDEFADD;

		private float MAXMAGADD;
		public float MAX_MAG_ADD => MAXMAGADD;

		private int ATTRADD;
		public int ATTR_ADD => ATTRADD;

		private int SECONDLIFEADD;
		public int SECOND_LIFE_ADD => SECONDLIFEADD;

		private int SECONDPOWERADD;
		public int SECOND_POWER_ADD => SECONDPOWERADD;

		private int SECONDLIFEADDVAL;
		public int SECOND_LIFE_ADD_VAL => SECONDLIFEADDVAL;

		private int SECONDPOWERADDVAL;
		public int SECOND_POWER_ADD_VAL => SECONDPOWERADDVAL;

		private int BATTLESECONDLIFEADD;
		public int BATTLE_SECOND_LIFE_ADD => BATTLESECONDLIFEADD;

		private float FIRSTREDUCE;
		public float FIRST_REDUCE => FIRSTREDUCE;

		private float UPGRADEREDUCE;
		public float UPGRADE_REDUCE => UPGRADEREDUCE;

		private float FIXREDUCE;
		public float FIX_REDUCE => FIXREDUCE;

		public override void init( string[] a ) {
			base.init( a );
			// Each growth value parses to 0 when its cell is blank or malformed, so an empty
			// column reads as no growth rather than an error.
			float.TryParse( a[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAXATKINIT );
			float.TryParse( a[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAXDEFINIT );
			float.TryParse( a[3], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAXMAGINIT );
			float.TryParse( a[4], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAXRESINIT );
			float.TryParse( a[5], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAXSPIRITINIT );
			// Integer columns reject decimal text; "1.5" here parses to 0, not 1.
			int.TryParse( a[6], out ATTRPOINT );
			float.TryParse( a[7], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ATKGROW );
			float.TryParse( a[8], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out DEFGROW );
			float.TryParse( a[9], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAGGROW );
			float.TryParse( a[10], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out RESGROW );
			float.TryParse( a[11], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out SPIRITGROW );
			float.TryParse( a[12], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAXATKADD );
			float.TryParse( a[13], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAXDEFADD );
			float.TryParse( a[14], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAXMAGADD );
			int.TryParse( a[15], out ATTRADD );
			int.TryParse( a[16], out SECONDLIFEADD );
			int.TryParse( a[17], out SECONDPOWERADD );
			int.TryParse( a[18], out SECONDLIFEADDVAL );
			int.TryParse( a[19], out SECONDPOWERADDVAL );
			int.TryParse( a[20], out BATTLESECONDLIFEADD );
			// These three reduce factors are floats read with the invariant culture's decimal
			// point.
			float.TryParse( a[21], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out FIRSTREDUCE );
			float.TryParse( a[22], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out UPGRADEREDUCE );
			float.TryParse( a[23], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out FIXREDUCE );
			// Columns 24 on (the base values and coefficients that a hero's level and grade scale
			// its battle attributes by) are read when the row has them.
			if ( a.Length > 38 ) {
				float.TryParse( a[24], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out GENERALI );
				float.TryParse( a[25], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out GENALICOE );
				float.TryParse( a[26], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MORAL );
				float.TryParse( a[27], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MORALCOE );
				float.TryParse( a[28], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out SPPOWERGROW );
				float.TryParse( a[29], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out SPSPEEDGROW );
				float.TryParse( a[30], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out SPSPEEDCOE );
				float.TryParse( a[31], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ATSPEEDGROW );
				float.TryParse( a[32], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ASPOWERGROW );
				float.TryParse( a[33], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ASPOWERCOE );
				float.TryParse( a[34], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out PARRYCOE );
				float.TryParse( a[35], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MATTCOE );
				float.TryParse( a[36], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MDEFCOE );
				float.TryParse( a[37], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out WEAPONDAMAGE );
				float.TryParse( a[38], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ARMORAMOUNTS );
			}
			// Columns 39 on (the attribute range and coefficients and the per-star upgrades of the
			// secondary stats that a hero's upgrade preview shows) are read when the row has them.
			if ( a.Length > 50 ) {
				float.TryParse( a[39], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MINATTR );
				float.TryParse( a[40], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAXATTR );
				float.TryParse( a[41], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MINCOE );
				float.TryParse( a[42], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out MAXCOE );
				float.TryParse( a[43], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out ASUPGRADE );
				float.TryParse( a[44], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out HITUPGRADE );
				float.TryParse( a[45], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out CRTUPGRADE );
				float.TryParse( a[46], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out SPOTUPGRADE );
				float.TryParse( a[47], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out EVADEUPGRADE );
				float.TryParse( a[48], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out LUCKUPGRADE );
				float.TryParse( a[49], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out KONGZHIUPGRADE );
				float.TryParse( a[50], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out REACTIONUPGRADE );
			}
		}
		private float GENERALI;
		private float GENALICOE;
		private float MORAL;
		private float MORALCOE;
		private float SPPOWERGROW;
		private float SPSPEEDGROW;
		private float SPSPEEDCOE;
		private float ATSPEEDGROW;
		private float ASPOWERGROW;
		private float ASPOWERCOE;
		private float PARRYCOE;
		private float MATTCOE;
		private float MDEFCOE;
		private float WEAPONDAMAGE;
		private float ARMORAMOUNTS;
		// The row's columns under the names its callers use.
		public float generali => GENERALI;
		public float genalicoe => GENALICOE;
		public float moral => MORAL;
		public float moralcoe => MORALCOE;
		public float sppowergrow => SPPOWERGROW;
		public float spspeedgrow => SPSPEEDGROW;
		public float spspeedcoe => SPSPEEDCOE;
		public float atspeedgrow => ATSPEEDGROW;
		public float aspowergrow => ASPOWERGROW;
		public float aspowercoe => ASPOWERCOE;
		public float parrycoe => PARRYCOE;
		public float mattcoe => MATTCOE;
		public float mdefcoe => MDEFCOE;
		public float weapondamage => WEAPONDAMAGE;
		public float armoramounts => ARMORAMOUNTS;
		private float MINATTR;
		private float MAXATTR;
		private float MINCOE;
		private float MAXCOE;
		private float ASUPGRADE;
		private float HITUPGRADE;
		private float CRTUPGRADE;
		private float SPOTUPGRADE;
		private float EVADEUPGRADE;
		private float LUCKUPGRADE;
		private float KONGZHIUPGRADE;
		private float REACTIONUPGRADE;
		public float mMinAttr => MINATTR;
		public float mMaxAttr => MAXATTR;
		public float mMinCoe => MINCOE;
		public float mMaxCoe => MAXCOE;
		public float mASUpgrade => ASUPGRADE;
		public float mHitUpgrade => HITUPGRADE;
		public float mCRTUpgrade => CRTUPGRADE;
		public float mSpotUpgrade => SPOTUPGRADE;
		public float mEvadeUpgrade => EVADEUPGRADE;
		public float mLuckUpgrade => LUCKUPGRADE;
		public float mKongzhiUpgrade => KONGZHIUPGRADE;
		public float mReactionUpgrade => REACTIONUPGRADE;
		public float pattgrow => ATKGROW;
		public float mattgrow => MAGGROW;
		public float pdefcoe => DEFGROW;
		public float mdefgrow => RESGROW;
	}
}
