namespace ElviTix.TableUtility
{
	/// <summary>
	/// Loading tip row holding a minimum level and a text id. Both become 0 if unparsable.
	/// </summary>
	public class LoadingHelp : TableBase
	{
		int minLevel;
		public int MinLevel { get { return this.minLevel; } }

		int textId;
		public int TextId { get { return this.textId; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			int.TryParse(columns[1], out this.minLevel);
			int.TryParse(columns[2], out this.textId);

			// Columns 3 on, read under the names callers use.
			int.TryParse(columns[3], out this._poem);
		}


		// Columns and values under the names callers use.
		private int _poem;
		public int poem { get { return this._poem; } }
		public int textType { get { return TextId; } }
		public int ContentID { get { return TextId; } }
	}
}
