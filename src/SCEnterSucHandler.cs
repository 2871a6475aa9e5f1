using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Guild boss fight start reply: errors are shown, and the waiting callbacks hear the result.
/// </summary>
public class SCEnterSucHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCEnterSuc;
    }

    public void Handle(Packet packet)
    {
        SCEnterSuc msg = packet.msg as SCEnterSuc;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCEnterSuc, msg.RetCode, msg);
    }
}
