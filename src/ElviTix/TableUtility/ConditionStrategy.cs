using System;
namespace ElviTix.TableUtility {
    public class ConditionStrategy : TableBase  {
        private int column1;
		public int Column1 { get { return this.column1; } }

        private string column2;
		public string Column2 { get { return this.column2; } }
		// The AI's names for the two columns: the condition id and the comma list of solution ids.
		public int condition { get { return this.column1; } }
		public string strategies { get { return this.column2; } }


        public ConditionStrategy() { }


		/// <summary>
		/// Reads only cells 1 and 2; extra cells in the row are ignored.
		/// </summary>
		override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out column1);

			this.column2 = row[2];
			// Stores the text with backslash-n escapes turned into real line breaks.
			this.column2 = this.column2.Replace("\\n", "\n");

		}
	}
}
