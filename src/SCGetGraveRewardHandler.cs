/*
 * Handles the boss reward claim reply. On success the rewards go to TaskManager.PutReward.
 * GraveManager then receives the whole packet even on failure, MainToolkit is notified, and only
 * after that is a non-zero error shown.
 */
using ElviTix.Sociaty;
using UModule.Net;

/// <summary>
/// 领取Boss奖励
/// </summary>
public class SCGetGraveRewardHandler : IPacketHandler
{
    public int GetOpcode() { return (int)com.elvitix.mo.message.MessageID.SCGetGraveReward; }

    public void Handle(Packet data)
    {
        com.elvitix.mo.message.SCGetGraveReward packet = data.p as com.elvitix.mo.message.SCGetGraveReward;
        if (packet.err_code == 0)
        {
            TaskManager.PutReward(packet.rewards, false, null, "获取协力boss战奖励");
        }
        GraveManager.instance.UpdateGetRewardResult(packet);
        MainToolkit.s_instance.OnRecievedNetMsg(com.elvitix.mo.message.MessageID.SCGetGraveReward, packet.err_code, packet);

        if (packet.err_code != 0)
        {
            MsgCenter.ShowMessage(packet.err_code);
        }
    }
}
