/*
 * Holds one row of the biography details table, filled by init from the row's string cells.
 * Columns 1 to 20 mix integers, seven comma lists packed into fixed arrays of 2 to 10 slots, text
 * with backslash-n pairs turned into newlines, and one JSON array. Columns 21 to 42 follow, mostly
 * integers, ToInts arrays and raw strings. Every read is unguarded, so the row needs at least 43
 * cells or init throws on indexing. The bottom block gives several names to the same field, such
 * as five names for the column 21 type.
 */
using System;

namespace ElviTix.TableUtility
{
    public class BiographyDetails : TableBase
    {
        private int _group;
        private int _ifShow;
        /// <summary>
        /// The fixed arrays are created once here and only written into by init, whose loop bounds
        /// match these sizes. The getters return them directly, so caller edits change the row.
        /// </summary>
        private int[] _resType = new int[4];
        private int[] _strengthType = new int[5];
        private int[] _friendType = new int[10];
        private int[] _attribute = new int[4];
        private int _num;
        private int[] _limit = new int[2];
        private int _time;
        private int[] _need = new int[3];
        private int[] _resType1 = new int[4];
        private int _reward;
        private int _rewardType;
        private string _resWord;
        private int _rewardUx;
        private int _showHead;
        /// <summary>
        /// RewardItem keeps the JArray parsed from column 17. It has no initial value, so it is
        /// null before init.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray _rewardItem;
        private string _modifyInfo;
        private string _closedInfo;
        private string _compleInfo;
        public BiographyDetails()
        {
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
        public int[] ResType
        {
            get
            {
                return this._resType;
            }
        }
        public int[] StrengthType
        {
            get
            {
                return this._strengthType;
            }
        }
        public int[] FriendType
        {
            get
            {
                return this._friendType;
            }
        }
        public int[] Attribute
        {
            get
            {
                return this._attribute;
            }
        }
        public int Num
        {
            get
            {
                return this._num;
            }
        }
        public int[] Limit
        {
            get
            {
                return this._limit;
            }
        }
        public int Time
        {
            get
            {
                return this._time;
            }
        }
        public int[] Need
        {
            get
            {
                return this._need;
            }
        }
        public int[] ResType1
        {
            get
            {
                return this._resType1;
            }
        }
        public int Reward
        {
            get
            {
                return this._reward;
            }
        }
        public int RewardType
        {
            get
            {
                return this._rewardType;
            }
        }
        public string ResWord
        {
            get
            {
                return this._resWord;
            }
        }
        public int RewardUx
        {
            get
            {
                return this._rewardUx;
            }
        }
        public int ShowHead
        {
            get
            {
                return this._showHead;
            }
        }
        public Newtonsoft.Json.Linq.JArray RewardItem
        {
            get
            {
                return this._rewardItem;
            }
        }
        public string ModifyInfo
        {
            get
            {
                return this._modifyInfo;
            }
        }
        public string ClosedInfo
        {
            get
            {
                return this._closedInfo;
            }
        }
        public string CompleInfo
        {
            get
            {
                return this._compleInfo;
            }
        }

        /// <summary>
        /// Columns are read strictly in order. An exception partway through, such as bad JSON in
        /// column 17, leaves the earlier fields set and the later ones at their previous values.
        /// </summary>
        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _group);
            int.TryParse(parameters[2], out _ifShow);
            // Each list follows one pattern: count the comma pieces, parse the piece for each
            // slot, and write 0 past the end. Example: "2,5" gives ResType {2, 5, 0, 0}, and a
            // list of five values keeps only four.
            int _resTypeLen = parameters[3].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _resTypeLen)
                {
                    _resType[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[3].Split(',')[_index], out _resType[_index]);
            }
            // StrengthType keeps five slots, so "3" alone gives {3, 0, 0, 0, 0}.
            int _strengthTypeLen = parameters[4].Split(',').Length;
            for (int _index = 0; _index < 5; _index++)
            {
                if (_index >= _strengthTypeLen)
                {
                    _strengthType[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[4].Split(',')[_index], out _strengthType[_index]);
            }
            // FriendType is the widest list with ten slots. A list with three values leaves slots
            // 3 to 9 at 0.
            int _friendTypeLen = parameters[5].Split(',').Length;
            for (int _index = 0; _index < 10; _index++)
            {
                if (_index >= _friendTypeLen)
                {
                    _friendType[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[5].Split(',')[_index], out _friendType[_index]);
            }
            // Attribute has four slots, filled the same way as ResType.
            int _attributeLen = parameters[6].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _attributeLen)
                {
                    _attribute[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[6].Split(',')[_index], out _attribute[_index]);
            }
            int.TryParse(parameters[7], out _num);
            // Limit has two slots, so "1,99" fills it and any third value is dropped.
            int _limitLen = parameters[8].Split(',').Length;
            for (int _index = 0; _index < 2; _index++)
            {
                if (_index >= _limitLen)
                {
                    _limit[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[8].Split(',')[_index], out _limit[_index]);
            }
            int.TryParse(parameters[9], out _time);
            // Need has three slots. ResType1 below has four and is separate from ResType of column
            // 3.
            int _needLen = parameters[10].Split(',').Length;
            for (int _index = 0; _index < 3; _index++)
            {
                if (_index >= _needLen)
                {
                    _need[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[10].Split(',')[_index], out _need[_index]);
            }
            int _resType1Len = parameters[11].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _resType1Len)
                {
                    _resType1[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[11].Split(',')[_index], out _resType1[_index]);
            }
            int.TryParse(parameters[12], out _reward);
            int.TryParse(parameters[13], out _rewardType);
            // ResWord is read and then rewritten so that a literal backslash followed by n in the
            // cell becomes a line break, as with every text column up to column 20.
            _resWord = parameters[14];
            _resWord = _resWord.Replace("\\n", "\n");
            int.TryParse(parameters[15], out _rewardUx);
            int.TryParse(parameters[16], out _showHead);
            // Column 17 must hold a JSON array; an object or a scalar makes the cast throw
            // InvalidCastException. m_itemId returns this same JArray.
            this._rewardItem = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[17].ToString());
            _modifyInfo = parameters[18];
            _modifyInfo = _modifyInfo.Replace("\\n", "\n");
            _closedInfo = parameters[19];
            _closedInfo = _closedInfo.Replace("\\n", "\n");
            _compleInfo = parameters[20];
            _compleInfo = _compleInfo.Replace("\\n", "\n");

            // Columns 21 on, read under the names callers use.
            int.TryParse(parameters[21], out this._type);
            this._objs = ToInts(parameters[22]);
            // objsCount is the only later column parsed as JSON, while objs beside it goes through
            // ToInts. The two are separate values.
            this._objsCount = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[23]);
            int.TryParse(parameters[24], out this._FrontModel);
            // The three flag lists in columns 25 to 27 are separate arrays, each as long as ToInts
            // makes it.
            this._preFlagIdList = ToInts(parameters[25]);
            this._nextFlagIdList = ToInts(parameters[26]);
            this._lockFlagIdList = ToInts(parameters[27]);
            int.TryParse(parameters[28], out this._preview);
            int.TryParse(parameters[29], out this._dir);
            int.TryParse(parameters[30], out this._m_nameScoreId);
            // m_chapterAwardId and chocies are lists too, while the integers around them use
            // int.TryParse and fall back to 0.
            this._m_chapterAwardId = ToInts(parameters[31]);
            this._chocies = ToInts(parameters[32]);
            int.TryParse(parameters[33], out this._BiographySkillGroupID);
            // Columns 34 to 37 are stored as raw text, without the newline conversion used for
            // columns 14 and 18 to 20.
            this._Icon = parameters[34];
            this._commandB = parameters[35];
            this._post = parameters[36];
            this._chose = parameters[37];
            int.TryParse(parameters[38], out this._question);
            int.TryParse(parameters[39], out this._sccessAward);
            int.TryParse(parameters[40], out this._m_actionContent);
            int.TryParse(parameters[41], out this._m_iconId);
            int.TryParse(parameters[42], out this._m_biophtoId);
        }

        // Columns and values under the names callers use.
        private int _type;
        /// <summary>
        /// type, biographyType, Stage, m_markType and mTaskType all return column 21.
        /// </summary>
        public int type { get { return this._type; } }
        public int biographyType { get { return this._type; } }
        public int Stage { get { return this._type; } }
        public int m_markType { get { return this._type; } }
        public int mTaskType { get { return this._type; } }
        /// <summary>
        /// Starts empty so objs and m_markId return an empty array rather than null before init.
        /// The same holds for each int[] field below.
        /// </summary>
        private int[] _objs = new int[0];
        public int[] objs { get { return this._objs; } }
        public int[] m_markId { get { return this._objs; } }
        /// <summary>
        /// Unlike the int[] fields, this has no initial value, so objsCount is null until init
        /// parses column 23.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray _objsCount;
        public Newtonsoft.Json.Linq.JArray objsCount { get { return this._objsCount; } }
        private int _FrontModel;
        public int FrontModel { get { return this._FrontModel; } }
        private int[] _preFlagIdList = new int[0];
        public int[] preFlagIdList { get { return this._preFlagIdList; } }
        private int[] _nextFlagIdList = new int[0];
        public int[] nextFlagIdList { get { return this._nextFlagIdList; } }
        private int[] _lockFlagIdList = new int[0];
        public int[] lockFlagIdList { get { return this._lockFlagIdList; } }
        private int _preview;
        public int preview { get { return this._preview; } }
        private int _dir;
        public int dir { get { return this._dir; } }
        private int _m_nameScoreId;
        public int m_nameScoreId { get { return this._m_nameScoreId; } }
        private int[] _m_chapterAwardId = new int[0];
        public int[] m_chapterAwardId { get { return this._m_chapterAwardId; } }
        private int[] _chocies = new int[0];
        public int[] chocies { get { return this._chocies; } }
        private int _BiographySkillGroupID;
        public int BiographySkillGroupID { get { return this._BiographySkillGroupID; } }
        /// <summary>
        /// jobType returns the same column 33 value as BiographySkillGroupID.
        /// </summary>
        public int jobType { get { return this._BiographySkillGroupID; } }
        /// <summary>
        /// Starts as string.Empty so the getter returns an empty string rather than null before
        /// init. init then stores the raw cell text.
        /// </summary>
        private string _Icon = string.Empty;
        public string Icon { get { return this._Icon; } }
        /// <summary>
        /// plsIcon returns the same column 34 string as Icon.
        /// </summary>
        public string plsIcon { get { return this._Icon; } }
        private string _commandB = string.Empty;
        public string commandB { get { return this._commandB; } }
        private string _post = string.Empty;
        public string post { get { return this._post; } }
        private string _chose = string.Empty;
        public string chose { get { return this._chose; } }
        private int _question;
        public int question { get { return this._question; } }
        private int _sccessAward;
        public int sccessAward { get { return this._sccessAward; } }
        private int _m_actionContent;
        public int m_actionContent { get { return this._m_actionContent; } }
        private int _m_iconId;
        public int m_iconId { get { return this._m_iconId; } }
        private int _m_biophtoId;
        public int m_biophtoId { get { return this._m_biophtoId; } }
        /// <summary>
        /// m_itemId is another name for the column 17 RewardItem array, not a separate column.
        /// </summary>
        public Newtonsoft.Json.Linq.JArray m_itemId { get { return RewardItem; } }
    }
}
