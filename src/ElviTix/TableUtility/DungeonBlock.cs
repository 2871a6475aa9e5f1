/*
 * Holds one row with a single text cell, cell 1, whose backslash-n pairs become newlines;
 * unlockCondition returns that same text.
 */
using System;
namespace ElviTix.TableUtility {
    public class DungeonBlock : TableBase  {
        private string column1;
		public string Column1 { get { return this.column1; } }


        public DungeonBlock() { }


		override public void init(string[] row) {
			base.init(row);

			this.column1 = row[1];
			this.column1 = this.column1.Replace("\\n", "\n");

		}

		// Columns and values under the names callers use.
		public string unlockCondition { get { return Column1; } }
	}
}
