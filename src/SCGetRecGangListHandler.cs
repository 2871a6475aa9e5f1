/*
 * Handles the reply with the guild list. SociatyManager.HandleGangList gets the error code and
 * gang_list first, a non-zero error is then shown, and MainToolkit is notified last. A null packet
 * or a missing manager skips every step.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 获取工会列表
/// </summary>
public class SCGetRecGangListHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGetRecGangList; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGetRecGangList packet = data.p as com.elvitix.mo.message.SCGetRecGangList;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            if (ElviTix.Sociaty.SociatyManager.instance != null)
            ElviTix.Sociaty.SociatyManager.instance.HandleGangList(packet.err_code, packet.gang_list);
            if (packet.err_code != 0)
            {
                MsgCenter.ShowMessage(packet.err_code);
            }
            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCGetRecGangList, packet.err_code, packet);
        }
    }
}
