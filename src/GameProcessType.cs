/// <summary>
/// The game process being edited (GGameLogic.mEditProcess): the arena battle.
/// </summary>
public enum GameProcessType
{
	GAME_PROCESS_ARENA_BATTLE = 1,
}
