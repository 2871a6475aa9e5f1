/// <summary>
/// 翻牌活动中的一张牌: the reward item, its count and its card quality or level.
/// </summary>
public class DrawCardItem
{
	public int item;
	public int count;
	public int cardType;
	public int level;
}
