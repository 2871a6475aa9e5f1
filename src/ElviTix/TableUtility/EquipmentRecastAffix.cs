/*
 * Parses fourteen float columns of a recast affix row and exposes each under two names. Columns 1
 * to 14 fill the fields in declaration order, so column 1 lands in money1 and column 2 in money0.
 * The attribute-named getters such as hp and attack read the same fields as Money1 and Money0, so
 * either name gives the same number.
 */
using UnityEngine;

namespace ElviTix.TableUtility {
    public class EquipmentRecastAffix : TableBase {
        /// <summary>
        /// Declared in column order; the numeric suffixes do not follow the column numbers, so
        /// match a field to its column by position, not by suffix.
        /// </summary>
        float money1;
        float money0;
        float money2;
        float money2_1;
        float money3;
        float money3_1;
        float money4;
        float money4_1;
        float money5;
        float money5_1;
        float money6;
        float money7;
        float money8;
        float money8_1;
        
        // The row's columns, in order, under the attribute names that the recast reads them by.
        public float hp { get { return this.money1; } }
        /// <summary>
        /// attack reads column 2, which init stores in money0.
        /// </summary>
        public float attack { get { return this.money0; } }
        public float def { get { return this.money2; } }
        public float hurt_reduction_rate { get { return this.money2_1; } }
        public float dodge_value { get { return this.money3; } }
        public float hardiness { get { return this.money3_1; } }
        public float critical_strike { get { return this.money4; } }
        public float highest_speed { get { return this.money4_1; } }
        public float hp_rate { get { return this.money5; } }
        public float hp_improvment { get { return this.money5_1; } }
        public float miss { get { return this.money6; } }
        public float critical_attack { get { return this.money7; } }
        public float dodge { get { return this.money8; } }
        public float mp_recovery { get { return this.money8_1; } }

        public EquipmentRecastAffix() : 
                base() {
        }
        
        /// <summary>
        /// Money1 through Money8_1 mirror the attribute getters above, one pair per field.
        /// </summary>
        public float Money1 {
            get {
                return this.money1;
            }
        }
        
        public float Money0 {
            get {
                return this.money0;
            }
        }
        
        public float Money2 {
            get {
                return this.money2;
            }
        }
        
        public float Money2_1 {
            get {
                return this.money2_1;
            }
        }
        
        public float Money3 {
            get {
                return this.money3;
            }
        }
        
        public float Money3_1 {
            get {
                return this.money3_1;
            }
        }
        
        public float Money4 {
            get {
                return this.money4;
            }
        }
        
        public float Money4_1 {
            get {
                return this.money4_1;
            }
        }
        
        public float Money5 {
            get {
                return this.money5;
            }
        }
        
        public float Money5_1 {
            get {
                return this.money5_1;
            }
        }
        
        public float Money6 {
            get {
                return this.money6;
            }
        }
        
        public float Money7 {
            get {
                return this.money7;
            }
        }
        
        public float Money8 {
            get {
                return this.money8;
            }
        }
        
        public float Money8_1 {
            get {
                return this.money8_1;
            }
        }
        
        /// <summary>
        /// Each cell is parsed as an invariant-culture float and becomes 0 when empty or invalid.
        /// Column order is 1,0,2,2_1,3,3_1,4,4_1,5,5_1,6,7,8,8_1.
        /// </summary>
        public override void init(string[] row) {
            base.init(row);
            // Column 1 goes to money1 and column 2 to money0; swapping these two lines would swap
            // hp and attack for every caller.
            this.money1 = ToFloat(row[1]);
            this.money0 = ToFloat(row[2]);
            this.money2 = ToFloat(row[3]);
            this.money2_1 = ToFloat(row[4]);
            this.money3 = ToFloat(row[5]);
            this.money3_1 = ToFloat(row[6]);
            this.money4 = ToFloat(row[7]);
            this.money4_1 = ToFloat(row[8]);
            this.money5 = ToFloat(row[9]);
            this.money5_1 = ToFloat(row[10]);
            this.money6 = ToFloat(row[11]);
            this.money7 = ToFloat(row[12]);
            this.money8 = ToFloat(row[13]);
            // Reads up to index 14, so the row needs at least 15 cells.
            this.money8_1 = ToFloat(row[14]);
        }
    }
}
