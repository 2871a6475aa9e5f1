/*
 * Reads a single integer from column 1 and exposes it as both Rewards and jsonRewardId.
 */
using UnityEngine;

namespace ElviTix.TableUtility {
    public class GodListReward : TableBase {
        int rewards;
        
        public GodListReward() : 
                base() {
        }
        
        public int Rewards {
            get {
                return this.rewards;
            }
        }
        
        public int jsonRewardId {
            get {
                return this.rewards;
            }
        }
        
        public override void init(string[] row) {
            base.init(row);
            int.TryParse(row[1], out this.rewards);
        }
    }
}
