namespace ElviTix.TableUtility {
	public class HeroBase : TableBase {
		public HeroBase() { }

		private int MAINATK;
		public int MAIN_ATK => MAINATK;

		private int MAINDEF;
		public int MAIN_DEF => MAINDEF;

		private int MAINMAG;
		public int MAIN_MAG => MAINMAG;

		private int MAINRES;
		public int MAIN_RES => MAINRES;

		private int MAINSPIRIT;
		public int MAIN_SPIRIT => MAINSPIRIT;

		private int SECONDLIFE;
		public int SECOND_LIFE => SECONDLIFE;

		private int SECONDPOWER;
		public int SECOND_POWER => SECONDPOWER;

		private int VALUE8;
		public int VALUE_8 => VALUE8;

		private int[] SKILLLIST = new int[2];
		public int[] SKILL_LIST => SKILLLIST;

		private int[] BATTLESKILLLIST = new int[2];
		public int[] BATTLE_SKILL_LIST => BATTLESKILLLIST;

		private int[] BLOODLINELIST = new int[2];
		public int[] BLOODLINE_List => BLOODLINELIST;

		private string HEROTIPSTITLE;
		public string HERO_TIPS_TITLE => HEROTIPSTITLE;

		private string HEROTIPSCONTENT;
		public string Hero_TIPS_CONTENT => HEROTIPSCONTENT;

		private float EXP;
		public float EXP_ => EXP;

		private int TALENTPOINT;
		public int TALENT_POINT => TALENTPOINT;

		private int ATKINC;
		public int ATK_INC => ATKINC;

		private int DEFINC;
		public int DEF_INC => DEFINC;

		private int MAGINC;
		public int MAG_INC => MAGINC;

		private float MAINATKPEN;
		public float MAIN_ATK_PEN => MAINATKPEN;

		private float MAINDEFPEN;
		public float MAIN_DEF_PEN => MAINDEFPEN;

		private float MAINMAGPEN;
		public float MAIN_MAG_PEN => MAINMAGPEN;

		private int MAINATKRANKPEN;
		public int MAIN_ATK_RANK_PEN => MAINATKRANKPEN;

		private float MAINATKORIGINPEN;
		public float MAIN_ATK_ORIGIN_PEN => MAINATKORIGINPEN;

		private float MAINDEFORIGINPEN;
		public float MAIN_DEF_ORIGIN_PEN => MAINDEFORIGINPEN;

		private float MAINMAGORIGINPEN;
		public float MAIN_MAG_ORIGIN_PEN => MAINMAGORIGINPEN;

		private float TALENTLIMIT;
		public float TALENT_LIMIT => TALENTLIMIT;

		private int SKILLCOOLDOWNPEN;
		public int SKILL_COOLDOWN_PEN => SKILLCOOLDOWNPEN;

		private int SKILLCOSTPEN;
		public int SKILL_COST_PEN => SKILLCOSTPEN;

		private int SKILLHURTPEN;
		public int SKILL_HURT_PEN => SKILLHURTPEN;

		private int SKILLHEALPEN;
		public int SKILL_HEAL_PEN => SKILLHEALPEN;

		private int SKILLGRADUALHURTPEN;
		public int SKILL_GRADUALHURT_PEN => SKILLGRADUALHURTPEN;

		private int SKILLGRADUALHEALPEN;
		public int SKILL_GRADUALHEAL_PEN => SKILLGRADUALHEALPEN;

		private int SKILLLV2GROW;
		public int SKILL_LV2_GROW => SKILLLV2GROW;

		private int SKILLLV3GROW;
		public int SKILL_LV3_GROW => SKILLLV3GROW;

		private int SKILLPENTIME;
		public int SKILL_PEN_TIME => SKILLPENTIME;

		private int VALUE36;
		public int VALUE_36 => VALUE36;

		private float VALUE37;
		public float VALUE_37 => VALUE37;

		private float VALUE38;
		public float VALUE_38 => VALUE38;

		private int VALUE39;
		public int VALUE_39 => VALUE39;

		private int VALUE40;
		public int VALUE_40 => VALUE40;

		private int VALUE41;
		public int VALUE_41 => VALUE41;

		private float VALUE42;
		public float VALUE_42 => VALUE42;

		private int VALUE43;
		public int VALUE_43 => VALUE43;

		private int VALUE44;
		public int VALUE_44 => VALUE44;

		private int VALUE45;
		public int VALUE_45 => VALUE45;

		private int[] ATTRIBUTEBUFFIDLIST = new int[3];
		public int[] ATTRIBUTE_BUFF_ID_List => ATTRIBUTEBUFFIDLIST;

		private int MARKID;
		public int MARK_ID => MARKID;

		private int VALUE48;
		public int VALUE_48 => VALUE48;

		private int VALUE49;
		public int VALUE_49 => VALUE49;

		private int[] BATTLEATTRLIST = new int[3];
		public int[] BATTLE_ATTR_LIST => BATTLEATTRLIST;

		private int SOULSKILLID;
		public int SOUL_SKILL_ID => SOULSKILLID;

		private string DEFAULTREAD;
		public string DEFAULT_READ => DEFAULTREAD;

		private int BATTLETALENTPOINT;
		public int BATTLE_TALENT_POINT => BATTLETALENTPOINT;

		private float SPEED;
		public float SPEED_ => SPEED;

		private string FIRST_USENAME;
		public string FIRST_US_ENAME => FIRST_USENAME;

		public override void init( string[] a ) {
			base.init( a );
			// Column 0 is read by the base class; hero stats start at column 1, so every index
			// here is tied to the table's column order.
			int.TryParse( a[1], out MAINATK );
			int.TryParse( a[2], out MAINDEF );
			int.TryParse( a[3], out MAINMAG );
			int.TryParse( a[4], out MAINRES );
			int.TryParse( a[5], out MAINSPIRIT );
			int.TryParse( a[6], out SECONDLIFE );
			int.TryParse( a[7], out SECONDPOWER );
			int.TryParse( a[8], out VALUE8 );
			// The cell is split on commas and only the first two entries are kept; extra entries
			// are dropped and missing ones become 0.
			int SKILLLISTMAXNUMBER = a[9].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 2; i++ ) {
				if ( i < SKILLLISTMAXNUMBER ) {
					// An empty cell splits into one empty entry, so slot 0 becomes 0 through the
					// failed parse and slot 1 becomes 0 through the else branch.
					int.TryParse( a[9].Split( new char[] { ',' } )[ i ], out SKILLLIST[ i ] );
				} else {
					SKILLLIST[ i ] = 0;
				}
			}
			// Same two-slot rule as the skill list: "5,9,12" keeps 5 and 9.
			int BATTLESKILLLISTMAXNUMBER = a[10].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 2; i++ ) {
				if ( i < BATTLESKILLLISTMAXNUMBER ) {
					int.TryParse( a[10].Split( new char[] { ',' } )[ i ], out BATTLESKILLLIST[ i ] );
				} else {
					BATTLESKILLLIST[ i ] = 0;
				}
			}
			// Same two-slot rule; a bad entry such as "x" becomes 0 without stopping the load.
			int BLOODLINELISTMAXNUMBER = a[11].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 2; i++ ) {
				if ( i < BLOODLINELISTMAXNUMBER ) {
					int.TryParse( a[11].Split( new char[] { ',' } )[ i ], out BLOODLINELIST[ i ] );
				} else {
					BLOODLINELIST[ i ] = 0;
				}
			}
			HEROTIPSTITLE = a[12];
			HEROTIPSTITLE = HEROTIPSTITLE.Replace( "\\n", "\n" );
			HEROTIPSCONTENT = a[13];
			HEROTIPSCONTENT = HEROTIPSCONTENT.Replace( "\\n", "\n" );
			// float.TryParse uses the current culture, so a decimal point in the table may read
			// differently on machines that use a comma for decimals.
			float.TryParse( a[14], out EXP );
			int.TryParse( a[15], out TALENTPOINT );
			int.TryParse( a[16], out ATKINC );
			int.TryParse( a[17], out DEFINC );
			int.TryParse( a[18], out MAGINC );
			float.TryParse( a[19], out MAINATKPEN );
			float.TryParse( a[20], out MAINDEFPEN );
			float.TryParse( a[21], out MAINMAGPEN );
			int.TryParse( a[22], out MAINATKRANKPEN );
			float.TryParse( a[23], out MAINATKORIGINPEN );
			float.TryParse( a[24], out MAINDEFORIGINPEN );
			float.TryParse( a[25], out MAINMAGORIGINPEN );
			float.TryParse( a[26], out TALENTLIMIT );
			int.TryParse( a[27], out SKILLCOOLDOWNPEN );
			int.TryParse( a[28], out SKILLCOSTPEN );
			int.TryParse( a[29], out SKILLHURTPEN );
			int.TryParse( a[30], out SKILLHEALPEN );
			int.TryParse( a[31], out SKILLGRADUALHURTPEN );
			int.TryParse( a[32], out SKILLGRADUALHEALPEN );
			int.TryParse( a[33], out SKILLLV2GROW );
			int.TryParse( a[34], out SKILLLV3GROW );
			int.TryParse( a[35], out SKILLPENTIME );
			int.TryParse( a[36], out VALUE36 );
			float.TryParse( a[37], out VALUE37 );
			float.TryParse( a[38], out VALUE38 );
			int.TryParse( a[39], out VALUE39 );
			int.TryParse( a[40], out VALUE40 );
			int.TryParse( a[41], out VALUE41 );
			float.TryParse( a[42], out VALUE42 );
			int.TryParse( a[43], out VALUE43 );
			int.TryParse( a[44], out VALUE44 );
			int.TryParse( a[45], out VALUE45 );
			// Up to three comma-separated buff ids are kept; "4" gives {4, 0, 0}.
			int TatTRIBUTELISTLMAXNUMBER = a[46].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 3; i++ ) {
				if ( i < TatTRIBUTELISTLMAXNUMBER ) {
					int.TryParse( a[46].Split( new char[] { ',' } )[ i ], out ATTRIBUTEBUFFIDLIST[ i ] );
				} else {
					ATTRIBUTEBUFFIDLIST[ i ] = 0;
				}
			}
			int.TryParse( a[47], out MARKID );
			int.TryParse( a[48], out VALUE48 );
			int.TryParse( a[49], out VALUE49 );
			// Same three-slot rule as the buff id list above.
			int BATTLEATTRLISTMAXNUMBER = a[50].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 3; i++ ) {
				if ( i < BATTLEATTRLISTMAXNUMBER ) {
					int.TryParse( a[50].Split( new char[] { ',' } )[ i ], out BATTLEATTRLIST[ i ] );
				} else {
					BATTLEATTRLIST[ i ] = 0;
				}
			}
			int.TryParse( a[51], out SOULSKILLID );
			// Line-break escapes are expanded here as in the other text columns.
			DEFAULTREAD = a[52];
			DEFAULTREAD = DEFAULTREAD.Replace( "\\n", "\n" );
			int.TryParse( a[53], out BATTLETALENTPOINT );
			float.TryParse( a[54], out SPEED );
			FIRST_USENAME = a[55];
			FIRST_USENAME = FIRST_USENAME.Replace( "\\n", "\n" );
		}
	}
}
