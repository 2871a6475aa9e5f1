/*
 * Handles the salary claim reply. SociatyManager.HandleGetSalary receives the error code and
 * reward_list, then MainToolkit is notified. No error message is shown in this handler itself.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 领取工资或分红
/// </summary>
public class SCGetSalaryHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGetSalary; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGetSalary packet = data.p as com.elvitix.mo.message.SCGetSalary;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            SociatyManager.instance.HandleGetSalary(packet.err_code, packet.reward_list);
            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCGetSalary, packet.err_code, packet);
        }
    }
}
