/*
 * Reads three integer columns of an equipment level-up row: item from column 1, gold from column 2
 * and materials from column 3. The eight alias getters only forward to Item, Gold and Materials,
 * so each stored value has several names.
 */
using UnityEngine;

namespace ElviTix.TableUtility {
    public class EquipmentLevelUp : TableBase {
        int item;
        int gold;
        int materials;
        
        // The row's columns under the names its callers use: the material item, the coin cost,
        // the material count.
        public int equipStuffId { get { return Item; } }
        public int m_SubItemId { get { return Item; } }
        public int itemID { get { return Item; } }
        public int Gil { get { return Gold; } }
        public int strength { get { return Gold; } }
        public int costCoin { get { return Gold; } }
        public int equipStuffCount { get { return Materials; } }
        public int itemCount { get { return Materials; } }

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
        
        /// <summary>
        /// Empty or non-numeric cells leave 0 in the field.
        /// </summary>
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.item);
            int.TryParse(row[2], out this.gold);
            int.TryParse(row[3], out this.materials);
        }
    }
}
