/// <summary>
/// Result codes of the guild battle server, which the battle window also shows as message ids;
/// 0 is success. 5858 is the code that leaves the player out of the battle (see
/// GuildBattleManager.UpdBattleInfo).
/// </summary>
public enum ERROR
{
    NO_GANG = 1,
    NOT_START,
    ARMY_LIST,
    FIGHT_UPD,
    FIGHT_END,
    FIGHT_OVER,
    KICK,
    QUIT_GANG,
    NOT_JOIN = 5858,
}
