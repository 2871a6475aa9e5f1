/*
 * Stores the server-confirmed guide step on the player after a successful reply, otherwise shows
 * the error and keeps the old step.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCSetGuidStepRetHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCSetGuidStepRet;
	}

	public void Handle(Packet pkt)
	{
		SCSetGuidStepRet msg = pkt.msg as SCSetGuidStepRet;
		if (msg.result == 0)
		{
			PlayerManager.GetInstance().guideStep = msg.step;
		}
		else
		{
			MsgCenter.ShowMessage(msg.result);
		}
	}
}
