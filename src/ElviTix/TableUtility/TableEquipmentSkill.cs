/*
 * Holds one equipment-skill row. init reads columns 1 to 12 always and columns 13 to 24 only when
 * the row reaches index 24. A shorter row leaves the trigger fields at 0, the buff strings empty,
 * _ParaMiner as two zeros and _Type as an empty JSON array. Two cells become JSON arrays by
 * different routes: column 10 through JsonConvert and a cast, and column 24 through JArray.Parse
 * with a fallback for an empty cell. The snake_case properties at the end each return one of the
 * optional fields.
 */
using System;
using System.Linq;

namespace ElviTix.TableUtility
{
    public class TableEquipmentSkill : TableBase
    {
        private int _ID;
        private float _NormalRate;
        private int _IconID;
        private float _EffectOfCD;
        private int _AutoEquipment;
        /// <summary>
        /// Two slots. Missing entries become 0 and entries past the second are ignored.
        /// </summary>
        private float[] _CDRange = new float[2];
        private int _Guide;
        private float _AwakefulBranch;
        private string _SkillName;
        /// <summary>
        /// Null until init parses column 10.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray _SkillTips;
        private string _PartOfDesc;
        private int _UnlockItemNumber;

        public TableEquipmentSkill()
        {
        }

        public int ID
        {
            get { return _ID; }
        }

        public float NormalRate
        {
            get { return _NormalRate; }
        }

        public int IconID
        {
            get { return _IconID; }
        }

        public float EffectOfCD
        {
            get { return _EffectOfCD; }
        }

        public int AutoEquipment
        {
            get { return _AutoEquipment; }
        }

        public float[] CDRange
        {
            get { return _CDRange; }
        }

        public int Guide
        {
            get { return _Guide; }
        }

        public float AwakefulBranch
        {
            get { return _AwakefulBranch; }
        }

        public string SkillName
        {
            get { return _SkillName; }
        }

        public Newtonsoft.Json.Linq.JArray SkillTips
        {
            get { return _SkillTips; }
        }

        public string PartOfDesc
        {
            get { return _PartOfDesc; }
        }

        public int UnlockItemNumber
        {
            get { return _UnlockItemNumber; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _ID);
            _NormalRate = ToFloat(textValues[2]);
            int.TryParse(textValues[3], out _IconID);
            _EffectOfCD = ToFloat(textValues[4]);
            int.TryParse(textValues[5], out _AutoEquipment);
            // A cell "1.5" gives [ToFloat of "1.5", 0]; a third entry would be ignored.
            int leng = textValues[6].Split(',').Count();
            for (int i = 0; i < 2; i++)
            {
                if (i < leng)
                    _CDRange[i] = ToFloat(textValues[6].Split(',')[i]);
                else
                    _CDRange[i] = 0f;
            }
            int.TryParse(textValues[7], out _Guide);
            _AwakefulBranch = ToFloat(textValues[8]);
            _SkillName = textValues[9];
            _SkillName = _SkillName.Replace("\\n", "\n");
            // The cast needs a JSON array. Any other JSON value in column 10 makes it throw
            // InvalidCastException.
            _SkillTips = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(textValues[10].ToString());
            _PartOfDesc = textValues[11];
            // Both text columns 9 and 11 turn each escaped backslash-n pair into a real newline.
            _PartOfDesc = _PartOfDesc.Replace("\\n", "\n");
            int.TryParse(textValues[12], out _UnlockItemNumber);
            // Columns 13 on (the trigger condition and its odds, the action fired, the attribute
            // and role class filters, the HP and MP buffs, the lock time, the condition parameter
            // and range, the points per roll, the effect list) are read when the row has them.
            if (textValues.Length > 24)
            {
                // A length above 24 means index 24 exists. Otherwise none of the twelve optional
                // reads happen.
                int.TryParse(textValues[13], out _ActCondition);
                int.TryParse(textValues[14], out _ActOdds);
                int.TryParse(textValues[15], out _ActionId);
                int.TryParse(textValues[16], out _AttType);
                int.TryParse(textValues[17], out _ClassFilter);
                // The HP and MP buff cells are kept as raw strings, without parsing or newline
                // expansion.
                _HpBuff = textValues[18];
                _MpBuff = textValues[19];
                _LockTime = ToFloat(textValues[20]);
                int.TryParse(textValues[21], out _Para);
                // ToInts' result replaces the two-zero default, so its length follows the cell
                // rather than staying at 2.
                _ParaMiner = ToInts(textValues[22]);
                _SkillCost = ToFloat(textValues[23]);
                // The effects, a JSON list of {id, value} that a skill adds and removes.
                _Type = string.IsNullOrEmpty(textValues[24]) ? new Newtonsoft.Json.Linq.JArray() : Newtonsoft.Json.Linq.JArray.Parse(textValues[24]);
            }
        }

        private int _ActCondition;
        private int _ActOdds;
        private int _ActionId;
        private int _AttType;
        private int _ClassFilter;
        private string _HpBuff = string.Empty;
        private string _MpBuff = string.Empty;
        private float _LockTime;
        private int _Para;
        /// <summary>
        /// Stays two zeros unless the optional columns are read.
        /// </summary>
        private int[] _ParaMiner = new int[2];
        private float _SkillCost;
        /// <summary>
        /// Starts as an empty array, so type is never null for a row without column 24, and an
        /// empty cell there also gives an empty array.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray _Type = new Newtonsoft.Json.Linq.JArray();

        // The row's columns under the names its callers use.
        public int act_condition { get { return _ActCondition; } }
        public int act_odds { get { return _ActOdds; } }
        public int action_id { get { return _ActionId; } }
        public int att_type { get { return _AttType; } }
        public int class_filter { get { return _ClassFilter; } }
        public string hp_buff { get { return _HpBuff; } }
        public string mp_buff { get { return _MpBuff; } }
        public float lock_time { get { return _LockTime; } }
        public int para { get { return _Para; } }
        public int[] para_miner { get { return _ParaMiner; } }
        public float skill_cost { get { return _SkillCost; } }
        /// <summary>
        /// Returns the JSON list itself, so changes made through it change this row's data.
        /// </summary>
        public Newtonsoft.Json.Linq.JArray type { get { return _Type; } }
 

    }
}
