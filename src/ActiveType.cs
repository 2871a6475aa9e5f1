/// <summary>
/// 修复方式 of the festival activity.
/// </summary>
public enum ActiveType
{
	repair = 1,
	crazyRepair = 2,
	superRepair = 3,
}
