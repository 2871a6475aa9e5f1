using System;
using System.Globalization;
using System.Linq;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// One row of the material table. Four four-value float lists come first, then four single
    /// floats in columns 5 to 8.
    /// </summary>
    public class TableMaterial : TableBase
    {
        private float[] _Spec = new float[4];
        private float[] _FenceTexOffset = new float[4];
        private float[] _FenceTexOffset2 = new float[4];
        private float[] _MainTex_UVTransform = new float[4];
        private float _DifExposure;
        private float _SpecMppingLerp;
        private float _RampColorLerp;
        private float _RefractCube;

        public TableMaterial()
        {
        }

        public float[] Spec
        {
            get { return _Spec; }
        }

        public float[] FenceTexOffset
        {
            get { return _FenceTexOffset; }
        }

        public float[] FenceTexOffset2
        {
            get { return _FenceTexOffset2; }
        }

        public float[] MainTex_UVTransform
        {
            get { return _MainTex_UVTransform; }
        }

        public float DifExposure
        {
            get { return _DifExposure; }
        }

        public float SpecMppingLerp
        {
            get { return _SpecMppingLerp; }
        }

        public float RampColorLerp
        {
            get { return _RampColorLerp; }
        }

        public float RefractCube
        {
            get { return _RefractCube; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            // Missing components default to 0 and entries past the fourth are ignored. Example:
            // "1,0.5" gives {1, 0.5, 0, 0}. Note that a UV transform padded this way has zero
            // scale unless all four values are given.
            int leng = textValues[1].Split(',').Count();
            for (int i = 0; i < 4; i++)
            {
                if (i < leng)
                {
                    float.TryParse(textValues[1].Split(',')[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _Spec[i]);
                }
                else
                {
                    _Spec[i] = 0;
                }
            }
            int leng1 = textValues[2].Split(',').Count();
            for (int i = 0; i < 4; i++)
            {
                if (i < leng1)
                {
                    float.TryParse(textValues[2].Split(',')[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _FenceTexOffset[i]);
                }
                else
                {
                    _FenceTexOffset[i] = 0;
                }
            }
            int leng2 = textValues[3].Split(',').Count();
            for (int i = 0; i < 4; i++)
            {
                if (i < leng2)
                {
                    float.TryParse(textValues[3].Split(',')[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _FenceTexOffset2[i]);
                }
                else
                {
                    _FenceTexOffset2[i] = 0;
                }
            }
            int leng3 = textValues[4].Split(',').Count();
            for (int i = 0; i < 4; i++)
            {
                if (i < leng3)
                {
                    float.TryParse(textValues[4].Split(',')[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _MainTex_UVTransform[i]);
                }
                else
                {
                    _MainTex_UVTransform[i] = 0;
                }
            }
            float.TryParse(textValues[5], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _DifExposure);
            float.TryParse(textValues[6], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _SpecMppingLerp);
            float.TryParse(textValues[7], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _RampColorLerp);
            float.TryParse(textValues[8], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _RefractCube);

            // Columns 9 on, read under the names callers use.
            this._ࡨ = ToFloats(textValues[9]);
            this._qaj = ToFloats(textValues[10]);
            this._ࢫ = ToFloats(textValues[11]);
            this._ࣄ = ToFloats(textValues[12]);
            float.TryParse(textValues[13], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out this._ࡍ);
            float.TryParse(textValues[14], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out this._qak);
            float.TryParse(textValues[15], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out this._ࡈ);
            float.TryParse(textValues[16], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out this._ࡕ);
        }


        // Columns and values under the names callers use.
        private float[] _ࡨ = new float[0];
        public float[] ࡨ { get { return this._ࡨ; } }
        private float[] _qaj = new float[0];
        public float[] qaj { get { return this._qaj; } }
        private float[] _ࢫ = new float[0];
        public float[] ࢫ { get { return this._ࢫ; } }
        private float[] _ࣄ = new float[0];
        public float[] ࣄ { get { return this._ࣄ; } }
        private float _ࡍ;
        public float ࡍ { get { return this._ࡍ; } }
        private float _qak;
        public float qak { get { return this._qak; } }
        private float _ࡈ;
        public float ࡈ { get { return this._ࡈ; } }
        private float _ࡕ;
        public float ࡕ { get { return this._ࡕ; } }
    }
}
