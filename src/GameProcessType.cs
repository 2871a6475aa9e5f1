/// <summary>
/// The game process being edited (GGameLogic.mEditProcess, the kind of copy being fought): the
/// arena battle, which BattleWindow lays out as DungeonType.eDaTaoHuang.
/// </summary>
public enum GameProcessType
{
	GAME_PROCESS_ARENA_BATTLE = DungeonType.eDaTaoHuang,
}
