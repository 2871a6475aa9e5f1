/// <summary>
/// The same event types as ActorEvent, as AnimationListener reads them (SkillEvent.Type).
/// </summary>
public enum SkillEventType
{
    SE_HIT = ActorEvent.HURT_TARGET,
    SE_SKILL_CREATE = ActorEvent.CREATE_EFFECT,
    SE_PERPARE_END = ActorEvent.APPEAR_SKILL_END,
    SE_MOVE_FRONT = ActorEvent.MOVE_FRONT,
    SE_MOVE_BACK = ActorEvent.MOVE_BACK,
    SE_UPDATE_TARGET = ActorEvent.DETECT_TARGET,
}
