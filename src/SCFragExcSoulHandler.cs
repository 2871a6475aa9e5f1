/*
 * On a successful fragment-to-soul exchange, grants the reward through TaskManager.PutReward and
 * fully closes the HeroRedeem window. On error it shows the message through ShowMessageIgnoreSame.
 * MainToolkit is notified either way.
 */
using UnityEngine;

using UModule;
using UModule.Net;
using com.elvitix.mo.message;

public class SCFragExcSoulHandler : UModule.Net.IPacketHandler
{
    public int GetOpcode()
    {
        return 10224;
    }

    public void Handle(UModule.Net.Packet message)
    {
        SCFragExcSoul msg = message.Message as SCFragExcSoul;
        if (msg.Error == 0)
        {
            TaskManager.PutReward(msg.data, true, null, "英雄碎片兑换英雄之魂");

            WindowActor.Instance.CloseWindowTotally("HeroRedeem");
        }
        else
        {
            MsgCenter.ShowMessageIgnoreSame(msg.Error);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCFragExcSoul, msg.Error, msg);
    }
}
