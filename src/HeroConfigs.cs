/// <summary>
/// Ids of the hero rows of the ConstDefinition table, read through MainToolkit.ConstInteger.
/// </summary>
public enum HeroConfigs
{
    maxLv = 26,     // hero level cap (HeroToolkit and UpGradeWindow read ConstInteger(26) as the cap)
}
