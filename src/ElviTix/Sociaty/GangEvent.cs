namespace ElviTix.Sociaty
{
    /// <summary>
    /// 公会事件: what SociatyManager dispatches to its listeners. none registers a listener for every event.
    /// </summary>
    public enum GangEvent
    {
        none,
        error,
        prepared,
        load_my_gang,
        create_gang,
        apply_gang,
        append_gang,
        append_member,
        append_applicant,
        refresh_applicant,
        deal_applicant,
        quit_member,
        member_status,
        append_news,
        donated,
        got_salary,
        skill_upgraded,
        start_upgrade,
        gang_upgraded,
        update_att,
        cmd_result,
    }

    /// <summary>
    /// 公会事件监听方法.
    /// </summary>
    public delegate void SEventDelegate( GangEvent type, object sender, params object[] args );
}
