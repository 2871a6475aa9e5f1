/// <summary>
/// Prompts the mail links show through MsgCenter, by message id. No table here gives the ids;
/// they follow in order.
/// </summary>
public enum Msg
{
	无公会无法申请加入,
	当前无法进行该操作,
	无法使用功能当前没有公会,
	该遗迹已满一天自动关闭,
	该宝箱已经取消,
	宝箱邀请提示,
}
