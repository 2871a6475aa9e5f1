/*
 * Holds one row of the artifact table, filled by init from string cells and read through
 * properties. Columns 1 to 21 are always read: integers through int.TryParse, text with
 * backslash-n pairs turned into newlines, floats through the base class's ToFloat, two JSON arrays
 * through Newtonsoft.Json, and three comma lists into fixed arrays of six, two and two slots.
 * Columns 22 to 34, and then 35 and 36, are read only when the row is long enough. Shorter rows
 * load with those values left at 0 or empty. The bottom block gives many caller-facing names that
 * only forward to these same fields.
 */
using System;

namespace ElviTix.TableUtility
{
    public class ArtifactBase : TableBase
    {
        private int _skillLevelMax;
        private int _skillLevelMin;
        private string _skillName;
        private int _skillAsset;
        private string _skillEffectParam;
        private string _skillDescription;
        private int _randomNum;
        private float _lifeMax;
        private float _energyMax;
        private float _recoverLife;
        private float _recoverEnergy;
        private float _recoverLifeDelay;
        private Newtonsoft.Json.Linq.JArray _damagePercentage;
        private int _readyBaseMult;
        private Newtonsoft.Json.Linq.JArray _errorReadyBaseMult;
        private int _itemId;
        private string _itemDescription;
        /// <summary>
        /// The three list arrays keep their sizes for the object's lifetime. init writes into each
        /// slot rather than replacing the array, with loop bounds of six, two and two to match.
        /// </summary>
        private int[] _damageParameter = new int[6];
        private int[] _parameter = new int[2];
        private int[] _skillParam = new int[2];
        private int _lvB1;
        public ArtifactBase()
        {
        }

        public int SkillLevelMax
        {
            get
            {
                return this._skillLevelMax;
            }
        }
        public int SkillLevelMin
        {
            get
            {
                return this._skillLevelMin;
            }
        }
        public string SkillName
        {
            get
            {
                return this._skillName;
            }
        }
        public int SkillAsset
        {
            get
            {
                return this._skillAsset;
            }
        }
        public string SkillEffectParam
        {
            get
            {
                return this._skillEffectParam;
            }
        }
        public string SkillDescription
        {
            get
            {
                return this._skillDescription;
            }
        }
        public int RandomNum
        {
            get
            {
                return this._randomNum;
            }
        }
        public float LifeMax
        {
            get
            {
                return this._lifeMax;
            }
        }
        public float EnergyMax
        {
            get
            {
                return this._energyMax;
            }
        }
        public float RecoverLife
        {
            get
            {
                return this._recoverLife;
            }
        }
        public float RecoverEnergy
        {
            get
            {
                return this._recoverEnergy;
            }
        }
        public float RecoverLifeDelay
        {
            get
            {
                return this._recoverLifeDelay;
            }
        }
        public Newtonsoft.Json.Linq.JArray DamagePercentage
        {
            get
            {
                return this._damagePercentage;
            }
        }
        public int ReadyBaseMult
        {
            get
            {
                return this._readyBaseMult;
            }
        }
        public Newtonsoft.Json.Linq.JArray ErrorReadyBaseMult
        {
            get
            {
                return this._errorReadyBaseMult;
            }
        }
        public int ItemId
        {
            get
            {
                return this._itemId;
            }
        }
        public int[] DamageParameter
        {
            get
            {
                return this._damageParameter;
            }
        }
        public string ItemDescription
        {
            get
            {
                return this._itemDescription;
            }
        }
        public int[] Parameter
        {
            get
            {
                return this._parameter;
            }
        }
        public int[] SkillParam
        {
            get
            {
                return this._skillParam;
            }
        }
        public int LvB1
        {
            get
            {
                return this._lvB1;
            }
        }

        /// <summary>
        /// The row needs at least 22 cells for the unguarded reads. A shorter row throws on
        /// indexing before the optional blocks are reached.
        /// </summary>
        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _skillLevelMax);
            int.TryParse(parameters[2], out _skillLevelMin);
            _skillName = parameters[3];
            _skillName = _skillName.Replace("\\n", "\n");
            int.TryParse(parameters[4], out _skillAsset);
            _skillEffectParam = parameters[5];
            _skillEffectParam = _skillEffectParam.Replace("\\n", "\n");
            _skillDescription = parameters[6];
            _skillDescription = _skillDescription.Replace("\\n", "\n");
            int.TryParse(parameters[7], out _randomNum);
            // These five float columns parse with the invariant culture, and blank or bad cells
            // become 0.
            _lifeMax = ToFloat(parameters[8]);
            _energyMax = ToFloat(parameters[9]);
            _recoverLife = ToFloat(parameters[10]);
            _recoverEnergy = ToFloat(parameters[11]);
            _recoverLifeDelay = ToFloat(parameters[12]);
            // A JSON array such as [1,2] loads as a JArray, but a cell holding an object or a
            // scalar makes the cast throw InvalidCastException.
            this._damagePercentage = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[13].ToString());
            int.TryParse(parameters[14], out _readyBaseMult);
            this._errorReadyBaseMult = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[15].ToString());
            int.TryParse(parameters[16], out _itemId);
            // Example: "101,102,103" gives {101, 102, 103, 0, 0, 0}. An empty cell splits into one
            // empty piece that parses to 0, so all six slots are 0.
            int _damageParameterLen = parameters[17].Split(',').Length;
            for (int _index = 0; _index < 6; _index++)
            {
                if (_index >= _damageParameterLen)
                {
                    _damageParameter[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[17].Split(',')[_index], out _damageParameter[_index]);
            }
            _itemDescription = parameters[18];
            _itemDescription = _itemDescription.Replace("\\n", "\n");
            // Parameter and SkillParam keep only the first two values of their lists, so "5,6,7"
            // yields {5, 6}.
            int _parameterLen = parameters[19].Split(',').Length;
            for (int _index = 0; _index < 2; _index++)
            {
                if (_index >= _parameterLen)
                {
                    _parameter[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[19].Split(',')[_index], out _parameter[_index]);
            }
            int _skillParamLen = parameters[20].Split(',').Length;
            for (int _index = 0; _index < 2; _index++)
            {
                if (_index >= _skillParamLen)
                {
                    _skillParam[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[20].Split(',')[_index], out _skillParam[_index]);
            }
            int.TryParse(parameters[21], out _lvB1);
            // Columns 22 on (name and description ids, originality, prefab, icon, model scale,
            // the pet's distance, orientation, skill timings and animation, unlock condition) are
            // read when the row has them.
            if (parameters.Length > 34)
            {
                // Length greater than 34 means index 34 exists, so a row of exactly 35 cells reads
                // this whole block. A row of 34 cells skips it and keeps 0 for the numbers and
                // string.Empty for prefab, icon and needId.
                int.TryParse(parameters[22], out _nameId);
                int.TryParse(parameters[23], out _descId);
                int.TryParse(parameters[24], out _originality);
                _prefab = parameters[25];
                _icon = parameters[26];
                // The model scale, the distance and the three timing values go through ToFloat,
                // like the five floats of columns 8 to 12.
                _modelScale = ToFloat(parameters[27]);
                _distance = ToFloat(parameters[28]);
                int.TryParse(parameters[29], out _orientation);
                _preSkillTime = ToFloat(parameters[30]);
                _skillTime = ToFloat(parameters[31]);
                _slashTime = ToFloat(parameters[32]);
                int.TryParse(parameters[33], out _skillAnimation);
                // needId is stored as raw text, without the newline conversion the earlier text
                // columns get.
                _needId = parameters[34];
            }
            // Columns 35 and 36 (whether a star break unlocks the artifact as a pet, the lead
            // path to get it) are read when the row has them.
            if (parameters.Length > 36)
            {
                // This block needs 37 cells. A 35- or 36-cell row loads columns 22 to 34 above but
                // leaves both unlock values at 0.
                int.TryParse(parameters[35], out _unlockByStarBreak);
                int.TryParse(parameters[36], out _unlockLeadPath);
            }
        }

        /// <summary>
        /// These fields are only written inside the length checks in init, so their initial values
        /// are what callers see for short rows.
        /// </summary>
        private int _nameId;
        private int _descId;
        private int _originality;
        private string _prefab = string.Empty;
        private string _icon = string.Empty;
        private float _modelScale;
        private float _distance;
        private int _orientation;
        private float _preSkillTime;
        private float _skillTime;
        private float _slashTime;
        private int _skillAnimation;
        private string _needId = string.Empty;
        private int _unlockByStarBreak;
        private int _unlockLeadPath;
        public int unlockByStarBreak { get { return _unlockByStarBreak; } }
        public int unlockLeadPath { get { return _unlockLeadPath; } }

        // The row's columns under the names its callers use.
        public int ID { get { return DropID; } }
        public int Id { get { return DropID; } }
        /// <summary>
        /// mLevel, ID and Id all return the base class's DropID, not a column read in this class.
        /// </summary>
        public int mLevel { get { return DropID; } }
        public int Name { get { return _nameId; } }
        public int name { get { return _nameId; } }
        public int artifact_name { get { return _nameId; } }
        public int mNameKey { get { return _nameId; } }
        public int OpenDesc { get { return _descId; } }
        public int artifact_description1 { get { return _descId; } }
        public int mDescKey { get { return _descId; } }
        /// <summary>
        /// mDesc returns the text of column 18, while mDescKey and OpenDesc return the integer id
        /// from column 23.
        /// </summary>
        public string mDesc { get { return ItemDescription; } }
        /// <summary>
        /// MaxLevel, maxLevel and ArPower all return column 21 through LvB1; maxLevel gets there by
        /// way of MaxLevel.
        /// </summary>
        public int MaxLevel { get { return LvB1; } }
        public int maxLevel { get { return MaxLevel; } }
        /// <summary>
        /// skill, NormalSkill and artifSkillId all end at column 4; skill reaches it through
        /// NormalSkill and then SkillAsset.
        /// </summary>
        public int skill { get { return NormalSkill; } }
        /// <summary>
        /// aura returns UniqueSkill, which is the DamageParameter array itself, so all of these
        /// names share one six-slot array.
        /// </summary>
        public int[] aura { get { return UniqueSkill; } }
        public string modelPrefabPath { get { return Prefab; } }
        public int NormalSkill { get { return SkillAsset; } }
        public int artifSkillId { get { return SkillAsset; } }
        // The aura skills: the six of column 17, one a step of a quality (ArtifactAttr.Scale, 0 to 5).
        public int[] UniqueSkill { get { return DamageParameter; } }
        public int[] skillIds { get { return DamageParameter; } }
        public int ArPower { get { return LvB1; } }
        /// <summary>
        /// Attribute and Scale forward to the JSON arrays of columns 13 and 15, so they share the
        /// parsed JArray objects with DamagePercentage and ErrorReadyBaseMult.
        /// </summary>
        public Newtonsoft.Json.Linq.JArray Attribute { get { return DamagePercentage; } }
        public Newtonsoft.Json.Linq.JArray Scale { get { return ErrorReadyBaseMult; } }
        /// <summary>
        /// StaticAtt returns the column 5 text after its newline conversion.
        /// </summary>
        public string StaticAtt { get { return SkillEffectParam; } }
        public int Originality { get { return _originality; } }
        public string Prefab { get { return _prefab; } }
        /// <summary>
        /// Prefab, model and modelPath return the same column 25 string.
        /// </summary>
        public string model { get { return _prefab; } }
        public string modelPath { get { return _prefab; } }
        /// <summary>
        /// ShowSprite and artifact_icon both return the column 26 string.
        /// </summary>
        public string ShowSprite { get { return _icon; } }
        public string artifact_icon { get { return _icon; } }
        public float modelScale { get { return _modelScale; } }
        public float distance { get { return _distance; } }
        public int orientation { get { return _orientation; } }
        public float preSkillTime { get { return _preSkillTime; } }
        public float skillTime { get { return _skillTime; } }
        public float slashTime { get { return _slashTime; } }
        public int skillAnimation { get { return _skillAnimation; } }
        public string needId { get { return _needId; } }
    }
}
