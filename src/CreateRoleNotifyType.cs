/// <summary>
/// What the platform SDK is told about the player: entering the game, or a role just created.
/// </summary>
public enum CreateRoleNotifyType
{
	EnterGame = 1,
	CreateRole = 2,
}
