/// <summary>
/// CSOperateSprite operation ids beyond SpriteCommand's (TEASE 1 .. UNLOCK 5).
/// </summary>
public enum SpritePetFostOperate
{
	ResetSkill = 6,
}
