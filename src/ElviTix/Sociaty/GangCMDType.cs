namespace ElviTix.Sociaty
{
    using com.elvitix.mo.message;

    /// <summary>
    /// The kind of a gang command (GangCMD.type): the GangCMDID that SociatyManager.HandleCmd reads
    /// its result by and whose permission the sender checks.
    /// </summary>
    public enum GangCMDType
    {
        att_set = GangCMDID.message_manage,
        accept_member = GangCMDID.accept_member,
        member_quit = GangCMDID.quit_gang,
    }
}
