/*
 * Holds one row of an affix table: init takes the row's cells as strings and fills read-only
 * properties, with columns 1 to 12 read here after the base class's init. Text cells have each
 * literal backslash-n pair turned into a newline, and number cells go through int.TryParse, so a
 * blank or non-numeric cell reads as 0. The row must have at least 13 cells or indexing throws
 * before init finishes. Until init runs, Name and Description are null and every number is 0.
 */
using System;

namespace ElviTix.TableUtility
{
    public class AffixProperty : TableBase
    {
        private string _name;
        private string _description;
        private int _min;
        private int _max;
        private int _step;
        private int _weight;
        private int _level;
        public AffixProperty()
        {
        }

        public string Name
        {
            get
            {
                return this._name;
            }
        }
        public string Description
        {
            get
            {
                return this._description;
            }
        }
        public int Min
        {
            get
            {
                return this._min;
            }
        }
        public int Max
        {
            get
            {
                return this._max;
            }
        }
        public int Step
        {
            get
            {
                return this._step;
            }
        }
        public int Weight
        {
            get
            {
                return this._weight;
            }
        }
        public int Level
        {
            get
            {
                return this._level;
            }
        }

        /// <summary>
        /// Calls the base init first, then reads its own columns at fixed positions. Inserting a
        /// column in the table shifts every value after it.
        /// </summary>
        public override void init(string[] parameters)
        {
            base.init(parameters);
            _name = parameters[1];
            _name = _name.Replace("\\n", "\n");
            _description = parameters[2];
            _description = _description.Replace("\\n", "\n");
            int.TryParse(parameters[3], out _min);
            int.TryParse(parameters[4], out _max);
            int.TryParse(parameters[5], out _step);
            int.TryParse(parameters[6], out _weight);
            int.TryParse(parameters[7], out _level);

            // Columns 8 on, read under the names callers use.
            this._m_ForceFormula = parameters[8];
            int.TryParse(parameters[9], out this._m_Strength);
            int.TryParse(parameters[10], out this._m_Agility);
            int.TryParse(parameters[11], out this._m_Intellect);
            int.TryParse(parameters[12], out this._m_Recovery);
        }

        // Columns and values under the names callers use.
        private string _m_ForceFormula = string.Empty;
        public string m_ForceFormula { get { return this._m_ForceFormula; } }
        private int _m_Strength;
        public int m_Strength { get { return this._m_Strength; } }
        private int _m_Agility;
        public int m_Agility { get { return this._m_Agility; } }
        private int _m_Intellect;
        public int m_Intellect { get { return this._m_Intellect; } }
        private int _m_Recovery;
        public int m_Recovery { get { return this._m_Recovery; } }
    }
}
