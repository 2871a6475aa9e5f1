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
		}

	}
}
