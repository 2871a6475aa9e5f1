/*
 * Passes a member-active message straight to the festival activity manager, with no result-code
 * check and no NetMsgCenter broadcast.
 */
using com.elvitix.mo.message;
using UModule.Net;
using static MainToolkit;


public class SCMemberActiveHandler : IPacketHandler {

  public int GetOpcode() {
    return (int)com.elvitix.mo.message.MessageID.SCMemberActive;
  }

  public void Handle(Packet packet) {
    var msg = packet.message as SCMemberActive;

    var man = OperateActivityManager.instance.FindActivity(1140850736) as FestivalActiveManager;
    man.HandleMemberActive(msg);
  }
}
