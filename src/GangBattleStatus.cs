namespace com.elvitix.mo.message
{
    /// <summary>
    /// 帮派战状态. The server's results 12 and 17 are taken as statuses directly, so nobattle and stop
    /// keep those numbers.
    /// </summary>
    public enum GangBattleStatus
    {
        nojoin,
        wait,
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
