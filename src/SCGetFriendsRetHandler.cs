/*
 * On success, adds each of the first listInfoCount entries of listInfo to the chat data's friend
 * list. On error it shows the message. MainToolkit is not notified.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCGetFriendsRetHandler: IPacketHandler
{
	//请求好友列表
 	public int GetOpcode()
    {
        return 10904;
    }
    
    public void Handle(Packet message)
    {
        ChatData chatData = DataManager.Instance.m_ChatData;
        var msg = message.Message as SCGetFriendsRet;  
        if (msg.Error == (int)ErrorCode.Success)
        {
            for (int i = 0, length = msg.listInfoCount; i < length; ++i)
    	    {
    	        chatData.addFriend(msg.listInfo[i]);
    	    }
               
        }
        else
            MsgCenter.ShowMessage(msg.Error);
    }
}
