using System;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// Story-mode random event row. Columns 1 to 4 and 6 are integers, column 5 is the event text,
    /// and column 7 is a JSON array of items.
    /// </summary>
    public class BiographyRandomEvent : TableBase
    {
        private int _number;
        private int _group;
        private int _ifShow;
        private int _num;
        private string _event;
        private int _reward;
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

        /// <summary>
        /// A row shorter than eight cells throws. Integer cells that do not parse are left at 0.
        /// </summary>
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
            // Item must deserialize to a JSON array, and a JSON object or other value makes the
            // cast throw.
            this._item = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[7].ToString());
        }
    }
}
