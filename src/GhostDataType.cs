/// <summary>
/// Kinds of change that the ghost (sprite) manager reports to its listeners.
/// </summary>
public enum GhostDataType
{
    ghost_spriteLvUp = 1,
    ghost_hero_composed,
    ghost_myTeamChged,
}
