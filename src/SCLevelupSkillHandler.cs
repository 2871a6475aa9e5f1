/*
 * Handles the reply to a guild skill upgrade. The whole packet goes to
 * SociatyManager.HandleUpgradeSkill with its error code, then MainToolkit is notified. A null
 * packet or a missing manager skips both steps.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 升级派系或科技
/// </summary>
public class SCLevelupSkillHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCLevelupSkill; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCLevelupSkill packet = data.p as com.elvitix.mo.message.SCLevelupSkill;
        if (packet != null && ElviTix.Sociaty.SociatyManager.instance != null)
        {
            SociatyManager.instance.HandleUpgradeSkill(packet.err_code, packet);
            MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCLevelupSkill, packet.err_code, packet);
        }
    }
}
