/*
 * Parses a random group row of ten integer columns: P, three monster ids each followed by its desc
 * value, BossId4, BBoss, and score from column 10. Every column goes through int.TryParse, so
 * empty cells load as 0, and init needs at least 11 cells.
 */
using UnityEngine;

namespace ElviTix.TableUtility {
    public class GwRandomGroup : TableBase {
        int p;
        int monsterId1;
        int m1Desc;
        int monsterId2;
        int m2Desc;
        int monsterId3;
        int m3Desc;
        int bossId4;
        int bBoss;
        
        public GwRandomGroup() : 
                base() {
        }
        
        public int P {
            get {
                return this.p;
            }
        }
        
        public int MonsterId1 {
            get {
                return this.monsterId1;
            }
        }
        
        public int M1Desc {
            get {
                return this.m1Desc;
            }
        }
        
        public int MonsterId2 {
            get {
                return this.monsterId2;
            }
        }
        
        public int M2Desc {
            get {
                return this.m2Desc;
            }
        }
        
        public int MonsterId3 {
            get {
                return this.monsterId3;
            }
        }
        
        public int M3Desc {
            get {
                return this.m3Desc;
            }
        }
        
        public int BossId4 {
            get {
                return this.bossId4;
            }
        }
        
        public int BBoss {
            get {
                return this.bBoss;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.p);
            // Columns alternate monster id and desc value: 2 and 3, 4 and 5, 6 and 7.
            int.TryParse(row[2], out this.monsterId1);
            int.TryParse(row[3], out this.m1Desc);
            int.TryParse(row[4], out this.monsterId2);
            int.TryParse(row[5], out this.m2Desc);
            int.TryParse(row[6], out this.monsterId3);
            int.TryParse(row[7], out this.m3Desc);
            // BossId4 and BBoss come from columns 8 and 9, after the three monster pairs.
            int.TryParse(row[8], out this.bossId4);
            int.TryParse(row[9], out this.bBoss);

            // Columns 10 on, read under the names callers use.
            int.TryParse(row[10], out this._score);
        }

        // Columns and values under the names callers use.
        private int _score;
        public int score { get { return this._score; } }
    }
}
