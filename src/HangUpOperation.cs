/// <summary>
/// Opened-function bits (PlayerManager.HasAnyFunc) of the copy window's hang-up operations: the
/// sweep (mop-up) of a cleared copy.
/// </summary>
public enum HangUpOperation : uint
{
	MopUp = 4u,
}
