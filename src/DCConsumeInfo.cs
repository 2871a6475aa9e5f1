/// <summary>
/// What one draw of the draw-card activity costs: the item spent, how many, its icon and its
/// name as the unit.
/// </summary>
public class DCConsumeInfo
{
	public int consumeId;
	public int consumecount;
	public string consumeIcon;
	public string unit;

}
