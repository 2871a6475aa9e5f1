using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// The guild boss's state changed (start, win, fail): the beast's boss state takes it.
/// </summary>
public class SCUpdGWBossInfoHandle : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCUpdGWBossInfo;
    }

    public void Handle(Packet packet)
    {
        SCUpdGWBossInfo msg = packet.msg as SCUpdGWBossInfo;
        SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
        if (beast != null)
        {
            beast.UpdateBossInfo(msg.BossInfo);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCUpdGWBossInfo, 0, msg);
    }
}
