/*
 * Holds one row of a biography random event table. init reads columns 1 to 4 and 6 as integers
 * with int.TryParse, column 5 as text with backslash-n pairs turned into newlines, and column 7 as
 * a JSON array. Columns 8 to 12 give the grade, icon, description id, random type and a name id.
 * The row needs at least 13 cells or indexing throws.
 */
using System;

namespace ElviTix.TableUtility
{
    public class BiographyRandomEvent : TableBase
    {
        private int _number;
        private int _group;
        private int _ifShow;
        private int _num;
        private string _event;
        private int _reward;
        /// <summary>
        /// Item has no initial value, so Item and m_itemId are null until init runs.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray _item;
        public BiographyRandomEvent()
        {
        }

        public int Number
        {
            get
            {
                return this._number;
            }
        }
        public int Group
        {
            get
            {
                return this._group;
            }
        }
        public int IfShow
        {
            get
            {
                return this._ifShow;
            }
        }
        public int Num
        {
            get
            {
                return this._num;
            }
        }
        public string Event
        {
            get
            {
                return this._event;
            }
        }
        public int Reward
        {
            get
            {
                return this._reward;
            }
        }
        public Newtonsoft.Json.Linq.JArray Item
        {
            get
            {
                return this._item;
            }
        }

        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _number);
            int.TryParse(parameters[2], out _group);
            int.TryParse(parameters[3], out _ifShow);
            int.TryParse(parameters[4], out _num);
            _event = parameters[5];
            _event = _event.Replace("\\n", "\n");
            int.TryParse(parameters[6], out _reward);
            // Column 7 must be a JSON array; an object or a scalar makes the cast throw
            // InvalidCastException. m_itemId returns this same JArray.
            this._item = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[7].ToString());

            // Columns 8 on, read under the names callers use.
            int.TryParse(parameters[8], out this._grade);
            // The icon text is stored raw, without the newline conversion of column 5, and both
            // icon and ramdectIcon return it.
            this._icon = parameters[9];
            int.TryParse(parameters[10], out this._descId);
            int.TryParse(parameters[11], out this._ramdomType);
            int.TryParse(parameters[12], out this._m_nameDetailsId);
        }

        // Columns and values under the names callers use.
        private int _grade;
        public int grade { get { return this._grade; } }
        private string _icon = string.Empty;
        public string icon { get { return this._icon; } }
        public string ramdectIcon { get { return this._icon; } }
        private int _descId;
        public int descId { get { return this._descId; } }
        private int _ramdomType;
        public int ramdomType { get { return this._ramdomType; } }
        private int _m_nameDetailsId;
        public int m_nameDetailsId { get { return this._m_nameDetailsId; } }
        public Newtonsoft.Json.Linq.JArray m_itemId { get { return Item; } }
    }
}
