/*
 * Passes a successful painkill-info reply to PainkillManager, if one exists. The result is then
 * forwarded to MainToolkit, which is how PainkillWindowDirector's callback learns whether to open
 * the window.
 */
using UModule.Net;

using com.elvitix.mo.message;

using UnityEngine;

/// <summary>
/// [S=>C] 获取讨伐信息
/// </summary>
public class SCGetPainkillInfoHandler : IPacketHandler
{
    #region IPacketHandler 成员

    public int GetOpcode()
    {
        return (int)MessageID.SCGetPainkillInfo;
    }

    public void Handle(Packet packet)
    {
        SCGetPainkillInfo message = packet.Message as SCGetPainkillInfo;
        if (message.result == 0 && PainkillManager.GetInstance() != null)
        {
            PainkillManager.GetInstance().HandleGetPainkillInfo(message);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetPainkillInfo, message.result, message);
    }

    #endregion
}
