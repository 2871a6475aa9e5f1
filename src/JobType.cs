/// <summary>
/// A hero's job (HeroBase.typeid). None (also named JobType_None) matches every job.
/// </summary>
public enum JobType
{
    None = 0,
    JobType_None = None,
    Tank = 1,
    NearWarrior = 2,
    FarWarrior = 3,
    Assistant = 4,
    Strength = 5,
}
