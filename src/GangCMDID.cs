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
        message_manage,
        // The numbers that the client sends as plain numbers: GangBuilding's upgrade (6) and
        // speed-up (14), RenameWindow's rename (19).
        upgrade_building = 6,
        levelup_beast = 8,
        donate = 9,
        quit_gang,
        open_gboss,
        manager_gboss,
        reduce_grave_dif,
        speedup_upd = 14,
        change_name = 19,
    }
}
