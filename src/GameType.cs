/// <summary>
/// The kind of battle being prepared (GGameLogic.currentSubGameType), which decides the lineup
/// rules of the hero choice window.
/// </summary>
public enum GameType
{
    GAME_TYPE_SINGLE,
    GAME_TYPE_INSTANCE,
    GAME_TYPE_ARENA,
    GAME_TYPE_GRAVE,
    GAME_TYPE_MATERIAL_RAID,
    GAME_TYPE_TOWER_RAID,
}
