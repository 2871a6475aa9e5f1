/*
 * Holds one row of a text cell and an int: cell 1 with backslash-n pairs made newlines, and cell 2
 * through int.TryParse, giving 0 on failure.
 */
using System;
namespace ElviTix.TableUtility {
    public class DropItemModel : TableBase  {
        private string column1;
		public string Column1 { get { return this.column1; } }

        private int column2;
		public int Column2 { get { return this.column2; } }


		public DropItemModel() { }


		override public void init(string[] row) {
			base.init(row);

			this.column1 = row[1];
			this.column1 = this.column1.Replace("\\n", "\n");
			int.TryParse(row[2], out column2);
		}
	}
}
