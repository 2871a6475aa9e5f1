using com.elvitix.mo.message;

/// <summary>
/// The answer to a friend's arena challenge (CSArenaPVP code): the pvpCode values under the names
/// InviteBattleWindow uses.
/// </summary>
public enum ArenaPkReply
{
	ACCEPT = pvpCode.accept,
	REJECT = pvpCode.decline,
	BACKOUT = pvpCode.cancel,
}
