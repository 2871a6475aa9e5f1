/*
 * Holds one row of the biography main table, filled by init from the row's string cells and read
 * through properties. Columns 1 to 27 mix integers, text with backslash-n pairs turned into
 * newlines, two JSON arrays, and nine comma lists packed into fixed arrays of 2 to 12 slots.
 * Columns 28 to 60 follow with integers, ToInts arrays, two more JSON arrays and raw strings.
 * Every read is unguarded, so the row needs at least 61 cells. init stops with an exception at the
 * first missing cell or bad JSON.
 */
using System;

namespace ElviTix.TableUtility
{
    public class BiographyMain : TableBase
    {
        private int _place;
        private int _detailGroup;
        /// <summary>
        /// Each fixed array's size here must equal its loop bound in init, because writing past it
        /// would throw IndexOutOfRangeException.
        /// </summary>
        private int[] _diffOpen = new int[12];
        /// <summary>
        /// The string fields of columns 4, 5, 8, 9 and 14 to 18 have no initial value and are null
        /// until init stores their text.
        /// </summary>
        private string _wordRank;
        private string _mainWord;
        /// <summary>
        /// Addition and AdditionW have no initial value, so they are null until init parses columns
        /// 6 and 7.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray _addition;
        private Newtonsoft.Json.Linq.JArray _additionW;
        private string _wordFix;
        private string _beforeWord;
        private string _after;
        private string _tipsWord;
        private string _tipsWord3;
        private string _diffRateWord;
        private string _againWord;
        private int _detailNum;
        private int _mainNum;
        private int _hideNum;
        private int _difNum;
        private int _firstSettle;
        /// <summary>
        /// These arrays are declared out of column order. DiffInfo is column 10 and FirstC column
        /// 11, while DiffOpen2, DiffOpen1, BGOpen2, BGOpen1, Difficulty and Equalpartrob come from
        /// columns 12, 13 and 21 to 24.
        /// </summary>
        private int[] _diffInfo = new int[2];
        private int[] _firstC = new int[5];
        private int[] _diffOpen2 = new int[12];
        private int[] _diffOpen1 = new int[6];
        private int[] _bGOpen2 = new int[9];
        private int[] _bGOpen1 = new int[2];
        private int[] _difficulty = new int[5];
        private int[] _equalpartrob = new int[3];
        public BiographyMain()
        {
        }

        public int Place
        {
            get
            {
                return this._place;
            }
        }
        public int DetailGroup
        {
            get
            {
                return this._detailGroup;
            }
        }
        public int[] DiffOpen
        {
            get
            {
                return this._diffOpen;
            }
        }
        public string WordRank
        {
            get
            {
                return this._wordRank;
            }
        }
        public string MainWord
        {
            get
            {
                return this._mainWord;
            }
        }
        public Newtonsoft.Json.Linq.JArray Addition
        {
            get
            {
                return this._addition;
            }
        }
        public Newtonsoft.Json.Linq.JArray AdditionW
        {
            get
            {
                return this._additionW;
            }
        }
        public int[] DiffInfo
        {
            get
            {
                return this._diffInfo;
            }
        }
        public string WordFix
        {
            get
            {
                return this._wordFix;
            }
        }
        public string BeforeWord
        {
            get
            {
                return this._beforeWord;
            }
        }
        public string After
        {
            get
            {
                return this._after;
            }
        }
        public string TipsWord
        {
            get
            {
                return this._tipsWord;
            }
        }
        public int[] FirstC
        {
            get
            {
                return this._firstC;
            }
        }
        public string TipsWord3
        {
            get
            {
                return this._tipsWord3;
            }
        }
        public int[] DiffOpen2
        {
            get
            {
                return this._diffOpen2;
            }
        }
        public int[] DiffOpen1
        {
            get
            {
                return this._diffOpen1;
            }
        }
        public string DiffRateWord
        {
            get
            {
                return this._diffRateWord;
            }
        }
        public int[] BGOpen2
        {
            get
            {
                return this._bGOpen2;
            }
        }
        public string AgainWord
        {
            get
            {
                return this._againWord;
            }
        }
        public int[] BGOpen1
        {
            get
            {
                return this._bGOpen1;
            }
        }
        public int[] Difficulty
        {
            get
            {
                return this._difficulty;
            }
        }
        public int[] Equalpartrob
        {
            get
            {
                return this._equalpartrob;
            }
        }
        public int DetailNum
        {
            get
            {
                return this._detailNum;
            }
        }
        public int MainNum
        {
            get
            {
                return this._mainNum;
            }
        }
        public int HideNum
        {
            get
            {
                return this._hideNum;
            }
        }
        public int DifNum
        {
            get
            {
                return this._difNum;
            }
        }
        public int FirstSettle
        {
            get
            {
                return this._firstSettle;
            }
        }

        /// <summary>
        /// Columns are read strictly in order, so an exception partway through leaves earlier
        /// fields set and later ones at their previous values. A second init on the same object
        /// only overwrites.
        /// </summary>
        public override void init(string[] parameters)
        {
            base.init(parameters);
            // Place and DetailGroup are the first two integers; column 0 is not read in this
            // method.
            int.TryParse(parameters[1], out _place);
            int.TryParse(parameters[2], out _detailGroup);
            // DiffOpen has twelve slots. "1,1,0" gives {1, 1, 0} followed by nine 0 slots, and a
            // thirteenth value is dropped.
            int _diffOpenLen = parameters[3].Split(',').Length;
            for (int _index = 0; _index < 12; _index++)
            {
                if (_index >= _diffOpenLen)
                {
                    _diffOpen[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[3].Split(',')[_index], out _diffOpen[_index]);
            }
            // WordRank and MainWord, the first text cells, get the newline conversion, and the
            // unconverted cell text is not kept.
            _wordRank = parameters[4];
            _wordRank = _wordRank.Replace("\\n", "\n");
            _mainWord = parameters[5];
            _mainWord = _mainWord.Replace("\\n", "\n");
            // Columns 6 and 7 must each be a JSON array. An object or a scalar makes the cast to
            // JArray throw InvalidCastException.
            this._addition = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[6].ToString());
            this._additionW = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[7].ToString());
            _wordFix = parameters[8];
            _wordFix = _wordFix.Replace("\\n", "\n");
            _beforeWord = parameters[9];
            _beforeWord = _beforeWord.Replace("\\n", "\n");
            // DiffInfo keeps two values, so "4,8,15" gives {4, 8}.
            int _diffInfoLen = parameters[10].Split(',').Length;
            for (int _index = 0; _index < 2; _index++)
            {
                if (_index >= _diffInfoLen)
                {
                    _diffInfo[_index] = 0;
                    continue;
                }
                // A piece that does not parse, such as "x" or "2.5", stores 0 in its slot rather
                // than stopping init.
                int.TryParse(parameters[10].Split(',')[_index], out _diffInfo[_index]);
            }
            // FirstC has five slots. "7" gives {7, 0, 0, 0, 0} because slots past the list's
            // length are set to 0.
            int _firstCLen = parameters[11].Split(',').Length;
            for (int _index = 0; _index < 5; _index++)
            {
                if (_index >= _firstCLen)
                {
                    _firstC[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[11].Split(',')[_index], out _firstC[_index]);
            }
            // DiffOpen2 has the same twelve slots as DiffOpen but reads column 12, while DiffOpen1
            // below has only six.
            int _diffOpen2Len = parameters[12].Split(',').Length;
            for (int _index = 0; _index < 12; _index++)
            {
                if (_index >= _diffOpen2Len)
                {
                    _diffOpen2[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[12].Split(',')[_index], out _diffOpen2[_index]);
            }
            // DiffOpen1 holds six slots from column 13, so "1,2,3,4,5,6,7" keeps {1, 2, 3, 4, 5,
            // 6}.
            int _diffOpen1Len = parameters[13].Split(',').Length;
            for (int _index = 0; _index < 6; _index++)
            {
                if (_index >= _diffOpen1Len)
                {
                    _diffOpen1[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[13].Split(',')[_index], out _diffOpen1[_index]);
            }
            // Text columns resume here after the lists. Each is rewritten so that a literal
            // backslash-n in the cell becomes a line break.
            _after = parameters[14];
            _after = _after.Replace("\\n", "\n");
            _tipsWord = parameters[15];
            _tipsWord = _tipsWord.Replace("\\n", "\n");
            _tipsWord3 = parameters[16];
            _tipsWord3 = _tipsWord3.Replace("\\n", "\n");
            _diffRateWord = parameters[17];
            _diffRateWord = _diffRateWord.Replace("\\n", "\n");
            _againWord = parameters[18];
            _againWord = _againWord.Replace("\\n", "\n");
            int.TryParse(parameters[19], out _detailNum);
            int.TryParse(parameters[20], out _mainNum);
            // BGOpen2 has nine slots and BGOpen1 two. The later lists Difficulty and Equalpartrob
            // have five and three.
            int _bGOpen2Len = parameters[21].Split(',').Length;
            for (int _index = 0; _index < 9; _index++)
            {
                if (_index >= _bGOpen2Len)
                {
                    _bGOpen2[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[21].Split(',')[_index], out _bGOpen2[_index]);
            }
            int _bGOpen1Len = parameters[22].Split(',').Length;
            for (int _index = 0; _index < 2; _index++)
            {
                if (_index >= _bGOpen1Len)
                {
                    _bGOpen1[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[22].Split(',')[_index], out _bGOpen1[_index]);
            }
            // Difficulty holds five slots from column 23. An empty cell splits into one empty
            // piece, which parses to 0, so all five slots are 0.
            int _difficultyLen = parameters[23].Split(',').Length;
            for (int _index = 0; _index < 5; _index++)
            {
                if (_index >= _difficultyLen)
                {
                    _difficulty[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[23].Split(',')[_index], out _difficulty[_index]);
            }
            // With three slots, "50,30,20,10" becomes {50, 30, 20}.
            int _equalpartrobLen = parameters[24].Split(',').Length;
            for (int _index = 0; _index < 3; _index++)
            {
                if (_index >= _equalpartrobLen)
                {
                    _equalpartrob[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[24].Split(',')[_index], out _equalpartrob[_index]);
            }
            // A blank cell in any of these three columns reads as 0, because int.TryParse fails
            // and sets its out value to 0.
            int.TryParse(parameters[25], out _hideNum);
            int.TryParse(parameters[26], out _difNum);
            int.TryParse(parameters[27], out _firstSettle);

            // Columns 28 on, read under the names callers use.
            int.TryParse(parameters[28], out this._maxChapterNum);
            // Columns 29 to 41 all go through ToInts into arrays whose lengths follow the cell,
            // unlike the fixed arrays above.
            this._skillList = ToInts(parameters[29]);
            // m_unlockTeammates and m_unlockItem are separate ToInts lists from columns 30 and 31.
            this._m_unlockTeammates = ToInts(parameters[30]);
            this._m_unlockItem = ToInts(parameters[31]);
            this._prop_ID = ToInts(parameters[32]);
            this._equipList = ToInts(parameters[33]);
            this._figureList = ToInts(parameters[34]);
            this._skillRelation = ToInts(parameters[35]);
            this._currentprogress = ToInts(parameters[36]);
            this._skill_ID = ToInts(parameters[37]);
            this._btColumnItems = ToInts(parameters[38]);
            this._attributeChangeLimit = ToInts(parameters[39]);
            this._CombatEvents = ToInts(parameters[40]);
            this._DescLV = ToInts(parameters[41]);
            // TaskDesc in column 42 is a single integer between the ToInts lists and the JSON
            // columns.
            int.TryParse(parameters[42], out this._TaskDesc);
            // NewTaskReward and TaskReward are parsed as JSON like columns 6 and 7, with the same
            // cast to JArray.
            this._NewTaskReward = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[43]);
            this._TaskReward = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[44]);
            // Columns 45 to 53 are stored as the raw cell text, without the newline conversion
            // applied to the earlier text columns.
            this._iconName4 = parameters[45];
            this._iconName = parameters[46];
            this._lockedBridge = parameters[47];
            this._m_bgAssetName2 = parameters[48];
            this._m_leadAssetName = parameters[49];
            this._m_ActionName = parameters[50];
            this._m_leadIconAssetName = parameters[51];
            this._m_ActionBgName = parameters[52];
            this._Backimage = parameters[53];
            // The last seven columns, 54 to 60, are integers read with int.TryParse, so blank
            // cells give 0.
            int.TryParse(parameters[54], out this._mapGuideId);
            int.TryParse(parameters[55], out this._maxPointId);
            int.TryParse(parameters[56], out this._nSupport);
            int.TryParse(parameters[57], out this._awardBoxID);
            int.TryParse(parameters[58], out this._type);
            int.TryParse(parameters[59], out this._m_nameLeadId);
            int.TryParse(parameters[60], out this._BattleLine);
        }

        // Columns and values under the names callers use.
        private int _maxChapterNum;
        public int maxChapterNum { get { return this._maxChapterNum; } }
        /// <summary>
        /// Starts empty so skillList returns an empty array rather than null before init. The other
        /// int[] fields here are set up the same way.
        /// </summary>
        private int[] _skillList = new int[0];
        public int[] skillList { get { return this._skillList; } }
        private int[] _m_unlockTeammates = new int[0];
        public int[] m_unlockTeammates { get { return this._m_unlockTeammates; } }
        private int[] _m_unlockItem = new int[0];
        public int[] m_unlockItem { get { return this._m_unlockItem; } }
        private int[] _prop_ID = new int[0];
        public int[] prop_ID { get { return this._prop_ID; } }
        private int[] _equipList = new int[0];
        public int[] equipList { get { return this._equipList; } }
        private int[] _figureList = new int[0];
        public int[] figureList { get { return this._figureList; } }
        private int[] _skillRelation = new int[0];
        public int[] skillRelation { get { return this._skillRelation; } }
        private int[] _currentprogress = new int[0];
        public int[] currentprogress { get { return this._currentprogress; } }
        /// <summary>
        /// skill_ID from column 37 is a different list from skillList in column 29.
        /// </summary>
        private int[] _skill_ID = new int[0];
        public int[] skill_ID { get { return this._skill_ID; } }
        private int[] _btColumnItems = new int[0];
        public int[] btColumnItems { get { return this._btColumnItems; } }
        private int[] _attributeChangeLimit = new int[0];
        public int[] attributeChangeLimit { get { return this._attributeChangeLimit; } }
        private int[] _CombatEvents = new int[0];
        public int[] CombatEvents { get { return this._CombatEvents; } }
        private int[] _DescLV = new int[0];
        public int[] DescLV { get { return this._DescLV; } }
        private int _TaskDesc;
        public int TaskDesc { get { return this._TaskDesc; } }
        /// <summary>
        /// The two JSON fields have no initial value, so their getters return null until init has
        /// parsed columns 43 and 44.
        /// </summary>
        private Newtonsoft.Json.Linq.JArray _NewTaskReward;
        public Newtonsoft.Json.Linq.JArray NewTaskReward { get { return this._NewTaskReward; } }
        private Newtonsoft.Json.Linq.JArray _TaskReward;
        public Newtonsoft.Json.Linq.JArray TaskReward { get { return this._TaskReward; } }
        /// <summary>
        /// The string fields start as string.Empty so their getters return an empty string rather
        /// than null before init.
        /// </summary>
        private string _iconName4 = string.Empty;
        public string iconName4 { get { return this._iconName4; } }
        private string _iconName = string.Empty;
        public string iconName { get { return this._iconName; } }
        private string _lockedBridge = string.Empty;
        public string lockedBridge { get { return this._lockedBridge; } }
        private string _m_bgAssetName2 = string.Empty;
        public string m_bgAssetName2 { get { return this._m_bgAssetName2; } }
        private string _m_leadAssetName = string.Empty;
        public string m_leadAssetName { get { return this._m_leadAssetName; } }
        private string _m_ActionName = string.Empty;
        public string m_ActionName { get { return this._m_ActionName; } }
        private string _m_leadIconAssetName = string.Empty;
        public string m_leadIconAssetName { get { return this._m_leadIconAssetName; } }
        private string _m_ActionBgName = string.Empty;
        public string m_ActionBgName { get { return this._m_ActionBgName; } }
        private string _Backimage = string.Empty;
        public string Backimage { get { return this._Backimage; } }
        private int _mapGuideId;
        public int mapGuideId { get { return this._mapGuideId; } }
        private int _maxPointId;
        public int maxPointId { get { return this._maxPointId; } }
        private int _nSupport;
        public int nSupport { get { return this._nSupport; } }
        private int _awardBoxID;
        public int awardBoxID { get { return this._awardBoxID; } }
        /// <summary>
        /// type is read from column 58, near the end of the row, not from an early column.
        /// </summary>
        private int _type;
        public int type { get { return this._type; } }
        private int _m_nameLeadId;
        public int m_nameLeadId { get { return this._m_nameLeadId; } }
        private int _BattleLine;
        public int BattleLine { get { return this._BattleLine; } }
        /// <summary>
        /// ID returns the base class's DropID, not a column read by this class.
        /// </summary>
        public int ID { get { return DropID; } }
    }
}
