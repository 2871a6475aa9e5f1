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
            // Float cells parse with the current culture and fall back to 0.
            float.TryParse(textValues[2], out _ImpactValue);
            float.TryParse(textValues[3], out _ImpactValueScale);
            float.TryParse(textValues[4], out _AnimationTime);
            int.TryParse(textValues[5], out _DisplayOrder);
            float.TryParse(textValues[6], out _VisibleAreaOfTheProp);
            int.TryParse(textValues[7], out _Style);
            int.TryParse(textValues[8], out _BackgroundChangeCondition);
            _ValueOfChange = textValues[9];
            _ValueOfChange = _ValueOfChange.Replace("\\n", "\n");
            _FilterWord = textValues[10];
            _FilterWord = _FilterWord.Replace("\\n", "\n");
            _BackImageDescribe = textValues[11];
            _BackImageDescribe = _BackImageDescribe.Replace("\\n", "\n");
        }

    }
}
