namespace ElviTix.TableUtility
{
    /// <summary>
    /// One row of the charts table: seven integer columns after the base column, each 0 if the cell
    /// is blank or not a whole number.
    /// </summary>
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
            int.TryParse(textValues[1], out _Ichart);
            int.TryParse(textValues[2], out _Montage);
            int.TryParse(textValues[3], out _Ifilm);
            int.TryParse(textValues[4], out _Flip);
            int.TryParse(textValues[5], out _Soundid);
            int.TryParse(textValues[6], out _CD);
            int.TryParse(textValues[7], out _DurationTime);
        }

    }
}
