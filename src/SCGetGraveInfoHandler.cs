/*
 * Handles the boss info reply. On success GraveManager.Update receives the boss data with true as
 * its flag. MainToolkit is notified with the error code whether or not the request succeeded.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 获取Boss信息
/// </summary>
public class SCGetGraveInfoHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGetGraveInfo; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGetGraveInfo packet = data.p as com.elvitix.mo.message.SCGetGraveInfo;
        if (packet != null && packet.err_code == 0)
        {
            GraveManager.instance.Update(packet.boss, true);
        }
        MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCGetGraveInfo, packet.err_code, packet);
    }
}
