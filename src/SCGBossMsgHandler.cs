/*
 * Passes the boss message text to SocBattleWindow. If that window isn't open, the message is
 * dropped and nothing else is notified.
 */
using UnityEngine;
using com.elvitix.mo.message;
using UModule.Net;

public class SCGBossMsgHandler: IPacketHandler
{
    public int GetOpcode()
    {
        return 11291;
    }
    
    public void Handle(Packet message)
    {
        var msg = message.Message as SCGBossMsg;
		 
        SocBattleWindow win = WindowManager.Instance.findWindow("SocBattleWindow") as SocBattleWindow;
        if(win == null)
            return;
		
        win.addBossMsg(msg.sMsg);
  	}
}
