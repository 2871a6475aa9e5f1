using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// The server pushes changed statistics: the task data takes them.
/// </summary>
public class SCUpdStatisHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCUpdStatis;
    }

    public void Handle(Packet packet)
    {
        SCUpdStatis msg = packet.msg as SCUpdStatis;
        TaskDataProvider.Instance.UpdateDatas(msg.SDatasList);
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCUpdStatis, 0, msg);
    }
}
