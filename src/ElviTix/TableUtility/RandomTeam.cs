/*
 * Reads a preset team row into fifteen fixed-size int lists from the comma-separated cells in
 * columns 1 to 15. Most lists hold four slots; the rune ids and rune levels hold five, and the
 * rewards hold ten. Each list keeps its first entries up to its size, zero-fills the rest and
 * turns unparsable entries into 0, so every array has its full length after init. The properties
 * return the arrays themselves, which init refills in place.
 */
using System;

namespace ElviTix.TableUtility
{

	public class RandomTeam : TableBase
	{
		/// <summary>
		/// The four-slot lists line up by index only when the row lists their values in the same
		/// order; nothing here checks that.
		/// </summary>
		int[] memberIds = new int[4];
		public int[] MemberIds { get { return this.memberIds; } }

		int[] memberLevels = new int[4];
		public int[] MemberLevels { get { return this.memberLevels; } }

		int[] memberGrades = new int[4];
		public int[] MemberGrades { get { return this.memberGrades; } }

		int[] memberStars = new int[4];
		public int[] MemberStars { get { return this.memberStars; } }

		int[] weaponIds = new int[4];
		public int[] WeaponIds { get { return this.weaponIds; } }

		int[] armorIds = new int[4];
		public int[] ArmorIds { get { return this.armorIds; } }

		int[] accessoryIds = new int[4];
		public int[] AccessoryIds { get { return this.accessoryIds; } }

		int[] skillLevels = new int[4];
		public int[] SkillLevels { get { return this.skillLevels; } }

		int[] positions = new int[4];
		public int[] Positions { get { return this.positions; } }

		int[] formations = new int[4];
		public int[] Formations { get { return this.formations; } }

		int[] runeIds = new int[5];
		public int[] RuneIds { get { return this.runeIds; } }

		int[] runeLevels = new int[5];
		public int[] RuneLevels { get { return this.runeLevels; } }

		int[] petIds = new int[4];
		public int[] PetIds { get { return this.petIds; } }

		/// <summary>
		/// rewards is a plain int list here, not a JSON array as in the reward columns of other
		/// tables.
		/// </summary>
		int[] rewards = new int[10];
		public int[] Rewards { get { return this.rewards; } }

		int[] bonuses = new int[4];
		public int[] Bonuses { get { return this.bonuses; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			// "11,12" gives 11, 12, 0 and 0. "11,12,13,14,15" keeps 11 to 14 and drops 15. A blank
			// cell gives four zeros.
			int memberIdCount = columns[1].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < memberIdCount)
					int.TryParse(columns[1].Split(new char[] { ',' })[i], out this.memberIds[i]);
				else this.memberIds[i] = 0;
			}
			// An entry that fails to parse, such as "10a", becomes 0 in its own slot, while the
			// entries beside it still parse.
			int memberLevelCount = columns[2].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < memberLevelCount)
					int.TryParse(columns[2].Split(new char[] { ',' })[i], out this.memberLevels[i]);
				else this.memberLevels[i] = 0;
			}
			int memberGradeCount = columns[3].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < memberGradeCount)
					int.TryParse(columns[3].Split(new char[] { ',' })[i], out this.memberGrades[i]);
				else this.memberGrades[i] = 0;
			}
			int memberStarCount = columns[4].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < memberStarCount)
					int.TryParse(columns[4].Split(new char[] { ',' })[i], out this.memberStars[i]);
				else this.memberStars[i] = 0;
			}
			int weaponIdCount = columns[5].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < weaponIdCount)
					int.TryParse(columns[5].Split(new char[] { ',' })[i], out this.weaponIds[i]);
				else this.weaponIds[i] = 0;
			}
			int armorIdCount = columns[6].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < armorIdCount)
					int.TryParse(columns[6].Split(new char[] { ',' })[i], out this.armorIds[i]);
				else this.armorIds[i] = 0;
			}
			int accessoryIdCount = columns[7].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < accessoryIdCount)
					int.TryParse(columns[7].Split(new char[] { ',' })[i], out this.accessoryIds[i]);
				else this.accessoryIds[i] = 0;
			}
			int skillLevelCount = columns[8].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < skillLevelCount)
					int.TryParse(columns[8].Split(new char[] { ',' })[i], out this.skillLevels[i]);
				else this.skillLevels[i] = 0;
			}
			// Positions and formations are parsed as plain numbers with no range check, so any
			// whole number is kept.
			int positionCount = columns[9].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < positionCount)
					int.TryParse(columns[9].Split(new char[] { ',' })[i], out this.positions[i]);
				else this.positions[i] = 0;
			}
			int formationCount = columns[10].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < formationCount)
					int.TryParse(columns[10].Split(new char[] { ',' })[i], out this.formations[i]);
				else this.formations[i] = 0;
			}
			// The rune lists read five entries, one more than the member lists: "1,2,3,4,5" fills
			// all five slots.
			int runeIdCount = columns[11].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 5; i++)
			{
				if (i < runeIdCount)
					int.TryParse(columns[11].Split(new char[] { ',' })[i], out this.runeIds[i]);
				else this.runeIds[i] = 0;
			}
			int runeLevelCount = columns[12].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 5; i++)
			{
				if (i < runeLevelCount)
					int.TryParse(columns[12].Split(new char[] { ',' })[i], out this.runeLevels[i]);
				else this.runeLevels[i] = 0;
			}
			int petIdCount = columns[13].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < petIdCount)
					int.TryParse(columns[13].Split(new char[] { ',' })[i], out this.petIds[i]);
				else this.petIds[i] = 0;
			}
			// Rewards read up to ten ids; with three entries, the last seven slots are 0.
			int rewardCount = columns[14].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 10; i++)
			{
				if (i < rewardCount)
					int.TryParse(columns[14].Split(new char[] { ',' })[i], out this.rewards[i]);
				else this.rewards[i] = 0;
			}
			// Bonuses come from column 15, the last one read, so the row must have at least
			// sixteen cells.
			int bonusCount = columns[15].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 4; i++)
			{
				if (i < bonusCount)
					int.TryParse(columns[15].Split(new char[] { ',' })[i], out this.bonuses[i]);
				else this.bonuses[i] = 0;
			}
		}

	}
}
