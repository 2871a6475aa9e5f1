/// <summary>
/// Opened-function bits (PlayerManager.HasAnyFunc) that the battle and copy windows check.
/// </summary>
public enum Function : uint
{
	FUNC_AUTO_MIDGROUP = 16u,   // 自动战斗 (the bit the story battle lends, MannualBattleSelector._func_auto_fight)
	HangUpModel_ProfessionMap = 524288u,   // the copy window's normal/profession map buttons
}
