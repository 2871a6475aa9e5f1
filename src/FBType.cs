/// <summary>
/// Kinds of campaign copy: a normal copy (DungeonSchedule.dungeonType) and the general
/// (normal-difficulty) copies that FBData.maxChaperId counts.
/// </summary>
public enum FBType
{
    NORMAL = 1,
    GeneralFB = 1,
}
