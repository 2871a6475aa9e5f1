/// <summary>
/// Entrance codes that GGameLogic.avn is compared with: the arena is the code PVPArenaBattleCtrl
/// and the arena line-up set (131073).
/// </summary>
public static class GAME_LOGIC_TYPE
{
	public const int GAME_LOGIC_ARENA = 131073;
}
