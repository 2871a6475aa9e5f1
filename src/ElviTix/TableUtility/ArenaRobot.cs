/*
 * Holds one row of an arena robot table. Cells 1, 3, 4 and 5 are JSON arrays parsed with
 * Newtonsoft.Json into JArray values, and cell 2 is an integer read with int.TryParse. The row
 * must have at least six cells.
 */
namespace ElviTix.TableUtility
{
    public class ArenaRobot : TableBase
    {
        private Newtonsoft.Json.Linq.JArray _skills;
        private int _mount;
        public ArenaRobot()
        {
        }

        public Newtonsoft.Json.Linq.JArray Skills
        {
            get
            {
                return this._skills;
            }
        }
        public int Mount
        {
            get
            {
                return this._mount;
            }
        }

        public override void init(string[] parameters)
        {
            base.init(parameters);
            // The result is cast to JArray, so a cell holding a JSON object or a plain number
            // throws InvalidCastException, and malformed text throws from the parser. Either way
            // init stops, and the fields before it are already set.
            this._skills = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[1].ToString());
            int.TryParse(parameters[2], out _mount);

            // Columns 3 on, read under the names callers use.
            this._pkg = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[3]);
            this._data = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[4]);
            this._pids = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[5]);
        }

        // Columns and values under the names callers use.
        private Newtonsoft.Json.Linq.JArray _pkg;
        public Newtonsoft.Json.Linq.JArray pkg { get { return this._pkg; } }
        private Newtonsoft.Json.Linq.JArray _data;
        public Newtonsoft.Json.Linq.JArray data { get { return this._data; } }
        private Newtonsoft.Json.Linq.JArray _pids;
        public Newtonsoft.Json.Linq.JArray pids { get { return this._pids; } }
    }
}
