/*
 * Holds one sound row: the path text from index 1 with escaped newlines expanded, a repeat count
 * parsed with int.TryParse, and a float repeat time from index 3.
 */
using System;

namespace ElviTix.TableUtility
{
    public class TableSound : TableBase
    {
        private string _SoundPath;
        private int _SoundTimes;
        private float _RepeatTime;

        public TableSound()
        {
        }

        public string SoundPath
        {
            get { return _SoundPath; }
        }

        public int SoundTimes
        {
            get { return _SoundTimes; }
        }

        public float RepeatTime
        {
            get { return _RepeatTime; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            _SoundPath = textValues[1];
            _SoundPath = _SoundPath.Replace("\\n", "\n");
            // An empty or non-numeric cell gives 0 repetitions.
            int.TryParse(textValues[2], out _SoundTimes);
            _RepeatTime = ToFloat(textValues[3]);
        }
 

    }
}
