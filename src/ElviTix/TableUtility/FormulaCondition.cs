using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    /// <summary>
    /// Four integer ids then a display type kept as text.
    /// </summary>
    public class FormulaCondition : TableBase {
        int copyID;
        int branch;
        int taskID;
        int stateID;
        string displayType;
        
        public FormulaCondition() : 
                base() {
        }
        
        public int CopyID {
            get {
                return this.copyID;
            }
        }
        
        public int Branch {
            get {
                return this.branch;
            }
        }
        
        public int TaskID {
            get {
                return this.taskID;
            }
        }
        
        public int StateID {
            get {
                return this.stateID;
            }
        }
        
        public string DisplayType {
            get {
                return this.displayType;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.copyID);
            int.TryParse(row[2], out this.branch);
            int.TryParse(row[3], out this.taskID);
            int.TryParse(row[4], out this.stateID);
            // DisplayType stays a string, so numbers in this cell are not parsed.
            this.displayType = row[5];
            this.displayType = this.displayType.Replace("\\n", "\n");

            // Columns 6 on, read under the names callers use.
            int.TryParse(row[6], out this._pps);
            int.TryParse(row[7], out this._ࣉ);
            int.TryParse(row[8], out this._ppt);
            int.TryParse(row[9], out this._ࡏ);
            this._ࢤ = row[10];
        }

        // Columns and values under the names callers use.
        private int _pps;
        public int pps { get { return this._pps; } }
        private int _ࣉ;
        public int ࣉ { get { return this._ࣉ; } }
        private int _ppt;
        public int ppt { get { return this._ppt; } }
        private int _ࡏ;
        public int ࡏ { get { return this._ࡏ; } }
        private string _ࢤ = string.Empty;
        public string ࢤ { get { return this._ࢤ; } }
    }
}
