/*
 * Holds one row of three int cells, read from cells 1 to 3 with int.TryParse so a blank or bad
 * cell gives 0; a row needs at least four cells.
 */
namespace ElviTix.TableUtility {
    public class DropItemDungeon : TableBase  {
        private int column1;
		public int Column1 { get { return this.column1; } }

        private int column2;
		public int Column2 { get { return this.column2; } }

        private int column3;
		public int Column3 { get { return this.column3; } }


        public DropItemDungeon() { }


		override public void init(string[] row) {
			base.init(row);

			int.TryParse(row[1], out column1);
			int.TryParse(row[2], out column2);
			int.TryParse(row[3], out column3);
		}
	}
}
