using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    /// <summary>
    /// ExpBoost is parsed as a culture-invariant float; the cost is an int and the tip is text with
    /// newlines expanded.
    /// </summary>
    public class GwConst : TableBase {
        float expBoost;
        int costBaseValue;
        string messageTip;
        
        public GwConst() : 
                base() {
        }
        
        public float ExpBoost {
            get {
                return this.expBoost;
            }
        }
        
        public int CostBaseValue {
            get {
                return this.costBaseValue;
            }
        }
        
        public string MessageTip {
            get {
                return this.messageTip;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            this.expBoost = ToFloat(row[1]);
            int.TryParse(row[2], out this.costBaseValue);
            this.messageTip = row[3];
            this.messageTip = this.messageTip.Replace("\\n", "\n");
        }
    }
}
