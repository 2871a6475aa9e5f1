namespace SDKDefines
{
    /// <summary>
    /// A recharge order reported to the statistics service.
    /// </summary>
    public struct SDKOrderForm
    {
        public string orderId;
        public string product;
        public int money;
        public int coinNum;
    }
}
