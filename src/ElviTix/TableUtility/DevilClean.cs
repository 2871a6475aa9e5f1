/*
 * Holds one row of this table. init reads cells 1 to 6 as ints, cell 7 as a float through ToFloat,
 * and cells 8 to 14 into named int fields. A row needs at least fifteen cells or the later indexes
 * throw, and any int cell that fails to parse reads as 0.
 */
namespace ElviTix.TableUtility {
    public class DevilClean : TableBase  {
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

        private int column6;
		public int Column6 { get { return this.column6; } }

        private float column7;
		public float Column7 { get { return this.column7; } }



		public DevilClean() { }


        override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out column1);
			int.TryParse(row[2], out column2);
			int.TryParse(row[3], out column3);
			int.TryParse(row[4], out column4);
			int.TryParse(row[5], out column5);
			int.TryParse(row[6], out column6);
			// The float parse uses the invariant culture, so "1.5" reads 1.5 under any locale;
			// a bad cell gives 0.
			column7 = ToFloat(row[7]);


        	// Columns 8 on, read under the names callers use.
        	int.TryParse(row[8], out this._boxId);
        	int.TryParse(row[9], out this._dungeaonsID);
        	int.TryParse(row[10], out this._boxRewardId);
        	// The name cell is parsed as an int like the rest, so a cell of words reads as 0.
        	int.TryParse(row[11], out this._dungeaonsName);
        	int.TryParse(row[12], out this._consumePower);
        	int.TryParse(row[13], out this._reqPower);
        	int.TryParse(row[14], out this._reqLevel);
        }

    	// Columns and values under the names callers use.
    	private int _boxId;
    	public int boxId { get { return this._boxId; } }
    	private int _dungeaonsID;
    	public int dungeaonsID { get { return this._dungeaonsID; } }
    	private int _boxRewardId;
    	public int boxRewardId { get { return this._boxRewardId; } }
    	/// <summary>
    	/// RewardID is a second name for the box reward cell, so both names follow any change to
    	/// how cell 10 is parsed.
    	/// </summary>
    	public int RewardID { get { return this._boxRewardId; } }
    	private int _dungeaonsName;
    	public int dungeaonsName { get { return this._dungeaonsName; } }
    	private int _consumePower;
    	public int consumePower { get { return this._consumePower; } }
    	private int _reqPower;
    	public int reqPower { get { return this._reqPower; } }
    	private int _reqLevel;
    	public int reqLevel { get { return this._reqLevel; } }
    	/// <summary>
    	/// ID comes from DropID, not from any cell parsed in this init.
    	/// </summary>
    	public int ID { get { return DropID; } }
    }
}
