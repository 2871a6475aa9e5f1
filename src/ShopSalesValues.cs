using ElviTix.Manager;

/// <summary>
/// The shop-wide sale the shop tiles show: the rate (1 when nothing is on sale), the original price
/// and the price in gems.
/// </summary>
public class ShopSalesValues
{
	public float m_ModelFree = 1f;
	public Currency m_OriginalPrice;
	public Currency m_PriceForGem;
}
