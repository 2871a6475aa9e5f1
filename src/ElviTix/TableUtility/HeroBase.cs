/*
 * Turns one hero row, given as a string array, into typed fields. base.init runs first, then
 * columns 1 to 55 are read unconditionally, and two further blocks are read only when the array is
 * long enough, so shorter rows keep zero and empty-string defaults for those fields. Whole numbers
 * go through int.TryParse, decimals through ToFloat and comma-separated lists into fixed-size
 * arrays, and text cells get escaped newlines expanded. The properties after init are aliases:
 * several names read the same backing field, so changing one column's handling moves all of its
 * aliases together.
 */
namespace ElviTix.TableUtility {
	public partial class HeroBase : TableBase {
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

		/// <summary>
		/// The list fields are allocated once with fixed sizes, and the properties hand out these
		/// same arrays, so a caller that writes into SKILL_LIST or another list changes this row
		/// for every other reader.
		/// </summary>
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
			// An empty or non-numeric column leaves its int at 0 instead of throwing; only a row
			// too short for an index read here throws, with IndexOutOfRangeException, which means
			// at least 56 entries are needed.
			int.TryParse( a[1], out MAINATK );
			int.TryParse( a[2], out MAINDEF );
			int.TryParse( a[3], out MAINMAG );
			int.TryParse( a[4], out MAINRES );
			int.TryParse( a[5], out MAINSPIRIT );
			int.TryParse( a[6], out SECONDLIFE );
			int.TryParse( a[7], out SECONDPOWER );
			int.TryParse( a[8], out VALUE8 );
			// Counts the comma-separated entries so the loop knows which slots the cell fills:
			// "101,102" gives 2 and fills both slots, "101" gives 1 and sets slot 1 to 0, and ""
			// gives 1 with an empty entry that parses to 0. Entries past the second are ignored.
			int SKILLLISTMAXNUMBER = a[9].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 2; i++ ) {
				if ( i < SKILLLISTMAXNUMBER ) {
					// A non-numeric entry such as "x" leaves that slot at 0 through TryParse
					// rather than stopping the loop.
					int.TryParse( a[9].Split( new char[] { ',' } )[ i ], out SKILLLIST[ i ] );
				} else {
					SKILLLIST[ i ] = 0;
				}
			}
			// Column 10 fills the battle skill pair, and column 11 below fills the bloodline pair,
			// each by the same two-slot rule as column 9.
			int BATTLESKILLLISTMAXNUMBER = a[10].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 2; i++ ) {
				if ( i < BATTLESKILLLISTMAXNUMBER ) {
					int.TryParse( a[10].Split( new char[] { ',' } )[ i ], out BATTLESKILLLIST[ i ] );
				} else {
					BATTLESKILLLIST[ i ] = 0;
				}
			}
			int BLOODLINELISTMAXNUMBER = a[11].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 2; i++ ) {
				if ( i < BLOODLINELISTMAXNUMBER ) {
					int.TryParse( a[11].Split( new char[] { ',' } )[ i ], out BLOODLINELIST[ i ] );
				} else {
					BLOODLINELIST[ i ] = 0;
				}
			}
			HEROTIPSTITLE = a[12];
			// Expands each escaped backslash-n in the title into a line break; the content, the
			// default read text and the first-use name get the same treatment below.
			HEROTIPSTITLE = HEROTIPSTITLE.Replace( "\\n", "\n" );
			HEROTIPSCONTENT = a[13];
			HEROTIPSCONTENT = HEROTIPSCONTENT.Replace( "\\n", "\n" );
			// ToFloat uses the invariant culture, so a decimal point in the table reads the
			// same on machines that use a comma for decimals.
			EXP = ToFloat( a[14] );
			int.TryParse( a[15], out TALENTPOINT );
			int.TryParse( a[16], out ATKINC );
			int.TryParse( a[17], out DEFINC );
			int.TryParse( a[18], out MAGINC );
			MAINATKPEN = ToFloat( a[19] );
			MAINDEFPEN = ToFloat( a[20] );
			MAINMAGPEN = ToFloat( a[21] );
			int.TryParse( a[22], out MAINATKRANKPEN );
			MAINATKORIGINPEN = ToFloat( a[23] );
			MAINDEFORIGINPEN = ToFloat( a[24] );
			MAINMAGORIGINPEN = ToFloat( a[25] );
			TALENTLIMIT = ToFloat( a[26] );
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
			VALUE37 = ToFloat( a[37] );
			VALUE38 = ToFloat( a[38] );
			int.TryParse( a[39], out VALUE39 );
			int.TryParse( a[40], out VALUE40 );
			int.TryParse( a[41], out VALUE41 );
			VALUE42 = ToFloat( a[42] );
			int.TryParse( a[43], out VALUE43 );
			int.TryParse( a[44], out VALUE44 );
			int.TryParse( a[45], out VALUE45 );
			// Three-slot version of the list fill, used here and for column 50 below: "5,6" gives
			// {5, 6, 0}, while "5,6,7,8" keeps only {5, 6, 7}.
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
			int BATTLEATTRLISTMAXNUMBER = a[50].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 3; i++ ) {
				if ( i < BATTLEATTRLISTMAXNUMBER ) {
					int.TryParse( a[50].Split( new char[] { ',' } )[ i ], out BATTLEATTRLIST[ i ] );
				} else {
					BATTLEATTRLIST[ i ] = 0;
				}
			}
			int.TryParse( a[51], out SOULSKILLID );
			// Column 52 is kept as text, with escaped newlines expanded like the tips title.
			DEFAULTREAD = a[52];
			DEFAULTREAD = DEFAULTREAD.Replace( "\\n", "\n" );
			int.TryParse( a[53], out BATTLETALENTPOINT );
			SPEED = ToFloat( a[54] );
			FIRST_USENAME = a[55];
			FIRST_USENAME = FIRST_USENAME.Replace( "\\n", "\n" );
			// Columns 56 on (name and description ids, job, rarity, star, race, model, actor type,
			// grow row, fetters, flags, citta and grade lists, specialty, skill loops, then the base
			// battle attributes, the head icon) are read when the row has them.
			if ( a.Length > 94 ) {
				// Needs at least 95 entries, since the last index read is 94; a row with 56 to 94
				// entries leaves every field in this block at its default, which is 0 for numbers
				// and string.Empty for text.
				int.TryParse( a[56], out NAMEID );
				int.TryParse( a[57], out DESCID );
				int.TryParse( a[58], out JOB );
				int.TryParse( a[59], out RARITY );
				int.TryParse( a[60], out STAR );
				int.TryParse( a[61], out RACE );
				int.TryParse( a[62], out MODEL );
				int.TryParse( a[63], out ACTORTYPE );
				int.TryParse( a[64], out GROWID );
				int.TryParse( a[65], out FETTERS );
				int.TryParse( a[66], out FLAGS );
				// These five text columns are stored as the raw cell text, unlike the text columns
				// above, with no newline expansion and no splitting.
				CITTA = a[67];
				OWNEXGRAD = a[68];
				SPECIALTY = a[69];
				SKILLLOOP = a[70];
				SKILLLOOP2 = a[71];
				int.TryParse( a[72], out CRIHURT );
				int.TryParse( a[73], out CRIPRO );
				int.TryParse( a[74], out PENETRATE );
				int.TryParse( a[75], out PENETRATEDEF );
				int.TryParse( a[76], out PARRYNUMBER );
				int.TryParse( a[77], out PARRYPRO );
				int.TryParse( a[78], out PREPRO );
				int.TryParse( a[79], out HITRATEPRO );
				int.TryParse( a[80], out HEALTH );
				int.TryParse( a[81], out BLOOD );
				int.TryParse( a[82], out MPRECOVER );
				int.TryParse( a[83], out MPSAVE );
				int.TryParse( a[84], out ATTLIGHT );
				int.TryParse( a[85], out ATTFIRE );
				int.TryParse( a[86], out ATTNATURE );
				int.TryParse( a[87], out ATTDARK );
				int.TryParse( a[88], out ATTICE );
				int.TryParse( a[89], out DEFLIGHT );
				int.TryParse( a[90], out DEFFIRE );
				int.TryParse( a[91], out DEFNATURE );
				int.TryParse( a[92], out DEFDARK );
				int.TryParse( a[93], out DEFICE );
				ICON = a[94];
			}
			// Columns 95 on (hide type, compose item, control rate, the three type flags) are read
			// when the row has them.
			if ( a.Length > 99 ) {
				// Runs only when the array has more than 99 entries and reads columns 95 to 98;
				// otherwise HIDETYPE, COMPOSEID and CONTROLRATE stay 0 and HEROTYPES stays {0, 0,
				// 0}.
				int.TryParse( a[95], out HIDETYPE );
				int.TryParse( a[96], out COMPOSEID );
				int.TryParse( a[97], out CONTROLRATE );
				// Fills the three type slots like the lists above: "1,0,1" gives {1, 0, 1}, and a
				// blank cell gives {0, 0, 0}.
				int HEROTYPESMAXNUMBER = a[98].Split( new char[] { ',' } ).Length;
				for ( int i = 0; i < 3; i++ ) {
					if ( i < HEROTYPESMAXNUMBER ) {
						int.TryParse( a[98].Split( new char[] { ',' } )[ i ], out HEROTYPES[ i ] );
					} else {
						HEROTYPES[ i ] = 0;
					}
				}
			}
		}

		/// <summary>
		/// Backing fields for the optional columns. They are set only inside init's length-guarded
		/// blocks, so their initial values are what callers see for short rows.
		/// </summary>
		private int NAMEID;
		private int DESCID;
		private int JOB;
		private int RARITY;
		private int STAR;
		private int RACE;
		private int MODEL;
		private int ACTORTYPE;
		private int GROWID;
		private int FETTERS;
		private int FLAGS;
		private string CITTA = string.Empty;
		private string OWNEXGRAD = string.Empty;
		private string SPECIALTY = string.Empty;
		private string SKILLLOOP = string.Empty;
		private string SKILLLOOP2 = string.Empty;
		private int CRIHURT;
		private int CRIPRO;
		private int PENETRATE;
		private int PENETRATEDEF;
		private int PARRYNUMBER;
		private int PARRYPRO;
		private int PREPRO;
		private int HITRATEPRO;
		private int HEALTH;
		private int BLOOD;
		private int MPRECOVER;
		private int MPSAVE;
		private int ATTLIGHT;
		private int ATTFIRE;
		private int ATTNATURE;
		private int ATTDARK;
		private int ATTICE;
		private int DEFLIGHT;
		private int DEFFIRE;
		private int DEFNATURE;
		private int DEFDARK;
		private int DEFICE;
		private string ICON = string.Empty;
		private int HIDETYPE;
		private int COMPOSEID;
		private int CONTROLRATE;
		/// <summary>
		/// Fixed at three slots; heroTypes returns this array itself rather than a copy.
		/// </summary>
		private int[] HEROTYPES = new int[3];
		// The row's columns under the names its callers use.
		public int ID => DropID;
		/// <summary>
		/// ID and the other aliases of DropID read a value that init here never assigns.
		/// </summary>
		public int _ID => DropID;
		public int cardID => DropID;
		public int uuid => DropID;
		/// <summary>
		/// name and its aliases are integers holding NAMEID from column 56, not text.
		/// </summary>
		public int name => NAMEID;
		public int nameid => NAMEID;
		public int name_num => NAMEID;
		public int hero_name => NAMEID;
		public int nameID => NAMEID;
		public int mCall => NAMEID;
		public int m_ProtoName => NAMEID;
		public int description => DESCID;
		public int hero_desciption => DESCID;
		public int mRaceID => DESCID;
		public int Job => JOB;
		public int jobsType => JOB;
		public int typeid => JOB;
		public int Rank => RARITY;
		public int rarity => RARITY;
		public int m_HeroRarity => RARITY;
		public int hero_quality => RARITY;
		public int m_quality => RARITY;
		public int star => STAR;
		public int race => RACE;
		public int modelid => MODEL;
		public int modelId => MODEL;
		public int ModelType => MODEL;
		public int actortype => ACTORTYPE;
		public int actorType => ACTORTYPE;
		public int heroid => DropID;
		public int quality => RARITY;
		public int Occupation => JOB;
		public int mGrowID => GROWID;

		/// <summary>
		/// icon is the one string alias backed by ICON; the other image names read icon, so all of
		/// them stay empty on rows without column 94.
		/// </summary>
		public string icon => ICON;
		public string Sprite => icon;
		public string AvatarResId => icon;
		public string headIcon => icon;
		public string miniPicture => icon;
		public string ImageSet => icon;
		public int GrowId => GROWID;
		public int fx => FETTERS;
		public int ioV => FLAGS;
		/// <summary>
		/// citta, ownexgrad, the two specialty names and both skill-loop names return the raw text
		/// of columns 67 to 71, or string.Empty on short rows.
		/// </summary>
		public string citta => CITTA;
		public string ownexgrad => OWNEXGRAD;
		public string delegateProperty => SPECIALTY;
		public string masteryProperty => SPECIALTY;
		public string skilllooparray => SKILLLOOP;
		public string skilllooparray2 => SKILLLOOP2;
		public int cri_hurt => CRIHURT;
		public int cri_pro => CRIPRO;
		public int penetrate => PENETRATE;
		public int penetratedef => PENETRATEDEF;
		public int parry_number => PARRYNUMBER;
		public int parry_pro => PARRYPRO;
		public int pre_pro => PREPRO;
		public int hitrate_pro => HITRATEPRO;
		/// <summary>
		/// The pet-prefixed names here map onto the health, blood and mana columns 80 to 83 of the
		/// optional block, so they read 0 on rows without it.
		/// </summary>
		public int petorze => HEALTH;
		public int petblood => BLOOD;
		public int petmpret => MPRECOVER;
		public int petmpdef => MPSAVE;
		public int attlight => ATTLIGHT;
		public int attfire => ATTFIRE;
		public int attnature => ATTNATURE;
		public int attdark => ATTDARK;
		public int attice => ATTICE;
		public int deflight => DEFLIGHT;
		public int deffire => DEFFIRE;
		public int defnature => DEFNATURE;
		public int defdark => DEFDARK;
		public int defice => DEFICE;
		/// <summary>
		/// These aliases reach back to the always-read main stats in columns 1 to 7, so unlike the
		/// aliases above they are filled for every row.
		/// </summary>
		public int attpa => MAINATK;
		public int attma => MAINMAG;
		public int petpde => MAINDEF;
		public int petmde => MAINRES;
		public int pethp => SECONDLIFE;
		public int petmp => SECONDPOWER;
		/// <summary>
		/// These three return the live two-slot arrays filled from columns 9, 10 and 11.
		/// </summary>
		public int[] normalskillid => SKILLLIST;
		public int[] finishskillid => BATTLESKILLLIST;
		public int[] skulltalent => BLOODLINELIST;
		public int famiState => RARITY;
		public string mBigIconName => icon;
		public int index => DropID;
		/// <summary>
		/// mBaseAS reads SPEED from column 54, which is always read, while the other mBase names
		/// read the optional columns 73 and 77 to 79.
		/// </summary>
		public float mBaseAS => SPEED;
		public int mBaseHit => HITRATEPRO;
		public int mBaseCRT => CRIPRO;
		public int mBaseEvade => PREPRO;
		public int mBaseParry => PARRYPRO;
		// GameDefines.HideType: how a locked hero's name and head are hidden.
		public int type => HIDETYPE;
		/// <summary>
		/// type and arg are two names for the same hide-type value from column 95, so both read 0
		/// whenever the second optional block is skipped.
		/// </summary>
		public int arg => HIDETYPE;
		// The item (the hero's fragment) that composes the hero.
		public int composeID => COMPOSEID;
		/// <summary>
		/// Control rate from column 97; it is 0 whenever the second optional block is skipped.
		/// </summary>
		public int mBaseCR => CONTROLRATE;
		// [2] is 1 for a physical hero, else a magic one.
		public int[] heroTypes => HEROTYPES;
		// Indexed by com.elvitix.mo.message.HeroEffect.
		public int[] Effects => new int[] { JOB };
		public int mName => DropID;
		public int mBirthDay => RARITY;
		public int m_WholeAcquireDescriptionRef => DESCID;
	}
}
