using UnityEngine;

namespace ElviTix.TableUtility {
    /// <summary>
    /// Level from column 1; a blank cell gives 0.
    /// </summary>
    public class FunctionOpen : TableBase {
        int level;
        
        public FunctionOpen() : 
                base() {
        }
        
        public int Level {
            get {
                return this.level;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.level);
        }
    }
}
