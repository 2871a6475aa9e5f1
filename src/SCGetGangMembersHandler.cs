/*
 * Handles the reply with the guild member list. SociatyManager.HandleGangMembers gets the error
 * code and gang_members before anything else, so it also sees failures. A non-zero error is then
 * shown, and MainToolkit is notified last.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 获取工会成员
/// </summary>
public class SCGetGangMembersHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGetGangMembers; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGetGangMembers packet = data.p as com.elvitix.mo.message.SCGetGangMembers;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            if (ElviTix.Sociaty.SociatyManager.instance != null)
            ElviTix.Sociaty.SociatyManager.instance.HandleGangMembers(packet.err_code, packet.gang_members);
            if (packet.err_code != 0)
            {
                MsgCenter.ShowMessage(packet.err_code);
            }
            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCGetGangMembers, packet.err_code, packet);
        }
    }
}
