/*
 * Reads two integer columns, enemies from column 1 and weight from column 2; blank or non-numeric
 * cells load as 0.
 */
using UnityEngine;

namespace ElviTix.TableUtility {
    public class GodListEnemy : TableBase {
        int enemies;
        int weight;
        
        public GodListEnemy() : 
                base() {
        }
        
        public int Enemies {
            get {
                return this.enemies;
            }
        }
        
        public int Weight {
            get {
                return this.weight;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.enemies);
            int.TryParse(row[2], out this.weight);
        }
    }
}
