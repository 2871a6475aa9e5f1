namespace com.elvitix.mo.message
{
    /// <summary>
    /// 帮派战状态. The server's results 12 and 17 are taken as statuses directly, so nobattle and stop
    /// keep those numbers; a battle's status is wait until the manager's clock moves it (its first value, so
    /// that nojoin, which stops the clock, is only what a reply sets).
    /// </summary>
    public enum GangBattleStatus
    {
        wait,
        nojoin,
        vote,
        voteFirst,
        voteready,
        match,
        broadcast,
        fight,
        destroy,
        nobattle = 12,
        stop = 17,
    }
}
