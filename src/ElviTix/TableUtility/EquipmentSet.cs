/*
 * Parses a set row of four text columns and one integer. Name, Introduce, Unset and Effect come
 * from columns 1 to 4, with backslash-n sequences turned into newlines, and TypeMax comes from
 * column 5. m_2addition and m_3addition are second names for Unset and Effect.
 */
using System;
using UnityEngine;

namespace ElviTix.TableUtility {
    public class EquipmentSet : TableBase {
        string name;
        string introduce;
        string unset;
        string effect;
        int typemax;
        
        // The attribute lists a set adds with two and with three pieces worn, under the names
        // callers use.
        public string m_2addition { get { return Unset; } }
        public string m_3addition { get { return Effect; } }

        public EquipmentSet() : 
                base() {
        }
        
        public string Name {
            get {
                return this.name;
            }
        }
        
        public string Introduce {
            get {
                return this.introduce;
            }
        }
        
        public string Unset {
            get {
                return this.unset;
            }
        }
        
        public string Effect {
            get {
                return this.effect;
            }
        }
        
        public int TypeMax {
            get {
                return this.typemax;
            }
        }
        
        /// <summary>
        /// Each text is stored after its Replace, so callers never see the raw two-character
        /// sequence.
        /// </summary>
        public override void init(string[] row) {
            base.init(row);
            this.name = row[1];
            this.name = this.name.Replace("\\n", "\n");
            this.introduce = row[2];
            this.introduce = this.introduce.Replace("\\n", "\n");
            this.unset = row[3];
            this.unset = this.unset.Replace("\\n", "\n");
            this.effect = row[4];
            this.effect = this.effect.Replace("\\n", "\n");
            // An empty or unparsable column 5 leaves TypeMax at 0.
            int.TryParse(row[5], out this.typemax);
        }
    }
}
