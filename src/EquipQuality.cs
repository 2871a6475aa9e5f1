/// <summary>
/// Item qualities (ItemBase.quality) the settlement compares with: epic (purple) is 4, as the
/// reward windows' "4 or better" checks count it.
/// </summary>
public enum EquipQuality
{
	EQ_Epic = 4,
}
