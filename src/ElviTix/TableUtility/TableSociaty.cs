/*
 * Holds one table row read from indexes 1 to 15. Integer cells go through int.TryParse, one
 * description has its escaped newlines expanded, two cells at 6 and 11 become JSON arrays, and the
 * text at index 15 is kept as is. id returns the base's DropID, not the ID column, and
 * max_normal_members is another name for maxMemberCount.
 */
using System;

namespace ElviTix.TableUtility
{
    public class TableSociaty : TableBase
    {
        private int _ID;
        private int _IconID;
        private int _BuffID;
        private int _IconShow;
        private string _CardDescribe;
        /// <summary>
        /// Null until init parses column 6.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray _CardIntroduction;
        private int _CrystalNum;
        private int _CardItemNum;

        public TableSociaty()
        {
        }

        public int ID
        {
            get { return _ID; }
        }

        public int IconID
        {
            get { return _IconID; }
        }

        public int BuffID
        {
            get { return _BuffID; }
        }

        public int IconShow
        {
            get { return _IconShow; }
        }

        public string CardDescribe
        {
            get { return _CardDescribe; }
        }

        public Newtonsoft.Json.Linq.JArray CardIntroduction
        {
            get { return _CardIntroduction; }
        }

        public int CrystalNum
        {
            get { return _CrystalNum; }
        }

        public int CardItemNum
        {
            get { return _CardItemNum; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _ID);
            int.TryParse(textValues[2], out _IconID);
            int.TryParse(textValues[3], out _BuffID);
            int.TryParse(textValues[4], out _IconShow);
            _CardDescribe = textValues[5];
            // Turns each escaped backslash-n pair into a real newline.
            _CardDescribe = _CardDescribe.Replace("\\n", "\n");
            // The cast needs a JSON array. Any other JSON value in column 6 makes it throw
            // InvalidCastException.
            _CardIntroduction = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(textValues[6].ToString());
            int.TryParse(textValues[7], out _CrystalNum);
            int.TryParse(textValues[8], out _CardItemNum);

            // Columns 9 on, read under the names callers use.
            int.TryParse(textValues[9], out this._maxViceLeaderCount);
            int.TryParse(textValues[10], out this._maxMemberCount);
            // Same cast rule for column 11; until init runs the field is null.
            this._monthReward = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(textValues[11]);
            int.TryParse(textValues[12], out this._capacity);
            int.TryParse(textValues[13], out this._gold);
            int.TryParse(textValues[14], out this._upgradeTime);
            // Stored verbatim, as text rather than a number.
            this._lgNextMaxMemberCount = textValues[15];
        }

        // Columns and values under the names callers use.
        private int _maxViceLeaderCount;
        public int maxViceLeaderCount { get { return this._maxViceLeaderCount; } }
        private int _maxMemberCount;
        public int maxMemberCount { get { return this._maxMemberCount; } }
        private Newtonsoft.Json.Linq.JArray _monthReward;
        public Newtonsoft.Json.Linq.JArray monthReward { get { return this._monthReward; } }
        private int _capacity;
        public int capacity { get { return this._capacity; } }
        private int _gold;
        public int gold { get { return this._gold; } }
        private int _upgradeTime;
        public int upgradeTime { get { return this._upgradeTime; } }
        private string _lgNextMaxMemberCount = string.Empty;
        public string lgNextMaxMemberCount { get { return this._lgNextMaxMemberCount; } }
        /// <summary>
        /// Reads the base's DropID, not the ID field set from column 1.
        /// </summary>
        public int id { get { return DropID; } }

        // Columns and values under the names callers use.
        public int max_normal_members { get { return maxMemberCount; } }
    }
}
