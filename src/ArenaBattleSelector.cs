/// <summary>
/// The shared counter that gives each equipment entry built for an arena rival's heroes
/// (AutoChooseHeroProcess, ArenaPlayoffChooseWindow) its own unique id.
/// </summary>
public static class ArenaBattleSelector
{
    public static int Sequence;
    public static int UID_PLACEHOLDER { get { return Sequence; } set { Sequence = value; } }
}
