using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    /// <summary>
    /// Id is column 2, read separately from the base columns; name and icon are texts with escapes
    /// expanded.
    /// </summary>
    public class GwShop : TableBase {
        string name;
        int id;
        string icon;
        // Column 4, read when the row has it: the comma list of buff ids the exchange puts on
        // the guild boss in battle.
        string freezeBuffs = "";
        public string freezespeed { get { return this.freezeBuffs; } }
        
        public GwShop() : 
                base() {
        }
        
        public string Name {
            get {
                return this.name;
            }
        }
        
        public int Id {
            get {
                return this.id;
            }
        }
        
        public string Icon {
            get {
                return this.icon;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            this.name = row[1];
            this.name = this.name.Replace("\\n", "\n");
            int.TryParse(row[2], out this.id);
            // The icon text also has \n expanded, even though it is a resource name.
            this.icon = row[3];
            this.icon = this.icon.Replace("\\n", "\n");
            if (row.Length > 4)
                this.freezeBuffs = row[4];
        }
    }
}
