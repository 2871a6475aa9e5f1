/*
 * Holds one row of a pet-skill table, filled by init from an array of cell strings after base.init
 * has seen the whole row. init parses columns 1 to 8 in order, spreads the comma list in column 7
 * over a ten-slot id array, and reads columns 9 to 17 only when the row reaches index 17. A
 * shorter row leaves those later fields at their initial values. Many lower-case properties read
 * the same fields as the typed ones, so several names always return one value.
 */
using System;
using System.Linq;

namespace ElviTix.TableUtility
{
    public class SpritePetSkill : TableBase
    {
        private int pet_ID;
        private string pet_name;
        private int skill_Count;
        private int skill_ID1;
        private int skill_number1;
        private int skill_ID2;
        /// <summary>
        /// Always ten slots, whatever the cell holds: init fills with 0 the slots the list does not
        /// reach and drops entries past the tenth.
        /// </summary>
        private int[] skillIDs = new int[10];
        private int back_Ground_Url;

        /// <summary>
        /// These initial values are what a row that ends before column 17 keeps: an empty icon id,
        /// an empty array and zeros.
        /// </summary>
        private string m_iconId = string.Empty;
        private int m_skillLevel;
        private int m_skillName;
        private int m_skillDescription;
        private int m_skillEffectId;
        private int m_effectValue;
        private int[] m_reducePropIds = new int[0];
        private int m_singleOpenSkill;
        private int m_showPriority;

        // The row's columns under the names its callers use.
        public int id { get { return DropID; } }
        /// <summary>
        /// IconId through skillLevel read only the optional columns, so for a short row they return
        /// the defaults above.
        /// </summary>
        public string IconId { get { return m_iconId; } }
        public int SkillLevel { get { return m_skillLevel; } }
        public int SkillName { get { return m_skillName; } }
        public int SkillDescription { get { return m_skillDescription; } }
        public int SkillEffectId { get { return m_skillEffectId; } }
        /// <summary>
        /// skillType, nType and effect_type all return the effect id, just as addVal, effect_value
        /// and value all return the effect value below.
        /// </summary>
        public int skillType { get { return m_skillEffectId; } }
        public int nType { get { return m_skillEffectId; } }
        public int effect_type { get { return m_skillEffectId; } }
        public int EffectValue { get { return m_effectValue; } }
        public int addVal { get { return m_effectValue; } }
        public int effect_value { get { return m_effectValue; } }
        public int value { get { return m_effectValue; } }
        public int[] ReducePropIds { get { return m_reducePropIds; } }
        /// <summary>
        /// addNum and aff_item hand out the same array object as ReducePropIds, so a change made
        /// through one shows through all three.
        /// </summary>
        public int[] addNum { get { return m_reducePropIds; } }
        public int[] aff_item { get { return m_reducePropIds; } }
        public int SingleOpenSkill { get { return m_singleOpenSkill; } }
        public int showPriority { get { return m_showPriority; } }
        public int skillLevel { get { return m_skillLevel; } }

        public SpritePetSkill()
        {
        }

        public int Pet_ID
        {
            get { return pet_ID; }
        }

        public string Pet_Name
        {
            get { return pet_name; }
        }

        public int Skill_Count
        {
            get { return skill_Count; }
        }

        public int Skill_ID1
        {
            get { return skill_ID1; }
        }

        public int Skill_Number1
        {
            get { return skill_number1; }
        }

        public int Skill_ID2
        {
            get { return skill_ID2; }
        }

        public int[] SkillIDs
        {
            get { return skillIDs; }
        }

        public int Back_Ground_Url
        {
            get { return back_Ground_Url; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out pet_ID);
            pet_name = textValues[2];
            // The cell stores a line break as the two characters backslash and n; this turns each
            // pair into a real newline.
            pet_name = pet_name.Replace("\\n", "\n");
            int.TryParse(textValues[3], out skill_Count);
            int.TryParse(textValues[4], out skill_ID1);
            int.TryParse(textValues[5], out skill_number1);
            int.TryParse(textValues[6], out skill_ID2);
            // An empty cell still splits into one empty piece, so leng is at least 1. "5,7" gives
            // leng 2: slots 0 and 1 take 5 and 7, and slots 2 to 9 get 0. A piece that does not
            // parse, the empty one included, also gives 0.
            int leng = textValues[7].Split(',').Count();
            for (int i = 0; i < 10; i++)
            {
                if (i < leng)
                {
                    int.TryParse(textValues[7].Split(',')[i], out skillIDs[i]);
                }
                else
                {
                    skillIDs[i] = 0;
                }
            }
            int.TryParse(textValues[8], out back_Ground_Url);
            // Columns 9 on (icon, level, name and description ids, effect type and value, the items
            // it acts on, single-open flag, show priority) are read when the row has them.
            if (textValues.Length > 17)
            {
                // A length above 17 means index 17 exists. A shorter row skips all nine reads,
                // even the cells it does have.
                m_iconId = textValues[9];
                int.TryParse(textValues[10], out m_skillLevel);
                int.TryParse(textValues[11], out m_skillName);
                int.TryParse(textValues[12], out m_skillDescription);
                int.TryParse(textValues[13], out m_skillEffectId);
                int.TryParse(textValues[14], out m_effectValue);
                // The field takes the int array ToInts builds from the cell, in place of the empty
                // default.
                m_reducePropIds = ToInts(textValues[15]);
                int.TryParse(textValues[16], out m_singleOpenSkill);
                int.TryParse(textValues[17], out m_showPriority);
            }
        }
 

    }
}
