/*
 * Holds one compose recipe row. init parses cells 1 to 11: cells 2, 4, 6, 8 and 9 are each split
 * on commas into a twelve-slot array, and the rest are read as ints. The alias block maps the type
 * cell and the target cell to the many names callers look them up by, while mComposeID returns
 * DropID instead of a cell.
 */
using System;
namespace ElviTix.TableUtility {
    public class Compose : TableBase  {
        private int column1;
		public int Column1 { get { return this.column1; } }

        /// <summary>
        /// Each of the five twelve-slot arrays keeps its length. init overwrites every slot on each
        /// call, and the getter returns the array itself, not a copy.
        /// </summary>
        private int[] column2 = new int[12];
		public int[] Column2 { get { return this.column2; } }

        private int column3;
		public int Column3 { get { return this.column3; } }

        private int[] column4 = new int[12];
		public int[] Column4 { get { return this.column4; } }

        private int column5;
		public int Column5 { get { return this.column5; } }

        private int[] column6 = new int[12];
		public int[] Column6 { get { return this.column6; } }

        private int column7;
		public int Column7 { get { return this.column7; } }

        private int[] column8 = new int[12];
		public int[] Column8 { get { return this.column8; } }

        private int[] column9 = new int[12];
		public int[] Column9 { get { return this.column9; } }

        private int column10;
		public int Column10 { get { return this.column10; } }

        private int column11;
		public int Column11 { get { return this.column11; } }


        // The row's columns under the names its callers use: four materials, each an item id and
        // its count for every step, the coin cost of every step, the compose type (1 hero, 2 item,
        // 3 citta) and the target it makes.
		public int item { get { return this.column1; } }
		public int ComposeType { get { return this.column10; } }
		public int mType { get { return this.column10; } }
		public int m_ComposeType { get { return this.column10; } }
		public int chipType { get { return this.column10; } }
		public int iconType { get { return this.column10; } }
		public int getItem { get { return this.column11; } }
		public int HeroId { get { return this.column11; } }
		public int heroID { get { return this.column11; } }
		public int mTarget { get { return this.column11; } }
		public int m_TargetID { get { return this.column11; } }
		public int m_HeroBaseID { get { return this.column11; } }
		public int resultID { get { return this.column11; } }
		public int targetItemID { get { return this.column11; } }
		public int forge_id { get { return this.column11; } }
		public int ID { get { return this.column11; } }
		/// <summary>
		/// Unlike the other aliases, this returns DropID rather than a column parsed here.
		/// </summary>
		public int mComposeID { get { return DropID; } }

        public Compose() { }


        override public void init(string[] row) {
            base.init(row);

            int.TryParse(row[1], out column1);

			// A list longer than twelve pieces is cut at twelve, and a shorter one is padded with
			// 0, so "10,20,30" fills slots 0 to 2 and leaves 3 to 11 at 0. An empty cell splits to
			// one empty piece, which fails to parse and gives 0.
			int l1 = row[2].Split(new char[]{','}).Length;
			for (int i=0; i<12; i++) {
				if (i < l1) {
					int.TryParse(row[2].Split(new char[]{','})[i], out column2[i]);
				} else {
					this.column2[i]=0;
				}
			}

			int.TryParse(row[3], out column3);

			int l2 = row[4].Split(new char[]{','}).Length;
			for (int i=0; i<12; i++) {
				if (i < l2) {
					int.TryParse(row[4].Split(new char[]{','})[i], out column4[i]);
				} else {
					this.column4[i]=0;
				}
			}

			int.TryParse(row[5], out column5);

			int l3 = row[6].Split(new char[]{','}).Length;
			for (int i=0; i<12; i++) {
				if (i < l3) {
					int.TryParse(row[6].Split(new char[]{','})[i], out column6[i]);
				} else {
					this.column6[i]=0;
				}
			}

			int.TryParse(row[7], out column7);

			int l4 = row[8].Split(new char[]{','}).Length;
			for (int i=0; i<12; i++) {
				if (i < l4) {
					int.TryParse(row[8].Split(new char[]{','})[i], out column8[i]);
				} else {
					this.column8[i]=0;
				}
			}

			int l5 = row[9].Split(new char[]{','}).Length;
			for (int i=0; i<12; i++) {
				if (i < l5) {
					int.TryParse(row[9].Split(new char[]{','})[i], out column9[i]);
				} else {
					this.column9[i]=0;
				}
			}

			int.TryParse(row[10], out column10);
			// A row with fewer than twelve cells throws on one of these indexes, after the earlier
			// fields are already set.
			int.TryParse(row[11], out column11);

        }
    }
}
