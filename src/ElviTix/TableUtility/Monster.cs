using System;

namespace ElviTix.TableUtility
{

	/// <summary>
	/// Monster row spanning columns 1 to 16. It holds base stats, a prefab name, type, element and
	/// grade, three skills, JSON drops, three resists, three weaknesses, texts and an AI id.
	/// </summary>
	public class Monster : TableBase
	{
		int level;
		public int Level { get { return this.level; } }

		int hp;
		public int Hp { get { return this.hp; } }

		int attack;
		public int Attack { get { return this.attack; } }

		int defense;
		public int Defense { get { return this.defense; } }

		int speed;
		public int Speed { get { return this.speed; } }

		string prefab;
		public string Prefab { get { return this.prefab; } }

		int monsterType;
		public int MonsterType { get { return this.monsterType; } }

		int element;
		public int Element { get { return this.element; } }

		int grade;
		public int Grade { get { return this.grade; } }

		int[] skills = new int[3];
		public int[] Skills { get { return this.skills; } }

		Newtonsoft.Json.Linq.JArray drops;
		public Newtonsoft.Json.Linq.JArray Drops { get { return this.drops; } }

		int[] resists = new int[3];
		public int[] Resists { get { return this.resists; } }

		int[] weaknesses = new int[3];
		public int[] Weaknesses { get { return this.weaknesses; } }

		string name;
		public string Name { get { return this.name; } }

		string description;
		public string Description { get { return this.description; } }

		int aiId;
		public int AiId { get { return this.aiId; } }

		/// <summary>
		/// The order of columns is fixed. Inserting one shifts every later field.
		/// </summary>
		public override void init(string[] columns)
		{
			base.init(columns);
			int.TryParse(columns[1], out this.level);
			int.TryParse(columns[2], out this.hp);
			int.TryParse(columns[3], out this.attack);
			int.TryParse(columns[4], out this.defense);
			int.TryParse(columns[5], out this.speed);
			this.prefab = columns[6];
			// Even the prefab name gets backslash-n replaced, the same as the display texts.
			this.prefab = this.prefab.Replace("\\n", "\n");
			int.TryParse(columns[7], out this.monsterType);
			int.TryParse(columns[8], out this.element);
			int.TryParse(columns[9], out this.grade);
			int skillCount = columns[10].Split(new char[] { ',' }).Length;
			// Skills, resists and weaknesses each keep at most three entries. "5" gives 5, 0, 0.
			for (int i = 0; i < 3; i++)
			{
				if (i < skillCount)
					int.TryParse(columns[10].Split(new char[] { ',' })[i], out this.skills[i]);
				else this.skills[i] = 0;
			}
			// Drops must be a JSON array or the cast throws. When it does, resists, weaknesses,
			// name, description and AI id stay unset.
			this.drops = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(columns[11].ToString());
			int resistCount = columns[12].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 3; i++)
			{
				if (i < resistCount)
					int.TryParse(columns[12].Split(new char[] { ',' })[i], out this.resists[i]);
				else this.resists[i] = 0;
			}
			int weaknessCount = columns[13].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 3; i++)
			{
				if (i < weaknessCount)
					int.TryParse(columns[13].Split(new char[] { ',' })[i], out this.weaknesses[i]);
				else this.weaknesses[i] = 0;
			}
			this.name = columns[14];
			this.name = this.name.Replace("\\n", "\n");
			this.description = columns[15];
			this.description = this.description.Replace("\\n", "\n");
			// AI id is 0 when the cell is empty or not a number.
			int.TryParse(columns[16], out this.aiId);
		}

	}
}
