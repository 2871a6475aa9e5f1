/// <summary>
/// 商店, by the store id of the shop tables.
/// </summary>
public enum StoreType
{
	item_stre = 1,
	energy_store = 2,
	coin_store,
	hero_fragment_store,
	arena1_store,
	arena2_store,
	arena3_store,
	sociaty_store,
	artifact_store,
	soul_sale,
	tale_sale,
	gw_sale_1,
	gw_sale_2,
	gw_sale_3,
	gw_sale_4,
	gw_sale_5,
	gw_sale_6,
	gw_sale_7,
	gw_sale_8,
}
