/*
 * Holds one buff table row. init reads it from cell strings at fixed indexes 1 to 49 with no
 * length check, so it expects at least 50 cells and indexing throws on fewer. Integer cells go
 * through int.TryParse, float cells through ToFloat, and the description gets its escaped newlines
 * expanded. Comma lists fill fixed-size arrays, and two cells are parsed as JSON arrays. The later
 * columns are exposed through many alias properties, several of which read one field, so changing
 * how a column is read changes every alias of it at once.
 */
using System;
using System.Linq;

namespace ElviTix.TableUtility
{
    public class TableBuff : TableBase
    {
        private int _ID;
        private int _SkillID;
        private int _Grid;
        private int _Column;
        private int _Line;
        private int _BuffDirection;
        private int _BuffLevel;
        private int _IconID;
        private int _UnitID;
        private int _Duration;
        private string _Describe;
        private int _Overlay;
        private int _ByOverlayState;
        private int _Disappear;
        /// <summary>
        /// Three slots. init fills any slot the cell does not reach with -1, where the other lists
        /// here pad with 0.
        /// </summary>
        private int[] _Limit = new int[3];
        private float _NotActiveTime;
        /// <summary>
        /// Two slots. Missing entries are padded with 0, and entries past the second are ignored.
        /// </summary>
        private int[] _ActiveFormat = new int[2];
        /// <summary>
        /// Null until init runs; after that it holds the array parsed from column 18.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray _TriggerProperty;
        private float _TriggerTime;

        public TableBuff()
        {
        }

        public int ID
        {
            get { return _ID; }
        }

        public int SkillID
        {
            get { return _SkillID; }
        }

        public int Grid
        {
            get { return _Grid; }
        }

        public int Column
        {
            get { return _Column; }
        }

        public int Line
        {
            get { return _Line; }
        }

        public int BuffDirection
        {
            get { return _BuffDirection; }
        }

        public int BuffLevel
        {
            get { return _BuffLevel; }
        }

        public int IconID
        {
            get { return _IconID; }
        }

        public int UnitID
        {
            get { return _UnitID; }
        }

        public int Duration
        {
            get { return _Duration; }
        }

        public string Describe
        {
            get { return _Describe; }
        }

        public int Overlay
        {
            get { return _Overlay; }
        }

        public int ByOverlayState
        {
            get { return _ByOverlayState; }
        }

        public int Disappear
        {
            get { return _Disappear; }
        }

        public int[] Limit
        {
            get { return _Limit; }
        }

        public float NotActiveTime
        {
            get { return _NotActiveTime; }
        }

        public int[] ActiveFormat
        {
            get { return _ActiveFormat; }
        }

        public Newtonsoft.Json.Linq.JArray TriggerProperty
        {
            get { return _TriggerProperty; }
        }

        public float TriggerTime
        {
            get { return _TriggerTime; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _ID);
            int.TryParse(textValues[2], out _SkillID);
            int.TryParse(textValues[3], out _Grid);
            int.TryParse(textValues[4], out _Column);
            int.TryParse(textValues[5], out _Line);
            int.TryParse(textValues[6], out _BuffDirection);
            int.TryParse(textValues[7], out _BuffLevel);
            int.TryParse(textValues[8], out _IconID);
            int.TryParse(textValues[9], out _UnitID);
            int.TryParse(textValues[10], out _Duration);
            _Describe = textValues[11];
            // Turns each escaped backslash-n pair in the cell into a real newline.
            _Describe = _Describe.Replace("\\n", "\n");
            int.TryParse(textValues[12], out _Overlay);
            int.TryParse(textValues[13], out _ByOverlayState);
            // Column 14 holding "3" gives leng 1, so _Limit becomes [3, -1, -1]. An empty cell
            // also gives leng 1, and its failed parse sets slot 0 to 0, giving [0, -1, -1].
            int leng = textValues[14].Split(',').Count();
            for (int i = 0; i < 3; i++)
            {
                if(i<leng)
                    int.TryParse(textValues[14].Split(',')[i], out _Limit[i]);
                else
                    _Limit[i] = -1;
            }
            // int.TryParse sets the field to 0 when the cell is empty or not an integer, so the
            // field never keeps an earlier value.
            int.TryParse(textValues[15], out _Disappear);
            // ToFloat uses the invariant culture, so the table's decimal separator does not
            // depend on the device locale.
            _NotActiveTime = ToFloat(textValues[16]);
            int leng1 = textValues[17].Split(',').Count();
            for (int i = 0; i < 2; i++)
            {
                if (i < leng1)
                    int.TryParse(textValues[17].Split(',')[i], out _ActiveFormat[i]);
                else
                    _ActiveFormat[i] = 0;
            }
            // The explicit cast needs a JSON array. A cell that deserializes to an object or a
            // scalar makes the cast throw InvalidCastException. ToString on a string returns the
            // same text.
            _TriggerProperty = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(textValues[18].ToString());
            _TriggerTime = ToFloat(textValues[19]);

            // Columns 20 on, read under the names callers use.
            int.TryParse(textValues[20], out this._buffType);
            // Columns 21 to 37 sit at fixed positions, so a cell inserted or removed in the table
            // shifts every later field.
            int.TryParse(textValues[21], out this._fetterHero);
            int.TryParse(textValues[22], out this._valueType);
            int.TryParse(textValues[23], out this._iEffectID);
            int.TryParse(textValues[24], out this._m_AttributeType);
            // The field takes the int array ToInts builds from column 25, in place of the empty
            // default.
            this._m_effectColor = ToInts(textValues[25]);
            int.TryParse(textValues[26], out this._m_State);
            this._hitRatio = ToFloat(textValues[27]);
            this._m_EffectList = textValues[28];
            int.TryParse(textValues[29], out this._iBuffType);
            int.TryParse(textValues[30], out this._iParamA);
            int.TryParse(textValues[31], out this._iParamB);
            int.TryParse(textValues[32], out this._m_ChargeType);
            this._m_ChargeValue = ToFloat(textValues[33]);
            this._value = ToFloat(textValues[34]);
            int.TryParse(textValues[35], out this._iDebuffType);
            int.TryParse(textValues[36], out this._m_AttributeValueInt);
            int.TryParse(textValues[37], out this._m_3MoreParam);

            // Columns 38 on, read under the names callers use.
            int.TryParse(textValues[38], out this._iBoostType);
            // Tier index, dispel turn and immune flag become 0 when their cells are empty.
            int.TryParse(textValues[39], out this._iTierIndex);
            int.TryParse(textValues[40], out this._iDispelTurn);
            int.TryParse(textValues[41], out this._iImmune);
            // Column 42 becomes the int array ToInts returns; before init the field is an empty
            // array.
            this._iSubBuffID = ToInts(textValues[42]);
            // Same array cast as column 18, but without the ToString call; the column must still
            // hold a JSON array.
            this._paramExt = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(textValues[43]);

            // Columns 44 on, read under the names callers use.
            int.TryParse(textValues[44], out this._QDamage);
            // Column 45 feeds _Type and Type, which is separate from the buff type of column 20
            // behind buffType and its aliases.
            int.TryParse(textValues[45], out this._Type);
            this._fParam = ToFloat(textValues[46]);
            int.TryParse(textValues[47], out this._delay);
            int.TryParse(textValues[48], out this._Count);
            int.TryParse(textValues[49], out this._max);
        }

        // Columns and values under the names callers use.
        private int _buffType;
        /// <summary>
        /// buffType, ht, m_BuffType, type, targetMetric and target_type all read this one field,
        /// parsed from column 20.
        /// </summary>
        public int buffType { get { return this._buffType; } }
        public int ht { get { return this._buffType; } }
        public int m_BuffType { get { return this._buffType; } }
        public int type { get { return this._buffType; } }
        public int targetMetric { get { return this._buffType; } }
        public int target_type { get { return this._buffType; } }
        private int _fetterHero;
        /// <summary>
        /// fetterHero, m_HeroTableID and fetterWith all return column 21.
        /// </summary>
        public int fetterHero { get { return this._fetterHero; } }
        public int m_HeroTableID { get { return this._fetterHero; } }
        public int fetterWith { get { return this._fetterHero; } }
        private int _valueType;
        public int valueType { get { return this._valueType; } }
        private int _iEffectID;
        public int iEffectID { get { return this._iEffectID; } }
        private int _m_AttributeType;
        public int m_AttributeType { get { return this._m_AttributeType; } }
        /// <summary>
        /// Empty until init replaces it with ToInts' result.
        /// </summary>
        private int[] _m_effectColor = new int[0];
        public int[] m_effectColor { get { return this._m_effectColor; } }
        private int _m_State;
        public int m_State { get { return this._m_State; } }
        private float _hitRatio;
        /// <summary>
        /// hitRatio and iHitRatio both return the column 27 float.
        /// </summary>
        public float hitRatio { get { return this._hitRatio; } }
        public float iHitRatio { get { return this._hitRatio; } }
        /// <summary>
        /// Empty until init stores column 28 as raw text, without newline expansion.
        /// </summary>
        private string _m_EffectList = string.Empty;
        public string m_EffectList { get { return this._m_EffectList; } }
        private int _iBuffType;
        public int iBuffType { get { return this._iBuffType; } }
        private int _iParamA;
        public int iParamA { get { return this._iParamA; } }
        private int _iParamB;
        public int iParamB { get { return this._iParamB; } }
        private int _m_ChargeType;
        public int m_ChargeType { get { return this._m_ChargeType; } }
        private float _m_ChargeValue;
        public float m_ChargeValue { get { return this._m_ChargeValue; } }
        private float _value;
        /// <summary>
        /// value returns the float from column 34, not an integer like most of the neighbouring
        /// columns.
        /// </summary>
        public float value { get { return this._value; } }
        private int _iDebuffType;
        public int iDebuffType { get { return this._iDebuffType; } }
        private int _m_AttributeValueInt;
        public int m_AttributeValueInt { get { return this._m_AttributeValueInt; } }
        private int _m_3MoreParam;
        public int m_3MoreParam { get { return this._m_3MoreParam; } }
        /// <summary>
        /// These four read fields of the first block: the icon id from column 8, the duration from
        /// column 10 twice, and the buff level from column 7.
        /// </summary>
        public int m_IconID { get { return IconID; } }
        public int m_Time { get { return Duration; } }
        public int iDurationTime { get { return Duration; } }
        public int iLevel { get { return BuffLevel; } }

        // Columns and values under the names callers use.
        private int _iBoostType;
        public int iBoostType { get { return this._iBoostType; } }
        private int _iTierIndex;
        public int iTierIndex { get { return this._iTierIndex; } }
        private int _iDispelTurn;
        public int iDispelTurn { get { return this._iDispelTurn; } }
        private int _iImmune;
        public int iImmune { get { return this._iImmune; } }
        private int[] _iSubBuffID = new int[0];
        /// <summary>
        /// Same array object as the field, so a caller changing an entry changes it for every
        /// reader of this row.
        /// </summary>
        public int[] iSubBuffID { get { return this._iSubBuffID; } }
        private Newtonsoft.Json.Linq.JArray _paramExt;
        /// <summary>
        /// Null until init parses column 43.
        /// </summary>
        public Newtonsoft.Json.Linq.JArray paramExt { get { return this._paramExt; } }
        /// <summary>
        /// A third name for the column 8 icon id, next to IconID and m_IconID.
        /// </summary>
        public int iEffectIcon { get { return IconID; } }

        // Columns and values under the names callers use.
        private int _QDamage;
        public int QDamage { get { return this._QDamage; } }
        private int _Type;
        public int Type { get { return this._Type; } }
        private float _fParam;
        public float fParam { get { return this._fParam; } }
        private int _delay;
        public int delay { get { return this._delay; } }
        private int _Count;
        /// <summary>
        /// Count is the column 48 integer; it does not count anything in this object.
        /// </summary>
        public int Count { get { return this._Count; } }
        private int _max;
        public int max { get { return this._max; } }
        /// <summary>
        /// Param is another name for iParamA, the column 30 integer.
        /// </summary>
        public int Param { get { return iParamA; } }
    }
}
