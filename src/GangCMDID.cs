namespace com.elvitix.mo.message
{
    /// <summary>
    /// 公会操作指令, the cmd of CSGangCMD and of its result; each is also a permission bit of a title.
    /// </summary>
    public enum GangCMDID
    {
        accept_member,
        expel_member,
        appoint_job,
        depose_job,
        gang_transfer,
        change_name,
        message_manage,
        upgrade_building,
        speedup_upd,
        donate,
        quit_gang,
        open_gboss,
        manager_gboss,
        reduce_grave_dif,
        levelup_beast,
    }
}
