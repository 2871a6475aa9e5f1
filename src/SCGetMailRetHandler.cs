/*
 * On success, copies each of the first infoCount mails into a ChatData.Mail, mapping sMailID to
 * mailId and sName to receiver, and adds it to the chat data. On error it shows the message.
 */
using com.elvitix.mo.message;
using UModule.Net;

// 收到邮件
public class SCGetMailRetHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 11302;
    }
    
    public void Handle(Packet message)
    {
        var msg = message.Message as SCGetMailRet;
		if(msg.Error == (int)ErrorCode.Success)
		{
			ChatData chatData = DataManager.Instance.m_ChatData;
			for(int i=0, length = msg.infoCount; i<length; ++i)
			{
				MailInfo info = msg.GetMails(i);
				ChatData.Mail mail = new ChatData.Mail();
				mail.mailId = info.sMailID;
				mail.receiver = info.sName;
				mail.sendTime = info.sSendTime;
				mail.title = info.sTitle;
				mail.reward = info.sReward;
				mail.body = info.sBody;
				chatData.addMail(mail);
			}
		}
		else
		{
			MsgCenter.ShowMessage(msg.Error);
		}
    }
}
