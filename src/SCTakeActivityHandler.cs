/*
 * Grants the rewards from a successful take-activity reply, labelled with the current activity's
 * id, shows the return code otherwise, and always forwards the reply.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCTakeActivityHandler :IPacketHandler {

	public int GetOpcode() {
		return (int)MessageID.SCTakeActivity;
	}

	public void Handle(Packet packet) {
		var protocol = packet.data as SCTakeActivity;
		if(protocol.RetCode == 0){
			if(protocol.HasRewards){
				// The id comes from ActivityManager.CurrentActivity at handling time, not from the
				// reply itself.
				TaskManager.PutReward(protocol.Rewards, false, null, string.Format("执行活动(活动id:{0})", ActivityManager.Instance.CurrentActivity.activityID));
			}
		}else{
			MsgCenter.ShowMessage(protocol.RetCode);
		}
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCTakeActivity, protocol.RetCode, protocol);
	}

}
