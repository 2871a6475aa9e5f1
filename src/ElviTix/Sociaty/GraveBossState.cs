namespace ElviTix.Sociaty
{
    /// <summary>
    /// 墓地副本中我对一个boss的状态.
    /// </summary>
    public enum GraveBossState
    {
        CAN_CHG,
        CAN_REWARD,
        END,
    }

    /// <summary>
    /// 墓地boss的生命状态.
    /// </summary>
    public enum BossState
    {
        NORMAL,
        WEAK,
    }
}
