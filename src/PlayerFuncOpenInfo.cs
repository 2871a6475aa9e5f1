/// <summary>
/// Opened-function bits (PlayerManager.HasAnyFunc) that the window manager checks: the user
/// information page, open once the player has finished the first login steps.
/// </summary>
public static class PlayerFuncOpenInfo
{
	public enum FuncOpen : uint
	{
		USERINFO = 1u,
	}
}
