/*
 * Handles the server reply to a fete request. On success, and only if PainkillManager exists, it
 * grants the task reward, deducts the fete cost from the nest bag and passes the message to the
 * manager. The result is always forwarded to MainToolkit, so waiting callbacks also see failures.
 */
using UModule.Net;

using com.elvitix.mo.message;

using UnityEngine;

/// <summary>
/// [S=>C] 祭天
/// </summary>
public class SCActiveFeteHandler : IPacketHandler
{
    #region IPacketHandler 成员

    public int GetOpcode()
    {
        return (int)MessageID.SCActiveFete;
    }

    public void Handle(Packet packet)
    {
        SCActiveFete message = packet.Message as SCActiveFete;
        if (message.result == 0 && PainkillManager.GetInstance() != null)
        {
            TaskManager.PutReward(message.taskReward, true, null, "祭天获得的奖励");
            // 消耗道具
            DataManager.Instance.nestBag.UseItem(PainkillManager.GetInstance().FeteCost.id, null, (int)PainkillManager.GetInstance().FeteCost.count, true);
            // Runs after the reward is granted and the cost item is removed.
            PainkillManager.GetInstance().HandleActiveFete(message);
        }
        // Outside the success branch, so nonzero results still reach listeners.
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCActiveFete, message.result, message);
    }

    #endregion
}
