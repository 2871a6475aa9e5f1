/*
 * Stores nothing. It only passes the kill-count reply and its error code on to MainToolkit.
 */
using UnityEngine;

using UModule;
using UModule.Net;
using com.elvitix.mo.message;

// 获取击杀数目
public class SCGetKillInfoHandler : UModule.Net.IPacketHandler
{
    public int GetOpcode()
    {
        return 12042;
    }
    
    public void Handle(Packet message)
    {
        SCGetkillNum msg = message.Message as SCGetkillNum;
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetkillNum, msg.Error, msg);
    }
}
