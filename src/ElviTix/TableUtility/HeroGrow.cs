/*
 * Reads one growth row from a string array into floats and ints. base.init runs first and columns
 * 1 to 23 are always read; two optional blocks, columns 24 to 38 and columns 39 to 50, are read
 * only when the array reaches them, and fields of a skipped block stay 0. Lower-case and
 * m-prefixed properties expose the optional fields, and four more give other names to the grow
 * columns.
 */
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
			// Every column up to 23 must exist: a row with fewer than 24 entries throws
			// IndexOutOfRangeException before the optional blocks are reached.
			MAXATKINIT = ToFloat( a[1] );
			MAXDEFINIT = ToFloat( a[2] );
			MAXMAGINIT = ToFloat( a[3] );
			MAXRESINIT = ToFloat( a[4] );
			MAXSPIRITINIT = ToFloat( a[5] );
			// Attribute points are whole numbers. A decimal cell such as "2.5" fails int.TryParse
			// and leaves 0, so only the ToFloat columns accept fractions.
			int.TryParse( a[6], out ATTRPOINT );
			ATKGROW = ToFloat( a[7] );
			DEFGROW = ToFloat( a[8] );
			MAGGROW = ToFloat( a[9] );
			RESGROW = ToFloat( a[10] );
			SPIRITGROW = ToFloat( a[11] );
			MAXATKADD = ToFloat( a[12] );
			MAXDEFADD = ToFloat( a[13] );
			MAXMAGADD = ToFloat( a[14] );
			// ATTRADD is an int read in the middle of the float columns, so a fractional value in
			// column 15 reads as 0.
			int.TryParse( a[15], out ATTRADD );
			int.TryParse( a[16], out SECONDLIFEADD );
			int.TryParse( a[17], out SECONDPOWERADD );
			int.TryParse( a[18], out SECONDLIFEADDVAL );
			int.TryParse( a[19], out SECONDPOWERADDVAL );
			int.TryParse( a[20], out BATTLESECONDLIFEADD );
			// These three reduce factors are floats read with the invariant culture's decimal
			// point.
			FIRSTREDUCE = ToFloat( a[21] );
			UPGRADEREDUCE = ToFloat( a[22] );
			FIXREDUCE = ToFloat( a[23] );
			// Columns 24 on (the base values and coefficients that a hero's level and grade scale
			// its battle attributes by) are read when the row has them.
			if ( a.Length > 38 ) {
				// Needs at least 39 entries so that index 38 exists; a row with 24 to 38 entries
				// skips all fifteen coefficients, leaving them at 0.
				GENERALI = ToFloat( a[24] );
				GENALICOE = ToFloat( a[25] );
				MORAL = ToFloat( a[26] );
				MORALCOE = ToFloat( a[27] );
				SPPOWERGROW = ToFloat( a[28] );
				SPSPEEDGROW = ToFloat( a[29] );
				SPSPEEDCOE = ToFloat( a[30] );
				ATSPEEDGROW = ToFloat( a[31] );
				ASPOWERGROW = ToFloat( a[32] );
				ASPOWERCOE = ToFloat( a[33] );
				PARRYCOE = ToFloat( a[34] );
				MATTCOE = ToFloat( a[35] );
				MDEFCOE = ToFloat( a[36] );
				WEAPONDAMAGE = ToFloat( a[37] );
				ARMORAMOUNTS = ToFloat( a[38] );
			}
			// Columns 39 on (the attribute range and coefficients and the per-star upgrades of the
			// secondary stats that a hero's upgrade preview shows) are read when the row has them.
			if ( a.Length > 50 ) {
				// Needs at least 51 entries. This block is checked separately, so a row with 39 to
				// 50 entries fills the first block and skips this one.
				MINATTR = ToFloat( a[39] );
				MAXATTR = ToFloat( a[40] );
				MINCOE = ToFloat( a[41] );
				MAXCOE = ToFloat( a[42] );
				ASUPGRADE = ToFloat( a[43] );
				HITUPGRADE = ToFloat( a[44] );
				CRTUPGRADE = ToFloat( a[45] );
				SPOTUPGRADE = ToFloat( a[46] );
				EVADEUPGRADE = ToFloat( a[47] );
				LUCKUPGRADE = ToFloat( a[48] );
				KONGZHIUPGRADE = ToFloat( a[49] );
				REACTIONUPGRADE = ToFloat( a[50] );
			}
		}
		/// <summary>
		/// Backing fields of the first optional block; as float fields they start at 0, which is
		/// what callers read on short rows.
		/// </summary>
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
		/// <summary>
		/// Backing fields of the second optional block, columns 39 to 50 in order, also 0 when that
		/// block is skipped.
		/// </summary>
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
		/// <summary>
		/// These four read always-present columns (pattgrow column 7, mattgrow column 9, pdefcoe
		/// column 8 and mdefgrow column 10), so they are set for every row; pattgrow, for example,
		/// always equals ATK_GROW.
		/// </summary>
		public float pattgrow => ATKGROW;
		public float mattgrow => MAGGROW;
		public float pdefcoe => DEFGROW;
		public float mdefgrow => RESGROW;
	}
}
