/*
 * Handles the region list reply by only showing a nonzero status as a message. The success branch
 * does nothing here, and the status and message are always forwarded to MainToolkit.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCGetRegionListHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCGetRegionList;
    }
    public void Handle(Packet pkt)
    {
        SCGetRegionList msg = pkt.msg as SCGetRegionList;
        if (msg.status == 0)
        {
        }
        else
        {
            MsgCenter.ShowMessage(msg.status);
        }
        MainToolkit.instance.OnRecievedNetMsg(MessageID.SCGetRegionList, msg.status, msg);
    }
}
