/*
 * Parses three four-slot lists from one row: integer ranges, integer operations and float values.
 * Missing range entries become 0, while missing operation and value entries become 1, so a short
 * cell still yields four numbers.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class EquipmentGrow : TableBase {
        int[] range = new int[4];
        int[] operation = new int[4];
        float[] value = new float[4];
        

        public EquipmentGrow() : 
                base() {
        }
        
        public int[] Range {
            get {
                return this.range;
            }
        }
        
        public int[] Operation {
            get {
                return this.operation;
            }
        }
        
        public float[] Value {
            get {
                return this.value;
            }
        }
        
        /// <summary>
        /// Columns 1, 2 and 3 feed range, operation and value in that order.
        /// </summary>
        public override void init(string[] row) {
            base.init(row);
            int lenth = row[1].Split(new char[] {
                        ','}).Length;
            int i;
            for (i = 0; (i < 4); i = (i + 1)) {
                if ((i < lenth)) {
                    int.TryParse(row[1].Split(new char[] {
                                        ','})[i], out this.range[i]);
                }
                else {
                    this.range[i] = 0;
                }
            }
            int lenth1 = row[2].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 4); i = (i + 1)) {
                if ((i < lenth1)) {
                    int.TryParse(row[2].Split(new char[] {
                                        ','})[i], out this.operation[i]);
                }
                else {
                    // Pads with 1 rather than 0, so an operation cell of "2" gives [2,1,1,1]. An
                    // entry that is present but fails to parse still becomes 0: "1,x" gives
                    // [1,0,1,1], and an empty cell gives [0,1,1,1].
                    this.operation[i] = 1;
                }
            }
            int lenth2 = row[3].Split(new char[] {
                        ','}).Length;
            for (i = 0; (i < 4); i = (i + 1)) {
                if ((i < lenth2)) {
                    // Uses ToFloat, with the invariant culture, so "1.5" reads the same on every
                    // device. Because the cell is split on commas, values here cannot
                    // use comma decimals.
                    this.value[i] = ToFloat(row[3].Split(new char[] {
                                        ','})[i]);
                }
                else {
                    // A value cell of "1.5,2" gives [1.5, 2, 1, 1].
                    this.value[i] = 1f;
                }
            }
        }
    }
}
