using System;
using System.Linq;

namespace ElviTix.TableUtility
{
    /// <summary>
    /// One row of the pet level-up table. Column 0 is left to TableBase.init; columns 1 to 5 are
    /// read here in fixed positions.
    /// </summary>
    public class SpritePetLevelUp : TableBase
    {
        private int _PetLevel;
        private int _Exp;
        private int _LevelUpCondition;
        private int[] _TalentProbabilityUp = new int[2];
        private int[] _TalentNumberOfUp = new int[2];

        // The row's columns under the names callers use: the real level, the exp to the next
        // level, the items it produces and their counts, the rank needed.
        public int lvReal { get { return PetLevel; } }
        public int maxExp { get { return Exp; } }
        public int needExp { get { return Exp; } }
        public int[] items { get { return TalentProbabilityUp; } }
        public int[] itemsCounts { get { return TalentNumberOfUp; } }
        public int needRank { get { return LevelUpCondition; } }

        public SpritePetLevelUp()
        {
        }

        public int PetLevel
        {
            get { return _PetLevel; }
        }

        public int Exp
        {
            get { return _Exp; }
        }

        public int[] TalentProbabilityUp
        {
            get { return _TalentProbabilityUp; }
        }

        public int[] TalentNumberOfUp
        {
            get { return _TalentNumberOfUp; }
        }

        public int LevelUpCondition
        {
            get { return _LevelUpCondition; }
        }

        public override void init(string[] textValues)
        {
            base.init(textValues);
            int.TryParse(textValues[1], out _PetLevel);
            int.TryParse(textValues[2], out _Exp);
            // Split on an empty field still yields one empty piece, which TryParse turns into 0,
            // so a blank cell gives {0, 0}.
            int leng = textValues[3].Split(',').Count();
            for (int i = 0; i < 2; i++)
            {
                if (i < leng)
                {
                    // A piece that fails to parse is stored as 0 by TryParse; pieces past the
                    // second are ignored. Example: "5,10,15" gives {5, 10}.
                    int.TryParse(textValues[3].Split(',')[i], out _TalentProbabilityUp[i]);
                }
                else
                {
                    // Missing trailing values default to 0, so "7" gives {7, 0}.
                    _TalentProbabilityUp[i] = 0;
                }
            }
            int leng1 = textValues[4].Split(',').Count();
            for (int i = 0; i < 2; i++)
            {
                if (i < leng1)
                {
                    int.TryParse(textValues[4].Split(',')[i], out _TalentNumberOfUp[i]);
                }
                else
                {
                    _TalentNumberOfUp[i] = 0;
                }
            }
            int.TryParse(textValues[5], out _LevelUpCondition);
            // Columns 6 and 7 (the energy a work round costs, the ghost food a level up costs) are
            // read when the row has them.
            if (textValues.Length > 7)
            {
                int.TryParse(textValues[6], out _EnergyCost);
                int.TryParse(textValues[7], out _GhostFoodCost);
            }
            // Column 8 (the exp a work round gains) is read when the row has it.
            if (textValues.Length > 8)
            {
                int.TryParse(textValues[8], out _GainExp);
            }
        }

        private int _EnergyCost;
        private int _GhostFoodCost;
        public int energyCost { get { return _EnergyCost; } }
        public int itemGhostFoodCost { get { return _GhostFoodCost; } }
        private int _GainExp;
        public int gainExp { get { return _GainExp; } }
 

    }
}
