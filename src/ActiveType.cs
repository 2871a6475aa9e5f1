/// <summary>
/// 修复方式 of the festival activity: its three buttons, SociatyAction rows 1-3 (the type less one).
/// </summary>
public enum ActiveType
{
	repair = 2,
	crazyRepair = 3,
	superRepair = 4,
}
