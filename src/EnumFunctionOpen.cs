/// <summary>
/// Opened-function bits (PlayerManager.HasAnyFunc) the settlement checks: enhancing and starring
/// up equipment opens with the upgrade window's forging page.
/// </summary>
public enum EnumFunctionOpen : uint
{
	EnhanceAndStarUp = PLAYER_FUNC_TYPE.PFT_EQUIP,
}
