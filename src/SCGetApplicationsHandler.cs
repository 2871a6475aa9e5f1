/*
 * Handles the reply carrying the guild's applicant list. SociatyManager gets the error code and
 * member_board, a non-zero error is shown, and MainToolkit is notified last with the same code.
 * The manager call comes before the message, so it also receives failures.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 获取申请列表
/// </summary>
public class SCGetApplicationsHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGetApplications; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGetApplications packet = data.p as com.elvitix.mo.message.SCGetApplications;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            if (ElviTix.Sociaty.SociatyManager.instance != null)
            ElviTix.Sociaty.SociatyManager.instance.HandleApplicantList(packet.err_code, packet.member_board);
            if (packet.err_code != 0)
            {
                MsgCenter.ShowMessage(packet.err_code);
            }
            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCGetApplications, packet.err_code, packet);
        }
    }
}
