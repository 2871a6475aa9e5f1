/*
 * Holds one text row: init keeps cell 1 as a string, swapping each backslash-n pair for a newline,
 * and a long list of aliases expose that one string under the names callers use. key returns
 * DropID rather than a parsed cell.
 */
using System.Collections.Generic;
using System;
namespace ElviTix.TableUtility {
    public class Dictionary : TableBase  {
        private string column1;
		public string Column1 { get { return this.column1; } }
		public string text { get { return Column1; } }
		public string name { get { return Column1; } }
		public string content { get { return Column1; } }


        public Dictionary() { }


		override public void init(string[] row) {
			base.init(row);

			this.column1 = row[1];
			// So a cell "Line one\nLine two" shows on two lines.
			this.column1 = this.column1.Replace("\\n", "\n");


		}

		// Columns and values under the names callers use.
		public string context { get { return Column1; } }
		public string value { get { return Column1; } }
		public string Value { get { return Column1; } }
		public string _Content { get { return Column1; } }
		public string chinese { get { return Column1; } }
		public string m_Desc { get { return Column1; } }
		public string m_string { get { return Column1; } }
		public string DisplayName { get { return Column1; } }
		public int key { get { return DropID; } }
	}
}
