/*
 * Applies the reply to toggling the stranger switch. On success it stores isOpen on the player
 * manager and re-initialises the new-chat panel of an open ChatWindow; otherwise it shows the
 * result message.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCStrangerSwitchHandler : IPacketHandler  
{
    public SCStrangerSwitchHandler()
    {
    }
    
    public int GetOpcode()
    {
        return (int)MessageID.SCStrangerSwitch;
    }
    
    public void Handle(Packet s)
    {
		SCStrangerSwitch message = s.message as SCStrangerSwitch;
        
        if (message.result == 0)
        {
			PlayerManager.GetInstance().mStrangerSwitch = message.isOpen;
			var win = WindowManager.Instance.findWindow("ChatWindow") as ChatWindow;
			if(null != win)
				win.mPanelNewChat.InitStateInfo();
        }
        else
        {
			MsgCenter.ShowMessage(message.result);
        }
    }
}
