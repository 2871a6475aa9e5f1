/*
 * Passes nest state changes straight to PainkillManager. No result code is checked and nothing is
 * forwarded to MainToolkit.
 */
using UModule.Net;

using com.elvitix.mo.message;

using UnityEngine;

/// <summary>
/// [B=>C] 巢穴状态改变
/// </summary>
public class SCNestStateChangedHandler : IPacketHandler
{
    #region IPacketHandler 成员

    public int GetOpcode()
    {
        return (int)MessageID.SCNestStateChanged;
    }

    public void Handle(Packet packet)
    {
        SCNestStateChanged message = packet.Message as SCNestStateChanged;
        if (PainkillManager.GetInstance() != null)
        {
            PainkillManager.GetInstance().HandleNestStateChanged(message);
        }
    }

    #endregion
}
