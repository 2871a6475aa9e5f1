/// <summary>
/// Bits of the player's opened functions (PlayerManager.HasAnyFunc) for the features whose tips
/// follow them. Ghost, dispatch and sociaty ruins are the bits their managers test.
/// </summary>
public enum FeatureEntry : uint
{
	FCOMM_FEATURE_BIOGRAPHY = 512u,
	FCOMM_FEATURE_MONEY_CONSUMED = 8192u,
	FCOMM_FEATURE_RESOURCE_EXCHANGE = 65536u,
	FCOMM_FEATURE_FAME_CONSUMED = 131072u,
	FCOMM_FEATURE_ELF_GHOST = 2097152u,
	FCOMM_FEATURE_DISPATCH = 4194304u,
	FCOMM_FEATURE_SOCIATY_RUINS = 134217728u,
}
