using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Data reply to CSGetDatas (entering the game asks for it): the HS and DS arrays of the task data take the values.
/// </summary>
public class SCGetDatasHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGetDatas;
    }

    public void Handle(Packet packet)
    {
        SCGetDatas msg = packet.msg as SCGetDatas;
        if (msg.RetCode == 0)
        {
            for (int i = 0; i < msg.HSDataCount; i++)
            {
                TaskDataProvider.Instance.SetIntArrayData("HS", i, msg.HSDataList[i], false);
            }
            for (int i = 0; i < msg.DSDataCount; i++)
            {
                TaskDataProvider.Instance.SetIntArrayData("DS", i, msg.DSDataList[i], false);
            }
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetDatas, msg.RetCode, msg);
    }
}
