/*
 * Reads a monster row. Columns 1 to 16 give stats, prefab, type, element and grade, three-slot
 * skill, resist and weakness lists, a JSON drop array, a name, a description and an AI id. Columns
 * 17 to 28 give twelve further cells, and column 29 gives an optional warning id. Many properties
 * return the same underscore field under other names, so the model id can be read as modelId,
 * heroid, ht or NameID. name is a public field, so Name returns any value assigned after init.
 */
using System;

namespace ElviTix.TableUtility
{

	public partial class Monster : TableBase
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

		public string name;
		public string Name { get { return this.name; } }

		string description;
		public string Description { get { return this.description; } }

		int aiId;
		public int AiId { get { return this.aiId; } }

		public override void init(string[] columns)
		{
			base.init(columns);
			// Columns 1 to 28 are read without a length check, so a row needs at least 29 cells. A
			// numeric cell that fails to parse gives 0.
			int.TryParse(columns[1], out this.level);
			int.TryParse(columns[2], out this.hp);
			int.TryParse(columns[3], out this.attack);
			int.TryParse(columns[4], out this.defense);
			int.TryParse(columns[5], out this.speed);
			this.prefab = columns[6];
			this.prefab = this.prefab.Replace("\\n", "\n");
			int.TryParse(columns[7], out this.monsterType);
			int.TryParse(columns[8], out this.element);
			int.TryParse(columns[9], out this.grade);
			// Skills, resists and weaknesses each keep the first three comma-separated entries and
			// zero the rest: "101,102" gives 101, 102 and 0.
			int skillCount = columns[10].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 3; i++)
			{
				if (i < skillCount)
					int.TryParse(columns[10].Split(new char[] { ',' })[i], out this.skills[i]);
				else this.skills[i] = 0;
			}
			// Column 11 must be a JSON array for the JArray cast to succeed, and the same holds
			// for column 22 below.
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
			int.TryParse(columns[16], out this.aiId);

			// Columns 17 on, read under the names callers use.
			int.TryParse(columns[17], out this._modelId);
			int.TryParse(columns[18], out this._star);
			// talentSkills, m_head_ef and m_change_ef keep their cells as raw text, with no
			// backslash-n replacement.
			this._talentSkills = columns[19];
			int.TryParse(columns[20], out this._endingLevel);
			int.TryParse(columns[21], out this._transLevel);
			this._StartBattle = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(columns[22]);
			// StatusData, m_skin and m_abnormality come from the base's ToInts; before init they
			// are empty arrays, not null.
			this._StatusData = ToInts(columns[23]);
			int.TryParse(columns[24], out this._drop_item);
			this._m_skin = ToInts(columns[25]);
			this._m_abnormality = ToInts(columns[26]);
			this._m_head_ef = columns[27];
			this._m_change_ef = columns[28];
			// Column 29: the dictionary id of the warning shown when this boss is fought (0 for none).
			if (columns.Length > 29)
				int.TryParse(columns[29], out this._warnTextId);
		}


		// Columns and values under the names callers use.
		private int _modelId;
		public int modelId { get { return this._modelId; } }
		/// <summary>
		/// Set only when the row has at least 30 cells; on a fresh object, a 29-cell row leaves it
		/// at 0.
		/// </summary>
		private int _warnTextId;
		public int warnTextId { get { return this._warnTextId; } }
		/// <summary>
		/// ModelName, heroid, ht and NameID all return the int model id from column 17.
		/// </summary>
		public int ModelName { get { return this._modelId; } }
		public int heroid { get { return this._modelId; } }
		public int ht { get { return this._modelId; } }
		public int NameID { get { return this._modelId; } }
		private int _star;
		public int star { get { return this._star; } }
		/// <summary>
		/// Each alias here returns the field declared just above it: Mesh is column 18, ActiveSkill
		/// and Talent1 are column 19, InnateSkill is column 20 and PassiveSkill is column 21.
		/// </summary>
		public int Mesh { get { return this._star; } }
		private string _talentSkills = string.Empty;
		public string talentSkills { get { return this._talentSkills; } }
		public string ActiveSkill { get { return this._talentSkills; } }
		public string Talent1 { get { return this._talentSkills; } }
		private int _endingLevel;
		public int endingLevel { get { return this._endingLevel; } }
		public int InnateSkill { get { return this._endingLevel; } }
		private int _transLevel;
		public int transLevel { get { return this._transLevel; } }
		public int PassiveSkill { get { return this._transLevel; } }
		private Newtonsoft.Json.Linq.JArray _StartBattle;
		public Newtonsoft.Json.Linq.JArray StartBattle { get { return this._StartBattle; } }
		private int[] _StatusData = new int[0];
		public int[] StatusData { get { return this._StatusData; } }
		private int _drop_item;
		public int drop_item { get { return this._drop_item; } }
		/// <summary>
		/// m_trigger_type returns the same column 24 value as drop_item.
		/// </summary>
		public int m_trigger_type { get { return this._drop_item; } }
		private int[] _m_skin = new int[0];
		public int[] m_skin { get { return this._m_skin; } }
		private int[] _m_abnormality = new int[0];
		public int[] m_abnormality { get { return this._m_abnormality; } }
		private string _m_head_ef = string.Empty;
		public string m_head_ef { get { return this._m_head_ef; } }
		private string _m_change_ef = string.Empty;
		public string m_change_ef { get { return this._m_change_ef; } }
		/// <summary>
		/// ATK returns attack from column 3, and carrer, m_type and type all return monsterType
		/// from column 7.
		/// </summary>
		public int ATK { get { return Attack; } }
		public int carrer { get { return MonsterType; } }
		public int m_type { get { return MonsterType; } }
		public int type { get { return MonsterType; } }
	}
}
