using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// One row of a table. Column 0 of every row is its key, the id that TableManager finds the
	/// row by; each table class reads its own columns from 1 on in its override of init.
	/// </summary>
	public class TableBase {
		private int dropID;
		public int DropID { get { return this.dropID; } }

		public TableBase() { }

		/// <summary>
		/// A key that does not parse gives 0.
		/// </summary>
		public virtual void init(string[] row) {
			int.TryParse(row[0], out this.dropID);
		}
	}
}
