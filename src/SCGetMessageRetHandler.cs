/*
 * On success, turns each of the first infoCount MessageInfo entries into a ChatData.Message. It
 * copies the text and casts the numeric type straight to ChatData.ChatType. Each message is added
 * to the chat data, and the new-message flag is then raised. On error it shows the message.
 */
using com.elvitix.mo.message;
using UModule.Net;

// 收到信息
// 1、公告信息
// 2、玩家聊天信息

public class SCGetMessageRetHandler: IPacketHandler
{
    public int GetOpcode()
    {
        return 10908;
    }
    
    public void Handle(Packet message)
    {
        ChatData chatData = DataManager.Instance.m_ChatData;
        var msg = message.Message as SCGetMessageRet;
        if (msg.Error == (int)ErrorCode.Success)
        {
            for (int i = 0, length = msg.infoCount; i < length; ++i)
            {
                MessageInfo message_info = msg.info[i];
                ChatData.Message message2 = new ChatData.Message();
                message2.text = message_info.words;
                message2.type = (ChatData.ChatType) message_info.type;
                // Sender name, VIP, level, id, camp and picture fields are copied only when
                // sendPlayer is set. Otherwise they keep their defaults.
                if (message_info.sendPlayer)
                {
                    message2.senderName = message_info.sendName;
                    message2.vipLevel = message_info.sender.vip;
                    message2.level = message_info.sender.level;
                    message2.personId = message_info.sender.personId;
                    message2.camp = message_info.sender.camp;
                    message2.pictureIndex = message_info.sender.picture;
                    message2.pictureFrame = message_info.sender.pictureFrame;
                }
                chatData.addMessage(message2);
            }
			// The flag is set after the loop, even when infoCount is 0.
			GGameLogic.bNewMessage = true;
		}
        else
            MsgCenter.ShowMessage(msg.Error);
    }
}
