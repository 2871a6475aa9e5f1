/*
 * Reads one comma list of up to twenty ints from column 1 into the fixed Reset array, padding with
 * 0.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class EquipmentRecastGroup : TableBase {
        int[] reset = new int[20];
        
        public EquipmentRecastGroup() : 
                base() {
        }
        
        public int[] Reset {
            get {
                return this.reset;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int len = row[1].Split(new char[] {
                        ','}).Length;
            // Entries past the twentieth are dropped; "7,9" gives 7, 9 and eighteen zeros.
            for (int i = 0; (i < 20); i = (i + 1)) {
                if ((i < len)) {
                    int.TryParse(row[1].Split(new char[] {
                                        ','})[i], out this.reset[i]);
                }
                else {
                    this.reset[i] = 0;
                }
            }
        }
    }
}
