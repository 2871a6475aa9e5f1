/*
 * Handles the card-draw reply: on a zero ret the reward list is granted through
 * TaskManager.PutReward, and the reply is forwarded to MainToolkit whatever the ret.
 */
using System;
using LuaInterface;
using Net;
using tordelix.mgs.message;
using com.elvitix.mo.message;
using UModule.Net;

public class SCDrawCardHandler : IPacketHandler
{
    #region IPacketHandler Members

    public Int32 GetOpcode()
    {
        return 10508;
    }

    public void Handle(Packet packet)
    {
        var body = packet.body as SCDrawCard;

        if (body.ret == 0)
        {
            TaskManager.PutReward(body.rlist, false, null, "抽卡活动奖励");
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCDrawCard, body.ret, body);
    }

    #endregion
}
