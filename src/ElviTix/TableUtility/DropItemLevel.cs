/*
 * Holds one row of two int cells, read from cells 1 and 2 with int.TryParse; a cell that does not
 * parse reads as 0.
 */
namespace ElviTix.TableUtility {
    public class DropItemLevel : TableBase  {
        private int column1;
		public int Column1 { get { return this.column1; } }

        private int column2;
		public int Column2 { get { return this.column2; } }


		public DropItemLevel() { }


        override public void init(string[] row) {
			base.init(row);


			int.TryParse(row[1], out column1);
			int.TryParse(row[2], out column2);

        }
    }
}
