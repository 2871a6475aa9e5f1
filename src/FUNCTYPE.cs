/// <summary>
/// Function bits (PlayerManager.HasAnyFunc) that the artifact code checks: FUNC_ARTIPURIFY is the
/// artifact function, the bit that also shows the arena's artifact button.
/// </summary>
public enum FUNCTYPE : uint
{
	FUNC_ARTIPURIFY = 32768u,
}
