/*
 * Adds the items returned by a successful pet decomposition to the bag, with a message, a sound
 * and a gain notice per item. Failures are only logged, and the result always reaches MainToolkit.
 */
using UModule.Net;
using com.elvitix.mo.message;

public class SCPetDecomposeRetHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCPetDecomposeRet;
	}
	public void Handle(Packet pkt)
	{
		SCPetDecomposeRet msg = pkt.msg as SCPetDecomposeRet;
		if (msg.result == 0)
		{
			if (msg.itemsCount > 0)
			{
				BagData bagData = DataManager.instance.bagData;
				MsgCenter.ShowMessage(11);
				AudioSystem.instance.play(110, null, AudioSystem.SwitchType.Fade, null);
				foreach (ItemInfo nt in msg.items)
				{
					// The gained count is the bag count after AddItem minus the count before, e.g.
					// 3 before and 8 after shows 5. Entries with a zero or negative amount are
					// ignored.
					var cur = bagData.CountItem(nt.itemId);
					if (nt.amount > 0)
					{
						var item = bagData.AddItem(nt);
						MsgCenter.ShowMessage(318, "count=" + (bagData.CountItem(nt.itemId) - cur).ToString(), "BaseInfo=" + Strings.LookUpDictionary(item.baseInfo.name));
					}
				}
			}
		}
		else
		{
			LogManager.GetInstance().LogError("Net:<< 分解宠物失败. error:" + msg.result);
		}
		MainToolkit.instance.OnRecievedNetMsg(MessageID.SCPetDecomposeRet, msg.result, msg);
	}
}
