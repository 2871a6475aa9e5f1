namespace ElviTix.TableUtility
{
    /// <summary>
    /// Bot row. Column 1 is a JSON array of skills and column 2 is Mount.
    /// </summary>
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
            // A cell that holds valid JSON but not an array makes the cast throw
            // InvalidCastException, which aborts the row.
            this._skills = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[1].ToString());
            int.TryParse(parameters[2], out _mount);
        }
    }
}
