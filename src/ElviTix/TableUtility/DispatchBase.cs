/*
 * Holds one dispatch base row. init reads cells 1 to 5 as ints, splits cells 6, 7, 8, 9, 11 and 12
 * on commas into arrays of three, three, two, two, five and five slots, and reads cells 10 and 13
 * to 17 as ints. Each list keeps its fixed length, padded with 0 when the cell has fewer pieces
 * and cut when it has more. The row must have at least eighteen cells, or init throws on the
 * index.
 */
using System;
namespace ElviTix.TableUtility {
    public class DispatchBase : TableBase  {
        private int column1;
		public int Column1 { get { return this.column1; } }

        private int column2;
		public int Column2 { get { return this.column2; } }

        private int column3;
		public int Column3 { get { return this.column3; } }

        private int column4;
		public int Column4 { get { return this.column4; } }

        private int column5;
		public int Column5 { get { return this.column5; } }

        /// <summary>
        /// Each array length is set here and repeated as the loop bound in init. The two must
        /// match, or the loop writes past the end or leaves slots untouched.
        /// </summary>
        private int[] column6 = new int[3];
		public int[] Column6 { get { return this.column6; } }

        private int[] column7 = new int[3];
		public int[] Column7 { get { return this.column7; } }

        private int[] column8 = new int[2];
		public int[] Column8 { get { return this.column8; } }

        private int[] column9 = new int[2];
		public int[] Column9 { get { return this.column9; } }

        private int column10;
		public int Column10 { get { return this.column10; } }

        private int[] column11 = new int[5];
		public int[] Column11 { get { return this.column11; } }

        private int[] column12 = new int[5];
		public int[] Column12 { get { return this.column12; } }

        public DispatchBase() { }

        override public void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out column1);
            int.TryParse(row[2], out column2);
            int.TryParse(row[3], out column3);
            int.TryParse(row[4], out column4);
            int.TryParse(row[5], out column5);

            // Cell "3,4" gives {3, 4, 0}, and cell "3,4,5,6" gives {3, 4, 5}. The else branch
            // rewrites unused slots to 0, so a reused object does not keep values from an earlier
            // row.
            int l1 = row[6].Split(new char[]{','}).Length;
            for (int i = 0; i < 3; i++) {
                if (i < l1) {
                    int.TryParse(row[6].Split(new char[]{','})[i], out column6[i]);
                } else {
                    this.column6[i] = 0;
                }
            }

            int l2 = row[7].Split(new char[]{','}).Length;
            for (int i = 0; i < 3; i++) {
                if (i < l2) {
                    int.TryParse(row[7].Split(new char[]{','})[i], out column7[i]);
                } else {
                    this.column7[i] = 0;
                }
            }

            // There are only two slots here, so "7,8,9" keeps 7 and 8 and drops 9.
            int l3 = row[8].Split(new char[]{','}).Length;
            for (int i = 0; i < 2; i++) {
                if (i < l3) {
                    int.TryParse(row[8].Split(new char[]{','})[i], out column8[i]);
                } else {
                    this.column8[i] = 0;
                }
            }

            int l4 = row[9].Split(new char[]{','}).Length;
            for (int i = 0; i < 2; i++) {
                if (i < l4) {
                    int.TryParse(row[9].Split(new char[]{','})[i], out column9[i]);
                } else {
                    this.column9[i] = 0;
                }
            }

            int.TryParse(row[10], out column10);

            // Up to five pieces are kept. An empty cell gives a single blank piece, and all five
            // slots end at 0.
            int l5 = row[11].Split(new char[]{','}).Length;
            for (int i = 0; i < 5; i++) {
                if (i < l5) {
                    int.TryParse(row[11].Split(new char[]{','})[i], out column11[i]);
                } else {
                    this.column11[i] = 0;
                }
            }

            int l6 = row[12].Split(new char[]{','}).Length;
            for (int i = 0; i < 5; i++) {
                if (i < l6) {
                    int.TryParse(row[12].Split(new char[]{','})[i], out column12[i]);
                } else {
                    this.column12[i] = 0;
                }
            }


        	// Columns 13 on, read under the names callers use.
        	int.TryParse(row[13], out this._EnergyLimit);
        	int.TryParse(row[14], out this._DailySendTask);
        	int.TryParse(row[15], out this._expeditionUpperLimit);
        	int.TryParse(row[16], out this._maxExp);
        	int.TryParse(row[17], out this._belly);
        }

    	// Columns and values under the names callers use.
    	private int _EnergyLimit;
    	/// <summary>
    	/// The named fields hold cells 13 to 17 in declaration order, so moving a column in the
    	/// table means moving the matching index in init.
    	/// </summary>
    	public int EnergyLimit { get { return this._EnergyLimit; } }
    	private int _DailySendTask;
    	public int DailySendTask { get { return this._DailySendTask; } }
    	private int _expeditionUpperLimit;
    	public int expeditionUpperLimit { get { return this._expeditionUpperLimit; } }
    	private int _maxExp;
    	public int maxExp { get { return this._maxExp; } }
    	private int _belly;
    	public int belly { get { return this._belly; } }
    }
}
