/*
 * Parses two table row types from comma-separated cells into fixed-size int arrays.
 * DungeonScheduleSpecial reads four lists of 20 or 50 slots plus two single ints, and
 * DungeonScheduleWeight reads one list of 50 weights. In both, init must run before the getters
 * hold table data. Each list pads missing entries with 0 and drops entries past its size.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class DungeonScheduleSpecial : TableBase {
        int type;
        int limittime;
        /// <summary>
        /// Sizes are fixed: 20 for the skill CD lists, 50 for the monster CD and skill group lists,
        /// matching the loop bounds in init.
        /// </summary>
        int[] bossSkillCd = new int[20];
        int[] bossMonsterCD = new int[50];
        int[] heroSkillCD = new int[20];
        int[] heroskillGroup = new int[50];
        
        public DungeonScheduleSpecial() : 
                base() {
        }
        
        public int[] BossSkillCd {
            get {
                return this.bossSkillCd;
            }
        }
        
        public int[] BossMonsterCd {
            get {
                return this.bossMonsterCD;
            }
        }
        
        public int Type {
            get {
                return this.type;
            }
        }
        
        public int[] HeroSkillCd {
            get {
                return this.heroSkillCD;
            }
        }
        
        public int[] HeroSkillGroup {
            get {
                return this.heroskillGroup;
            }
        }
        
        public int LimitTime {
            get {
                return this.limittime;
            }
        }
        
        /// <summary>
        /// Column order is 1 boss skill CD, 2 boss monster CD, 3 type, 4 hero skill CD, 5 hero
        /// skill group, 6 limit time. A row with fewer than 7 cells throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override void init(string[] row) {
            base.init(row);
            int len0 = row[1].Split(new char[] {
                        ','}).Length;
            int i;
            // With "30,45" the array becomes 30, 45, then eighteen zeros.
            for (i = 0; (i < 20); i = (i + 1)) {
                if ((i < len0)) {
                    int.TryParse(row[1].Split(new char[] {
                                        ','})[i], out this.bossSkillCd[i]);
                }
                else {
                    this.bossSkillCd[i] = 0;
                }
            }
            int len1 = row[2].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 50); i = (i + 1)) {
                if ((i < len1)) {
                    int.TryParse(row[2].Split(new char[] {
                                        ','})[i], out this.bossMonsterCD[i]);
                }
                else {
                    this.bossMonsterCD[i] = 0;
                }
            }
            int.TryParse(row[3], out this.type);
            int len2 = row[4].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 20); i = (i + 1)) {
                if ((i < len2)) {
                    int.TryParse(row[4].Split(new char[] {
                                        ','})[i], out this.heroSkillCD[i]);
                }
                else {
                    this.heroSkillCD[i] = 0;
                }
            }
            int len3 = row[5].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 50); i = (i + 1)) {
                if ((i < len3)) {
                    int.TryParse(row[5].Split(new char[] {
                                        ','})[i], out this.heroskillGroup[i]);
                }
                else {
                    this.heroskillGroup[i] = 0;
                }
            }
            int.TryParse(row[6], out this.limittime);
        }
    }
    
    /// <summary>
    /// Holds one 50-slot weight list read from column 1.
    /// </summary>
    public class DungeonScheduleWeight : TableBase {
        int[] weight = new int[50];
        
        public DungeonScheduleWeight() : 
                base() {
        }
        
        public int[] Weight {
            get {
                return this.weight;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int len0 = row[1].Split(new char[] {
                        ','}).Length;
            // An empty cell yields fifty zeros, because its single empty entry fails to parse.
            for (int i = 0; (i < 50); i = (i + 1)) {
                if ((i < len0)) {
                    int.TryParse(row[1].Split(new char[] {
                                        ','})[i], out this.weight[i]);
                }
                else {
                    this.weight[i] = 0;
                }
            }
        }
    }
}
