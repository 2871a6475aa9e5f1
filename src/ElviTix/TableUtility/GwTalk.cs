/*
 * Parses a talk row: group, order and type as integers, a text with backslash-n turned into
 * newlines, and two more text columns stored as written. TalkIndex and ITable forward to Order and
 * Type.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class GwTalk : TableBase {
        int group;
        int order;
        /// <summary>
        /// Public and writable, unlike the other fields; changing it also changes what Type and
        /// ITable return.
        /// </summary>
        public int type;
        string text;
        
        public GwTalk() : 
                base() {
        }
        
        public int Group {
            get {
                return this.group;
            }
        }
        
        public int Order {
            get {
                return this.order;
            }
        }
        
        public int Type {
            get {
                return this.type;
            }
        }
        
        public string Text {
            get {
                return this.text;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.group);
            int.TryParse(row[2], out this.order);
            int.TryParse(row[3], out this.type);
            this.text = row[4];
            this.text = this.text.Replace("\\n", "\n");

            // Columns 5 on, read under the names callers use.
            this._beTalk = row[5];
            // The row needs at least 7 cells; beTalk and task_prit keep their cells unchanged.
            this._task_prit = row[6];
        }

        // Columns and values under the names callers use.
        private string _beTalk = string.Empty;
        public string beTalk { get { return this._beTalk; } }
        private string _task_prit = string.Empty;
        public string task_prit { get { return this._task_prit; } }
        public int TalkIndex { get { return Order; } }
        public int ITable { get { return Type; } }
    }
}
