using System;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// One row of the scene trigger table: an id, a name with escaped newlines expanded, and three
    /// integer flags that default to 0.
    /// </summary>
    public class TableSitcomTrigger : TableBase
    {
        private int _Id;
        private string _Name;
        private int _IsShow;
        private int _IsClick;
        private int _IsLisaten;

        public TableSitcomTrigger()
        {
        }

        public int Id
        {
            get { return _Id; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public int IsShow
        {
            get { return _IsShow; }
        }

        public int IsClick
        {
            get { return _IsClick; }
        }

        public int IsLisaten
        {
            get { return _IsLisaten; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _Id);
            _Name = textValues[2];
            _Name = _Name.Replace("\\n", "\n");
            int.TryParse(textValues[3], out _IsShow);
            int.TryParse(textValues[4], out _IsClick);
            int.TryParse(textValues[5], out _IsLisaten);
        }
 

    }
}
