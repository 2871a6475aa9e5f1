/*
 * Handles the reply to claiming a nest reward. On success it grants the task reward and tells
 * PainkillManager which level was claimed. The result is always forwarded to MainToolkit.
 */
using UModule.Net;

using com.elvitix.mo.message;

using UnityEngine;

/// <summary>
/// [S=>C] 领取清剿巢穴奖励
/// </summary>
public class SCGetNestRewardHandler : IPacketHandler
{
    #region IPacketHandler 成员

    public int GetOpcode()
    {
        return (int)MessageID.SCGetNestReward;
    }

    public void Handle(Packet packet)
    {
        SCGetNestReward message = packet.Message as SCGetNestReward;
        if (message.result == 0 && PainkillManager.GetInstance() != null)
        {
            TaskManager.PutReward(message.taskReward, false, null, "领取清剿巢穴奖励");
            // The manager receives the level shifted down by one; for example, level 3 is passed
            // as 2.
            PainkillManager.GetInstance().HandleGetReward(message.level - 1);    
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetNestReward, message.result, message);
    }

    #endregion
}
