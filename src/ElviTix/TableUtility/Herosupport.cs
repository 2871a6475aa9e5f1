/*
 * Reads one support row from a string array. base.init runs first, then six comma lists go into
 * four-slot int arrays, column 4 is read as a JSON array, and columns 8 to 10 as three integers.
 * The properties after the fields give each array and value a second name, and Heroid and
 * monsterIdList return the same array.
 */
namespace ElviTix.TableUtility {
	public class Herosupport : TableBase {
		public Herosupport() { }

		/// <summary>
		/// All six list arrays have four slots and are returned by their properties directly, not
		/// copied.
		/// </summary>
		private int[] INITPOS = new int[4];
		public int[] INIT_POS => INITPOS;

		private int[] MAXPOS = new int[4];
		public int[] MAX_POS => MAXPOS;

		private int[] RESTPOS = new int[4];
		public int[] REST_POS => RESTPOS;

		private Newtonsoft.Json.Linq.JArray BUFF;
		public Newtonsoft.Json.Linq.JArray BUF_F => BUFF;

		private int[] BUFFID = new int[4];
		public int[] BUFF_ID => BUFFID;

		private int[] LIFE = new int[4];
		public int[] LIFE_ => LIFE;

		private int[] TIMER = new int[4];
		public int[] TIMER_ => TIMER;

		private int SKILLID;
		public int SKILL_ID => SKILLID;

		private int ICORID;
		public int ICOR_ID => ICORID;

		private int ORBID;
		public int ORB_ID => ORBID;

		// The row's columns under the names its callers use: four support heroes (ids, stars,
		// levels), their talent levels, the equipment of each of the three slots, the artifact
		// and its level, and the effect flags.
		public int[] Heroid => INITPOS;
		public int[] monsterIdList => INITPOS;
		public int[] Stars => MAXPOS;
		public int[] Levels => RESTPOS;
		public Newtonsoft.Json.Linq.JArray SkillTalent => BUFF;
		public int[] Equipid_S_1 => BUFFID;
		public int[] Equipid_S_2 => LIFE;
		public int[] Equipid_S_3 => TIMER;
		public int Artifactid => SKILLID;
		public int ArtifactLv => ICORID;
		/// <summary>
		/// Affect returns ORBID from column 10; for example, Affect 3 has the kActiveArtifact bit
		/// set because 3 &amp; 1 is 1, while Affect 2 does not.
		/// </summary>
		public int Affect => ORBID;
		/// <summary>
		/// The Affect bit that makes a support hero active only with its artifact; the other bits
		/// are actor types.
		/// </summary>
		public const int kActiveArtifact = 1;

		public override void init( string[] a ) {
			base.init( a );
			// Counts the entries in column 1 so that missing slots are padded: "11,12" gives {11,
			// 12, 0, 0}, and a fifth entry would be ignored.
			int INITPOSMAXNUMBER = a[1].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 4; i++ ) {
				if ( i < INITPOSMAXNUMBER ) {
					int.TryParse( a[1].Split( new char[] { ',' } )[ i ], out INITPOS[ i ] );
				} else {
					INITPOS[ i ] = 0;
				}
			}

			int MAXPOSMAXNUMBER = a[2].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 4; i++ ) {
				if ( i < MAXPOSMAXNUMBER ) {
					int.TryParse( a[2].Split( new char[] { ',' } )[ i ], out MAXPOS[ i ] );
				} else {
					MAXPOS[ i ] = 0;
				}
			}

			int RESTPOSMAXNUMBER = a[3].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 4; i++ ) {
				if ( i < RESTPOSMAXNUMBER ) {
					int.TryParse( a[3].Split( new char[] { ',' } )[ i ], out RESTPOS[ i ] );
				} else {
					RESTPOS[ i ] = 0;
				}
			}

			// Column 4 must hold a JSON array; any other JSON value throws on the cast before the
			// later columns are read.
			BUFF = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject( a[4].ToString() );
			int BUFFIDMAXNUMBER = a[5].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 4; i++ ) {
				if ( i < BUFFIDMAXNUMBER ) {
					int.TryParse( a[5].Split( new char[] { ',' } )[ i ], out BUFFID[ i ] );
				} else {
					BUFFID[ i ] = 0;
				}
			}

			int LIFEMAXNUMBER = a[6].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 4; i++ ) {
				if ( i < LIFEMAXNUMBER ) {
					int.TryParse( a[6].Split( new char[] { ',' } )[ i ], out LIFE[ i ] );
				} else {
					LIFE[ i ] = 0;
				}
			}

			int TIMERMAXNUMBER = a[7].Split( new char[] { ',' } ).Length;
			for ( int i = 0; i < 4; i++ ) {
				if ( i < TIMERMAXNUMBER ) {
					int.TryParse( a[7].Split( new char[] { ',' } )[ i ], out TIMER[ i ] );
				} else {
					TIMER[ i ] = 0;
				}
			}
			// Artifact id, artifact level and the Affect value come from columns 8 to 10 and read
			// 0 when blank or non-numeric.
			int.TryParse( a[8], out SKILLID );
			int.TryParse( a[9], out ICORID );
			int.TryParse( a[10], out ORBID );
		}
	}
}
