/// <summary>
/// CSOperateSprite operation ids of the ghost's skill panel: a skill slot's re-roll is
/// SpriteCommand.STUDY, whose reply (SCOperateSpriteHandler) sets the slot GhostSkillItem chose.
/// </summary>
public enum SpritePetFostOperate
{
	ResetSkill = 4,
}
