/// <summary>
/// The battle being fought; ruins battles are fought as a team, so values combine as flags.
/// </summary>
[System.Flags]
public enum BATTLE_TYPE
{
	BT_NONE = 0,
	BT_TOWER = 1,
	BT_RUINS = 2,
	BT_TEAM = 4,
}
