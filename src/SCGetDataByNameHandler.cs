using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Named data reply: the task data takes the values; errors are shown.
/// </summary>
public class SCGetDataByNameHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGetDataByName;
    }

    public void Handle(Packet packet)
    {
        SCGetDataByName msg = packet.msg as SCGetDataByName;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        else
        {
            TaskDataProvider.Instance.UpdateDatas(msg.SDataList);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetDataByName, msg.RetCode, msg);
    }
}
