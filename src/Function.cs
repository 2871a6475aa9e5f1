/// <summary>
/// Opened-function bits (PlayerManager.HasAnyFunc) that the battle window checks.
/// </summary>
public enum Function : uint
{
	FUNC_AUTO_MIDGROUP = 32u,   // 自动战斗
}
