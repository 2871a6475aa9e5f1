/*
 * Applies a successful mail operation to the chat data. A get grants the mail's rewards, deletes
 * the mail and checks for a level-up; a delete removes one mail, or all mail when mailId is 0.
 * Other actions change nothing, failures are shown, and the result always reaches MainToolkit.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCOperateMailRetHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCOperateMailRet;
	}
	public void Handle(Packet pkt)
	{
		ChatData data = DataManager.instance.chatData;
		SCOperateMailRet msg = pkt.msg as SCOperateMailRet;
		if (msg.result == 0)
		{
			switch ((ActionCode)msg.action)
			{
				//领取奖励成功
				case ActionCode.get:
				{
				    TaskManager.PutReward(msg.rewards, true, null, "系统邮件发放");
					data.delMail(msg.mailId);
					LeveUpWindow.showLevelUp();
				}
				break;
				//删除成功
				case ActionCode.del:
				{
					if (msg.mailId == 0)
					{
						data.clearMail();
					}
					else
					{
						data.delMail(msg.mailId);
					}
				}
				break;
			}
		}
		else
		{
			MsgCenter.ShowMessage(msg.result);
		}
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCOperateMailRet, msg.result, msg);
	}
}
