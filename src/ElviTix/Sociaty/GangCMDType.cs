namespace ElviTix.Sociaty
{
    using com.elvitix.mo.message;

    /// <summary>
    /// The kind of a gang command (GangCMD.type): the GangCMDID that SociatyManager.HandleCmd reads
    /// its result by and whose permission the sender checks. 6 and 14 are the building upgrade and
    /// speed-up, which GangBuilding sends as plain numbers.
    /// </summary>
    public enum GangCMDType
    {
        att_set = GangCMDID.message_manage,
        accept_member = GangCMDID.accept_member,
        member_quit = GangCMDID.quit_gang,
    }
}
