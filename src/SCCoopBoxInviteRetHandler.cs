/*
 * Handles the reply to a guild coop-box invite. A missing reply or a null SociatyManager ends
 * handling silently, and listeners are not notified. On success it calls WindowActor.JumpToWindow
 * with no target and the forback type; on failure it logs and shows the code.
 */
using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.Sociaty;

public class SCCoopBoxInviteRetHandler : IPacketHandler
{
	public SCCoopBoxInviteRetHandler()
	{

	}

	public int GetOpcode()
	{
		return 12114;
	}

	public void Handle(Packet root)
	{
        SCCoopBoxInviteRet ret = root.mRoot as SCCoopBoxInviteRet;
        if (ret == null || SociatyManager.instance == null) return;
		if (ret.mErrorCode == 0)
		{
            WindowActor.instance.JumpToWindow(null, WindowActor.JumpType.forback);
		}
		else
		{
			LogManager.GetInstance().LogError("邀请公会人员协助失败：" + ret.mErrorCode);
			MsgCenter.ShowMessageIgnoreSame(ret.mErrorCode, new string[0]);
		}        
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCCoopBoxInviteRet, ret.mErrorCode, ret);
	}
}
