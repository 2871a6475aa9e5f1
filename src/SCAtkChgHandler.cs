using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// The boss attacked guild members: the beast's boss state takes the attack.
/// </summary>
public class SCAtkChgHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCAtkChg;
    }

    public void Handle(Packet packet)
    {
        SCAtkChg msg = packet.msg as SCAtkChg;
        SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
        if (beast != null)
        {
            beast.HandleBossAttack(msg);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCAtkChg, 0, msg);
    }
}
