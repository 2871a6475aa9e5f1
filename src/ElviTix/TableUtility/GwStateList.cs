/*
 * Parses a state row of five text columns. Columns 1 to 4 have backslash-n turned into newlines
 * and feed Mobile, Pc, Condition and Notice; column 5 is stored unchanged and read through name.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class GwStateList : TableBase {
        string mobile;
        string pc;
        string condition;
        string notice;
        
        public GwStateList() : 
                base() {
        }
        
        public string Mobile {
            get {
                return this.mobile;
            }
        }
        
        public string Pc {
            get {
                return this.pc;
            }
        }
        
        public string Condition {
            get {
                return this.condition;
            }
        }
        
        public string Notice {
            get {
                return this.notice;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            this.mobile = row[1];
            this.mobile = this.mobile.Replace("\\n", "\n");
            this.pc = row[2];
            this.pc = this.pc.Replace("\\n", "\n");
            this.condition = row[3];
            this.condition = this.condition.Replace("\\n", "\n");
            this.notice = row[4];
            this.notice = this.notice.Replace("\\n", "\n");

            // Columns 5 on, read under the names callers use.
            this._name = row[5];
        }

        // Columns and values under the names callers use.
        private string _name = string.Empty;
        /// <summary>
        /// Returns column 5 as written, or an empty string before init.
        /// </summary>
        public string name { get { return this._name; } }
    }
}
