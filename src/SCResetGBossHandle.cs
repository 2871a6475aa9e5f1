using ElviTix.Sociaty;
using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// The guild boss was reset: the beast's boss state goes back to unchallenged.
/// </summary>
public class SCResetGBossHandle : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCResetGBoss;
    }

    public void Handle(Packet packet)
    {
        SCResetGBoss msg = packet.msg as SCResetGBoss;
        SociatyMachineBeast beast = SociatyManager.instance.player_sociaty_member.guild_beast;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        else if (beast != null)
        {
            beast.ResetInfo(-1);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCResetGBoss, msg.RetCode, msg);
    }
}
