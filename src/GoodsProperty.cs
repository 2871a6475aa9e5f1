/// <summary>
/// Goods attributes: the shop types a resync of goods attributes is scoped to (see StoreType).
/// </summary>
public static class GoodsProperty
{
    public enum TYPE
    {
        HERO_SHOP = StoreType.hero_fragment_store,
    }
}
