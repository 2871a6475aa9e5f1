/*
 * Handles the reply to resetting time-related state. Success shows a prompt whose answer can
 * trigger a relogin, failure is logged, and the result always reaches MainToolkit.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCResetTimeHandler : IPacketHandler
{
    public int GetOpcode()
    {
        return (int)MessageID.SCResetTime;
    }

    public void Handle(Packet pkt)
    {
		SCResetTime msg = pkt.msg as SCResetTime;
		if(msg.result == 0)
		{
            MsgCenter.ShowMessage(101, onReLogin,string.Empty);
		}
		else
		{
            LogManager.GetInstance().LogError("重置所有时间相关的状态失败：" + msg.result, LogManager.ModuleFilter.Default, null);
		}
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCResetTime, msg.result, msg);
    }

    /// <summary>
    /// Returns true for any answer; only answer 3 calls GGameLogic.reLogin.
    /// </summary>
    private bool onReLogin(int result)
    {
        if (result == 3)
        {
            GGameLogic.reLogin();
        }
        return true;
    }
}
