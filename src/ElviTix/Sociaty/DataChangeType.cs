/*
 * Declares change kinds numbered implicitly from 0 in declared order, so inserting a member
 * renumbers every kind after it.
 */
namespace ElviTix.Sociaty
{
    /// <summary>
    /// 公会神兽与世界boss数据变化的种类, passed to DataChanged listeners.
    /// </summary>
    public enum DataChangeType
    {
        getBeast,
        updBeast,
        beastDataChange,
        upgrade,
        donate,
        donateRecord,
        updRaiseRecord,
        UpdChgInfo,
        /// <summary>
        /// getBoss has value 8, counting from getBeast at 0.
        /// </summary>
        getBoss,
        setBoss,
        bossOpen,
        bossAttack,
        bossEnd,
        newPlayer,
        playerAttack,
    }
}
