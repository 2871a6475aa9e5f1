using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// Per hero: the version it came in, the quality it awakens at and its highest quality.
	/// </summary>
	public class VersionHero : TableBase {
		private int _version, _breQu, _mMaxQua;

		public int version { get { return _version; } }
		public int breQu { get { return _breQu; } }
		public int mMaxQua { get { return _mMaxQua; } }

		public VersionHero() { }

		override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out _version);
			int.TryParse(row[2], out _breQu);
			int.TryParse(row[3], out _mMaxQua);

			// Columns 4 on, read under the names callers use.
			int.TryParse(row[4], out this._transformStar);
			int.TryParse(row[5], out this._transformLevel);
		}

		// Columns and values under the names callers use.
		private int _transformStar;
		public int transformStar { get { return this._transformStar; } }
		private int _transformLevel;
		public int transformLevel { get { return this._transformLevel; } }
	}
}
