/*
 * Reads an encounter row. It holds a name, three four-slot lists of monster ids, levels and
 * positions, a three-slot list of boss ids, experience, gold, a group type and a background.
 * Columns 10 to 12 add an audio id, an audio text and an AI id. Slot i of monsterIds, levels and
 * positions lines up only if the row lists the values in the same order.
 */
using System;

namespace ElviTix.TableUtility
{

	public class MonsterGroup : TableBase
	{
		public string name;
		public string Name { get { return this.name; } }

		int[] monsterIds = new int[4];
		public int[] MonsterIds { get { return this.monsterIds; } }

		/// <summary>
		/// levels and name are public fields, so the array behind Levels can be replaced or changed
		/// from outside. init then writes into whichever array the field holds at that moment.
		/// </summary>
		public int[] levels = new int[4];
		public int[] Levels { get { return this.levels; } }

		int[] positions = new int[4];
		public int[] Positions { get { return this.positions; } }

		int[] bossIds = new int[3];
		public int[] BossIds { get { return this.bossIds; } }

		int exp;
		public int Exp { get { return this.exp; } }

		int gold;
		public int Gold { get { return this.gold; } }

		int groupType;
		public int GroupType { get { return this.groupType; } }

		string background;
		public string Background { get { return this.background; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			this.name = columns[1];
			this.name = this.name.Replace("\\n", "\n");
			// Each list zero-fills missing slots and drops extra entries. A monster cell of
			// "301,302,303" gives 301, 302, 303 and 0, while a boss cell of "9,8,7,6" keeps only
			// 9, 8 and 7.
			int monsterIdCount = columns[2].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < monsterIdCount)
					int.TryParse(columns[2].Split(new char[] { ',' })[i], out this.monsterIds[i]);
				else this.monsterIds[i] = 0;
			}
			int levelCount = columns[3].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < levelCount)
					int.TryParse(columns[3].Split(new char[] { ',' })[i], out this.levels[i]);
				else this.levels[i] = 0;
			}
			int positionCount = columns[4].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < positionCount)
					int.TryParse(columns[4].Split(new char[] { ',' })[i], out this.positions[i]);
				else this.positions[i] = 0;
			}
			int bossIdCount = columns[5].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 3; i++)
			{
				if (i < bossIdCount)
					int.TryParse(columns[5].Split(new char[] { ',' })[i], out this.bossIds[i]);
				else this.bossIds[i] = 0;
			}
			int.TryParse(columns[6], out this.exp);
			int.TryParse(columns[7], out this.gold);
			int.TryParse(columns[8], out this.groupType);
			this.background = columns[9];
			this.background = this.background.Replace("\\n", "\n");

			// Columns 10 on, read under the names callers use.
			int.TryParse(columns[10], out this._AudioID);
			this._AudioIDs = columns[11];
			// Column 12 is the last one read, so the row needs at least thirteen cells.
			int.TryParse(columns[12], out this._ai);
		}


		// Columns and values under the names callers use.
		private int _AudioID;
		public int AudioID { get { return this._AudioID; } }
		private string _AudioIDs = string.Empty;
		public string AudioIDs { get { return this._AudioIDs; } }
		private int _ai;
		public int m_ai { get { return this._ai; } }
		/// <summary>
		/// monsterIDs and m_monster return the same array as MonsterIds, and id returns the base's
		/// DropID.
		/// </summary>
		public int[] monsterIDs { get { return MonsterIds; } }
		public int[] m_monster { get { return MonsterIds; } }
		public int id { get { return DropID; } }
	}
}
