/*
 * Reads a row into two three-slot lists: item ids from column 1 and rates from column 2. Slots the
 * cell doesn't reach are set to 0, and entries past the third are dropped.
 */
using System;

namespace ElviTix.TableUtility
{

	public class ItemGroupPseudo : TableBase
	{
		int[] itemIds = new int[3];
		public int[] ItemIds { get { return this.itemIds; } }

		int[] rates = new int[3];
		public int[] Rates { get { return this.rates; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			// With "5,6,7,8" only 5, 6 and 7 are kept; with "5" slots 1 and 2 become 0.
			int itemIdCount = columns[1].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 3; i++)
			{
				if (i < itemIdCount)
					int.TryParse(columns[1].Split(new char[] { ',' })[i], out this.itemIds[i]);
				else this.itemIds[i] = 0;
			}
			int rateCount = columns[2].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 3; i++)
			{
				if (i < rateCount)
					int.TryParse(columns[2].Split(new char[] { ',' })[i], out this.rates[i]);
				else this.rates[i] = 0;
			}
		}

	}
}
