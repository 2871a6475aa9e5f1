/*
 * Holds one charts row. init reads fixed indexes 1 to 15 from the cell strings, so it needs at
 * least 16 cells. Every cell but the title goes through int.TryParse, which leaves 0 for empty or
 * non-numeric text. The title at index 11 is kept exactly as written, with no newline expansion.
 * Each property returns the field of one column.
 */
namespace ElviTix.TableUtility
{
    public class TableCharts : TableBase
    {
        private int _Ichart;
        private int _Montage;
        private int _Ifilm;
        private int _Flip;
        private int _Soundid;
        private int _CD;
        private int _DurationTime;

        public TableCharts()
        {
        }

        public int Ichart
        {
            get { return _Ichart; }
        }

        public int Montage
        {
            get { return _Montage; }
        }

        public int Ifilm
        {
            get { return _Ifilm; }
        }

        public int Flip
        {
            get { return _Flip; }
        }

        public int Soundid
        {
            get { return _Soundid; }
        }

        public int CD
        {
            get { return _CD; }
        }

        public int DurationTime
        {
            get { return _DurationTime; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            // int.TryParse writes straight into the field, and a failed parse sets it to 0 rather
            // than leaving it unchanged.
            int.TryParse(textValues[1], out _Ichart);
            int.TryParse(textValues[2], out _Montage);
            int.TryParse(textValues[3], out _Ifilm);
            int.TryParse(textValues[4], out _Flip);
            int.TryParse(textValues[5], out _Soundid);
            int.TryParse(textValues[6], out _CD);
            int.TryParse(textValues[7], out _DurationTime);

            // Columns 8 on, read under the names callers use.
            int.TryParse(textValues[8], out this._m_Method);
            // Module id and sub id are separate columns, 9 and 10, each 0 when empty.
            int.TryParse(textValues[9], out this._m_ModuleID);
            int.TryParse(textValues[10], out this._m_SubID);
            // The title is stored as the raw cell; any backslash-n stays as two characters.
            this._m_Title = textValues[11];
            int.TryParse(textValues[12], out this._m_Index);
            int.TryParse(textValues[13], out this._OrdinalId);
            int.TryParse(textValues[14], out this._m_TitleLocate);
            int.TryParse(textValues[15], out this._m_ShowLocate);
        }


        // Columns and values under the names callers use.
        private int _m_Method;
        public int m_Method { get { return this._m_Method; } }
        private int _m_ModuleID;
        public int m_ModuleID { get { return this._m_ModuleID; } }
        private int _m_SubID;
        public int m_SubID { get { return this._m_SubID; } }
        /// <summary>
        /// Empty until init assigns column 11.
        /// </summary>
        private string _m_Title = string.Empty;
        public string m_Title { get { return this._m_Title; } }
        private int _m_Index;
        public int m_Index { get { return this._m_Index; } }
        private int _OrdinalId;
        /// <summary>
        /// The column 13 integer, read under its own name with no alias.
        /// </summary>
        public int OrdinalId { get { return this._OrdinalId; } }
        private int _m_TitleLocate;
        public int m_TitleLocate { get { return this._m_TitleLocate; } }
        private int _m_ShowLocate;
        /// <summary>
        /// The column 15 integer, 0 when the cell is empty or not a number.
        /// </summary>
        public int m_ShowLocate { get { return this._m_ShowLocate; } }
    }
}
