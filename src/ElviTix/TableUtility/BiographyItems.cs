using System;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// Story-mode item row. Column 2 holds a two-entry Type list and column 6 holds the reward
    /// text.
    /// </summary>
    public class BiographyItems : TableBase
    {
        private int _group;
        private int[] _type = new int[2];
        private int _num;
        private int _need;
        private int _reward;
        private string _rewardWord;
        public BiographyItems()
        {
        }

        public int Group
        {
            get
            {
                return this._group;
            }
        }
        public int[] Type
        {
            get
            {
                return this._type;
            }
        }
        public int Num
        {
            get
            {
                return this._num;
            }
        }
        public int Need
        {
            get
            {
                return this._need;
            }
        }
        public int Reward
        {
            get
            {
                return this._reward;
            }
        }
        public string RewardWord
        {
            get
            {
                return this._rewardWord;
            }
        }

        /// <summary>
        /// Column 0 goes to base.init. Type is padded to two entries, and a blank cell gives {0,0}.
        /// </summary>
        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _group);
            int _typeLen = parameters[2].Split(',').Length;
            for (int _index = 0; _index < 2; _index++)
            {
                if (_index >= _typeLen)
                {
                    _type[_index] = 0;
                    continue;
                }
                // Entries after the second are ignored, and ones that do not parse are stored as
                // 0.
                int.TryParse(parameters[2].Split(',')[_index], out _type[_index]);
            }
            int.TryParse(parameters[3], out _num);
            int.TryParse(parameters[4], out _need);
            int.TryParse(parameters[5], out _reward);
            _rewardWord = parameters[6];
            _rewardWord = _rewardWord.Replace("\\n", "\n");
        }
    }
}
