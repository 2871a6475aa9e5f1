/*
 * Holds one sitcom role row. init reads indexes 1 to 5: it keeps the role id and score as text
 * with escaped newlines expanded, splits index 3 into a two-slot float position, and stores the
 * icon and face cells unchanged.
 */
using System;
using System.Linq;

namespace ElviTix.TableUtility
{
    public class TableSitcomRole : TableBase
    {
        private string _RoleId;
        private string _Score;
        /// <summary>
        /// Two slots, fixed at construction.
        /// </summary>
        private float[] _Position = new float[2];

        public TableSitcomRole()
        {
        }

        public string RoleId
        {
            get { return _RoleId; }
        }

        public string Score
        {
            get { return _Score; }
        }

        public float[] Position
        {
            get { return _Position; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            _RoleId = textValues[1];
            _RoleId = _RoleId.Replace("\\n", "\n");
            _Score = textValues[2];
            _Score = _Score.Replace("\\n", "\n");
            // "4,-2" gives [ToFloat of "4", ToFloat of "-2"]; a single value leaves slot 1 at 0.
            int leng = textValues[3].Split(',').Count();
            for (int i = 0; i < 2; i++)
            {
                if (i < leng)
                {
                    _Position[i] = ToFloat(textValues[3].Split(',')[i]);
                }
                else
                {
                    _Position[i] = 0;
                }
            }

            // Columns 4 on, read under the names callers use.
            this._icon = textValues[4];
            // The icon and face cells are stored verbatim.
            this._face = textValues[5];
        }
 


        // Columns and values under the names callers use.
        private string _icon = string.Empty;
        public string icon { get { return this._icon; } }
        private string _face = string.Empty;
        public string face { get { return this._face; } }
        /// <summary>
        /// offset returns the same array object as Position.
        /// </summary>
        public float[] offset { get { return Position; } }
    }
}
