/*
 * Reads seven integer columns of a recast cost row and exposes each under two names. Columns 1 to
 * 7 fill the fields in declaration order, and the aliases at the top forward to MtCost, Mt0, Mt3,
 * Condition, Money4, Money0_1 and Money in that order.
 */
using UnityEngine;

namespace ElviTix.TableUtility {
    public class EquipmentRecastCost : TableBase {
        int mtCost;
        int mt0;
        int mt3;
        /// <summary>
        /// Spelled codition here; the Condition getter and the AttributeNumber alias both read it,
        /// from column 4.
        /// </summary>
        int codition;
        int money4;
        int money0_1;
        int money;
        
        // The row's columns under the names the recast reads them by: the stone cost, the gold
        // cost and its growth per recast, the coin cost, the number of attributes, the cap of
        // each attribute's recasts and the initial value.
        public int m_recastStone { get { return MtCost; } }
        public int InitialValue { get { return Mt0; } }
        public int MaxRecovery { get { return Mt3; } }
        public int AttributeNumber { get { return Condition; } }
        public int m_coins { get { return Money4; } }
        public int m_goldGrow { get { return Money0_1; } }
        public int m_Gold { get { return Money; } }

        public EquipmentRecastCost() : 
                base() {
        }
        
        public int MtCost {
            get {
                return this.mtCost;
            }
        }
        
        public int Mt0 {
            get {
                return this.mt0;
            }
        }
        
        public int Mt3 {
            get {
                return this.mt3;
            }
        }
        
        public int Condition {
            get {
                return this.codition;
            }
        }
        
        public int Money4 {
            get {
                return this.money4;
            }
        }
        
        public int Money0_1 {
            get {
                return this.money0_1;
            }
        }
        
        public int Money {
            get {
                return this.money;
            }
        }
        
        /// <summary>
        /// Each cell goes through int.TryParse, so empty or non-numeric costs load as 0; the row
        /// needs at least 8 cells.
        /// </summary>
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.mtCost);
            int.TryParse(row[2], out this.mt0);
            int.TryParse(row[3], out this.mt3);
            int.TryParse(row[4], out this.codition);
            int.TryParse(row[5], out this.money4);
            int.TryParse(row[6], out this.money0_1);
            int.TryParse(row[7], out this.money);
        }
    }
}
