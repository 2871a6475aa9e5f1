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

	public int ࢰ { get { return consumeId; } set { consumeId = value; } }
	public int hkd { get { return consumecount; } set { consumecount = value; } }
	public string hkc { get { return consumeIcon; } set { consumeIcon = value; } }
	public string hkb { get { return unit; } set { unit = value; } }
}
