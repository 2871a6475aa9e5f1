/// <summary>
/// Kind of a reward that a draw gives.
/// </summary>
public enum DrawRewardType
{
	item = 1,
	// SpecialDrawCard.Display reads a drawn hero as type 2
	hero,
	equip,
	unknown_equip,
}
