/*
 * Holds one row of an arena play-offs table. init reads columns 1 to 8 as comma lists into
 * fixed-size arrays: six lists of four ints, one of five floats and one of three ints. Short lists
 * are padded with 0 and extra values are dropped. Columns 9 to 20 go through the base class's
 * ToInts into arrays sized by their content, and the row needs at least 21 cells. Every getter
 * returns the stored array itself, so the row's values can be changed through it.
 */
using System;

namespace ElviTix.TableUtility
{
    public class ArenaPlayOffs : TableBase
    {
        /// <summary>
        /// These sizes must match the loop bounds in init, because a loop that ran past an array's
        /// length would throw IndexOutOfRangeException.
        /// </summary>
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

        public int[] FirstR { get { return _firstR; } }
        public int[] SecondR { get { return _secondR; } }
        public int[] DualFight { get { return _dualFight; } }
        public int[] TaIntegral { get { return _taIntegral; } }
        public int[] TaSell { get { return _taSell; } }
        public int[] TaTrade { get { return _taTrade; } }
        public float[] TaWarSum { get { return _taWarSum; } }
        public int[] DeductScore { get { return _deductScore; } }

        /// <summary>
        /// Each list column follows the same pattern: count the pieces once, then for each slot
        /// either parse the piece at that index or write 0 when the list is shorter. Example for
        /// column 3 with "10,20,30": DualFight becomes {10, 20, 30, 0}.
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
            // TaWarSum is the one float list and has five slots, so "0.5,1.5" gives {0.5, 1.5, 0,
            // 0, 0}.
            for (int _index = 0; _index < 5; _index++)
            {
                if (_index >= _taWarSumLen)
                {
                    _taWarSum[_index] = 0;
                    continue;
                }
                // ToFloat reads with the invariant culture, so the decimal separator is
                // always a dot. Commas are already taken as the list separator.
                _taWarSum[_index] = ToFloat(parameters[7].Split(',')[_index]);
            }
            int _deductScoreLen = parameters[8].Split(',').Length;
            // DeductScore has only three slots, so a fourth value in column 8 is ignored.
            for (int _index = 0; _index < 3; _index++)
            {
                if (_index >= _deductScoreLen)
                {
                    _deductScore[_index] = 0;
                    continue;
                }
                int.TryParse(parameters[8].Split(',')[_index], out _deductScore[_index]);
            }

            // Columns 9 on, read under the names callers use.
            this._siver = ToInts(parameters[9]);
            this._siverCount = ToInts(parameters[10]);
            this._gold = ToInts(parameters[11]);
            this._goldCount = ToInts(parameters[12]);
            this._diamond = ToInts(parameters[13]);
            this._diamondCount = ToInts(parameters[14]);
            // ArenaReward_1 is read next to Number, Arena_Reward_2 next to Number2 and
            // Arena_Reward_3 next to Number3, across columns 15 to 20.
            this._ArenaReward_1 = ToInts(parameters[15]);
            this._Number = ToInts(parameters[16]);
            this._Arena_Reward_2 = ToInts(parameters[17]);
            this._Number2 = ToInts(parameters[18]);
            this._Arena_Reward_3 = ToInts(parameters[19]);
            this._Number3 = ToInts(parameters[20]);
        }

        // Columns and values under the names callers use.
        private int[] _siver = new int[0];
        public int[] siver { get { return this._siver; } }
        private int[] _siverCount = new int[0];
        public int[] siverCount { get { return this._siverCount; } }
        private int[] _gold = new int[0];
        public int[] gold { get { return this._gold; } }
        private int[] _goldCount = new int[0];
        public int[] goldCount { get { return this._goldCount; } }
        private int[] _diamond = new int[0];
        public int[] diamond { get { return this._diamond; } }
        private int[] _diamondCount = new int[0];
        public int[] diamondCount { get { return this._diamondCount; } }
        private int[] _ArenaReward_1 = new int[0];
        public int[] ArenaReward_1 { get { return this._ArenaReward_1; } }
        private int[] _Number = new int[0];
        public int[] Number { get { return this._Number; } }
        private int[] _Arena_Reward_2 = new int[0];
        public int[] Arena_Reward_2 { get { return this._Arena_Reward_2; } }
        private int[] _Number2 = new int[0];
        public int[] Number2 { get { return this._Number2; } }
        private int[] _Arena_Reward_3 = new int[0];
        public int[] Arena_Reward_3 { get { return this._Arena_Reward_3; } }
        private int[] _Number3 = new int[0];
        public int[] Number3 { get { return this._Number3; } }
    }
}
