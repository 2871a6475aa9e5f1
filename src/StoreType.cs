/// <summary>
/// 商店, by the store id of the shop tables. The numbers are those its callers open:
/// GameStore keeps 2 and 4 (energy, coins) for ShopWindow, the city's store button opens 1, the
/// artifact view 14, the tower's activity 9, the guild shop 13, the HaoTian entry 19, the biography 20, the guild war
/// towns 20 + rank (1-8).
/// </summary>
public enum StoreType
{
	item_stre = 1,
	energy_store = 2,
	hero_fragment_store = 3,
	coin_store = 4,
	arena1_store = 5,
	arena2_store = 6,
	arena3_store = 7,
	tower_store = 9,
	sociaty_store = 13,
	artifact_store = 14,
	soul_sale = 19,
	tale_sale = 20,
	gw_sale_1 = 21,
	gw_sale_2,
	gw_sale_3,
	gw_sale_4,
	gw_sale_5,
	gw_sale_6,
	gw_sale_7,
	gw_sale_8,
}
