/*
 * Stores a successful fete-info reply in PainkillManager when that manager exists. Every result,
 * success or not, is then forwarded to MainToolkit so that pending requests are resolved.
 */
using UModule.Net;

using com.elvitix.mo.message;

using UnityEngine;

/// <summary>
/// [S=>C] 获取祭天信息
/// </summary>
public class SCGetFeteInfoHandler : IPacketHandler
{
    #region IPacketHandler 成员

    public int GetOpcode()
    {
        return (int)MessageID.SCGetFeteInfo;
    }

    public void Handle(Packet packet)
    {
        SCGetFeteInfo message = packet.Message as SCGetFeteInfo;
        if (message.result == 0 && PainkillManager.GetInstance() != null)
        {
            PainkillManager.GetInstance().HandleGetFeteInfo(message);
        }
        MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetFeteInfo, message.result, message);
    }

    #endregion
}
