using System;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// Playoff scoring row. Columns 1 to 8 are all comma lists with fixed lengths: six lists of
    /// four ints, TaWarSum with five floats, and DeductScore with three ints.
    /// </summary>
    public class ArenaPlayOffs : TableBase
    {
        private int[] _firstR = new int[4];
        private int[] _secondR = new int[4];
        private int[] _dualFight = new int[4];
        private int[] _taIntegral = new int[4];
        private int[] _taSell = new int[4];
        private int[] _taTrade = new int[4];
        private float[] _taWarSum = new float[5];
        private int[] _deductScore = new int[3];
        public ArenaPlayOffs()
        {
        }

        /// <summary>
        /// These getters return the backing arrays, so edits made through them persist in the table
        /// row.
        /// </summary>
        public int[] FirstR { get { return _firstR; } }
        public int[] SecondR { get { return _secondR; } }
        public int[] DualFight { get { return _dualFight; } }
        public int[] TaIntegral { get { return _taIntegral; } }
        public int[] TaSell { get { return _taSell; } }
        public int[] TaTrade { get { return _taTrade; } }
        public float[] TaWarSum { get { return _taWarSum; } }
        public int[] DeductScore { get { return _deductScore; } }

        /// <summary>
        /// The same rule applies to every list: missing entries are padded with 0, extra entries
        /// are ignored, and unparsable entries become 0.
        /// </summary>
        public override void init(string[] parameters)
        {
            base.init(parameters);
            int _firstRLen = parameters[1].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _firstRLen)
                {
                    _firstR[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[1].Split(',')[_index], out _firstR[_index]);
            }
            int _secondRLen = parameters[2].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _secondRLen)
                {
                    _secondR[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[2].Split(',')[_index], out _secondR[_index]);
            }
            int _dualFightLen = parameters[3].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _dualFightLen)
                {
                    _dualFight[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[3].Split(',')[_index], out _dualFight[_index]);
            }
            int _taIntegralLen = parameters[4].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _taIntegralLen)
                {
                    _taIntegral[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[4].Split(',')[_index], out _taIntegral[_index]);
            }
            int _taSellLen = parameters[5].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _taSellLen)
                {
                    _taSell[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[5].Split(',')[_index], out _taSell[_index]);
            }
            int _taTradeLen = parameters[6].Split(',').Length;
            for (int _index = 0; _index < 4; _index++)
            {
                if (_index >= _taTradeLen)
                {
                    _taTrade[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[6].Split(',')[_index], out _taTrade[_index]);
            }
            int _taWarSumLen = parameters[7].Split(',').Length;
            // TaWarSum holds five slots, one more than the lists above it.
            for (int _index = 0; _index < 5; _index++)
            {
                if (_index >= _taWarSumLen)
                {
                    _taWarSum[_index] = 0;
                    continue;
                }
                // float.TryParse uses the current culture, so under a culture whose decimal
                // separator is a comma, "1.5" does not parse and stays 0. Commas are already taken
                // as the list separator.
                float.TryParse(parameters[7].Split(',')[_index], out _taWarSum[_index]);
            }
            int _deductScoreLen = parameters[8].Split(',').Length;
            for (int _index = 0; _index < 3; _index++)
            {
                if (_index >= _deductScoreLen)
                {
                    _deductScore[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[8].Split(',')[_index], out _deductScore[_index]);
            }
        }
    }
}
