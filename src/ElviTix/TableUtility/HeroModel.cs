/*
 * Reads one model row from a string array. base.init runs first, then names and picture paths are
 * read as text with escaped newlines expanded, three comma lists go into fixed slots, and floats
 * and ints are read for size, movement, error and effects. Columns 16 to 19 form an optional block
 * that is read only when the array has more than 19 entries. The aliases at the end expose NAME,
 * PIC, PIC2, PICSIZE and ROLE under other names.
 */
namespace ElviTix.TableUtility {
	public partial class HeroModel : TableBase {
		public HeroModel() { }

		private string NAME;
		public string NAME_ => NAME;

		private string DESP;
		public string DESP_ => DESP;

		private int[] HAIR = new int[2];
		public int[] HAIR_ => HAIR;

		private string PIC;
		public string PIC_ => PIC;

		private string PIC2;
		public string PIC2_ => PIC2;

		private int[] CARDPIC = new int[2];
		public int[] CARD_PIC => CARDPIC;

		private float PICSIZE;
		public float PIC_SIZE => PICSIZE;

		private float MOVE1;
		public float MOVE1_ => MOVE1;

		private float MOVE2;
		public float MOVE2_ => MOVE2;

		private float ERROR1;
		public float ERROR1_ => ERROR1;

		private float ERROR2;
		public float ERROR2_ => ERROR2;

		private int FUSIONEFFECT;
		public int FUSION_EFFECT => FUSIONEFFECT;

		private int CLICKEFFECT;
		public int CLICK_EFFECT => CLICKEFFECT;

		private int[] ROLE = new int[4];
		public int[] ROLE_ => ROLE;

		private float DRUGCD;
		public float DRUG_CD => DRUGCD;

		public override void init( string[] a ) {
			base.init( a );
			NAME = a[1];
			NAME = NAME.Replace( "\\n", "\n" );

			DESP = a[2];
			DESP = DESP.Replace( "\\n", "\n" );

			// Two hair slots from column 3: "2,5" gives {2, 5}, while a one-entry cell "2" gives
			// {2, 4}, because missing slots here get 4 rather than 0.
			int maxNumber = a[3].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 2; i++ ) {
				if ( i < maxNumber ) {
					int.TryParse( a[3].Split( new char[] { ',' } )[ i ], out HAIR[ i ] );
				} else {
					HAIR[ i ] = 4;
				}
			}

			PIC = a[4];
			PIC = PIC.Replace( "\\n", "\n" );

			PIC2 = a[5];
			PIC2 = PIC2.Replace( "\\n", "\n" );

			int maxNumber2 = a[6].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 2; i++ ) {
				if ( i < maxNumber2 ) {
					int.TryParse( a[6].Split( new char[] { ',' } )[ i ], out CARDPIC[ i ] );
				} else {
					// Missing card picture slots get 6, so a blank or one-entry cell still fills
					// both slots: "" gives {0, 6}, since the blank entry parses to 0.
					CARDPIC[ i ] = 6;
				}
			}
			PICSIZE = ToFloat( a[7] );
			MOVE1 = ToFloat( a[8] );

			MOVE2 = ToFloat( a[9] );
			ERROR1 = ToFloat( a[10] );
			ERROR2 = ToFloat( a[11] );
			int.TryParse( a[12], out FUSIONEFFECT );
			int.TryParse( a[13], out CLICKEFFECT );
			// Four role slots padded with 0: "1,2" gives {1, 2, 0, 0}.
			int maxNumber3 = a[14].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 4; i++ ) {
				if ( i < maxNumber3 ) {
					int.TryParse( a[14].Split( new char[] { ',' } )[ i ], out ROLE[ i ] );
				} else {
					ROLE[ i ] = 0;
				}
			}
			DRUGCD = ToFloat( a[15] );
			// Columns 16 on (the two forms' materials, the two range scales, the radius, the y
			// rotation) are read when the row has them.
			if ( a.Length > 19 ) {
				// Without at least 20 entries both materials stay string.Empty and both ranges,
				// the radius and the y rotation stay 0.
				string[] materials = a[16].Split( new char[] { ',' } );
				for ( int i = 0; i < 2; i++ ) {
					// Missing entries become string.Empty, so material1 is never null even when
					// column 16 holds one name.
					MATERIAL[ i ] = i < materials.Length ? materials[ i ] : string.Empty;
				}
				// Range entries go through ToFloat one by one; a one-entry cell leaves range[1] at
				// 0.
				string[] range = a[17].Split( new char[] { ',' } );
				for ( int i = 0; i < 2; i++ ) {
					if ( i < range.Length ) {
						RANGE[ i ] = ToFloat( range[ i ] );
					} else {
						RANGE[ i ] = 0;
					}
				}
				RADIUS = ToFloat( a[18] );
				ROTATEY = ToFloat( a[19] );
			}
		}

		/// <summary>
		/// MATERIAL starts with two empty strings, so material0 and material1 return string.Empty
		/// rather than null when the optional block is skipped.
		/// </summary>
		private string[] MATERIAL = new string[] { string.Empty, string.Empty };
		private float[] RANGE = new float[2];
		private float RADIUS;
		private float ROTATEY;
		// The row's columns under the names its callers use.
		public string card_icon => PIC;
		public string mBigIconName => PIC2;
		public string headIcon => PIC2;
		public string iconName_skin => PIC2;
		public string model_icon => PIC2;
		public string displayA => PIC;
		public string displayB => PIC2;
		public string model_name => NAME;
		public string modelName => NAME;
		public string _iModel => NAME;
		public string _iAssetHudiex => NAME;
		public string sResPath => NAME;
		public string prefabBoss => NAME;
		/// <summary>
		/// hero_Ability and globalEffect both return the live ROLE array, so a write through one
		/// shows through the other.
		/// </summary>
		public int[] hero_Ability => ROLE;
		public int[] globalEffect => ROLE;
		public string icon => PIC;
		public string iconName => PIC;
		public string sprite => PIC;
		public string AvatarRes_Icon => PIC;
		public string name => NAME;
		public string pwB => NAME;
		public string ModelResName => NAME;
		public string m_sModelResName => NAME;
		public string model1 => NAME;
		public string model_id => NAME;
		public string myModel => NAME;
		public string path => NAME;
		public string prefab => NAME;
		public string ModelPath => NAME;
		public string uiAvatar => NAME;
		/// <summary>
		/// All of these scale aliases read PICSIZE from column 7.
		/// </summary>
		public float ModelScale => PICSIZE;
		public float modelScale => PICSIZE;
		public float scale => PICSIZE;
		public float zoom => PICSIZE;
		public float uiscale => PICSIZE;
		// The material of form 0 and of form 1.
		public string material0 => MATERIAL[0];
		public string material1 => MATERIAL[1];
		public float[] range => RANGE;
		/// <summary>
		/// HeroRadius and MonsterRadius build a new one-element array on each read, so writes into
		/// it never reach RADIUS.
		/// </summary>
		public float[] HeroRadius => new float[] { RADIUS };
		public float[] MonsterRadius => new float[] { RADIUS };
		public float rotatey => ROTATEY;
	}

}
