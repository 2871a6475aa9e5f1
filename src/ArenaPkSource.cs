/// <summary>
/// Where an arena challenge comes from (CSArenaPVP channel).
/// </summary>
public enum ArenaPkSource
{
	FRIEND = 1,
}
