/*
 * Handles the reply to a coop-box invite-mail operation. Success needs no client work, and failure
 * logs and shows the error. Listeners are notified unless the reply or SociatyManager is null.
 */
using UModule.Net;
using com.elvitix.mo.message;
using ElviTix.Sociaty;

public class SCCoopBoxLinkRetHandler : IPacketHandler
{
	public SCCoopBoxLinkRetHandler()
	{

	}

	public int GetOpcode()
	{
		return 12116;
	}

	public void Handle(Packet root)
	{
		SCCoopBoxLinkRet ret = root.mRoot as SCCoopBoxLinkRet;
		if (ret == null || SociatyManager.instance == null) return;
		if (ret.mErrorCode == 0)
		{
		}
		else
		{
			LogManager.GetInstance().LogError("操作公会宝箱邀请邮件失败：" + ret.mErrorCode);
			MsgCenter.ShowMessageIgnoreSame(ret.mErrorCode, new string[0]);
		}        
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCCoopBoxLinkRet, ret.mErrorCode, ret);
	}
}
