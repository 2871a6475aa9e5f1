/*
 * Values count up from NONE at 0, so PK is 1 and GODSWARS is 5.
 */
namespace com.elvitix.mo.message
{
    /// <summary>
    /// 战斗记录的竞技类型.
    /// </summary>
    public enum ArenaType
    {
        NONE,
        PK,
        PRACTICE,
        POINTRACE,
        PLAYOFF,
        GODSWARS,
    }
}
