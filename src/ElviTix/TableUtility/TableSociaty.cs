using System;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// One row of the guild card table, columns 1 to 8, including a JSON introduction array.
    /// </summary>
    public class TableSociaty : TableBase
    {
        private int _ID;
        private int _IconID;
        private int _BuffID;
        private int _IconShow;
        private string _CardDescribe;
        private Newtonsoft.Json.Linq.JArray _CardIntroduction;
        private int _CrystalNum;
        private int _CardItemNum;

        public TableSociaty()
        {
        }

        public int ID
        {
            get { return _ID; }
        }

        public int IconID
        {
            get { return _IconID; }
        }

        public int BuffID
        {
            get { return _BuffID; }
        }

        public int IconShow
        {
            get { return _IconShow; }
        }

        public string CardDescribe
        {
            get { return _CardDescribe; }
        }

        public Newtonsoft.Json.Linq.JArray CardIntroduction
        {
            get { return _CardIntroduction; }
        }

        public int CrystalNum
        {
            get { return _CrystalNum; }
        }

        public int CardItemNum
        {
            get { return _CardItemNum; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _ID);
            int.TryParse(textValues[2], out _IconID);
            int.TryParse(textValues[3], out _BuffID);
            int.TryParse(textValues[4], out _IconShow);
            _CardDescribe = textValues[5];
            _CardDescribe = _CardDescribe.Replace("\\n", "\n");
            // The cell must be a JSON array; any other JSON value makes the cast throw, and
            // invalid JSON throws during parsing.
            _CardIntroduction = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(textValues[6].ToString());
            int.TryParse(textValues[7], out _CrystalNum);
            int.TryParse(textValues[8], out _CardItemNum);
        }
    }
}
