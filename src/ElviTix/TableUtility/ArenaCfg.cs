/*
 * Holds one row of the arena settings table, filled by init from the row's string cells and
 * exposed through read-only properties. Columns 1 to 22 are read in fixed order, so the row needs
 * at least 23 cells. Integers go through int.TryParse and fall back to 0. Column 10 is text with
 * backslash-n pairs made into newlines. Column 12 is a comma list packed into the five-slot Bet
 * array, and the later properties give more than one name to some stored values.
 */
using System;

namespace ElviTix.TableUtility
{
    public class ArenaCfg : TableBase
    {
        private int _repetTime;
        private int _readyPrepare;
        private int _waitTime;
        private int _forceTime;
        private int _matchTime;
        private int _matchTimeDown;
        private int _dropClosed;
        private int _idle;
        private int _obListAddTime;
        private string _obInfo;
        private int _interval;
        /// <summary>
        /// Fixed at five slots, and init overwrites all five each time. Bet hands out this same
        /// array, so a caller that writes to it changes the row.
        /// </summary>
        private int[] _bet = new int[5];
        private int _single;
        public ArenaCfg()
        {
        }

        public int RepetTime
        {
            get
            {
                return this._repetTime;
            }
        }
        public int ReadyPrepare
        {
            get
            {
                return this._readyPrepare;
            }
        }
        public int WaitTime
        {
            get
            {
                return this._waitTime;
            }
        }
        public int ForceTime
        {
            get
            {
                return this._forceTime;
            }
        }
        public int MatchTime
        {
            get
            {
                return this._matchTime;
            }
        }
        public int MatchTimeDown
        {
            get
            {
                return this._matchTimeDown;
            }
        }
        public int DropClosed
        {
            get
            {
                return this._dropClosed;
            }
        }
        public int Idle
        {
            get
            {
                return this._idle;
            }
        }
        public int ObListAddTime
        {
            get
            {
                return this._obListAddTime;
            }
        }
        public string ObInfo
        {
            get
            {
                return this._obInfo;
            }
        }
        public int Interval
        {
            get
            {
                return this._interval;
            }
        }
        public int[] Bet
        {
            get
            {
                return this._bet;
            }
        }
        public int Single
        {
            get
            {
                return this._single;
            }
        }

        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _repetTime);
            int.TryParse(parameters[2], out _readyPrepare);
            int.TryParse(parameters[3], out _waitTime);
            int.TryParse(parameters[4], out _forceTime);
            int.TryParse(parameters[5], out _matchTime);
            int.TryParse(parameters[6], out _matchTimeDown);
            int.TryParse(parameters[7], out _dropClosed);
            int.TryParse(parameters[8], out _idle);
            int.TryParse(parameters[9], out _obListAddTime);
            _obInfo = parameters[10];
            _obInfo = _obInfo.Replace("\\n", "\n");
            int.TryParse(parameters[11], out _interval);
            // Splitting an empty cell still yields one empty piece, so Length is at least 1 and
            // that piece parses to 0. Example: "100,200" gives Bet {100, 200, 0, 0, 0}, and a list
            // of seven values keeps only the first five.
            int _betLen = parameters[12].Split(',').Length;
            for (int _index = 0; _index < 5; _index++)
            {
                // Slots past the end of the list are reset to 0 rather than left as they were, so
                // calling init again with a shorter list keeps nothing from the earlier row.
                if (_index >= _betLen)
                {
                    _bet[_index] = 0;
                    continue;
                }
                // A piece that fails to parse, such as "1.5", stores 0 in its slot.
                int.TryParse(parameters[12].Split(',')[_index], out _bet[_index]);
            }
            int.TryParse(parameters[13], out _single);

            // Columns 14 on, read under the names callers use.
            int.TryParse(parameters[14], out this._name);
            int.TryParse(parameters[15], out this._Box);
            this._icon = parameters[16];
            int.TryParse(parameters[17], out this._type);
            int.TryParse(parameters[18], out this._Rank);
            int.TryParse(parameters[19], out this._maxDan);
            int.TryParse(parameters[20], out this._hisRewardId);
            int.TryParse(parameters[21], out this._rewardDup);
            int.TryParse(parameters[22], out this._rewardId);
        }

        // Columns and values under the names callers use.
        private int _name;
        public int name { get { return this._name; } }
        private int _Box;
        public int Box { get { return this._Box; } }
        private string _icon = string.Empty;
        public string icon { get { return this._icon; } }
        private int _type;
        public int type { get { return this._type; } }
        /// <summary>
        /// LEVEL reads the same column 17 value as type, so both names share one field.
        /// </summary>
        public int LEVEL { get { return this._type; } }
        private int _Rank;
        public int Rank { get { return this._Rank; } }
        private int _maxDan;
        public int maxDan { get { return this._maxDan; } }
        private int _hisRewardId;
        public int hisRewardId { get { return this._hisRewardId; } }
        private int _rewardDup;
        public int rewardDup { get { return this._rewardDup; } }
        private int _rewardId;
        public int rewardId { get { return this._rewardId; } }
        /// <summary>
        /// id returns the base class's DropID rather than a column read here.
        /// </summary>
        public int id { get { return DropID; } }
    }
}
