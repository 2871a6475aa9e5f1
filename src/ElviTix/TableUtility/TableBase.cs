using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// One row of a table. Column 0 of every row is its key, the id that TableManager finds the
	/// row by; each table class reads its own columns from 1 on in its override of init.
	/// </summary>
	public class TableBase {
		private int dropID;
		public int DropID { get { return this.dropID; } }

		public TableBase() { }

		/// <summary>
		/// A key that does not parse gives 0.
		/// </summary>
		public virtual void init(string[] row) {
			int.TryParse(row[0], out this.dropID);
		}

		/// <summary>
		/// A row given as a JSON object: its key is the "id" field (0 when missing).
		/// </summary>
		public virtual void init(Newtonsoft.Json.Linq.JObject json) {
			int.TryParse((string)json["id"], out this.dropID);
		}

		/// <summary>
		/// A list cell, numbers separated by commas ("5,9,12"); an empty cell gives no numbers and
		/// a number that does not parse gives 0.
		/// </summary>
		protected static int[] ToInts(string cell) {
			if (string.IsNullOrEmpty(cell)) {
				return new int[0];
			}
			string[] parts = cell.Split(',');
			int[] values = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++) {
				int.TryParse(parts[i], out values[i]);
			}
			return values;
		}

		/// <summary>
		/// A list cell of decimals separated by commas ("0.5,1,2"), read the way ToInts reads
		/// numbers: an empty cell gives none and a number that does not parse gives 0.
		/// </summary>
		protected static float[] ToFloats(string cell) {
			if (string.IsNullOrEmpty(cell)) {
				return new float[0];
			}
			string[] parts = cell.Split(',');
			float[] values = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++) {
				values[i] = ToFloat(parts[i]);
			}
			return values;
		}

		/// <summary>
		/// A decimal cell ("1.5") read with the invariant culture, so a device whose locale writes
		/// decimals with a comma reads it the same; a cell that does not parse gives 0.
		/// </summary>
		protected static float ToFloat(string cell) {
			float value;
			float.TryParse(cell, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out value);
			return value;
		}
	}
}
