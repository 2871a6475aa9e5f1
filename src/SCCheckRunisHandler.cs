/*
 * Passes the server's ruins battlefield check reply, with its error code, to MainToolkit under the
 * SCCheckRunis id; nothing is stored or shown here.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 同步遗迹战场
/// </summary>
public class SCCheckRunisHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCCheckRunis; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCCheckRunis packet = data.p as com.elvitix.mo.message.SCCheckRunis;
        MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCCheckRunis, packet.err_code, packet);
    }
}
