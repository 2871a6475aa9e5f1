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
        }
    }
}
