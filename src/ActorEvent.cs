/// <summary>
/// Event types of the skill event table (TableSkillEvents.Events), as SkillEvent.evt_type.
/// </summary>
public enum ActorEvent
{
    HURT_TARGET = 1,
    CREATE_EFFECT = 2,
    APPEAR_SKILL_END = 3,
    MOVE_FRONT = 4,
    MOVE_BACK = 5,
    DETECT_TARGET = 6,
}
