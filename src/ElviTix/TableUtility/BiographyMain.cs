using System;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// Story-mode chapter row with 27 data columns. The property order differs from the column
    /// order, so follow init when editing the table.
    /// </summary>
    public class BiographyMain : TableBase
    {
        private int _place;
        private int _detailGroup;
        private int[] _diffOpen = new int[12];
        private string _wordRank;
        private string _mainWord;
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
        /// A row shorter than 28 cells throws. Every list is padded with 0 to its fixed size and
        /// truncated beyond it.
        /// </summary>
        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _place);
            int.TryParse(parameters[2], out _detailGroup);
            int _diffOpenLen = parameters[3].Split(',').Length;
            // DiffOpen and DiffOpen2 take twelve entries each, and DiffOpen1 takes six.
            for (int _index = 0; _index < 12; _index++)
            {
                if (_index >= _diffOpenLen)
                {
                    _diffOpen[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[3].Split(',')[_index], out _diffOpen[_index]);
            }
            _wordRank = parameters[4];
            _wordRank = _wordRank.Replace("\\n", "\n");
            _mainWord = parameters[5];
            _mainWord = _mainWord.Replace("\\n", "\n");
            // Addition and AdditionW must be JSON arrays, and a non-array value makes the cast
            // throw.
            this._addition = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[6].ToString());
            this._additionW = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(parameters[7].ToString());
            _wordFix = parameters[8];
            _wordFix = _wordFix.Replace("\\n", "\n");
            _beforeWord = parameters[9];
            _beforeWord = _beforeWord.Replace("\\n", "\n");
            // DiffInfo comes from column 10, between the text columns 9 and 14.
            int _diffInfoLen = parameters[10].Split(',').Length;
            for (int _index = 0; _index < 2; _index++)
            {
                if (_index >= _diffInfoLen)
                {
                    _diffInfo[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[10].Split(',')[_index], out _diffInfo[_index]);
            }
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
            // DetailNum and MainNum are columns 19 and 20. HideNum, DifNum and FirstSettle follow
            // the four list columns as 25 to 27.
            int.TryParse(parameters[19], out _detailNum);
            int.TryParse(parameters[20], out _mainNum);
            int _bGOpen2Len = parameters[21].Split(',').Length;
            // BGOpen2 holds nine slots, while BGOpen1 holds two.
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
            int.TryParse(parameters[25], out _hideNum);
            int.TryParse(parameters[26], out _difNum);
            int.TryParse(parameters[27], out _firstSettle);
        }
    }
}
