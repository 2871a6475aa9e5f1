/*
 * Handles the player's own activity reply. It posts the included reward when bGenPaiClear is set
 * and updates task data when isUpdataDarry is positive. On ret 0 it hands nPoint and nMarry to the
 * manager, then always broadcasts the message.
 */
using com.elvitix.mo.message;
using UModule.Net;
using static MainToolkit;


public class SCMyActiveHandler : IPacketHandler {

  public int GetOpcode() {
    return (int)com.elvitix.mo.message.MessageID.SCMyActive;
  }

  public void Handle(Packet packet) {
    var msg = packet.message as SCMyActive;

    var man = OperateActivityManager.instance.FindActivity(1140850736) as FestivalActiveManager;
    int needPoint = msg.nPoint;
    int needMarry = msg.nMarry;

    if(msg.bGenPaiClear)
    {
      RewardMsg rwmsg = msg.rewardMsg;
      TaskManager.PutReward(rwmsg, false,null, "鹊桥活动");
    }

    if(msg.isUpdataDarry > 0)
    {
      TaskDataProvider.instance.UpdateDatas(msg.taskDatas);
    }

    if(msg.ret == 0)
    {
      man.HandleGetMyActive(needPoint,needMarry);
    }
    NetMsgCenter.OnRecievedNetMsg(MessageID.SCMyActive,msg.ret,msg);
  }
}
