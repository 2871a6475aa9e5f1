/*
 * Applies pushed guild attributes. The first gang_att_count entries of gang_att_list are each set
 * in order through HeroToolkit.SetPlayerAttribute, with false and a fixed log reason. Nothing is
 * notified afterwards.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 同步工会属性
/// </summary>
public class SCUpdGangAttHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCUpdGangAtt; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCUpdGangAtt packet = data.p as com.elvitix.mo.message.SCUpdGangAtt;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            for (int i = 0; i < packet.gang_att_count; ++i)
            {
                HeroToolkit.SetPlayerAttribute(packet.gang_att_list[i], false, "升级公会");
            }
        }
    }
}
