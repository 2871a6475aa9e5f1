/// <summary>
/// Arena definitions: the phases of an arena race, as SCGetArenaRaceInfo reports them.
/// </summary>
public static class ArenaLib
{
    public enum ArenaRacePhase
    {
        ARENA_RACE_NONE,
        ARENA_RACE_PARTIES,
        ARENA_RACE_DONE,
    }
}
