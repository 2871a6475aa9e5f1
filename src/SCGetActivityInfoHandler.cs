/*
 * Handles the activity-info reply by passing the message to the festival activity manager when ret
 * is 0. The message and its result code are always forwarded to NetMsgCenter listeners.
 */
using com.elvitix.mo.message;
using UModule.Net;
using static MainToolkit;


public class SCGetActivityInfoHandler : IPacketHandler {

  public int GetOpcode() {
    return (int)com.elvitix.mo.message.MessageID.SCGetActivityInfo;
  }

  public void Handle(Packet packet) {
    var msg = packet.message as SCGetActivityInfo;

    var man = OperateActivityManager.instance.FindActivity(1140850736) as FestivalActiveManager;

    if (msg.ret == 0) {
      man.InitActivityInfo(msg);
    }
    NetMsgCenter.OnRecievedNetMsg(MessageID.SCGetActivityInfo,msg.ret,msg);
  }
}
