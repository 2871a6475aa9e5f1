/// <summary>
/// The picking stage of an arena playoff choose-hero command, carried in the top 16 bits of the
/// command's flags (the low 16 bits carry the hero count).
/// </summary>
public enum ChooseHeroFlags
{
    f_none = 0,
    f_coverhero = 0x10000,
    f_showhero = 0x20000,
    f_mainHero = 0x40000,
    f_artifact = 0x80000,
}
