/*
 * Holds one dungeon group row. init reads cell 1 as an int, cell 2 as text, cell 3 as a comma list
 * in thirty slots, cells 4 and 5 as ints, cells 6 and 7 as three-slot lists, and cells 8 to 10
 * into named int fields. A row needs at least eleven cells. The alias block gives the thirty-slot
 * list four names and returns DropID as id.
 */
using System;
namespace ElviTix.TableUtility {
    public class DungeonGroup : TableBase  {
        private int column1;
		public int Column1 { get { return this.column1; } }

        private string column2;
		public string Column2 { get { return this.column2; } }

        /// <summary>
        /// A cell listing five ids fills slots 0 to 4 and leaves 0 in the other 25, so callers
        /// walking fbID or DungeonID meet trailing zeros rather than a shorter array.
        /// </summary>
        private int[] column3 = new int[30];
		public int[] Column3 { get { return this.column3; } }

        private int column4;
		public int Column4 { get { return this.column4; } }

        private int column5;
		public int Column5 { get { return this.column5; } }

        private int[] column6 = new int[3];
		public int[] Column6 { get { return this.column6; } }

        private int[] column7 = new int[3];
		public int[] Column7 { get { return this.column7; } }


        public DungeonGroup() { }


        override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out column1);

			this.column2 = row[2];
			this.column2 = this.column2.Replace("\\n", "\n");


			int l1 = row[3].Split(new char[]{','}).Length;
			for (int i=0; i<30; i++) {
				if (i < l1) {
					// More than thirty pieces are cut at thirty, and a bad piece gives 0 in its
					// own slot without shifting the later ones.
					int.TryParse(row[3].Split(new char[]{','})[i], out column3[i]);
				} else {
					this.column3[i]=0;
				}
			}

			int.TryParse(row[4], out column4);
			int.TryParse(row[5], out column5);

			int l2 = row[6].Split(new char[]{','}).Length;
			for (int i=0; i<3; i++) {
				if (i < l2) {
					int.TryParse(row[6].Split(new char[]{','})[i], out column6[i]);
				} else {
					this.column6[i]=0;
				}
			}

			int l3 = row[7].Split(new char[]{','}).Length;
			for (int i=0; i<3; i++) {
				if (i < l3) {
					int.TryParse(row[7].Split(new char[]{','})[i], out column7[i]);
				} else {
					this.column7[i]=0;
				}
			}



        	// Columns 8 on, read under the names callers use.
        	int.TryParse(row[8], out this._First_fb);
        	int.TryParse(row[9], out this._unlock_chapter_name);
        	int.TryParse(row[10], out this._pre_chapter_info);
		}

		// Columns and values under the names callers use.
		private int _First_fb;
		public int First_fb { get { return this._First_fb; } }
		private int _unlock_chapter_name;
		public int unlock_chapter_name { get { return this._unlock_chapter_name; } }
		private int _pre_chapter_info;
		public int pre_chapter_info { get { return this._pre_chapter_info; } }
		public int[] fbID { get { return Column3; } }
		public int[] dungeonIds { get { return Column3; } }
		public int[] idList { get { return Column3; } }
		public string image { get { return Column2; } }
		public int Chapter_id { get { return Column1; } }
		public int id { get { return DropID; } }

		// Columns and values under the names callers use.
		public int[] DungeonID { get { return Column3; } }
	}
}
