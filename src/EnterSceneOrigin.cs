/// <summary>
/// Where the player entered a battle scene from (GGameLogic.m_warType).
/// </summary>
public enum EnterSceneOrigin
{
	UNKNOW_FB = 0,
}
