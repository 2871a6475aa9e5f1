/*
 * Holds one sitcom trigger row read from indexes 1 to 12, so the row needs at least 13 cells.
 * Integers go through int.TryParse and leave 0 when empty or non-numeric. The name has its escaped
 * newlines expanded, and the references cell at index 8 is kept as is. Several properties are
 * second names: episode is the execute type, fbType the trigger copy instance id, and id the Id
 * column.
 */
using System;

namespace ElviTix.TableUtility
{
    public class TableSitcomTrigger : TableBase
    {
        private int _Id;
        private string _Name;
        private int _IsShow;
        private int _IsClick;
        private int _IsLisaten;

        public TableSitcomTrigger()
        {
        }

        public int Id
        {
            get { return _Id; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public int IsShow
        {
            get { return _IsShow; }
        }

        public int IsClick
        {
            get { return _IsClick; }
        }

        public int IsLisaten
        {
            get { return _IsLisaten; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _Id);
            _Name = textValues[2];
            // Turns each escaped backslash-n pair in the name into a real newline.
            _Name = _Name.Replace("\\n", "\n");
            int.TryParse(textValues[3], out _IsShow);
            int.TryParse(textValues[4], out _IsClick);
            int.TryParse(textValues[5], out _IsLisaten);

            // Columns 6 on, read under the names callers use.
            int.TryParse(textValues[6], out this._executetype);
            int.TryParse(textValues[7], out this._triggercopyinstanceid);
            // The references cell is stored raw, without parsing or newline expansion.
            this._references = textValues[8];
            int.TryParse(textValues[9], out this._sitcomtype);
            int.TryParse(textValues[10], out this._battletype);
            int.TryParse(textValues[11], out this._SitcomID);
            // The area is 0 when column 12 is empty or not a number.
            int.TryParse(textValues[12], out this._area);
        }
 


        // Columns and values under the names callers use.
        private int _executetype;
        public int executetype { get { return this._executetype; } }
        public int episode { get { return this._executetype; } }
        private int _triggercopyinstanceid;
        public int triggercopyinstanceid { get { return this._triggercopyinstanceid; } }
        public int fbType { get { return this._triggercopyinstanceid; } }
        /// <summary>
        /// Empty until init stores column 8.
        /// </summary>
        private string _references = string.Empty;
        public string references { get { return this._references; } }
        private int _sitcomtype;
        public int sitcomtype { get { return this._sitcomtype; } }
        private int _battletype;
        public int battletype { get { return this._battletype; } }
        private int _SitcomID;
        public int SitcomID { get { return this._SitcomID; } }
        private int _area;
        public int area { get { return this._area; } }
        // When a row triggers is its sitcom type (2: in a battle, as BattleTrigger reads it).
        public int triggertime { get { return this._sitcomtype; } }
        public int triggerWhen { get { return this._sitcomtype; } }
        /// <summary>
        /// id returns Id, the column 1 integer.
        /// </summary>
        public int id { get { return Id; } }
    }
}
