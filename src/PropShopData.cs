/// <summary>
/// The prop shop's shop-wide values, read by every shop tile.
/// </summary>
public static class PropShopData
{
	public static ShopSalesValues shopSlaesValues = new ShopSalesValues();
}
