/*
 * Reads up to ten comma-separated ints from column 1 into the fixed RobotActivity array, padding
 * with 0.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class GodListRobot : TableBase {
        int[] robotActivity = new int[10];
        
        public GodListRobot() : 
                base() {
        }
        
        public int[] RobotActivity {
            get {
                return this.robotActivity;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int len0 = row[1].Split(new char[] {
                        ','}).Length;
            // An empty cell yields ten zeros; an eleventh entry is dropped.
            for (int i = 0; (i < 10); i = (i + 1)) {
                if ((i < len0)) {
                    int.TryParse(row[1].Split(new char[] {
                                        ','})[i], out this.robotActivity[i]);
                }
                else {
                    this.robotActivity[i] = 0;
                }
            }
        }
    }
}
