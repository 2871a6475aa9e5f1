/*
 * Confirms a pre-booking: on success it shows a notice and, if the server list window is open with
 * a pre-booked region, refreshes it to that region. Errors are shown, and the result always
 * reaches MainToolkit.
 */
using com.elvitix.mo.message;
using UModule.Net;
using UnityEngine;

public class SCPrebookHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCPrebook;
    }
    public void Handle(Packet pkt)
    {
        SCPrebook msg = pkt.msg as SCPrebook;
        if (msg.result == 0)
        {
            MsgCenter.ShowMessageIgnoreSame(404);
            ServerListWindow window = WindowManager.instance.findWindow("ServerSelectWindow") as ServerListWindow;
            // A PreBookRegionsID of 0 leaves the window unchanged.
            if (window && window.PreBookRegionsID != 0)
            {
                window.UpdateCurRegions(window.PreBookRegionsID);
            }
        }
        else
        {
            MsgCenter.ShowMessage(msg.result);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCPrebook, msg.result, msg);
    }
}
