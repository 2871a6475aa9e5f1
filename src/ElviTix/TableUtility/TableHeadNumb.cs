/*
 * Holds one head-number row, which init reads from fixed indexes 1 to 23, so a row needs at least
 * 24 cells. Numbers go through int.TryParse or ToFloat. Three descriptive text cells get their
 * escaped newlines expanded, while the three curve cells at 17 to 19 are stored as raw strings.
 * Each property returns the field of one column, with no aliases.
 */
using System;

namespace ElviTix.TableUtility
{
    public class TableHeadNumb : TableBase
    {
        /// <summary>
        /// Fields with no access modifier are private. These eleven are read from columns 1 to 11.
        /// </summary>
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
            // All three text cells, 9 to 11, turn each escaped backslash-n pair into a real
            // newline.
            _ValueOfChange = _ValueOfChange.Replace("\\n", "\n");
            _FilterWord = textValues[10];
            _FilterWord = _FilterWord.Replace("\\n", "\n");
            _BackImageDescribe = textValues[11];
            _BackImageDescribe = _BackImageDescribe.Replace("\\n", "\n");

            // Columns 12 on, read under the names callers use.
            int.TryParse(textValues[12], out this._Glyph);
            // DriftX is read with ToFloat, while its neighbours at 12 and 14 are integers.
            this._DriftX = ToFloat(textValues[13]);
            int.TryParse(textValues[14], out this._ColorIndex);
            int.TryParse(textValues[15], out this._OutlineColorIndex);
            // ImageIDStart is a single integer from column 16.
            int.TryParse(textValues[16], out this._ImageIDStart);
            // The curve cells are stored exactly as written, with no newline expansion or parsing.
            this._AlphaCurve = textValues[17];
            this._MoveCurve = textValues[18];
            this._ScaleCurve = textValues[19];
            // Lifetime, MoveHeight and BaseScale are the floats from columns 20 to 22.
            this._Lifetime = ToFloat(textValues[20]);
            this._MoveHeight = ToFloat(textValues[21]);
            this._BaseScale = ToFloat(textValues[22]);
            // FontSize is 0 when column 23 is empty or not a number.
            int.TryParse(textValues[23], out this._FontSize);
        }


        // Columns and values under the names callers use.
        private int _Glyph;
        public int Glyph { get { return this._Glyph; } }
        private float _DriftX;
        public float DriftX { get { return this._DriftX; } }
        private int _ColorIndex;
        public int ColorIndex { get { return this._ColorIndex; } }
        private int _OutlineColorIndex;
        public int OutlineColorIndex { get { return this._OutlineColorIndex; } }
        private int _ImageIDStart;
        public int ImageIDStart { get { return this._ImageIDStart; } }
        /// <summary>
        /// The three curve strings stay empty until init assigns them.
        /// </summary>
        private string _AlphaCurve = string.Empty;
        public string AlphaCurve { get { return this._AlphaCurve; } }
        private string _MoveCurve = string.Empty;
        public string MoveCurve { get { return this._MoveCurve; } }
        private string _ScaleCurve = string.Empty;
        public string ScaleCurve { get { return this._ScaleCurve; } }
        private float _Lifetime;
        public float Lifetime { get { return this._Lifetime; } }
        private float _MoveHeight;
        public float MoveHeight { get { return this._MoveHeight; } }
        private float _BaseScale;
        public float BaseScale { get { return this._BaseScale; } }
        private int _FontSize;
        public int FontSize { get { return this._FontSize; } }
    }
}
