/*
 * Reads a row into up to 20 condition numbers from column 1, up to 50 item ids from column 2 and a
 * description from column 3. In the description, a literal backslash-n becomes a line break.
 */
using System;

namespace ElviTix.TableUtility
{

	public class ItemGroupSpecial : TableBase
	{
		int[] conditions = new int[20];
		public int[] Conditions { get { return this.conditions; } }

		int[] itemIds = new int[50];
		public int[] ItemIds { get { return this.itemIds; } }

		string description;
		public string Description { get { return this.description; } }

		// The row's columns under the names callers use.
		public int[] group_id { get { return this.itemIds; } }
		public int[] num { get { return this.conditions; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			// Each list is zero-filled past the cell's last entry, so a row with fewer values
			// never keeps numbers from an earlier init.
			int conditionCount = columns[1].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 20; i++)
			{
				if (i < conditionCount)
					int.TryParse(columns[1].Split(new char[] { ',' })[i], out this.conditions[i]);
				else this.conditions[i] = 0;
			}
			int itemIdCount = columns[2].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 50; i++)
			{
				if (i < itemIdCount)
					int.TryParse(columns[2].Split(new char[] { ',' })[i], out this.itemIds[i]);
				else this.itemIds[i] = 0;
			}
			// Column 3 is read without a length check, so the row needs at least four cells.
			this.description = columns[3];
			this.description = this.description.Replace("\\n", "\n");
		}

	}
}
