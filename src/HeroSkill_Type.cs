/// <summary>
/// Kinds of a hero's skill slots: a HeroSkills row of type htSkillAuto is an automatic skill, and a
/// hero has htMax slots (row id TableID * 100 + slot), as SkillMsg and ActorData read them.
/// </summary>
public enum HeroSkill_Type
{
    htSkillAuto = 4,
    htMax = 12,
}
