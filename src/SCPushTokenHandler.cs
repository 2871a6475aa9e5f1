/*
 * Forwards the push-token reply to MainToolkit, passing nModelId where other handlers pass a
 * result code.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCPushTokenHandler :IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCPushToken;
	}
	public void Handle(Packet pkt)
	{
		SCPushToken msg = pkt.msg as SCPushToken;
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCPushToken, msg.nModelId, msg);
	}

}
