/*
 * Holds one material row. init reads four comma lists into fixed four-slot float arrays, then four
 * scalar floats, then from index 9 four more lists through ToFloats, and finally four floats, so
 * the row needs at least 17 cells. The first four arrays always have exactly four slots padded
 * with 0. The later four take whatever length ToFloats returns.
 */
using System;
using System.Linq;

namespace ElviTix.TableUtility
{
    public class TableMaterial : TableBase
    {
        /// <summary>
        /// Four slots each, fixed at construction and overwritten in place by init.
        /// </summary>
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
            // "1,0.5" gives [ToFloat of "1", ToFloat of "0.5", 0, 0]; a fifth entry would be
            // ignored.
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
            // The other three lists follow the same rule, using columns 2, 3 and 4.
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
            // Columns 5 to 8 are single floats, each read through ToFloat.
            _DifExposure = ToFloat(textValues[5]);
            _SpecMppingLerp = ToFloat(textValues[6]);
            _RampColorLerp = ToFloat(textValues[7]);
            _RefractCube = ToFloat(textValues[8]);

            // Columns 9 on, read under the names callers use.
            this._Color = ToFloats(textValues[9]);
            // Unlike the first four arrays, these are neither padded nor trimmed to a fixed size.
            this._LightColor = ToFloats(textValues[10]);
            this._SpecularColor = ToFloats(textValues[11]);
            this._LightDir = ToFloats(textValues[12]);
            // Warp, Ambient, Shininess and Cutoff are the floats from columns 13 to 16.
            this._Warp = ToFloat(textValues[13]);
            this._Ambient = ToFloat(textValues[14]);
            this._Shininess = ToFloat(textValues[15]);
            this._Cutoff = ToFloat(textValues[16]);
        }


        // Columns and values under the names callers use.
        private float[] _Color = new float[0];
        /// <summary>
        /// Each of these arrays is empty until init replaces it.
        /// </summary>
        public float[] Color { get { return this._Color; } }
        private float[] _LightColor = new float[0];
        public float[] LightColor { get { return this._LightColor; } }
        private float[] _SpecularColor = new float[0];
        public float[] SpecularColor { get { return this._SpecularColor; } }
        private float[] _LightDir = new float[0];
        public float[] LightDir { get { return this._LightDir; } }
        private float _Warp;
        public float Warp { get { return this._Warp; } }
        private float _Ambient;
        public float Ambient { get { return this._Ambient; } }
        private float _Shininess;
        public float Shininess { get { return this._Shininess; } }
        private float _Cutoff;
        public float Cutoff { get { return this._Cutoff; } }
    }
}
