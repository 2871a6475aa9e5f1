namespace SDKDefines
{
    /// <summary>
    /// A recharge order reported to the statistics service: the order, the product, its price and
    /// currency, the payment way and whether the order is finished (0) or not (1).
    /// </summary>
    public struct SDKOrderForm
    {
        public string extraInfo;
        public string productId;
        public string productName;
        public string productPrice;
        public string productMoneyType;
        public string payName;
        public int orderStat;
        public object itemInfo;
        public int coinNum;

        public string orderId { get { return extraInfo; } }
        public string orderNo { get { return extraInfo; } }
        public string money { get { return productPrice; } }
        public string function { get { return productName; } }
        public string roleName { get { return SDKManager.SyncedUser().RoleId; } }
        public string openId { get { return SDKManager.SyncedUser().UserId; } }
    }
}
