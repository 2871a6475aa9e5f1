/*
 * Holds one buff-mask row, which init reads from cell strings at fixed indexes 1 to 14, so a row
 * shorter than 15 cells makes indexing throw. Integer cells go through int.TryParse, so an empty
 * or non-numeric cell leaves 0. The two text cells are kept as strings, and only the description
 * has its escaped newlines expanded. No value is derived; each property returns the field of one
 * column.
 */
using System;

namespace ElviTix.TableUtility
{
    public class TableBuffMask : TableBase
    {
        private int _ID;
        private int _Grid;
        private int _Column;
        private int _Line;
        private int _MaskDirection;
        private int _UnitID;
        private string _Describe;

        public TableBuffMask()
        {
        }

        public int ID
        {
            get { return _ID; }
        }

        public int Grid
        {
            get { return _Grid; }
        }

        public int Column
        {
            get { return _Column; }
        }

        public int Line
        {
            get { return _Line; }
        }

        public int MaskDirection
        {
            get { return _MaskDirection; }
        }

        public int UnitID
        {
            get { return _UnitID; }
        }

        public string Describe
        {
            get { return _Describe; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            // Each int.TryParse overwrites its field, setting 0 when the cell cannot be parsed.
            int.TryParse(textValues[1], out _ID);
            int.TryParse(textValues[2], out _Grid);
            int.TryParse(textValues[3], out _Column);
            int.TryParse(textValues[4], out _Line);
            int.TryParse(textValues[5], out _MaskDirection);
            int.TryParse(textValues[6], out _UnitID);
            _Describe = textValues[7];
            // Turns each escaped backslash-n pair in the description into a real newline.
            _Describe = _Describe.Replace("\\n", "\n");

            // Columns 8 on, read under the names callers use.
            int.TryParse(textValues[8], out this._iExGroud);
            // Column 9 is read the same way as column 8; both stay 0 when empty.
            int.TryParse(textValues[9], out this._iExTargetGroud);
            // Kept as the raw cell, with no newline expansion, unlike the description.
            this._iTriggerParamIcon = textValues[10];
            int.TryParse(textValues[11], out this._iMaskMaximum);
            int.TryParse(textValues[12], out this._iTrigger);
            int.TryParse(textValues[13], out this._iAmount);
            int.TryParse(textValues[14], out this._iRefreshable);
        }

        // Columns and values under the names callers use.
        private int _iExGroud;
        public int iExGroud { get { return this._iExGroud; } }
        private int _iExTargetGroud;
        public int iExTargetGroud { get { return this._iExTargetGroud; } }
        /// <summary>
        /// Empty until init stores column 10.
        /// </summary>
        private string _iTriggerParamIcon = string.Empty;
        public string iTriggerParamIcon { get { return this._iTriggerParamIcon; } }
        private int _iMaskMaximum;
        public int iMaskMaximum { get { return this._iMaskMaximum; } }
        private int _iTrigger;
        public int iTrigger { get { return this._iTrigger; } }
        private int _iAmount;
        public int iAmount { get { return this._iAmount; } }
        private int _iRefreshable;
        /// <summary>
        /// The column 14 integer, 0 when the cell is empty or not a number.
        /// </summary>
        public int iRefreshable { get { return this._iRefreshable; } }
    }
}
