using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// The guild boss fight ended: the beast's boss state is cleared with the result (1 win, else fail).
/// </summary>
public class SCGBossEndHandle : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGBossEnd;
    }

    public void Handle(Packet packet)
    {
        SCGBossEnd msg = packet.msg as SCGBossEnd;
        SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
        if (beast != null)
        {
            beast.ResetInfo(msg.Result);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGBossEnd, msg.Result, msg);
    }
}
