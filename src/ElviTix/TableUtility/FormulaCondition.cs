/*
 * Parses a row of four integer ids, a display type text and five more columns. Columns 1 to 4 and
 * 6 to 9 go through int.TryParse, so blank cells load as 0. Column 5 gets backslash-n expanded
 * into newlines, and column 10 is stored as written. init must run before the getters hold table
 * data.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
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
        
        /// <summary>
        /// Reads up to index 10, so the row needs at least 11 cells.
        /// </summary>
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.copyID);
            int.TryParse(row[2], out this.branch);
            int.TryParse(row[3], out this.taskID);
            int.TryParse(row[4], out this.stateID);
            this.displayType = row[5];
            this.displayType = this.displayType.Replace("\\n", "\n");

            // Columns 6 on, read under the names callers use.
            int.TryParse(row[6], out this._target);
            int.TryParse(row[7], out this._option);
            int.TryParse(row[8], out this._optionType);
            int.TryParse(row[9], out this._value);
            // Strategies is stored as one unparsed string.
            this._strategies = row[10];
        }

        // Columns and values under the names callers use.
        private int _target;
        public int Target { get { return this._target; } }
        private int _option;
        public int Option { get { return this._option; } }
        private int _optionType;
        public int OptionType { get { return this._optionType; } }
        private int _value;
        /// <summary>
        /// Value is the integer from column 9, held in its own field.
        /// </summary>
        public int Value { get { return this._value; } }
        private string _strategies = string.Empty;
        public string Strategies { get { return this._strategies; } }
    }
}
