using System;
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
                    _Spec[i] = ToFloat(textValues[1].Split(',')[i]);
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
                    _FenceTexOffset[i] = ToFloat(textValues[2].Split(',')[i]);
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
                    _FenceTexOffset2[i] = ToFloat(textValues[3].Split(',')[i]);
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
                    _MainTex_UVTransform[i] = ToFloat(textValues[4].Split(',')[i]);
                }
                else
                {
                    _MainTex_UVTransform[i] = 0;
                }
            }
            _DifExposure = ToFloat(textValues[5]);
            _SpecMppingLerp = ToFloat(textValues[6]);
            _RampColorLerp = ToFloat(textValues[7]);
            _RefractCube = ToFloat(textValues[8]);

            // Columns 9 on, read under the names callers use.
            this._ࡨ = ToFloats(textValues[9]);
            this._qaj = ToFloats(textValues[10]);
            this._ࢫ = ToFloats(textValues[11]);
            this._ࣄ = ToFloats(textValues[12]);
            this._ࡍ = ToFloat(textValues[13]);
            this._qak = ToFloat(textValues[14]);
            this._ࡈ = ToFloat(textValues[15]);
            this._ࡕ = ToFloat(textValues[16]);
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
