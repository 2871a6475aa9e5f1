using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// One blocked word: the word, and whether it is blocked in chat and in search (1 = yes).
	/// </summary>
	public class TableStrFilter : TableBase {
		private string filter_beKiled;
		public string Filter_beKiled { get { return this.filter_beKiled; } }

		private int filter_chatWord;
		public int Filter_chatWord { get { return this.filter_chatWord; } }

		private int filter_search;
		public int Filter_search { get { return this.filter_search; } }

		public TableStrFilter() { }

		override public void init(string[] row) {
			base.init(row);
			this.filter_beKiled = row[1];
			int.TryParse(row[2], out this.filter_chatWord);
			int.TryParse(row[3], out this.filter_search);
		}
	}
}
