/*
 * Grants the rewards carried by an exercise reply when its return code is 0 or 1, then forwards
 * the reply to listeners whatever the code.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCDoExerciseHandler :IPacketHandler {

    public int GetOpcode() {
        return (int)MessageID.SCDoExercise;
    }


	
	public void Handle(Packet packet) {
		var protocol = packet.data as SCDoExercise;

		if(protocol.RetCode == 0 || protocol.RetCode == 1)
		{
			TaskManager.PutReward(protocol.Rewards,true, null, "轩辕问答奖励");
		}
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCDoExercise, protocol.RetCode, protocol);

	}

}
