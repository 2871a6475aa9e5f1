using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    /// <summary>
    /// Name text plus two integers.
    /// </summary>
    public class GwCityList : TableBase {
        string name;
        int pot;
        int hide;
        
        public GwCityList() : 
                base() {
        }
        
        public string Name {
            get {
                return this.name;
            }
        }
        
        public int Pot {
            get {
                return this.pot;
            }
        }
        
        public int Hide {
            get {
                return this.hide;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            this.name = row[1];
            this.name = this.name.Replace("\\n", "\n");
            int.TryParse(row[2], out this.pot);
            int.TryParse(row[3], out this.hide);
        }
    }
}
