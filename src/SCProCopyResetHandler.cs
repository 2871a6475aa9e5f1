using  com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Takes the refresh cost from the diamonds (the copy view's check and its refill ask diamonds) and
/// counts one more refresh for the copy type.
/// </summary>
public class SCProCopyResetHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCProCopyReset;
	}
	public void Handle(Packet pkt)
	{
		SCProCopyReset msg = pkt.msg as SCProCopyReset;
		//激活/刷新成功, 
        var curData = DataManager.instance.randCopyData;
		if (msg.result == 0)
		{
            var playerManager = PlayerManager.GetInstance();
            // The cost is read before addRefreshTimes, so it is the cost of this refresh and not
            // the next.
            playerManager.PlayerRealMoney = playerManager.PlayerRealMoney - curData.refreshNeedMoney(msg.copyType);
			curData.addRefreshTimes(msg.copyType);
		}
		else
		{
			MsgCenter.ShowMessage(msg.result);
		}
	}

}
