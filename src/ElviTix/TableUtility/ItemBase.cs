/*
 * Reads one item row from a string array into typed fields. base.init runs first and columns 1 to
 * 15 are always read; columns 16 to 22 and 23 to 31 are read in two blocks that run only when the
 * array is long enough. Integers go through int.TryParse, list columns through ToInts or
 * fixed-size comma splits, and text cells get escaped newlines expanded. A long run of alias
 * properties follows, many sharing one backing field, plus a few that derive a value.
 */
namespace ElviTix.TableUtility {
	public partial class ItemBase : TableBase {
		public ItemBase() { }

		private int ITEMTYPE;
		public int ITEM_TYPE => ITEMTYPE;

		private string NAME;
		public string NAME_ => NAME;

		private int ICORID;
		public int ICOR_ID => ICORID;

		private int ITEMLEVEL;
		public int ITEM_LEVEL => ITEMLEVEL;

		private int[] SHOPUSE = new int[2];
		public int[] SHOP_USE => SHOPUSE;

		private int[] PACKAGEUSE = new int[2];
		public int[] PACKAGE_USE => PACKAGEUSE;

		private int PACKAGEMAX;
		public int PACKAGE_MAX => PACKAGEMAX;

		private int PROTECTTIME;
		public int PROTECT_TIME => PROTECTTIME;

		private int SHOPUSEREMAINDAY;
		public int SHOP_USE_REMAIN_DAY => SHOPUSEREMAINDAY;

		private int[] VALUE10 = new int[3];
		public int[] VALUE_10 => VALUE10;

		private int[] VALUE11 = new int[3];
		public int[] VALUE_11 => VALUE11;

		private string VALUE12;
		public string VALUE_12 => VALUE12;

		private int VALUE13;
		public int VALUE_13 => VALUE13;

		private int VALUE14;
		public int VALUE_14 => VALUE14;

		private int VALUE15;
		public int VALUE_15 => VALUE15;

		public override void init( string[] StaticList ) {
			base.init( StaticList );
			// Columns 1 to 15 are all read unconditionally, so a row with fewer than 16 entries
			// throws IndexOutOfRangeException.
			int.TryParse( StaticList[ 1 ], out ITEMTYPE );
			// NAME also feeds nameDictId, which parses it as an integer: "1052" gives 1052, while
			// text such as "Sword" gives 0.
			NAME = StaticList[ 2 ];
			NAME = NAME.Replace( "\\n", "\n" );
			int.TryParse( StaticList[ 3 ], out ICORID );
			int.TryParse( StaticList[ 4 ], out ITEMLEVEL );
			// Two-slot fill: "3,40" gives {3, 40}, "3" gives {3, 0}, and extra entries are
			// dropped.
			int maxNumber = StaticList[ 5 ].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 2; i++ ) {
				if ( i < maxNumber ) {
					int.TryParse( StaticList[ 5 ].Split( new char[] { ',' } )[ i ], out SHOPUSE[ i ] );
				} else {
					SHOPUSE[ i ] = 0;
				}
			}

			int maxNumber2 = StaticList[ 6 ].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 2; i++ ) {
				if ( i < maxNumber2 ) {
					int.TryParse( StaticList[ 6 ].Split( new char[] { ',' } )[ i ], out PACKAGEUSE[ i ] );
				} else {
					PACKAGEUSE[ i ] = 0;
				}
			}
			int.TryParse( StaticList[ 7 ], out PACKAGEMAX );
			int.TryParse( StaticList[ 8 ], out PROTECTTIME );
			int.TryParse( StaticList[ 9 ], out SHOPUSEREMAINDAY );

			// Three-slot fill for column 10, which many aliases below return as the same array:
			// "1,2" gives {1, 2, 0}.
			int maxNumber3 = StaticList[ 10 ].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 3; i++ ) {
				if ( i < maxNumber3 ) {
					int.TryParse( StaticList[ 10 ].Split( new char[] { ',' } )[ i ], out VALUE10[ i ] );
				} else {
					VALUE10[ i ] = 0;
				}
			}

			int maxNumber4 = StaticList[ 11 ].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 3; i++ ) {
				if ( i < maxNumber4 ) {
					int.TryParse( StaticList[ 11 ].Split( new char[] { ',' } )[ i ], out VALUE11[ i ] );
				} else {
					VALUE11[ i ] = 0;
				}
			}
			// Kept as text with escaped newlines expanded; mDescString and mValueString both
			// return it.
			VALUE12 = StaticList[ 12 ];
			VALUE12 = VALUE12.Replace( "\\n", "\n" );
			int.TryParse( StaticList[ 13 ], out VALUE13 );
			int.TryParse( StaticList[ 14 ], out VALUE14 );
			int.TryParse( StaticList[ 15 ], out VALUE15 );
			// Columns 16 on (quality, subtype, path list, icon sprite, description id, gem holes,
			// parameters) are read when the row has them.
			if ( StaticList.Length > 22 ) {
				int.TryParse( StaticList[ 16 ], out QUALITY );
				int.TryParse( StaticList[ 17 ], out SUBTYPE );
				PATH = StaticList[ 18 ];
				ICON = StaticList[ 19 ];
				int.TryParse( StaticList[ 20 ], out DESCRIPTION );
				// GEMHOLE and PARA are replaced by the arrays ToInts returns, so after this point
				// their length is whatever ToInts produced rather than the one-slot default.
				GEMHOLE = ToInts( StaticList[ 21 ] );
				PARA = ToInts( StaticList[ 22 ] );
			}
			// Columns 23 on (bag tab, mark, forge tools, skill trigger, suit type, recast cost
			// group, recast intensify, prototype, special affix) are read when the row has them.
			if ( StaticList.Length > 31 ) {
				// Needs at least 32 entries. This block is checked separately, so a row with 23 to
				// 31 entries fills the first block and leaves these fields at their defaults.
				int.TryParse( StaticList[ 23 ], out BAGTYPE );
				int.TryParse( StaticList[ 24 ], out MARK );
				MAKENTOOL = ToInts( StaticList[ 25 ] );
				SKILLTRIGGER = ToInts( StaticList[ 26 ] );
				SUITTYPE = ToInts( StaticList[ 27 ] );
				int.TryParse( StaticList[ 28 ], out COSTGROUP );
				// RECASTINTENSIFY drives tag, which is 1 only when this value is above 1: 2 gives
				// 1, while 1 or 0 gives 0.
				int.TryParse( StaticList[ 29 ], out RECASTINTENSIFY );
				int.TryParse( StaticList[ 30 ], out PROTOTYPE );
				SPECIALAFFIX = ToInts( StaticList[ 31 ] );
			}
		}

		/// <summary>
		/// Defaults for the optional columns. A short row leaves these values in place, so strings
		/// read string.Empty and ints read 0.
		/// </summary>
		private int QUALITY;
		private int SUBTYPE;
		private string PATH = string.Empty;
		private string ICON = string.Empty;
		private int DESCRIPTION;
		private int[] GEMHOLE = new int[1];
		/// <summary>
		/// PARA starts as one zero slot, so limitValue, which reads PARA[0], returns 0 rather than
		/// throwing when columns 16 to 22 are absent.
		/// </summary>
		private int[] PARA = new int[1];
		private int BAGTYPE;
		private int MARK;
		private int[] MAKENTOOL = new int[2];
		private int[] SKILLTRIGGER = new int[1];
		private int[] SUITTYPE = new int[2];
		private int COSTGROUP;
		private int RECASTINTENSIFY;
		private int PROTOTYPE;
		private int[] SPECIALAFFIX = new int[1];
		public int BagType => BAGTYPE;
		public int Mark => MARK;
		public int[] maken_tool => MAKENTOOL;
		public int[] _mSkillTriggerID => SKILLTRIGGER;
		public int[] _mSuitType => SUITTYPE;
		public int costGroup => COSTGROUP;
		public int recastIntensify => RECASTINTENSIFY;
		public int protoType => PROTOTYPE;
		public int[] specialAffix => SPECIALAFFIX;
		/// <summary>
		/// The DropID aliases here and below read a value that init here never assigns.
		/// </summary>
		public int ID => DropID;
		public int Id => DropID;
		public int _dataId => DropID;
		public int mIndex => DropID;
		public int ident => DropID;
		public int itemID => DropID;
		public int protoID => DropID;
		public int uuid => DropID;
		public int mIgnoreAdjust => DropID;
		/// <summary>
		/// price_type and the other names in this group return the column 1 item type, the same
		/// value as ItemType.
		/// </summary>
		public int ItemType => ITEMTYPE;
		public int Type => ITEMTYPE;
		public int _Type => ITEMTYPE;
		public int price_type => ITEMTYPE;
		public int Quality => QUALITY;
		public int color => QUALITY;
		public int arise => QUALITY;
		public string mIconName => ICON;
		public string sprite => ICON;
		public string iconAtlas => ICON;
		public string roundIcon => ICON;
		/// <summary>
		/// These name aliases return NAME as raw text even where the name suggests an id;
		/// nameDictId is the one that parses it into a number.
		/// </summary>
		public string mNameID => NAME;
		public string mNameId => NAME;
		public string nameID => NAME;
		public string nameId => NAME;
		public string itemNameId => NAME;
		public string mNameString => NAME;
		public string sName => NAME;
		public string mDescString => VALUE12;
		/// <summary>
		/// The description aliases return the column 20 integer, which is 0 on rows of 22 entries
		/// or fewer.
		/// </summary>
		public int m_ItemDesc => DESCRIPTION;
		public int item_desciption1 => DESCRIPTION;
		public int mParentIDList => DESCRIPTION;
		public string mValueString => VALUE12;
		/// <summary>
		/// Every PARA alias returns the same array, so a write through composeID shows through
		/// para, resolver, mStateID and the rest.
		/// </summary>
		public int[] ComposeIds => PARA;
		public int[] composeID => PARA;
		public int[] crossItemIds => PARA;
		public int[] _HeroDebrisData => PARA;
		/// <summary>
		/// The VALUE10 aliases likewise share one three-slot array from column 10.
		/// </summary>
		public int[] Types => VALUE10;
		public int[] isOpen => VALUE10;
		public int[] m_FuncParams => VALUE10;
		public int m_Lv => ITEMLEVEL;
		public int iLevel => ITEMLEVEL;
		public int allowLevel => ITEMLEVEL;
		public string propertyShow => PATH;
		public int[] ItemTable => VALUE10;
		public int[] mFunctions => VALUE10;
		public int[] pro6 => GEMHOLE;
		public int[] HeroExpAdd => VALUE10;
		public int mId => DropID;
		public int mItemID => DropID;
		public int mSubID => SUBTYPE;
		public int[] mStateID => PARA;
		public int[] itemSubType => PARA;
		public int[] mLearnSkillId => SKILLTRIGGER;
		public int ItemID => DropID;
		public int typeID => DropID;
		public int affix_model => DropID;
		public string Name => NAME;
		public string Avatar => ICON;
		public int equipRecast => COSTGROUP;
		public int equipRank => QUALITY;

		// The row's columns under the names its callers use.
		public int id => DropID;
		public int itemId => DropID;
		public int dataID => DropID;
		public int m_id => DropID;
		public int _id => DropID;
		public int _ID => DropID;
		public int m_ItemTypeID => DropID;
		public int ItemSign => DropID;
		public int itemType => ITEMTYPE;
		public int type => ITEMTYPE;
		public int m_ItemType => ITEMTYPE;
		public int item_type => ITEMTYPE;
		public int mItemType => ITEMTYPE;
		public int _mPropType => ITEMTYPE;
		public int mItemClass => ITEMTYPE;
		public int categoryId => ITEMTYPE;
		public string name => NAME;
		public string item_name => NAME;
		public string m_ItemName => NAME;
		/// <summary>
		/// IconId returns the integer icon id from column 3, while IconID, differing only in case,
		/// returns the ICON text from column 19.
		/// </summary>
		public int IconId => ICORID;
		public string IconID => ICON;
		public int resId => ICORID;
		public int itemLv => ITEMLEVEL;
		/// <summary>
		/// pilenum and PileLimit return PACKAGEMAX from column 7, which is always read.
		/// </summary>
		public int pilenum => PACKAGEMAX;
		public int PileLimit => PACKAGEMAX;
		public int quality => QUALITY;
		public int nQuality => QUALITY;
		public int m_nQuality => QUALITY;
		public int item_quality => QUALITY;
		/// <summary>
		/// grade, like equipRank and the other quality names, reads QUALITY from column 16, which
		/// is 0 on short rows.
		/// </summary>
		public int grade => QUALITY;
		public int subtype => SUBTYPE;
		public int subType => SUBTYPE;
		public string path => PATH;
		public string icon => ICON;
		public string m_Icon => ICON;
		public string szIcon => ICON;
		public string itemIcon => ICON;
		public string ItemIcon => ICON;
		public string item_icon => ICON;
		public string m_ItemIcon => ICON;
		public string res_icon => ICON;
		public string spr => ICON;
		public int description => DESCRIPTION;
		public int descID => DESCRIPTION;
		public int dicItem => DESCRIPTION;
		/// <summary>
		/// gemHole and pro6 return the same GEMHOLE array.
		/// </summary>
		public int[] gemHole => GEMHOLE;
		public int[] para => PARA;
		public int[] resolver => PARA;
		public int[] composeEquip => PARA;
		// The item a ghost product gives.
		public int limitValue => PARA[0];
		// The name column holds the name's dictionary id.
		public int nameDictId { get { int key; int.TryParse( NAME, out key ); return key; } }
		// 1 when the equipment can be recast: its recast intensify above 1, as the hero's recast grid reads it.
		public int tag => RECASTINTENSIFY > 1 ? 1 : 0;
	}
}
