using System;
namespace ElviTix.TableUtility {
    public class BiographySkillGroup : TableBase  {

        private int column1;
        public int Column1 { get { return this.column1; } }

        private string column2;
        public string Column2 { get { return this.column2; } }


        public BiographySkillGroup() { }


        /// <summary>
        /// Fills the fields from one split row; index 0 is left to the base init and is not read
        /// here.
        /// </summary>
        override public void init(string[] row) {
			base.init(row);
			// A blank or non-numeric cell leaves Column1 at 0 instead of throwing.
			int.TryParse(row[1], out column1);

			this.column2 = row[2];
			// Turns the two-character escape backslash-n into a real line break, so a table cell
			// can hold multi-line text.
			this.column2 = this.column2.Replace("\\n", "\n");
        }
	}
}
