/*
 * Parses four JSON array columns of an equipment plan row into JArray values. Each column is
 * reachable under two getters, one of YuanliGeneral, GroupA, GroupB and MasterECls and one of
 * EquipType1 to EquipType4, which return the same stored object. All four stay null until init
 * runs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class EquipPlan : TableBase {
        Newtonsoft.Json.Linq.JArray yuanli_general;
        Newtonsoft.Json.Linq.JArray groupA;
        Newtonsoft.Json.Linq.JArray groupB;
        Newtonsoft.Json.Linq.JArray masterECls;
        
        // The four plan columns, in order, under the names callers use.
        public Newtonsoft.Json.Linq.JArray EquipType1 { get { return YuanliGeneral; } }
        public Newtonsoft.Json.Linq.JArray EquipType2 { get { return GroupA; } }
        public Newtonsoft.Json.Linq.JArray EquipType3 { get { return GroupB; } }
        public Newtonsoft.Json.Linq.JArray EquipType4 { get { return MasterECls; } }

        public EquipPlan() : 
                base() {
        }
        
        public Newtonsoft.Json.Linq.JArray YuanliGeneral {
            get {
                return this.yuanli_general;
            }
        }
        
        public Newtonsoft.Json.Linq.JArray GroupA {
            get {
                return this.groupA;
            }
        }
        
        public Newtonsoft.Json.Linq.JArray GroupB {
            get {
                return this.groupB;
            }
        }
        
        public Newtonsoft.Json.Linq.JArray MasterECls {
            get {
                return this.masterECls;
            }
        }
        
        /// <summary>
        /// Columns 1 to 4 each go through JsonConvert.DeserializeObject and a cast. A cell holding
        /// a JSON object or plain value throws InvalidCastException, leaving the later columns
        /// unparsed.
        /// </summary>
        public override void init(string[] row) {
            base.init(row);
            this.yuanli_general = ((Newtonsoft.Json.Linq.JArray)(JsonConvert.DeserializeObject(row[1].ToString())));
            this.groupA = ((Newtonsoft.Json.Linq.JArray)(JsonConvert.DeserializeObject(row[2].ToString())));
            this.groupB = ((Newtonsoft.Json.Linq.JArray)(JsonConvert.DeserializeObject(row[3].ToString())));
            this.masterECls = ((Newtonsoft.Json.Linq.JArray)(JsonConvert.DeserializeObject(row[4].ToString())));
        }
    }
}
