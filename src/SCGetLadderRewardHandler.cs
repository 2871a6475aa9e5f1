/*
 * Passes the ladder reward reply to the SkyPath instance when one exists; otherwise the reply is
 * dropped and no listener is told.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCGetLadderRewardHandler :IPacketHandler {
	
    public int GetOpcode() {
        return (int)MessageID.SCGetLadderReward;
    }
	
	public void Handle(Packet packet) {
		SCGetLadderReward protocol = packet.data as SCGetLadderReward;
        if (SkyPath.Instance != null)
        {
            SkyPath.Instance.HandleGetLadderReward(protocol);
        }
	}

}
