using System;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// One row of the buff mask table, columns 1 to 7; all numeric fields fall back to 0 when
    /// unparsable.
    /// </summary>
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
            int.TryParse(textValues[1], out _ID);
            int.TryParse(textValues[2], out _Grid);
            int.TryParse(textValues[3], out _Column);
            int.TryParse(textValues[4], out _Line);
            int.TryParse(textValues[5], out _MaskDirection);
            int.TryParse(textValues[6], out _UnitID);
            _Describe = textValues[7];
            // Escaped "\n" sequences in the description become real newlines.
            _Describe = _Describe.Replace("\\n", "\n");
        }
    }
}
