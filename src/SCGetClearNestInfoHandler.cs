/*
 * Passes a successful clear-nest info reply to PainkillManager, skipping that step when no manager
 * exists. The result is always forwarded to MainToolkit, so callers waiting on this message are
 * notified even on failure.
 */
using UModule.Net;

using com.elvitix.mo.message;

using UnityEngine;

/// <summary>
/// [S=>C] 获取清剿信息
/// </summary>
public class SCGetClearNestInfoHandler : IPacketHandler
{
    #region IPacketHandler 成员

    public int GetOpcode()
    {
        return (int)MessageID.SCGetClearNestInfo;
    }

    public void Handle(Packet packet)
    {
        SCGetClearNestInfo message = packet.Message as SCGetClearNestInfo;
        if (message.result == 0 && PainkillManager.GetInstance() != null)
        {
            PainkillManager.GetInstance().HandleGetClearNestInfo(message);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetClearNestInfo, message.result, message);
    }

    #endregion
}
