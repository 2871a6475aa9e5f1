/*
 * Parses a row of two dialog texts around an integer state id, then three more columns read under
 * caller-facing names. Only the dialog columns get backslash-n turned into newlines; fetterBuffs
 * and desc keep their cells as written. fetterBuffs and m_CompatibleTable, desc and m_Desc, and
 * nameId and ppQ are pairs of names for one stored value each.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class Fetters : TableBase {
        string dialog1;
        int stateId;
        string dialog2;
        
        public Fetters() : 
                base() {
        }
        
        public string Dialog1 {
            get {
                return this.dialog1;
            }
        }
        
        public int StateId {
            get {
                return this.stateId;
            }
        }
        
        public string Dialog2 {
            get {
                return this.dialog2;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            this.dialog1 = row[1];
            this.dialog1 = this.dialog1.Replace("\\n", "\n");
            int.TryParse(row[2], out this.stateId);
            this.dialog2 = row[3];
            this.dialog2 = this.dialog2.Replace("\\n", "\n");

            // Columns 4 on, read under the names callers use.
            this._fetterBuffs = row[4];
            this._desc = row[5];
            // The row needs at least 7 cells; an empty or non-numeric column 6 leaves nameId at 0.
            int.TryParse(row[6], out this._nameId);
        }

        // Columns and values under the names callers use.
        private string _fetterBuffs = string.Empty;
        public string fetterBuffs { get { return this._fetterBuffs; } }
        public string m_CompatibleTable { get { return this._fetterBuffs; } }
        private string _desc = string.Empty;
        public string desc { get { return this._desc; } }
        public string m_Desc { get { return this._desc; } }
        private int _nameId;
        public int nameId { get { return this._nameId; } }
        public int ppQ { get { return this._nameId; } }
    }
}
