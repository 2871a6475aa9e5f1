/// <summary>
/// Kind of a reward that a draw gives.
/// </summary>
public enum DrawRewardType
{
	hero = 1,
	item,
	equip,
	unknown_equip,
}
