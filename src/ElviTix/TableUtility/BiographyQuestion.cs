/*
 * Holds one row of a biography question table. init reads columns 1 and 2 as integers, columns 3
 * and 4 as comma lists in four-slot arrays, and column 5 as text with backslash-n pairs turned
 * into newlines. Columns 6 to 8 give the question type, an image string and a text id. The row
 * needs at least 9 cells or indexing throws.
 */
using System;

namespace ElviTix.TableUtility
{
    public class BiographyQuestion : TableBase
    {
        private int _group;
        private int _randomNum;
        /// <summary>
        /// OptionTips and ResultId both have four slots. init writes each slot every time and pads
        /// short lists with 0.
        /// </summary>
        private int[] _optionTips = new int[4];
        private int[] _resultId = new int[4];
        private string _word;
        public BiographyQuestion()
        {
        }

        public int Group
        {
            get
            {
                return this._group;
            }
        }
        public int RandomNum
        {
            get
            {
                return this._randomNum;
            }
        }
        public int[] OptionTips
        {
            get
            {
                return this._optionTips;
            }
        }
        public int[] ResultId
        {
            get
            {
                return this._resultId;
            }
        }
        public string Word
        {
            get
            {
                return this._word;
            }
        }
        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _group);
            int.TryParse(parameters[2], out _randomNum);
            // Example: "11,12,13" gives OptionTips {11, 12, 13, 0}, and a fifth value would be
            // dropped.
            int _optionTipsLen = parameters[3].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _optionTipsLen)
                {
                    _optionTips[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[3].Split(',')[_index], out _optionTips[_index]);
            }
            int _resultIdLen = parameters[4].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _resultIdLen)
                {
                    _resultId[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[4].Split(',')[_index], out _resultId[_index]);
            }
            _word = parameters[5];
            _word = _word.Replace("\\n", "\n");

            // Columns 6 on, read under the names callers use.
            int.TryParse(parameters[6], out this._questionType);
            // The image cell is kept as raw text, without the newline conversion done for column
            // 5.
            this._image = parameters[7];
            int.TryParse(parameters[8], out this._questionTextId);
        }

        // Columns and values under the names callers use.
        private int _questionType;
        public int questionType { get { return this._questionType; } }
        /// <summary>
        /// Starts as string.Empty so image returns an empty string rather than null before init.
        /// </summary>
        private string _image = string.Empty;
        public string image { get { return this._image; } }
        private int _questionTextId;
        public int questionTextId { get { return this._questionTextId; } }
    }
}
