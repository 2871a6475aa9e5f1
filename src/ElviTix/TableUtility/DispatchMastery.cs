/*
 * Holds one dispatch mastery row: cell 1 through ToFloat, cell 2 as an int, cell 3 as a comma list
 * in eight fixed slots, cell 4 through ToInts into an array that starts empty and is replaced by
 * init, and cell 5 as an int. A row needs at least six cells.
 */
using System;
namespace ElviTix.TableUtility {
    public class DispatchMastery : TableBase  {
        private float column1;
		public float Column1 { get { return this.column1; } }

        private int column2;
		public int Column2 { get { return this.column2; } }

        private int[] column3 = new int[8];
		public int[] Column3 { get { return this.column3; } }


		public DispatchMastery() { }


        override public void init(string[] row) {
			base.init(row);
			column1 = ToFloat(row[1]);
			int.TryParse(row[2], out column2);

			int l1 = row[3].Split(new char[]{','}).Length;
			for (int i=0; i<8; i++) {
				if (i < l1) {
					int.TryParse(row[3].Split(new char[]{','})[i], out column3[i]);
				} else {
					this.column3[i]=0;
				}
			}

        	// Columns 4 on, read under the names callers use.
        	this._attribute = ToInts(row[4]);
        	int.TryParse(row[5], out this._value);
        }

		// Columns and values under the names callers use.
		private int[] _attribute = new int[0];
		public int[] attribute { get { return this._attribute; } }
		private int _value;
		public int value { get { return this._value; } }
	}
}
