/*
 * Turns a single-hero reply into an ActorData and opens the hero profile window with it. A zero
 * reply without heroInfo does nothing, a nonzero reply is shown as a message, and nothing is
 * forwarded to MainToolkit.
 */
using com.elvitix.mo.message;
using UModule.Net;

public class SCGetSingleHeroInfoRetHandler : IPacketHandler
{
	public int GetOpcode()
	{
		return (int)MessageID.SCGetSingleHeroInfoRet;
	}
	public void Handle(Packet pkt)
	{
		SCGetSingleHeroInfoRet msg = pkt.msg as SCGetSingleHeroInfoRet;
		if (msg.reply == 0)
		{
			if (msg.heroInfo != null)
			{
				HeroInfo hDataInfo = msg.heroInfo;
				ActorData data = new ActorData(hDataInfo.id, hDataInfo.templateId, hDataInfo.baseLV);//玩家英雄数据
				data.isExHero = HeroManager.GetInstance().exHeroIDs.ContainsKey(hDataInfo.id);
				// equipList is filled by index up to equipCount before UpdateInfo runs, so
				// equipList needs room for equipCount entries.
				for (int i = 0; i < msg.equipCount; i++)
				{
					data.equipList[i] = BagData.Item.NewObject(msg.GetEquipList(i));
				}
				data.UpdateInfo(hDataInfo);
				HeroProfileWindow.ShowHeroProfile(data);
			}
		}
		else
		{
			MsgCenter.ShowMessage(msg.reply);
		}
	}
}
