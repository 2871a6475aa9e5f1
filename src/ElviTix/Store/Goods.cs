namespace ElviTix.Store
{
    /// <summary>
    /// Goods of the stores: the store a kind of goods is bought in (see StoreType).
    /// </summary>
    public static class Goods
    {
        public enum GoodsType
        {
            goods_type_fs = StoreType.energy_store,
            goods_type_coin = StoreType.coin_store,
        }
    }
}
