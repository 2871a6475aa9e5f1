namespace com.elvitix.mo.message
{
    /// <summary>
    /// 阵容类型 of a hero lineup; Arena and Pvp are the arena window's names for its two lineups.
    /// </summary>
    public enum LineupType
    {
        LINEUP_COPY = 1,
        LINEUP_ARENA,
        Arena = LINEUP_ARENA,
        LINEUP_GODSWARS_DEFEND,
        Pvp = LINEUP_GODSWARS_DEFEND,
        LINEUP_GODSWARS_ENEMY,
    }
}
