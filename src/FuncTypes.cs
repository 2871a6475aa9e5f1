/// <summary>
/// Function bits a player has opened (PlayerManager.HasAnyFunc); the slash ball needs the same bit
/// that ComboData.CanSlash checks.
/// </summary>
public enum FuncTypes : uint
{
	BallSlashAttack = 16384,
}
