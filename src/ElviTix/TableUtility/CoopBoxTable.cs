/*
 * Holds one coop box row: init reads cells 1 to 9 as ints, the first five under generic Column
 * names and the last four into named fields. Every cell goes through int.TryParse, so a blank or
 * non-numeric cell reads as 0, and a row with fewer than ten cells throws on the index.
 */
namespace ElviTix.TableUtility {
    public class CoopBoxTable : TableBase  {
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


		public CoopBoxTable() { }


        override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out column1);
			int.TryParse(row[2], out column2);
			int.TryParse(row[3], out column3);
			int.TryParse(row[4], out column4);
			int.TryParse(row[5], out column5);


        	// Columns 6 on, read under the names callers use.
        	int.TryParse(row[6], out this._NeedNum);
        	int.TryParse(row[7], out this._mMaxCount);
        	int.TryParse(row[8], out this._mIsDimension);
        	int.TryParse(row[9], out this._mJsonRwardID);
        }

    	// Columns and values under the names callers use.
    	private int _NeedNum;
    	public int NeedNum { get { return this._NeedNum; } }
    	private int _mMaxCount;
    	public int mMaxCount { get { return this._mMaxCount; } }
    	private int _mIsDimension;
    	/// <summary>
    	/// This is read as an int, so a flag cell of "true" or "yes" gives 0.
    	/// </summary>
    	public int mIsDimension { get { return this._mIsDimension; } }
    	private int _mJsonRwardID;
    	public int mJsonRwardID { get { return this._mJsonRwardID; } }
    }
}
