/// <summary>
/// Opened-function bits (PlayerManager.HasAnyFunc) of the arena store and the biography.
/// </summary>
public static class LocalizedFunc
{
	public const uint ARENASTORE = 262144u;
	public const uint BIOGRAPHY = (uint)FeatureEntry.FCOMM_FEATURE_BIOGRAPHY;
}
