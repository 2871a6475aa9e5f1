/// <summary>
/// Goods settings: the shops goods are found by (the store ids of StoreType, and the VIP gift shop).
/// </summary>
public static class GoodsConfig
{
    public enum GoodsShopType
    {
        shopTypeVipGift = StoreType.gw_sale_8 + 1,
    }
}
