/*
 * Turns one table row into an item group: a type number plus four lists of up to 50 entries each,
 * read from the comma-separated cells in columns 2 to 5. The properties hand out the arrays
 * themselves, so callers share the storage that init fills.
 */
using System;

namespace ElviTix.TableUtility
{

	public class ItemGroup : TableBase
	{
		int groupType;
		public int GroupType { get { return this.groupType; } }

		/// <summary>
		/// Slot i of itemIds, minCounts, maxCounts and rates describes the same entry only if the
		/// row lists the values in the same order. The arrays are reused by init, and each of their
		/// 50 slots is rewritten on every call.
		/// </summary>
		int[] itemIds = new int[50];
		public int[] ItemIds { get { return this.itemIds; } }

		int[] minCounts = new int[50];
		public int[] MinCounts { get { return this.minCounts; } }

		int[] maxCounts = new int[50];
		public int[] MaxCounts { get { return this.maxCounts; } }

		int[] rates = new int[50];
		public int[] Rates { get { return this.rates; } }

		/// <summary>
		/// Column 0 goes to the base; columns 1 to 5 hold the group type and four comma-separated
		/// lists.
		/// </summary>
		// The row's columns under the names its callers use.
		public int sort { get { return this.groupType; } }
		public int[] item { get { return this.itemIds; } }
		public int[] itemId { get { return this.itemIds; } }
		public int[] itemIDs { get { return this.itemIds; } }
		public int[] item_id { get { return this.itemIds; } }
		public int[] num { get { return this.minCounts; } }
		public int[] weights { get { return this.rates; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			// A cell that isn't a whole number leaves groupType at 0, since TryParse writes 0 when
			// it fails.
			int.TryParse(columns[1], out this.groupType);
			// The split sets how many slots are parsed. "3,7" gives 2, so slots 2 to 49 are
			// zeroed. An empty cell still splits into one empty entry, which fails to parse and
			// leaves slot 0 at 0. Entries past the 50th are dropped.
			int itemIdCount = columns[2].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 50; i++)
			{
				if (i < itemIdCount)
					int.TryParse(columns[2].Split(new char[] { ',' })[i], out this.itemIds[i]);
				else this.itemIds[i] = 0;
			}
			int minCountCount = columns[3].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 50; i++)
			{
				if (i < minCountCount)
					int.TryParse(columns[3].Split(new char[] { ',' })[i], out this.minCounts[i]);
				else this.minCounts[i] = 0;
			}
			int maxCountCount = columns[4].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 50; i++)
			{
				if (i < maxCountCount)
					int.TryParse(columns[4].Split(new char[] { ',' })[i], out this.maxCounts[i]);
				else this.maxCounts[i] = 0;
			}
			int rateCount = columns[5].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 50; i++)
			{
				if (i < rateCount)
					int.TryParse(columns[5].Split(new char[] { ',' })[i], out this.rates[i]);
				else this.rates[i] = 0;
			}
		}

	}
}
