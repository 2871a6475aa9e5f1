/*
 * On success, adds each of the first blackListInfoCount entries of blackListInfo to the chat
 * data's blacklist. On error it shows the message. MainToolkit is not notified.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCGetBlackListRetHandler: IPacketHandler
{
    public int GetOpcode()
    {
        return 10914;
    }
    
    public void Handle(Packet message)
    {
        ChatData chatData = DataManager.Instance.m_ChatData;
        var msg = message.Message as SCGetBlackListRet;  
        if (msg.Error == (int)ErrorCode.Success)
        {
            for (int i = 0, length = msg.blackListInfoCount; i < length; ++i)
            {
                chatData.addBlack(msg.blackListInfo[i]);
            }
        }
        else
            MsgCenter.ShowMessage(msg.Error);
    }
}
