using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// A guide page: the action it belongs to, the id it is for (a stage id, ...) and its address.
	/// </summary>
	public class WebPath : TableBase {
		private int _action, _param;
		private string _url;

		public int action { get { return _action; } }
		public int param { get { return _param; } }
		public string url { get { return _url; } }

		public WebPath() { }

		override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out _action);
			int.TryParse(row[2], out _param);
			_url = row[3];

			// Columns 4 on, read under the names callers use.
			int.TryParse(row[4], out this._target);
		}

		// Columns and values under the names callers use.
		private int _target;
		public int target { get { return this._target; } }
	}
}
