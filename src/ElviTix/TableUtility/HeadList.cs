/*
 * Fills one tips row from a string array. After base.init, columns 1 to 3 become text with escaped
 * newlines expanded, and columns 4 and 5 become the icon and the name, with the icon served under
 * six property names.
 */
namespace ElviTix.TableUtility {
	public class HeadList : TableBase {
		public HeadList() { }

		private string tipsTitle;
		public string TIPS_TITLE => tipsTitle;

		private string tipsContent;
		public string TIPS_CONTENT => tipsContent;

		private string tipsTarget;
		public string TIPS_TARGET => tipsTarget;

		public override void init( string[] a ) {
			base.init( a );
			tipsTitle = a[1];
			// Turns each two-character backslash-n in the cell into a real line break, so a cell
			// typed as Line1\nLine2 becomes two lines; a null cell would throw here.
			tipsTitle = tipsTitle.Replace( "\\n", "\n" );
			tipsContent = a[2];
			tipsContent = tipsContent.Replace( "\\n", "\n" );
			tipsTarget = a[3];
			tipsTarget = tipsTarget.Replace( "\\n", "\n" );

			// Columns 4 on, read under the names callers use.
			this._icon = a[4];
			this._name = a[5];
		}

		// Columns and values under the names callers use.
		private string _icon = string.Empty;
		public string icon { get { return this._icon; } }
		public string ImagePath { get { return this._icon; } }
		public string headIcon { get { return this._icon; } }
		public string IconBorder { get { return this._icon; } }
		public string spriteNae { get { return this._icon; } }
		public string mIcon { get { return this._icon; } }
		private string _name = string.Empty;
		public string name { get { return this._name; } }
	}
}
