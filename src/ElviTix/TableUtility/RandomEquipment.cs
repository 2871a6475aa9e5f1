/*
 * Reads a row into eight ten-slot id lists, one per equipment kind, from the comma-separated cells
 * in columns 1 to 8. Every list is parsed the same way: the cell is split on commas, the first ten
 * entries are parsed as whole numbers and the remaining slots are set to 0. Each array therefore
 * holds ten values after init.
 */
using System;

namespace ElviTix.TableUtility
{

	public class RandomEquipment : TableBase
	{
		/// <summary>
		/// The arrays are created once and refilled in place by init. The properties hand out these
		/// same arrays, so a caller holding one sees the values of the latest init.
		/// </summary>
		int[] weapons = new int[10];
		public int[] Weapons { get { return this.weapons; } }

		int[] helmets = new int[10];
		public int[] Helmets { get { return this.helmets; } }

		int[] armors = new int[10];
		public int[] Armors { get { return this.armors; } }

		int[] gloves = new int[10];
		public int[] Gloves { get { return this.gloves; } }

		int[] boots = new int[10];
		public int[] Boots { get { return this.boots; } }

		int[] rings = new int[10];
		public int[] Rings { get { return this.rings; } }

		int[] necklaces = new int[10];
		public int[] Necklaces { get { return this.necklaces; } }

		int[] belts = new int[10];
		public int[] Belts { get { return this.belts; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			// "2001,2002,x" gives 2001, 2002, then 0 for "x" and seven more zeros; a blank cell
			// gives ten zeros.
			int weaponCount = columns[1].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 10; i++)
			{
				if (i < weaponCount)
					int.TryParse(columns[1].Split(new char[] { ',' })[i], out this.weapons[i]);
				else this.weapons[i] = 0;
			}
			int helmetCount = columns[2].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 10; i++)
			{
				if (i < helmetCount)
					int.TryParse(columns[2].Split(new char[] { ',' })[i], out this.helmets[i]);
				else this.helmets[i] = 0;
			}
			int armorCount = columns[3].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 10; i++)
			{
				if (i < armorCount)
					int.TryParse(columns[3].Split(new char[] { ',' })[i], out this.armors[i]);
				else this.armors[i] = 0;
			}
			int gloveCount = columns[4].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 10; i++)
			{
				if (i < gloveCount)
					int.TryParse(columns[4].Split(new char[] { ',' })[i], out this.gloves[i]);
				else this.gloves[i] = 0;
			}
			int bootCount = columns[5].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 10; i++)
			{
				if (i < bootCount)
					int.TryParse(columns[5].Split(new char[] { ',' })[i], out this.boots[i]);
				else this.boots[i] = 0;
			}
			int ringCount = columns[6].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 10; i++)
			{
				if (i < ringCount)
					int.TryParse(columns[6].Split(new char[] { ',' })[i], out this.rings[i]);
				else this.rings[i] = 0;
			}
			int necklaceCount = columns[7].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 10; i++)
			{
				if (i < necklaceCount)
					int.TryParse(columns[7].Split(new char[] { ',' })[i], out this.necklaces[i]);
				else this.necklaces[i] = 0;
			}
			int beltCount = columns[8].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 10; i++)
			{
				// Belts come from column 8, the last one read, so the row needs at least nine
				// cells.
				if (i < beltCount)
					int.TryParse(columns[8].Split(new char[] { ',' })[i], out this.belts[i]);
				else this.belts[i] = 0;
			}
		}

	}
}
