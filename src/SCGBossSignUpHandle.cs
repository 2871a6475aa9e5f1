using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Guild boss sign-up reply: errors are shown, and the caller of SociatyMachineBeast.GBossSignUp hears the result.
/// </summary>
public class SCGBossSignUpHandle : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGBossSignUp;
    }

    public void Handle(Packet packet)
    {
        SCGBossSignUp msg = packet.msg as SCGBossSignUp;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGBossSignUp, msg.RetCode, msg);
    }
}
