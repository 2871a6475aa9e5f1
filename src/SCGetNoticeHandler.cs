/*
 * On success, adds the notice to the announcement data unless its vip is below 1, in which case it
 * is dropped silently. On error it shows the message.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCGetNoticeHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return 10912;
    }

    public void Handle(Packet message)
    {
        AnnouncementData data = DataManager.Instance.m_AnnouncementData;
        var msg = message.Message as SCGetNotice;  
        if (msg.Error == (int)ErrorCode.Success)
        {
            if(msg.noticeInfo.vip < 1)
                return;
            data.addNotice(msg.noticeInfo);
        }
        else
            MsgCenter.ShowMessage(msg.Error);
    }
}
