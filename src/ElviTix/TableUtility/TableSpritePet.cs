using System;

namespace ElviTix.TableUtility {
	/// <summary>
	/// One spirit pet: its hero model, the items and level it needs to unlock, what it produces
	/// and how often, and the common and rare food that train each of its skill slots.
	/// </summary>
	public class TableSpritePet : TableBase {
		private int _heroID, _requireLevel, _produceTimes, _mdwLimitNumber;
		private int[] _costItemId, _costItemCount, _produceItems, _retWorkingTime;
		private int[] _materialsID1, _materialsNum1, _rareFoodId, _rareFoodNum;

		public int id { get { return DropID; } }
		public int heroID { get { return _heroID; } }
		public int requireLevel { get { return _requireLevel; } }
		public int[] costItemId { get { return _costItemId; } }
		public int[] costItemCount { get { return _costItemCount; } }
		public int[] produceItems { get { return _produceItems; } }
		public int produceTimes { get { return _produceTimes; } }
		public int mdwLimitNumber { get { return _mdwLimitNumber; } }
		/// <summary>Minutes a production run takes, by the run chosen.</summary>
		public int[] retWorkingTime { get { return _retWorkingTime; } }
		public int[] MaterialsID1 { get { return _materialsID1; } }
		public int[] MaterialsNum1 { get { return _materialsNum1; } }
		public int[] RareFoodId { get { return _rareFoodId; } }
		public int[] RareFoodNum { get { return _rareFoodNum; } }

		public TableSpritePet() { }

		override public void init(string[] row) {
			base.init(row);
			int.TryParse(row[1], out _heroID);
			int.TryParse(row[2], out _requireLevel);
			_costItemId = ToInts(row[3]);
			_costItemCount = ToInts(row[4]);
			_produceItems = ToInts(row[5]);
			int.TryParse(row[6], out _produceTimes);
			int.TryParse(row[7], out _mdwLimitNumber);
			_retWorkingTime = ToInts(row[8]);
			_materialsID1 = ToInts(row[9]);
			_materialsNum1 = ToInts(row[10]);
			_rareFoodId = ToInts(row[11]);
			_rareFoodNum = ToInts(row[12]);

			// Columns 13 on, read under the names callers use.
			this._sceneRes = row[13];
			int.TryParse(row[14], out this._Name);
			this._normalSkill = row[15];
			this._specialSkill = row[16];
			this._profSkill = row[17];
		}

		// Columns and values under the names callers use.
		private string _sceneRes = string.Empty;
		public string sceneRes { get { return this._sceneRes; } }
		private int _Name;
		public int Name { get { return this._Name; } }
		public int spriteNameDictionaryId { get { return this._Name; } }
		private string _normalSkill = string.Empty;
		public string normalSkill { get { return this._normalSkill; } }
		private string _specialSkill = string.Empty;
		public string specialSkill { get { return this._specialSkill; } }
		private string _profSkill = string.Empty;
		public string profSkill { get { return this._profSkill; } }
		// The three skill id lists as the skill reset reads them.
		public string NormalSkillGroup { get { return this._normalSkill; } }
		public string RareSkillGroup1 { get { return this._specialSkill; } }
		public string RareSkillGroup2 { get { return this._profSkill; } }
	}
}
