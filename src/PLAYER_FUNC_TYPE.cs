/// <summary>
/// Bits of the player's opened functions (PlayerManager.HasAnyFunc) that the main window checks:
/// equipment forging, recasting and gem mosaic (the upgrade window's three pages), fragments, the
/// third pet and the login gift. The pets are the artifacts: the pet button opens the artifact window,
/// under the bit the lineup's and the arena's pet buttons read.
/// </summary>
public static class PLAYER_FUNC_TYPE
{
	public const uint PFT_LOGIN_GIFT = 64u;
	public const uint PFT_FRAGMENT = 128u;
	public const uint PFT_THIRDPET = 32768u;
	public const uint PFT_EQUIP = 1024u;
	public const uint PFT_RECAEST = 2048u;
	public const uint PFY_EQUIP_MOSAIC = 4096u;
}
