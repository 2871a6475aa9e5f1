/*
 * Parses one mix row into two three-slot lists, a quality, a level and an optional suit id.
 * needEquipment and mItemID hand out the same Cost array, and color_id returns Quality. Column 5
 * is read only when the row has a sixth cell, so shorter rows load with set_id at 0.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class EquipmentMix : TableBase {
        int quality;
        int lv;
        int[] cost = new int[3];
        int[] num = new int[3];
        
        // The row's columns under the names callers use: the equipment it takes, its quality.
        public int[] needEquipment { get { return Cost; } }
        public int[] mItemID { get { return Cost; } }
        public int color_id { get { return Quality; } }
        /// <summary>
        /// Set only by init; 0 when column 5 is absent or not a number.
        /// </summary>
        int setId;
        public int set_id { get { return setId; } }

        public EquipmentMix() : 
                base() {
        }
        
        public int[] Cost {
            get {
                return this.cost;
            }
        }
        
        public int[] Num {
            get {
                return this.num;
            }
        }
        
        public int Quality {
            get {
                return this.quality;
            }
        }
        
        public int Lv {
            get {
                return this.lv;
            }
        }
        
        /// <summary>
        /// Columns 1 and 2 are comma lists of three slots each, padded with 0; columns 3 and 4 are
        /// single ints.
        /// </summary>
        public override void init(string[] row) {
            base.init(row);
            int len0 = row[1].Split(new char[] {
                        ','}).Length;
            int i;
            for (i = 0; (i < 3); i = (i + 1)) {
                if ((i < len0)) {
                    int.TryParse(row[1].Split(new char[] {
                                        ','})[i], out this.cost[i]);
                }
                else {
                    this.cost[i] = 0;
                }
            }
            int len1 = row[2].Split(new char[] {
                        ','}).Length;
            // A num cell of "2,5" gives [2,5,0]; a fourth entry would be dropped.
            for (i = 0; (i < 3); i = (i + 1)) {
                if ((i < len1)) {
                    int.TryParse(row[2].Split(new char[] {
                                        ','})[i], out this.num[i]);
                }
                else {
                    this.num[i] = 0;
                }
            }
            int.TryParse(row[3], out this.quality);
            int.TryParse(row[4], out this.lv);
            // Column 5 (the suit the equipment belongs to) is read when the row has it.
            if (row.Length > 5) {
                int.TryParse(row[5], out this.setId);
            }
        }
    }
}
