/// <summary>
/// A hero's role in the team, read from the hero table (HeroBase job / typeid). None (also
/// JobType_None, Strength) means no role: filters with it take every hero.
/// </summary>
public enum JobType
{
    None = 0,
    JobType_None = None,
    Strength = None,
    Tank = 1,
    NearWarrior = 2,
    FarWarrior = 3,
    Assistant = 4,
}
