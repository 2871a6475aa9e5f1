/*
 * Reads three integer columns of an enchant row and exposes each under two names. Attribute,
 * Property and Value return columns 1, 2 and 3, and itemID, itemCount and coin return the same
 * three values.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class EquipEnchant : TableBase {
        int attribute;
        int property;
        int value;
        
        public EquipEnchant() : 
                base() {
        }
        
        public int Attribute {
            get {
                return this.attribute;
            }
        }
        
        public int Property {
            get {
                return this.property;
            }
        }
        
        public int Value {
            get {
                return this.value;
            }
        }
        
        // The enchant's cost under the names callers use: the item, how many, the coin.
        public int itemID { get { return this.attribute; } }
        public int itemCount { get { return this.property; } }
        public int coin { get { return this.value; } }

        /// <summary>
        /// Unparsable cells leave 0, so a row with an empty coin cell reads as zero coin.
        /// </summary>
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.attribute);
            int.TryParse(row[2], out this.property);
            int.TryParse(row[3], out this.value);
        }
    }
}
