/*
 * Handles the activity reward-opening reply. Positive item Op values are added to the bag and
 * announced; zero or negative values consume that many of the item type. When ret is 0 and the
 * manager is found, the message goes to HandleOpenReward, and the message is always passed on to
 * NetMsgCenter afterward.
 */
using System;
using com.elvitix.mo.message;
using UModule.Net;
using static MainToolkit;

public class SCGetOpenRewardHandler : IPacketHandler {

  public int GetOpcode() {
    return     (int)com.elvitix.mo.message.MessageID.SCOpenActivityReward;
  }

  public void Handle(Packet packet) {
    var msg = packet.message as SCOpenActivityReward;
    var man = OperateActivityManager.instance.FindActivity(1140850736) as FestivalActiveManager;

    for(int i=0;i<msg.itemLength;++i)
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
        // The entry's Op becomes the negative of the amount UseItem returns, so the later
        // consumers read that value.
        comeInfo.Op = -num;
      }
    }

    if(man!=null &&msg.ret==0)
    {
      man.HandleOpenReward(msg);
    }

    NetMsgCenter.OnRecievedNetMsg(MessageID.SCOpenActivityReward,msg.ret,msg);
  }
}
