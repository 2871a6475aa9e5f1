/*
 * Holds one row of an arena expression table, filled by init from string cells. Columns 1 and 2
 * are integers, and columns 3 and 4 are comma lists packed into three-slot arrays with missing
 * slots set to 0. Columns 5 to 9 follow, and the last two are converted by the base class's
 * ToInts. The row must have at least 10 cells. Several properties are second names over the same
 * fields, such as ExpressionShow over contentId and TalkIndex over id.
 */
using System;

namespace ElviTix.TableUtility
{
    public class ArenaExpression : TableBase
    {
        private int _expression;
        private int _expressionType;
        /// <summary>
        /// Both arrays are allocated once and kept. init writes into them and the getters return
        /// them directly, so edits by a caller show up in the row.
        /// </summary>
        private int[] _sizeFix = new int[3];
        private int[] _tileFix = new int[3];
        public ArenaExpression()
        {
        }

        public int Expression
        {
            get
            {
                return this._expression;
            }
        }
        public int ExpressionType
        {
            get
            {
                return this._expressionType;
            }
        }
        public int[] SizeFix
        {
            get
            {
                return this._sizeFix;
            }
        }
        public int[] TileFix
        {
            get
            {
                return this._tileFix;
            }
        }

        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _expression);
            int.TryParse(parameters[2], out _expressionType);
            // Example: "120,80" fills SizeFix as {120, 80, 0}, while "1,2,3,4" keeps {1, 2, 3} and
            // drops the fourth value.
            int _sizeFixLen = parameters[3].Split(',').Length;
            for (int _index = 0; _index < 3; _index++)
            {
                if (_index >= _sizeFixLen)
                {
                    _sizeFix[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[3].Split(',')[_index], out _sizeFix[_index]);
            }
            int _tileFixLen = parameters[4].Split(',').Length;
            for (int _index = 0; _index < 3; _index++)
            {
                if (_index >= _tileFixLen)
                {
                    _tileFix[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[4].Split(',')[_index], out _tileFix[_index]);
            }

            // Columns 5 on, read under the names callers use.
            int.TryParse(parameters[5], out this._contentId);
            int.TryParse(parameters[6], out this._channel);
            int.TryParse(parameters[7], out this._strId);
            this._id = ToInts(parameters[8]);
            this._weight = ToInts(parameters[9]);
        }

        // Columns and values under the names callers use.
        private int _contentId;
        public int contentId { get { return this._contentId; } }
        public int ExpressionShow { get { return this._contentId; } }
        private int _channel;
        public int channel { get { return this._channel; } }
        private int _strId;
        public int strId { get { return this._strId; } }
        public int Index { get { return this._strId; } }
        /// <summary>
        /// Starts as an empty array so id and TalkIndex are not null before init. init replaces it
        /// with whatever ToInts returns for column 8.
        /// </summary>
        private int[] _id = new int[0];
        public int[] id { get { return this._id; } }
        public int[] TalkIndex { get { return this._id; } }
        private int[] _weight = new int[0];
        public int[] weight { get { return this._weight; } }
        public int[] TalkRandomRate { get { return this._weight; } }
    }
}
