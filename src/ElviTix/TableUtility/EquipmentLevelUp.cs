using UnityEngine;

namespace ElviTix.TableUtility {
    /// <summary>
    /// Level-up cost row: item, gold and materials from columns 1 to 3. Each falls back to 0 if its
    /// cell does not parse.
    /// </summary>
    public class EquipmentLevelUp : TableBase {
        int item;
        int gold;
        int materials;
        
        public EquipmentLevelUp() : 
                base() {
        }
        
        public int Item {
            get {
                return this.item;
            }
        }
        
        public int Gold {
            get {
                return this.gold;
            }
        }
        
        public int Materials {
            get {
                return this.materials;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.item);
            int.TryParse(row[2], out this.gold);
            int.TryParse(row[3], out this.materials);
        }
    }
}
