/*
 * Forwards synced question data to listeners with a fixed return code of 0, without checking or
 * unpacking the payload.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCSyncQuestionsHandler :IPacketHandler {

    public int GetOpcode() {
        return (int)MessageID.SCSyncQuestions;
    }


	
	public void Handle(Packet packet) {
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCSyncQuestions, 0, packet.data);
	}
	
}
