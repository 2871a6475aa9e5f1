/*
 * Parses an expression row: text from column 1 with backslash-n turned into newlines, an integer
 * id from column 2 and a sprite name from column 3.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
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
            int.TryParse(row[2], out this._expressionId);
            // The sprite name is kept as written, without the newline replacement applied to
            // column 1.
            this._spriteName = row[3];
        }

        // Columns and values under the names callers use.
        private int _expressionId;
        public int ExpressionId { get { return this._expressionId; } }
        /// <summary>
        /// Starts empty so SpriteName is non-null before init.
        /// </summary>
        private string _spriteName = string.Empty;
        public string SpriteName { get { return this._spriteName; } }
    }
}
