/*
 * Passes the ladder info reply to the SkyPath instance when one exists; otherwise the reply is
 * dropped and no listener is told.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCGetLaderInfoHandler :IPacketHandler {

    public int GetOpcode() {
        return (int)MessageID.SCGetLadderInfo;
    }

    public void Handle(Packet packet) {
        SCGetLadderInfo protocol = packet.data as SCGetLadderInfo;
        if (SkyPath.Instance != null)
        {
            SkyPath.Instance.HandleGetLadderInfo(protocol);
        }
    }

}
