using com.elvitix.mo.message;

namespace ElviTix.Sociaty
{
    /// <summary>
    /// The keys of an att_set command: each is the gang attribute that the server sends back,
    /// which SociatyGang.Update(AttStruct) applies.
    /// </summary>
    public enum GangAttEnum
    {
        join_type = PlayerAttType.gang_limitlv,
        join_lv = PlayerAttType.gang_autoJoin,
        instruction = PlayerAttType.gang_dec,
    }
}
