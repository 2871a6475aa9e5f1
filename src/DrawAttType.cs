/// <summary>
/// 抽卡属性 that CSSyncDrawAtt asks the server for.
/// </summary>
public enum DrawAttType
{
	coin_count = 1,
	diamond_count,
	last_coin_delta_time,
	last_diamond_delta_time,
	coin_free_count,
}
