/*
 * Applies server gap values to gap-type activities when the return code is 0, shows the code as a
 * message otherwise, and always forwards the reply to listeners.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCGetActivityGapHandler :IPacketHandler {

    public int GetOpcode() {
        return (int)MessageID.SCGetActivityGap;
    }
	
	
	public void Handle(Packet packet) {
		var protocol = packet.data as SCGetActivityGap;
		if(protocol.RetCode == 0){
			var gapActivityList = ActivityManager.Instance.FindActivities(new ActivityTypeFilter(ActivityType.gapBehaviour, false));
			for(int i=0; i< gapActivityList.Count; i++){
				var activity = gapActivityList[i];
				// The last two digits of the configured id index GapsList, so activity 1203 uses
				// index 3; indexes at or past GapsCount are skipped.
				var activityId = activity.cfgData.ActivityId % 100;
				if(activityId < protocol.GapsCount)
				{
					// Divides by 3600, so 7200 becomes 2.0 before ResetGapHours.
					var seconds = protocol.GapsList[activityId]/3600f;
					activity.ResetGapHours(seconds);
				}
			}
		}else{
			MsgCenter.ShowMessage(protocol.RetCode);
		}
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetActivityGap,protocol.RetCode, protocol);
	}

}
