using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Guild boss info reply (SCGetGBoss): errors are shown, and the waiting callbacks hear the result.
/// </summary>
public class SCGetBossHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGetGBoss;
    }

    public void Handle(Packet packet)
    {
        SCGetGBoss msg = packet.msg as SCGetGBoss;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetGBoss, msg.RetCode, msg);
    }
}
