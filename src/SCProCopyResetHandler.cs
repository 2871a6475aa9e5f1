using  com.elvitix.mo.message;
using UModule.Net;

/// <summary>
/// Takes the local refresh cost from money and counts one more refresh for the copy type.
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
		//Player消耗铜钱.
		//激活/刷新成功, 
        var curData = DataManager.instance.randCopyData;
		if (msg.result == 0)
		{
            var playerManager = PlayerManager.GetInstance();
            // The cost is read before addRefreshTimes, so it is the cost of this refresh and not
            // the next.
            playerManager.money = playerManager.money - curData.refreshNeedMoney(msg.copyType);
			curData.addRefreshTimes(msg.copyType);
		}
		else
		{
			MsgCenter.ShowMessage(msg.result);
		}
	}

}
