/*
 * Holds one effect row. init reads columns 1 to 18 always, columns 19 to 29 only when the row
 * reaches index 29, and then column 30. Comma lists become three-slot float vectors: a short list
 * is padded with 0 for positions and most rotations, but with 1 for Rotation and CreateScale, and
 * extra entries are dropped. The properties after the plain getters rename the same fields, so
 * Effect, ResPath, prefabName and Resource all return one string, and each vector property returns
 * the field's own array.
 */
using System;
using System.Linq;

namespace ElviTix.TableUtility
{
    public class TableEffect : TableBase
    {
        private int _ID;
        private string _Effect;
        private int _SpecialScenes;
        private int _IsFlying;
        private int _TaxisID;
        private float _X;
        private float _Y;
        private float _FlightSpeed;
        private float _Time;
        private int _IsLoop;
        /// <summary>
        /// Each vector has three slots fixed at construction, and init overwrites them in place.
        /// </summary>
        private float[] _CreatePos = new float[3];
        private float[] _TargetPos = new float[3];
        private float[] _Rotation = new float[3];
        private int _DestroyTime;
        private float[] _MidButtonRot = new float[3];
        private float[] _ChestRot = new float[3];
        private float[] _CreateScale = new float[3];
        private int _Middle;

        public TableEffect()
        {
        }

        public int ID
        {
            get { return _ID; }
        }

        public string Effect
        {
            get { return _Effect; }
        }

        public int SpecialScenes
        {
            get { return _SpecialScenes; }
        }

        public int IsFlying
        {
            get { return _IsFlying; }
        }

        public int TaxisID
        {
            get { return _TaxisID; }
        }

        public float X
        {
            get { return _X; }
        }

        public float Y
        {
            get { return _Y; }
        }

        public float FlightSpeed
        {
            get { return _FlightSpeed; }
        }

        public float Time
        {
            get { return _Time; }
        }

        public int IsLoop
        {
            get { return _IsLoop; }
        }

        public float[] CreatePos
        {
            get { return _CreatePos; }
        }

        public float[] TargetPos
        {
            get { return _TargetPos; }
        }

        public float[] Rotation
        {
            get { return _Rotation; }
        }

        public int DestroyTime
        {
            get { return _DestroyTime; }
        }

        public float[] MidButtonRot
        {
            get { return _MidButtonRot; }
        }

        public float[] ChestRot
        {
            get { return _ChestRot; }
        }

        public float[] CreateScale
        {
            get { return _CreateScale; }
        }

        public int Middle
        {
            get { return _Middle; }
        }

        // The columns under the names EffectManager and the effect controllers read.
        public string ResPath { get { return _Effect; } }
        public float Velocity { get { return _FlightSpeed; } }
        public float Duration { get { return _Time; } }
        public float[] SourceLocalPos { get { return _CreatePos; } }
        public float[] SourceLocalRot { get { return _Rotation; } }
        public float[] SourceLocaScale { get { return _CreateScale; } }
        public float[] MountLocalPos { get { return _TargetPos; } }
        public float[] MounLocaltRot { get { return _ChestRot; } }

        // Columns 19 to 29, read when the row has them: how the effect moves (Effect.ActionType),
        // the interval between repeats, the source and target mount points
        // (FxController.mountPointPath), the scale at the target mount, whether source and target
        // swap (IsTargetSpawnActor > 0) or the target is the source itself (IsSourceRoot 1), the
        // least quality level that loads the prefab, the mover of an AC effect (1 centripetal,
        // 2 arc), when its sound plays (2: on arrival) and whether a cutscene forwards it (1).
        private int _ActionType;
        private float _Interval;
        private int _MountType;
        private int _MountPoint1;
        /// <summary>
        /// Starts at 1,1,1. It keeps those values when the row is too short, and keeps 1 in any
        /// slot past the entries the cell lists.
        /// </summary>
        private float[] _MounLocaScale = new float[3] { 1, 1, 1 };
        private int _IsTargetSpawnActor;
        private int _IsSourceRoot;
        private int _Quality;
        private int _MovementType;
        private int _soundBind;
        private int _FightObjectType;

        public int ActionType { get { return _ActionType; } }
        public float Interval { get { return _Interval; } }
        public int MountType { get { return _MountType; } }
        public int MountPoint1 { get { return _MountPoint1; } }
        public float[] MounLocaScale { get { return _MounLocaScale; } }
        public int IsTargetSpawnActor { get { return _IsTargetSpawnActor; } }
        public int IsSourceRoot { get { return _IsSourceRoot; } }
        public int Quality { get { return _Quality; } }
        public int MovementType { get { return _MovementType; } }
        public int soundBind { get { return _soundBind; } }
        public int FightObjectType { get { return _FightObjectType; } }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _ID);
            _Effect = textValues[2];
            // Turns each escaped backslash-n pair in the resource text into a real newline.
            _Effect = _Effect.Replace("\\n", "\n");
            int.TryParse(textValues[3], out _SpecialScenes);
            int.TryParse(textValues[4], out _IsFlying);
            int.TryParse(textValues[5], out _TaxisID);
            // Float columns parse with the invariant culture; an unparsable cell leaves 0.
            _X = ToFloat(textValues[6]);
            _Y = ToFloat(textValues[7]);
            _FlightSpeed = ToFloat(textValues[8]);
            _Time = ToFloat(textValues[9]);
            int.TryParse(textValues[10], out _IsLoop);
            // A cell "0.5,2" gives leng 2: slots 0 and 1 take ToFloat of "0.5" and "2", and slot 2
            // gets 0.
            int leng = textValues[11].Split(',').Count();
            for (int i = 0; i < 3; i++)
            {
                if(i<leng)
                _CreatePos[i] = ToFloat(textValues[11].Split(',')[i]);
                else
                    _CreatePos[i] = 0;
            }
            int leng1 = textValues[12].Split(',').Count();
            for (int i = 0; i < 3; i++)
            {
                if (i < leng1)
                    _TargetPos[i] = ToFloat(textValues[12].Split(',')[i]);
                else
                    _TargetPos[i] = 0;
            }
            // Missing rotation entries become 1, not 0. An empty cell gives leng 1, so slot 0
            // takes ToFloat of the empty piece and slots 1 and 2 become 1.
            int leng2 = textValues[13].Split(',').Count();
            for (int i = 0; i < 3; i++)
            {
                if (i < leng2)
                    _Rotation[i] = ToFloat(textValues[13].Split(',')[i]);
                else
                    _Rotation[i] = 1;
            }
            int.TryParse(textValues[14], out _DestroyTime);
            // MidButtonRot and ChestRot pad with 0, unlike Rotation above.
            int leng3 = textValues[15].Split(',').Count();
            for (int i = 0; i < 3; i++)
            {
                if (i < leng3)
                    _MidButtonRot[i] = ToFloat(textValues[15].Split(',')[i]);
                else
                    _MidButtonRot[i] = 0;
            }
            int leng4 = textValues[16].Split(',').Count();
            for (int i = 0; i < 3; i++)
            {
                if (i < leng4)
                    _ChestRot[i] = ToFloat(textValues[16].Split(',')[i]);
                else
                    _ChestRot[i] = 0;
            }
            // CreateScale pads with 1: a cell "2" gives [ToFloat of "2", 1, 1].
            int leng5 = textValues[17].Split(',').Count();
            for (int i = 0; i < 3; i++)
            {
                if (i < leng5)
                    _CreateScale[i] = ToFloat(textValues[17].Split(',')[i]);
                else
                    _CreateScale[i] = 1;
            }
            int.TryParse(textValues[18], out _Middle);
            if (textValues.Length > 29)
            {
                // A length above 29 means index 29 exists. When it does not, all eleven fields
                // keep their declared defaults.
                int.TryParse(textValues[19], out _ActionType);
                _Interval = ToFloat(textValues[20]);
                int.TryParse(textValues[21], out _MountType);
                int.TryParse(textValues[22], out _MountPoint1);
                string[] scale = textValues[23].Split(',');
                // The loop stops at three entries or at the end of the cell, whichever comes
                // first: "2,3" sets slots 0 and 1 and leaves slot 2 at 1.
                for (int i = 0; i < 3 && i < scale.Length; i++)
                {
                    _MounLocaScale[i] = ToFloat(scale[i]);
                }
                // IsTargetSpawnActor and IsSourceRoot are stored as read; how they are tested is
                // left to their callers.
                int.TryParse(textValues[24], out _IsTargetSpawnActor);
                int.TryParse(textValues[25], out _IsSourceRoot);
                int.TryParse(textValues[26], out _Quality);
                int.TryParse(textValues[27], out _MovementType);
                int.TryParse(textValues[28], out _soundBind);
                int.TryParse(textValues[29], out _FightObjectType);
            }

            // Columns 30 on, read under the names callers use.
            int.TryParse(textValues[30], out this._m_CategoryType);
        }


        // Columns and values under the names callers use.
        public string prefabName { get { return ResPath; } }
        /// <summary>
        /// prefabName and Resource both go through ResPath to _Effect, the column 2 text with its
        /// newlines expanded.
        /// </summary>
        public string Resource { get { return ResPath; } }

        // Columns and values under the names callers use.
        private int _m_CategoryType;
        /// <summary>
        /// The column 30 integer, 0 when the cell is empty or not a number.
        /// </summary>
        public int m_CategoryType { get { return this._m_CategoryType; } }
    }
}
