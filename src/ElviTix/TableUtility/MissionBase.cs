/*
 * Reads a mission row into typed fields: numbers and texts from columns 1 to 15, a JSON reward
 * array from column 9 and up to three condition ids from column 10. Rows with more than 18 cells
 * also give a difficulty, a mark kind and a guide trigger. Many read-only properties return the
 * same few fields under other names, so one row serves callers that expect different column names.
 * category, icon and group are public fields, so their properties return any value assigned after
 * init.
 */
using System;

namespace ElviTix.TableUtility
{

	public partial class MissionBase : TableBase
	{
		int missionType;
		public int MissionType { get { return this.missionType; } }

		public int category;
		public int Category { get { return this.category; } }

		string title;
		public string Title { get { return this.title; } }

		string description;
		public string Description { get { return this.description; } }

		int targetCount;
		public int TargetCount { get { return this.targetCount; } }

		string targetValue;
		public string TargetValue { get { return this.targetValue; } }

		public string icon;
		public string Icon { get { return this.icon; } }

		int order;
		public int Order { get { return this.order; } }

		Newtonsoft.Json.Linq.JArray rewards;
		public Newtonsoft.Json.Linq.JArray Rewards { get { return this.rewards; } }

		int[] conditions = new int[3];
		public int[] Conditions { get { return this.conditions; } }

		string link;
		public string Link { get { return this.link; } }

		string scene;
		public string Scene { get { return this.scene; } }

		int nextMissionId;
		public int NextMissionId { get { return this.nextMissionId; } }

		string extra;
		public string Extra { get { return this.extra; } }

		public int group;
		public int Group { get { return this.group; } }

		// The row's columns under the names callers use: the trigger expression stands in extra,
		// the completion expression in targetValue, the condition's text in description, and the
		// jump ids in conditions.
		public int id { get { return DropID; } }
		public int Id { get { return DropID; } }
		public int m_ID { get { return DropID; } }
		public int m_id { get { return DropID; } }
		public string m_ContentIstance { get { return this.title; } }
		public string desc { get { return this.title; } }
		public string m_IconName { get { return this.icon; } }
		public string szItembase { get { return this.icon; } }
		public int taskID { get { return DropID; } }
		public int taskId { get { return DropID; } }
		public string name { get { return this.title; } }
		public string Name { get { return this.title; } }
		/// <summary>
		/// tips parses the description each time it is read. A description of "305" gives 305, and
		/// any text that isn't a whole number gives 0. TaskDirection returns the same value.
		/// </summary>
		public int tips { get { int id; int.TryParse(this.description, out id); return id; } }
		public string TaskDescription { get { return this.description; } }
		public int TaskDirection { get { return tips; } }
		public string ComplateTip { get { return this.description; } }
		public string TaskIcon { get { return this.icon; } }
		public string stat { get { return this.extra; } }
		public string complish { get { return this.targetValue; } }
		public string Condition { get { return this.description; } }
		public Newtonsoft.Json.Linq.JArray reward { get { return this.rewards; } }
		public int[] goto_function { get { return this.conditions; } }
		public int event_kind { get { return this.missionType; } }
		public int type { get { return this.missionType; } }
		public int taskType { get { return this.missionType; } }
		public int taskTypeID { get { return this.missionType; } }
		public int m_TaskType { get { return this.missionType; } }
		public int type1 { get { return this.category; } }
		public int m_GroupID { get { return this.group; } }
		public int sortId { get { return this.order; } }
		public string descript { get { return this.description; } }
		// Columns 16 on, read when the row has them: the difficulty (its ten-thousands pick the
		// frame), the kind of mark the dungeon shows (1 main mission, 2 chapter) and the guide
		// trigger that runs while the task is in progress.
		int difficultyValue;
		int resByType;
		string guideTrigger = "";
		public int difficulty { get { return this.difficultyValue; } }
		public int nDifficulty { get { return this.difficultyValue; } }
		public int nResByType { get { return this.resByType; } }
		public string sztargetri { get { return this.guideTrigger; } }

		public override void init(string[] columns)
		{
			// Columns 1 to 15 are read without a length check, so a row needs at least 16 cells.
			base.init(columns);
			int.TryParse(columns[1], out this.missionType);
			int.TryParse(columns[2], out this.category);
			// Literal backslash-n pairs are turned into line breaks, so title, description,
			// targetValue, icon, link, scene and extra may hold real newlines.
			this.title = columns[3];
			this.title = this.title.Replace("\\n", "\n");
			this.description = columns[4];
			this.description = this.description.Replace("\\n", "\n");
			int.TryParse(columns[5], out this.targetCount);
			this.targetValue = columns[6];
			this.targetValue = this.targetValue.Replace("\\n", "\n");
			this.icon = columns[7];
			this.icon = this.icon.Replace("\\n", "\n");
			int.TryParse(columns[8], out this.order);
			// Column 9 must hold a JSON array, because the result is cast to JArray; a JSON object
			// there makes the cast throw.
			this.rewards = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(columns[9].ToString());
			// Column 10 lists up to three ids: "12,40" gives 12, 40 and 0, and any fourth entry is
			// dropped.
			int conditionCount = columns[10].Split(new char[] { ',' }).Length;
			for (int i = 0; i < 3; i++)
			{
				if (i < conditionCount)
					int.TryParse(columns[10].Split(new char[] { ',' })[i], out this.conditions[i]);
				else this.conditions[i] = 0;
			}
			this.link = columns[11];
			this.link = this.link.Replace("\\n", "\n");
			this.scene = columns[12];
			this.scene = this.scene.Replace("\\n", "\n");
			int.TryParse(columns[13], out this.nextMissionId);
			this.extra = columns[14];
			this.extra = this.extra.Replace("\\n", "\n");
			int.TryParse(columns[15], out this.group);
			// The guard needs index 18 to exist. A 19-cell row reads all three extra cells. An
			// 18-cell row skips them, so they keep their values, which on a fresh object are 0, 0
			// and the empty initial trigger text.
			if (columns.Length > 18)
			{
				int.TryParse(columns[16], out this.difficultyValue);
				int.TryParse(columns[17], out this.resByType);
				this.guideTrigger = columns[18];
			}
		}

	}
}
