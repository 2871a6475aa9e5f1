/*
 * Holds one row of the biography items table. init reads column 1, a two-slot comma list from
 * column 2, columns 3 to 5 as integers, and column 6 as text with backslash-n pairs turned into
 * newlines. Name and description ids come from columns 7 and 8, but only when the row has at least
 * 9 cells. The bottom block gives callers other names over these same fields.
 */
using System;

namespace ElviTix.TableUtility
{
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

        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _group);
            // "12,34" fills Type as {12, 34}. A single value leaves slot 1 at 0, and a third value
            // is dropped.
            int _typeLen = parameters[2].Split(',').Length;
            for (int _index = 0; _index < 2; _index++)
            {
                if (_index >= _typeLen)
                {
                    _type[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[2].Split(',')[_index], out _type[_index]);
            }
            int.TryParse(parameters[3], out _num);
            int.TryParse(parameters[4], out _need);
            int.TryParse(parameters[5], out _reward);
            _rewardWord = parameters[6];
            _rewardWord = _rewardWord.Replace("\\n", "\n");

            // Columns 7 and 8 (the name and description ids) are read when the row has them.
            if (parameters.Length > 8)
            {
                // A row of 7 or 8 cells skips both reads, leaving Value, itemWord_3, description
                // and itemWord_2 at 0.
                int.TryParse(parameters[7], out _nameId);
                int.TryParse(parameters[8], out _descId);
            }
        }

        private int _nameId;
        private int _descId;

        // The row's columns under the names callers use: the kind of reward (1 level, 2 teammate,
        // 3 skill, 4 item), the two skills it is tied to, its level, the reward id, its icon, its
        // name and description ids.
        public int type { get { return _group; } }
        /// <summary>
        /// type and m_rewardType both return column 1, which the public Group also returns.
        /// </summary>
        public int m_rewardType { get { return _group; } }
        /// <summary>
        /// skillAssociatedId, strSkillList and Type return the same two-slot array, so a write
        /// through one shows in the others.
        /// </summary>
        public int[] skillAssociatedId { get { return _type; } }
        public int[] strSkillList { get { return _type; } }
        /// <summary>
        /// itemIndex_4, level_box_center and skillLv all return column 3, which is also exposed as
        /// Num.
        /// </summary>
        public int itemIndex_4 { get { return _num; } }
        public int level_box_center { get { return _num; } }
        public int skillLv { get { return _num; } }
        public int itemId { get { return _reward; } }
        /// <summary>
        /// Five string names return column 6 after its newline conversion, the same value as
        /// RewardWord.
        /// </summary>
        public string icon { get { return _rewardWord; } }
        public string itemIcon { get { return _rewardWord; } }
        public string itemIndex_1 { get { return _rewardWord; } }
        public string m_iconAseetName { get { return _rewardWord; } }
        public string nameFrame { get { return _rewardWord; } }
        public int Value { get { return _nameId; } }
        public int itemWord_3 { get { return _nameId; } }
        public int description { get { return _descId; } }
        public int itemWord_2 { get { return _descId; } }
    }
}
