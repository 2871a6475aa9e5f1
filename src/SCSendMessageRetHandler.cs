/*
 * Shows the error for a failed send; a successful reply does nothing, and nothing is forwarded to
 * MainToolkit.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCSendMessageRetHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCSendMessageRet;
	}
	public void Handle(Packet pkt)
	{
		SCSendMessageRet msg = pkt.msg as SCSendMessageRet;
		if (msg.result == 0)
		{
		}
		else
		{
			MsgCenter.ShowMessage(msg.result);
		}
	}
}
