using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Guild members' boss fight states changed: the beast's boss state takes them.
/// </summary>
public class SCUpdChgInfoHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCUpdChgInfo;
    }

    public void Handle(Packet packet)
    {
        SCUpdChgInfo msg = packet.msg as SCUpdChgInfo;
        SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
        if (beast != null)
        {
            beast.UpdChgInfo(msg);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCUpdChgInfo, 0, msg);
    }
}
