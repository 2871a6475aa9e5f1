using com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Task reward reply: the task data takes the changed values and the reward is put in the player's
/// hands; the callers read the done and failed tasks.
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
            TaskManager.PutReward(msg.Reward, false, null, "任务奖励");
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetTaskReward, msg.RetCode, msg);
    }
}
