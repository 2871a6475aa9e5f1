/*
 * Two enums for the guild beast battle: the state of the battlefield and the state of one player
 * in it.
 */
namespace com.elvitix.mo.message
{
    /// <summary>
    /// 公会神兽战场状态.
    /// </summary>
    public enum GBossState
    {
        NONE,
        UNCHG,
        START,
        WIN,
        SUC,
        FAIL,
    }

    /// <summary>
    /// 神兽战中一个玩家的状态.
    /// </summary>
    public enum GBChgState
    {
        READY,
        ALIVE,
        DIED,
    }
}
