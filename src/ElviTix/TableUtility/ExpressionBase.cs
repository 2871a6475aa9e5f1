using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    /// <summary>
    /// Single text column with newline escapes expanded.
    /// </summary>
    public class ExpressionBase : TableBase {
        string text;
        
        public ExpressionBase() : 
                base() {
        }
        
        public string Text {
            get {
                return this.text;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            this.text = row[1];
            this.text = this.text.Replace("\\n", "\n");

            // Columns 2 on, read under the names callers use.
            int.TryParse(row[2], out this._ࡋ);
            this._ࡐ = row[3];
        }

        // Columns and values under the names callers use.
        private int _ࡋ;
        public int ࡋ { get { return this._ࡋ; } }
        private string _ࡐ = string.Empty;
        public string ࡐ { get { return this._ࡐ; } }
    }
}
