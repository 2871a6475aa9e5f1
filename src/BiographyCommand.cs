/// <summary>
/// The biography operation a reply answers. The first values are those of
/// BiographyManager.OPType (reset, first completion, completion of all); the others are the
/// map's unlock, move, jump and sit-over steps.
/// </summary>
public enum BiographyCommand
{
	NONE = BiographyManager.OPType.OPTypeR_None,
	RESET = BiographyManager.OPType.OPTypeR_Reset,
	FIRST = BiographyManager.OPType.OPTypeR_FirstComplete,
	ALLDONE = BiographyManager.OPType.OPTypeR_Complete,
	DEBLOCKING,
	MOVE,
	JUMPTO,
	SITOVER,
}
