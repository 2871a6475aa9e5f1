/// <summary>
/// Message ids (MsgConfig) of the star map's refusals that the client shows itself.
/// </summary>
public enum ERRORCODE
{
	ERR_STARMAP_HERO_RSC_NOT_ENOUGH = 1,
	ERR_STARMAP_HERO_GRADE_NOT_ENOUGH,
}
