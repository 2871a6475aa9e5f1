/*
 * Decodes packed per-activity challenge and exit counts for each of the day, week and month cycles
 * whose state flag is set. It writes them onto the activity nodes found for that cycle, shows the
 * return code when it is not 0, and always forwards the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using com.elvitix.mo.message;
using Google.ProtocolBuffers;
using UModule.Net;

public class SCGetActivityStateHandler :IPacketHandler {

	public int GetOpcode() {
		return (int)MessageID.SCGetActivityState;
	}
	
	public void Handle(Packet packet) {
		var protocol = packet.data as SCGetActivityState;
		if(protocol.RetCode == 0){
			var dataFilter = new ActivityRefreshTypeFilter(false, TimeCycle.day);
			if(protocol.DayState){
				UpdateChanllengeCount(protocol.DayChallanged,ActivityManager.Instance.FindActivityNodes(dataFilter));
			}
			if(protocol.WeekState){
				// One filter object serves all three queries and its refresh type is switched
				// before each, so the day query has to run first while it still holds
				// TimeCycle.day.
				dataFilter.refreshType = TimeCycle.week;
				UpdateChanllengeCount(protocol.WeekChallanged,ActivityManager.Instance.FindActivityNodes(dataFilter));
			}
			if(protocol.MonthState){
				dataFilter.refreshType = TimeCycle.month;
				UpdateChanllengeCount(protocol.MonthChallanged,ActivityManager.Instance.FindActivityNodes(dataFilter));
			}
		}
		else{
			MsgCenter.ShowMessage(protocol.RetCode);
		}
		
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCGetActivityState,protocol.RetCode,protocol);
	}
	
	void UpdateChanllengeCount(ByteString data, List<ActivityNode> nodes)
	{
		BitBuffer bitBuffer = new BitBuffer(data.ToByteArray(), 8);
		for (int i = 0; i < nodes.Count; i++)
		{
			ActivityNode node = nodes[i];
			// The node's id modulo 100 picks the packed entry, so activity 2107 reads entry 7.
			uint value = bitBuffer.GetValue(node.activityID % 100);
			// The low six bits give the challenge count and bits 6 and 7 give the exit count; 0x85
			// yields 5 challenges and 2 exits.
			node.challengeCount = (int)(value & 0x3f);
			node.exitCount = (int)(value & 0xc0) >> 6;
		}
	}


}
