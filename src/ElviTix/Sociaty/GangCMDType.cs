namespace ElviTix.Sociaty
{
    /// <summary>
    /// The kind of a gang command (GangCMD.type). 6 and 14 are the building upgrade and speed-up,
    /// which GangBuilding sends as plain numbers.
    /// </summary>
    public enum GangCMDType
    {
        att_set = 1,
        accept_member = 2,
        member_quit = 3,
    }
}
