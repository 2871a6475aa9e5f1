/*
 * Handles the reply to guild member commands. Each entry of cmd_rslt_list goes to
 * SociatyManager.HandleCmd in list order, all with the same packet-wide error code. MainToolkit is
 * then notified once.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 工会玩家操作响应
/// </summary>
public class SCGangCMDHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGangCMD; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGangCMD packet = data.p as com.elvitix.mo.message.SCGangCMD;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            if (ElviTix.Sociaty.SociatyManager.instance != null)
            { 
                // An empty cmd_rslt_list skips this loop but still reaches the MainToolkit
                // notification below.
                for (int i = 0; i < packet.cmd_rslt_list.Count; ++i)
                {
                    ElviTix.Sociaty.SociatyManager.instance.HandleCmd(packet.err_code, packet.cmd_rslt_list[i]);
                }
            }

            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCGangCMD, packet.err_code, packet);
        }
    }
}
