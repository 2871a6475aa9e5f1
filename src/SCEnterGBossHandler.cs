using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Guild boss entry reply: on success the beast's boss state is filled and the boss scene loads; errors are shown.
/// </summary>
public class SCEnterGBossHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCEnterGBoss;
    }

    public void Handle(Packet packet)
    {
        SCEnterGBoss msg = packet.msg as SCEnterGBoss;
        SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        else if (beast != null)
        {
            beast.HandleEnterGBoss(msg);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCEnterGBoss, msg.RetCode, msg);
    }
}
