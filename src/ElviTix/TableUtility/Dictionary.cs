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


		/// <summary>
		/// A single text cell, stored with backslash-n escapes turned into line breaks.
		/// </summary>
		override public void init(string[] row) {
			base.init(row);

			this.column1 = row[1];
			this.column1 = this.column1.Replace("\\n", "\n");


		}
	}
}
