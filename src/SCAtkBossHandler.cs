using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// A guild member attacked the boss: the beast's boss state takes the attack.
/// </summary>
public class SCAtkBossHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCAtkBoss;
    }

    public void Handle(Packet packet)
    {
        SCAtkBoss msg = packet.msg as SCAtkBoss;
        SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
        if (beast != null)
        {
            beast.UpdAttackInfo(msg);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCAtkBoss, 0, msg);
    }
}
