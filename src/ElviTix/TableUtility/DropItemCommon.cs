/*
 * Holds one common drop row: init reads cell 1 as an int and splits cells 2 to 7 on commas into
 * six arrays of twenty slots each. Each array is filled piece by piece with int.TryParse, so
 * missing and bad pieces both end as 0, and pieces past the twentieth are dropped. A row needs at
 * least eight cells.
 */
using System;
namespace ElviTix.TableUtility {
    public class DropItemCommon : TableBase  {
        private int column1;
		public int Column1 { get { return this.column1; } }

        /// <summary>
        /// All six arrays are allocated once with twenty slots and reused by each init, and the
        /// getters return the arrays themselves.
        /// </summary>
        private int[] column2 = new int[20];
		public int[] Column2 { get { return this.column2; } }

        private int[] column3 = new int[20];
		public int[] Column3 { get { return this.column3; } }

        private int[] column4 = new int[20];
		public int[] Column4 { get { return this.column4; } }

        private int[] column5 = new int[20];
		public int[] Column5 { get { return this.column5; } }

        private int[] column6 = new int[20];
		public int[] Column6 { get { return this.column6; } }

        private int[] column7 = new int[20];
		public int[] Column7 { get { return this.column7; } }

		public DropItemCommon() { }


        override public void init(string[] row) {
			base.init(row);

			int.TryParse(row[1], out column1);

			// With "4,5" in cell 2, slots 0 and 1 get 4 and 5, slots 2 to 19 get 0, and a 21st
			// piece would be ignored.
			int l1 = row[2].Split(new char[]{','}).Length;
			for (int i=0; i<20; i++) {
				if (i < l1) {
					int.TryParse(row[2].Split(new char[]{','})[i], out column2[i]);
				} else {
					this.column2[i]=0;
				}
			}

			int l2 = row[3].Split(new char[]{','}).Length;
			for (int i=0; i<20; i++) {
				if (i < l2) {
					int.TryParse(row[3].Split(new char[]{','})[i], out column3[i]);
				} else {
					this.column3[i]=0;
				}
			}

			int l3 = row[4].Split(new char[]{','}).Length;
			for (int i=0; i<20; i++) {
				if (i < l3) {
					int.TryParse(row[4].Split(new char[]{','})[i], out column4[i]);
				} else {
					this.column4[i]=0;
				}
			}

			int l4 = row[5].Split(new char[]{','}).Length;
			for (int i=0; i<20; i++) {
				if (i < l4) {
					int.TryParse(row[5].Split(new char[]{','})[i], out column5[i]);
				} else {
					this.column5[i]=0;
				}
			}

			int l5 = row[6].Split(new char[]{','}).Length;
			for (int i=0; i<20; i++) {
				if (i < l5) {
					int.TryParse(row[6].Split(new char[]{','})[i], out column6[i]);
				} else {
					this.column6[i]=0;
				}
			}

			int l6 = row[7].Split(new char[]{','}).Length;
			for (int i=0; i<20; i++) {
				if (i < l6) {
					int.TryParse(row[7].Split(new char[]{','})[i], out column7[i]);
				} else {
					this.column7[i]=0;
				}
			}

        }
    }
}
