/*
 * Stores a new bulletin and pops up the notice board. An error only shows the message.
 */
using UnityEngine;
using com.elvitix.mo.message;
using UModule.Net;

public class SCGetBulletinHandler: IPacketHandler
{
    // 获取公告
    public int GetOpcode()
    {
        return 10006;
    }
    
    public void Handle(Packet message)
    {
        var msg = message.Message as SCGetBulletin;
		if(msg.Error == (int)ErrorCode.Success)
		{
			var gLogic = GGameLogic.Instance;
			// The ID and body are replaced and saved only for a positive ID that differs from the
			// stored one. ID 0 or a repeated ID leaves the stored bulletin unchanged.
			if(msg.ID > 0 && msg.ID != gLogic.noticeID)
			{
				gLogic.noticeID = msg.ID;
				gLogic.mBody = msg.body;
				gLogic.save();
			}

			// The popup opens whenever a positive ID is stored, including a previously stored one.
			if(gLogic.noticeID > 0 )
			{
				WindowActor.Instance.JumpToWindow("NoticeBoardWindow", WindowActor.JumpType.popup);
			}
		}
		else
			MsgCenter.ShowMessage(msg.Error);
    }
}
