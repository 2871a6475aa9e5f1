using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Guild boss revive reply: errors are shown, and the caller of SociatyMachineBeast.Revive hears the result.
/// </summary>
public class SCReviveHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCRevive;
    }

    public void Handle(Packet packet)
    {
        SCRevive msg = packet.msg as SCRevive;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCRevive, msg.RetCode, msg);
    }
}
