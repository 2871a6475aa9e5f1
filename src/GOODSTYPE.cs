/// <summary>
/// 商品类型: the goods groups by the store id of the shop tables (see StoreType).
/// </summary>
public enum GOODSTYPE
{
	GOODSTYPE_STORE_ARTIFACT = StoreType.artifact_store,
}
