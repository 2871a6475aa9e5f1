/*
 * Holds one skill-group row: init reads cell 1 as an int, cell 2 as text, and cells 3 to 5 into
 * fields that alias properties expose. A row with fewer than six cells makes init throw on the
 * index.
 */
using System;
namespace ElviTix.TableUtility {
    public class BiographySkillGroup : TableBase  {

        private int column1;
        public int Column1 { get { return this.column1; } }

        private string column2;
        public string Column2 { get { return this.column2; } }


        public BiographySkillGroup() { }


        override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out column1);

			this.column2 = row[2];
			this.column2 = this.column2.Replace("\\n", "\n");

        	// Columns 3 on, read under the names callers use.
        	this._mark = row[3];
        	int.TryParse(row[4], out this._nameId);
        	this._iconNum = row[5];
        }

		// Columns and values under the names callers use.
		private string _mark = string.Empty;
		public string mark { get { return this._mark; } }
		public string batchJobIcon { get { return this._mark; } }
		public string BiggraphyMark { get { return this._mark; } }
		private int _nameId;
		public int nameId { get { return this._nameId; } }
		public int SkillGroupNameID { get { return this._nameId; } }
		/// <summary>
		/// key is a third alias of the name id from cell 4, so lookups by key use that id rather
		/// than DropID.
		/// </summary>
		public int key { get { return this._nameId; } }
		private string _iconNum = string.Empty;
		public string iconNum { get { return this._iconNum; } }
	}
}
