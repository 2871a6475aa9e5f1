/*
 * Feeds each system-info entry of a successful reply into DataManager's remoteData in order and
 * shows the error message otherwise. The result is always forwarded to MainToolkit.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCGetSysInfoHandler : IPacketHandler
{

    public int GetOpcode()
    {
        return (int)MessageID.SCGetSysInfo;
    }
    public void Handle(Packet pkt)
    {
		SCGetSysInfo msg = pkt.msg as SCGetSysInfo;
		if (msg.result == 0)
		{
			RemoteData db = DataManager.instance.remoteData;
			// The count is read once from sysInfosCount; an empty list syncs nothing.
			for (int i = 0, count = msg.sysInfosCount; i < count; i++)
			{
				db.syncData(msg.GetSysInfos(i));
			}
		}
		else
		{
			MsgCenter.ShowMessage(msg.result);
		}
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCGetSysInfo, msg.result, msg);
	}
}
