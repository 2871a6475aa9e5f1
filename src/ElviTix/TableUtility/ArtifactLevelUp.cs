/*
 * Holds one row of the artifact level-up table. init reads columns 1 to 10 as integers with
 * int.TryParse, so blank or non-numeric cells read as 0. Columns 11 to 16 are read only when the
 * row has at least 17 cells. The bottom block maps many caller-facing names onto those six later
 * fields, so properties with different names often return the same number.
 */
namespace ElviTix.TableUtility
{
    public class ArtifactLevelUp : TableBase
    {
        private int _convertArtifactId;
        private int _requestAgion;
        private int _requestAttack;
        private int _requestBlood;
        private int _requestBracing;
        private int _requestCalm;
        private int _requestLuck;
        private int _requestPower;
        private int _requestPressure;
        private int _requestWeight;
        public ArtifactLevelUp()
        {
        }

        public int ConvertArtifactId
        {
            get
            {
                return this._convertArtifactId;
            }
        }
        public int RequestAgion
        {
            get
            {
                return this._requestAgion;
            }
        }
        public int RequestAttack
        {
            get
            {
                return this._requestAttack;
            }
        }
        public int RequestBlood
        {
            get
            {
                return this._requestBlood;
            }
        }
        public int RequestBracing
        {
            get
            {
                return this._requestBracing;
            }
        }
        public int RequestCalm
        {
            get
            {
                return this._requestCalm;
            }
        }
        public int RequestLuck
        {
            get
            {
                return this._requestLuck;
            }
        }
        public int RequestPower
        {
            get
            {
                return this._requestPower;
            }
        }
        public int RequestPressure
        {
            get
            {
                return this._requestPressure;
            }
        }
        public int RequestWeight
        {
            get
            {
                return this._requestWeight;
            }
        }

        /// <summary>
        /// The row needs at least 11 cells for the unguarded reads up to column 10.
        /// </summary>
        public override void init(string[] parameters)
        {
            base.init(parameters);
            int.TryParse(parameters[1], out _convertArtifactId);
            int.TryParse(parameters[2], out _requestAgion);
            int.TryParse(parameters[3], out _requestAttack);
            int.TryParse(parameters[4], out _requestBlood);
            int.TryParse(parameters[5], out _requestBracing);
            int.TryParse(parameters[6], out _requestCalm);
            int.TryParse(parameters[7], out _requestLuck);
            int.TryParse(parameters[8], out _requestPower);
            int.TryParse(parameters[9], out _requestPressure);
            int.TryParse(parameters[10], out _requestWeight);
            // Columns 11 on (the two materials and their counts, the coin cost, the next level)
            // are read when the row has them.
            if (parameters.Length > 16)
            {
                // A row of 11 to 16 cells skips this whole block, so a row that has the first
                // material but no coin column loads none of these six values and all stay 0.
                int.TryParse(parameters[11], out _item1Id);
                int.TryParse(parameters[12], out _item1Count);
                int.TryParse(parameters[13], out _item2Id);
                int.TryParse(parameters[14], out _item2Count);
                int.TryParse(parameters[15], out _coin);
                int.TryParse(parameters[16], out _nextLevelId);
            }
        }

        /// <summary>
        /// Written only inside the length check in init, so a short row leaves every one of these
        /// at 0.
        /// </summary>
        private int _item1Id;
        private int _item1Count;
        private int _item2Id;
        private int _item2Count;
        private int _coin;
        private int _nextLevelId;

        // The row's columns under the names its callers use.
        public int item1ID { get { return _item1Id; } }
        /// <summary>
        /// item1ID, ItemID1, num0_id, UpgradeItemID and CompleteItemID all return column 11.
        /// </summary>
        public int ItemID1 { get { return _item1Id; } }
        public int num0_id { get { return _item1Id; } }
        public int UpgradeItemID { get { return _item1Id; } }
        /// <summary>
        /// item1Count, ItemNum1, num0, CoinNum2, compstar1 and CompleteItemCount all return column
        /// 12, so CoinNum2 is a material count, not the coin column.
        /// </summary>
        public int item1Count { get { return _item1Count; } }
        public int ItemNum1 { get { return _item1Count; } }
        public int num0 { get { return _item1Count; } }
        public int CoinNum2 { get { return _item1Count; } }
        public int compstar1 { get { return _item1Count; } }
        /// <summary>
        /// item2ID, OriItemID, num1_id, OriItemID1 and DurableItemID return column 13.
        /// </summary>
        public int item2ID { get { return _item2Id; } }
        public int OriItemID { get { return _item2Id; } }
        public int num1_id { get { return _item2Id; } }
        public int OriItemID1 { get { return _item2Id; } }
        /// <summary>
        /// item2Count, ItemNum2, num1, CoinNum3, compstar2 and DurableItemCount return column 14.
        /// </summary>
        public int item2Count { get { return _item2Count; } }
        public int ItemNum2 { get { return _item2Count; } }
        public int num1 { get { return _item2Count; } }
        public int CoinNum3 { get { return _item2Count; } }
        public int compstar2 { get { return _item2Count; } }
        /// <summary>
        /// goldCost, OriMaterial, UpgradeCoin, cost and Money return column 15, so OriMaterial is
        /// the coin amount, not an item id.
        /// </summary>
        public int goldCost { get { return _coin; } }
        public int OriMaterial { get { return _coin; } }
        public int UpgradeCoin { get { return _coin; } }
        public int cost { get { return _coin; } }
        /// <summary>
        /// nextLevelID is the only name for column 16.
        /// </summary>
        public int nextLevelID { get { return _nextLevelId; } }
        /// <summary>
        /// These four repeat the first four fields under further names. Changing a field's column
        /// moves every name that returns it.
        /// </summary>
        public int CompleteItemID { get { return _item1Id; } }
        public int CompleteItemCount { get { return _item1Count; } }
        public int DurableItemID { get { return _item2Id; } }
        public int DurableItemCount { get { return _item2Count; } }
        public int Money { get { return _coin; } }
    }
}
