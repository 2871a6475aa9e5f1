/*
 * Holds one guide row, which init reads from fixed indexes 1 to 13, so the row needs at least 14
 * cells. Integer cells go through int.TryParse and leave 0 when empty or non-numeric. The float at
 * index 4 goes through ToFloat, the description has its escaped newlines expanded, and the script
 * text at index 8 is kept as is.
 */
using System;

namespace ElviTix.TableUtility
{
    public class TableGuide : TableBase
    {
        private int _ID;
        private int _Unlocked;
        private int _ConditionID;
        private float _VolumeNodd;
        private int _StarNumber;
        private int _AttributesType;
        private string _AttributesDescribe;

        public TableGuide()
        {
        }

        public int ID
        {
            get { return _ID; }
        }

        public int Unlocked
        {
            get { return _Unlocked; }
        }

        public int ConditionID
        {
            get { return _ConditionID; }
        }

        public float VolumeNodd
        {
            get { return _VolumeNodd; }
        }

        public int StarNumber
        {
            get { return _StarNumber; }
        }

        public int AttributesType
        {
            get { return _AttributesType; }
        }

        public string AttributesDescribe
        {
            get { return _AttributesDescribe; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _ID);
            int.TryParse(textValues[2], out _Unlocked);
            int.TryParse(textValues[3], out _ConditionID);
            // VolumeNodd is the only float column; it goes through ToFloat rather than
            // int.TryParse.
            _VolumeNodd = ToFloat(textValues[4]);
            int.TryParse(textValues[5], out _StarNumber);
            int.TryParse(textValues[6], out _AttributesType);
            _AttributesDescribe = textValues[7];
            // Turns each escaped backslash-n pair into a real newline.
            _AttributesDescribe = _AttributesDescribe.Replace("\\n", "\n");

            // Columns 8 on, read under the names callers use.
            this._Script = textValues[8];
            // The step, tip, delay, mask-next and sync cells each parse to 0 when empty.
            int.TryParse(textValues[9], out this._Step);
            int.TryParse(textValues[10], out this._Tip);
            int.TryParse(textValues[11], out this._Delay);
            int.TryParse(textValues[12], out this._MaskNext);
            int.TryParse(textValues[13], out this._Sync);
        }

        // Columns and values under the names callers use.
        private string _Script = string.Empty;
        /// <summary>
        /// Empty until init stores column 8 verbatim.
        /// </summary>
        public string Script { get { return this._Script; } }
        private int _Step;
        public int Step { get { return this._Step; } }
        private int _Tip;
        public int Tip { get { return this._Tip; } }
        private int _Delay;
        public int Delay { get { return this._Delay; } }
        private int _MaskNext;
        public int MaskNext { get { return this._MaskNext; } }
        private int _Sync;
        /// <summary>
        /// The column 13 integer, 0 when empty.
        /// </summary>
        public int Sync { get { return this._Sync; } }
    }
}
