/*
 * Holds one gem row. init reads columns 1 to 8 always and, when the row reaches index 11, the next
 * gem id, needed level and percentage in columns 9 to 11; otherwise those stay 0. Three comma
 * lists fill fixed arrays of 4, 4 and 5 slots, padding with 0 and ignoring extra entries. The long
 * alias list at the end maps many names onto only five fields, so att, attTypes and pnModulus, for
 * example, are the same array object.
 */
using System;
using System.Linq;

namespace ElviTix.TableUtility
{
    public class TableGem : TableBase
    {
        private int _ID;
        private int _AdditionType;
        private int _TargetType;
        /// <summary>
        /// Four slots each, read from columns 4 and 5.
        /// </summary>
        private int[] _ImpactID = new int[4];
        private float[] _ImpactValue = new float[4];
        private int _Type;
        /// <summary>
        /// Five slots read from column 7, padded with 0.
        /// </summary>
        private int[] _FriendshipMax = new int[5];
        private int _GemQuality;

        public TableGem()
        {
        }

        public int ID
        {
            get { return _ID; }
        }

        public int AdditionType
        {
            get { return _AdditionType; }
        }

        public int TargetType
        {
            get { return _TargetType; }
        }

        public int[] ImpactID
        {
            get { return _ImpactID; }
        }

        public float[] ImpactValue
        {
            get { return _ImpactValue; }
        }

        public int Type
        {
            get { return _Type; }
        }

        public int[] FriendshipMax
        {
            get { return _FriendshipMax; }
        }

        public int GemQuality
        {
            get { return _GemQuality; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _ID);
            int.TryParse(textValues[2], out _AdditionType);
            int.TryParse(textValues[3], out _TargetType);
            // "101,102" gives [101, 102, 0, 0]; "1,2,3,4,5" keeps only the first four.
            int leng = textValues[4].Split(',').Count();
            for (int i = 0; i < 4; i++)
            {
                if (i < leng)
                {
                    int.TryParse(textValues[4].Split(',')[i], out _ImpactID[i]);
                }
                else
                {
                    _ImpactID[i] = 0;
                }
            }
            // The same padding, for floats through ToFloat: "0.1" gives [ToFloat of "0.1", 0, 0,
            // 0].
            int leng1 = textValues[5].Split(',').Count();
            for (int i = 0; i < 4; i++)
            {
                if (i < leng1)
                {
                    _ImpactValue[i] = ToFloat(textValues[5].Split(',')[i]);
                }
                else
                {
                    _ImpactValue[i] = 0;
                }
            }
            int.TryParse(textValues[6], out _Type);
            // The loop bound is 5 here to match the five-slot array.
            int leng2 = textValues[7].Split(',').Count();
            for (int i = 0; i < 5; i++)
            {
                if (i < leng2)
                {
                    int.TryParse(textValues[7].Split(',')[i], out _FriendshipMax[i]);
                }
                else
                {
                    _FriendshipMax[i] = 0;
                }
            }
            // GemQuality from column 8 is also returned as gemLevel.
            int.TryParse(textValues[8], out _GemQuality);
            // Columns 9 on (the next gem, the level needed to inlay, the percentage bonus) are read
            // when the row has them.
            if (textValues.Length > 11)
            {
                // A length above 11 means index 11 exists. A row with only 10 or 11 cells reads
                // none of the three.
                int.TryParse(textValues[9], out _NextID);
                int.TryParse(textValues[10], out _NeedLevel);
                int.TryParse(textValues[11], out _AttPercent);
            }
        }

        private int _NextID;
        private int _NeedLevel;
        private int _AttPercent;

        // The row's columns under the names its callers use: one attribute and value a job,
        // indexed by job minus 1.
        public int[] attributeIDs { get { return _ImpactID; } }
        public int[] AttributeKind { get { return _ImpactID; } }
        public int[] att { get { return _ImpactID; } }
        public int[] attTypes { get { return _ImpactID; } }
        public int[] m_EquipAttr { get { return _ImpactID; } }
        public int[] pnModulus { get { return _ImpactID; } }
        /// <summary>
        /// attributes, initValues, AttributeGrow, gemBaseAttWithoutLv, mGrowFactor and
        /// m_EquipAttrSpeed all return the one column 5 float array.
        /// </summary>
        public float[] attributes { get { return _ImpactValue; } }
        public float[] initValues { get { return _ImpactValue; } }
        public float[] AttributeGrow { get { return _ImpactValue; } }
        public float[] gemBaseAttWithoutLv { get { return _ImpactValue; } }
        public float[] mGrowFactor { get { return _ImpactValue; } }
        public float[] m_EquipAttrSpeed { get { return _ImpactValue; } }
        /// <summary>
        /// gemType, m_GemType, attType and color all return the column 6 integer.
        /// </summary>
        public int gemType { get { return _Type; } }
        public int m_GemType { get { return _Type; } }
        public int attType { get { return _Type; } }
        public int color { get { return _Type; } }
        public int gemLevel { get { return _GemQuality; } }
        /// <summary>
        /// gemNextID, higherItem and m_NextGemID are the column 9 id, or 0 for a short row.
        /// </summary>
        public int gemNextID { get { return _NextID; } }
        public int higherItem { get { return _NextID; } }
        public int m_NextGemID { get { return _NextID; } }
        /// <summary>
        /// needLevel, needRoleLv and m_HeroLvEquip all return column 10.
        /// </summary>
        public int needLevel { get { return _NeedLevel; } }
        public int needRoleLv { get { return _NeedLevel; } }
        public int m_HeroLvEquip { get { return _NeedLevel; } }
        public int gemAttPercent { get { return _AttPercent; } }

    }
}
