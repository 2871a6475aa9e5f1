/*
 * Passes the ladder reset reply to the SkyPath instance when one exists; otherwise the reply is
 * dropped and no listener is told.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCResetLadderHandler :IPacketHandler {
	
    public int GetOpcode() {
        return (int)MessageID.SCResetLadder;
    }
	
	public void Handle(Packet packet) {
		SCResetLadder protocol = packet.data as SCResetLadder;
        if (SkyPath.Instance != null)
        {
            SkyPath.Instance.HandleResetLadder(protocol);
        }
	}
	
}
