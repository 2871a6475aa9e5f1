/*
 * Reads three integer columns of a feature unlock row: Level from column 1, a dungeon id from
 * column 2 and funcMask from column 3. The dungeon id is exposed under five names, each returning
 * the same stored number.
 */
using UnityEngine;

namespace ElviTix.TableUtility {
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

            // Columns 2 on, read under the names callers use.
            int.TryParse(row[2], out this._dungeonID);
            // Non-numeric or empty cells leave 0.
            int.TryParse(row[3], out this._funcMask);
        }

        // Columns and values under the names callers use.
        private int _dungeonID;
        public int dungeonID { get { return this._dungeonID; } }
        public int _ID { get { return this._dungeonID; } }
        public int Condition { get { return this._dungeonID; } }
        public int dsId { get { return this._dungeonID; } }
        public int condition_id { get { return this._dungeonID; } }
        private int _funcMask;
        public int funcMask { get { return this._funcMask; } }
    }
}
