using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Task reward reply: the task data takes the changed values; the callers read the done and failed tasks.
/// </summary>
public class SCGetTaskRewardHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGetTaskReward;
    }

    public void Handle(Packet packet)
    {
        SCGetTaskReward msg = packet.msg as SCGetTaskReward;
        if (msg.RetCode != 0)
        {
            MsgCenter.ShowMessage(msg.RetCode);
        }
        else
        {
            TaskDataProvider.Instance.UpdateDatas(msg.SDatasList);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetTaskReward, msg.RetCode, msg);
    }
}
