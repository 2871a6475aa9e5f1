using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Guild boss direct attack reply: errors are shown, and the caller of SociatyMachineBeast.AdvanceATK hears the result.
/// </summary>
public class SCAdvanceATKHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCAdvanceATK;
    }

    public void Handle(Packet packet)
    {
        SCAdvanceATK msg = packet.msg as SCAdvanceATK;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCAdvanceATK, msg.RetCode, msg);
    }
}
