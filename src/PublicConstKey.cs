/// <summary>
/// Ids of shared rows of the ConstDefinition table, read through MainToolkit.ConstInteger.
/// </summary>
public enum PublicConstKey
{
    UnlockSkillCDCost = 1,     // cost of resetting a hero's skill points
}
