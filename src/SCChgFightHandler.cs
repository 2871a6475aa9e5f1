using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// A guild member's fight power changed; handed to the waiting callbacks.
/// </summary>
public class SCChgFightHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCChgFight;
    }

    public void Handle(Packet packet)
    {
        SCChgFight msg = packet.msg as SCChgFight;
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCChgFight, 0, msg);
    }
}
