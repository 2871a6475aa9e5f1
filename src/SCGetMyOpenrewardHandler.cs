/*
 * Handles the reply for opening the player's own reward. Each item entry with a positive Op is
 * added to the bag with a gain message; any other entry removes that quantity of its type. On ret
 * 0, and when the manager exists, the message goes to HandleOpenMyReward, and it is always
 * broadcast to NetMsgCenter.
 */
using System;
using com.elvitix.mo.message;
using UModule.Net;
using static MainToolkit;

public class SCGetMyOpenrewardHandler : IPacketHandler {

  public int GetOpcode() {
    return (int)com.elvitix.mo.message.MessageID.SCOpenMyReward;
  }

  public void Handle(Packet packet) {
    var msg = packet.message as SCOpenMyReward;
    var man = OperateActivityManager.instance.FindActivity(1140850736) as FestivalActiveManager;

 
    for(int i=0;i<msg.itemListLength;++i)
    {
      ItemInfo comeInfo = msg.GetItemList(i);
      if (comeInfo.Op > 0)
      {
        var newItem = DataManager.instance.bag.AddItem(comeInfo);
        TaskManager.ShowHasItemMessage(newItem.defData.id, msg.GetItemList(i).Op);
      }
      else
      {
        var num = BagData.instance.UseItem(comeInfo.Type, null, -comeInfo.Op);
        // Op is overwritten with the negative of UseItem's result before the manager and the
        // listeners see the message.
        comeInfo.Op = -num;
      }
    }

    if(man!=null &&msg.ret==0)
    {
      man.HandleOpenMyReward(msg);
    }

    NetMsgCenter.OnRecievedNetMsg(MessageID.SCOpenMyReward,msg.ret,msg);
  }
}
