/*
 * Reads one comma list from column 1 into the three-slot Formula array, padding missing entries
 * with 0.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class EquipmentSolution : TableBase {
        int[] formula = new int[3];
        
        public EquipmentSolution() : 
                base() {
        }
        
        public int[] Formula {
            get {
                return this.formula;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int len0 = row[1].Split(new char[] {
                        ','}).Length;
            // A cell of "11,12,13,14" keeps only 11, 12 and 13.
            for (int i = 0; (i < 3); i = (i + 1)) {
                if ((i < len0)) {
                    int.TryParse(row[1].Split(new char[] {
                                        ','})[i], out this.formula[i]);
                }
                else {
                    this.formula[i] = 0;
                }
            }
        }
    }
}
