/*
 * On success, writes each of the first lfbItemCount fb entries into FBData. If FightFBWindow is
 * open, it then gives that window the chapter info for the current chapter. On error it shows the
 * message.
 */
using UnityEngine;


using UModule.Net;
using UModule;
using com.elvitix.mo.message;

// 剧情信息
public class SCGetCopyInfoRetHandler: IPacketHandler
{
    public int GetOpcode()
    {
        return 10106;
    }
    
    public void Handle(Packet message)
    {
        SCGetCopyInfoRet msg = message.Message as SCGetCopyInfoRet;
		if(msg.Error == (int)ErrorCode.Success)
		{
            FBData fbData = DataManager.Instance.m_PFbData;
            for (int i = 0; i < msg.lfbItemCount; ++i)
			{
				fbData.setFbState(msg.lfbItem[i]);
			}
			FightFBWindow win = WindowManager.Instance.findWindow("FightFBWindow") as FightFBWindow;
			if(win != null)
				win.onRequestFbInfo(fbData.chapterInfo(fbData.CurChapter));
		}
		else
		{
			MsgCenter.ShowMessage(msg.Error);
		}
    }
}
