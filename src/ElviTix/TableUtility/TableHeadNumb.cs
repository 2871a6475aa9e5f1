using System;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// One row of the head number table, columns 1 to 11. The last three columns are text with
    /// escaped newlines expanded.
    /// </summary>
    public class TableHeadNumb : TableBase
    {
        int _ImpactId;
        float _ImpactValue;
        float _ImpactValueScale;
        float _AnimationTime;
        int _DisplayOrder;
        float _VisibleAreaOfTheProp;
        int _Style;
        int _BackgroundChangeCondition;
        string _ValueOfChange;
        string _FilterWord;
        string _BackImageDescribe;

        public int ImpactId
        {
            get { return _ImpactId; }
        }

        public float ImpactValue
        {
            get { return _ImpactValue; }
        }

        public float ImpactValueScale
        {
            get { return _ImpactValueScale; }
        }

        public float AnimationTime
        {
            get { return _AnimationTime; }
        }

        public int DisplayOrder
        {
            get { return _DisplayOrder; }
        }

        public float VisibleAreaOfTheProp
        {
            get { return _VisibleAreaOfTheProp; }
        }

        public int Style
        {
            get { return _Style; }
        }

        public int BackgroundChangeCondition
        {
            get { return _BackgroundChangeCondition; }
        }

        public string ValueOfChange
        {
            get { return _ValueOfChange; }
        }

        public string FilterWord
        {
            get { return _FilterWord; }
        }

        public string BackImageDescribe
        {
            get { return _BackImageDescribe; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _ImpactId);
            // Float cells parse with the invariant culture and fall back to 0.
            _ImpactValue = ToFloat(textValues[2]);
            _ImpactValueScale = ToFloat(textValues[3]);
            _AnimationTime = ToFloat(textValues[4]);
            int.TryParse(textValues[5], out _DisplayOrder);
            _VisibleAreaOfTheProp = ToFloat(textValues[6]);
            int.TryParse(textValues[7], out _Style);
            int.TryParse(textValues[8], out _BackgroundChangeCondition);
            _ValueOfChange = textValues[9];
            _ValueOfChange = _ValueOfChange.Replace("\\n", "\n");
            _FilterWord = textValues[10];
            _FilterWord = _FilterWord.Replace("\\n", "\n");
            _BackImageDescribe = textValues[11];
            _BackImageDescribe = _BackImageDescribe.Replace("\\n", "\n");

            // Columns 12 on, read under the names callers use.
            int.TryParse(textValues[12], out this._qad);
            this._ࢡ = ToFloat(textValues[13]);
            int.TryParse(textValues[14], out this._qaf);
            int.TryParse(textValues[15], out this._qag);
            int.TryParse(textValues[16], out this._ImageIDStart);
            this._ࡰ = textValues[17];
            this._qah = textValues[18];
            this._qai = textValues[19];
            this._qae = ToFloat(textValues[20]);
            this._ࡕ = ToFloat(textValues[21]);
            this._ࡘ = ToFloat(textValues[22]);
            int.TryParse(textValues[23], out this._ࡤ);
        }


        // Columns and values under the names callers use.
        private int _qad;
        public int qad { get { return this._qad; } }
        private float _ࢡ;
        public float ࢡ { get { return this._ࢡ; } }
        private int _qaf;
        public int qaf { get { return this._qaf; } }
        private int _qag;
        public int qag { get { return this._qag; } }
        private int _ImageIDStart;
        public int ImageIDStart { get { return this._ImageIDStart; } }
        private string _ࡰ = string.Empty;
        public string ࡰ { get { return this._ࡰ; } }
        private string _qah = string.Empty;
        public string qah { get { return this._qah; } }
        private string _qai = string.Empty;
        public string qai { get { return this._qai; } }
        private float _qae;
        public float qae { get { return this._qae; } }
        private float _ࡕ;
        public float ࡕ { get { return this._ࡕ; } }
        private float _ࡘ;
        public float ࡘ { get { return this._ࡘ; } }
        private int _ࡤ;
        public int ࡤ { get { return this._ࡤ; } }
    }
}
