/*
 * Applies the server's equipment-compose reply. On success it adds the composed equipment to the
 * bag, brings each consumed prop's bag count in line with the count the server sent, publishes UI
 * parameters when any of three tracked prop ids was added back, and applies the returned player
 * attributes. On failure it logs the error code and shows it as a message. Task data refresh and
 * the MainToolkit notification run in both cases, after the bag and attributes have changed.
 */
using UnityEngine;
using UModule;
using UModule.Net;
using com.elvitix.mo.message;

public class SCEquipComposeRetHandler: UModule.Net.IPacketHandler
{
	public int GetOpcode()
	{
		return 10214;
	}

	public void Handle(UModule.Net.Packet message)
	{
		SCEquipCompose msg = message.Message as SCEquipCompose;
		if(msg.Error == 0)
		{
			BagData.Item outItem = DataManager.Instance.m_BagData.AddItem(msg.equipId);
			string logTips = string.Format("融合成了装备 " + Strings.LookUpDictionary(outItem.itemdata.sName));

			MsgCenter.ShowMessage(91);		

			BagData BAG = DataManager.Instance.m_BagData;
			int porpTks = 0; int porpYt = 0;int porpLh = 0;
			// Each info.count is treated as the count the bag should end with. If the bag holds
			// fewer, the gap is added: bag 5, info 8 gives info.count 3 and AddItem adds 3.
			// Otherwise the surplus is used up: bag 8, info 3 uses 5.
			foreach(ItemInfo info in msg.lConsumeProp)
			{
				int num = BAG.CountItem(info.itemId);
				
				if(num < info.count)
				{
					// info.count is overwritten in place, so the switch below sums the added
					// difference, not the server's original figure.
					info.count -= num;
					BagData.Item outpropitem = BAG.AddItem(info);// 添加item
                    switch (info.itemId)
                    {
                        case 503:
                            porpTks += info.count;
                            break;
                        case 504:
                            porpYt += info.count;
                            break;
                        case 513:
                            porpLh += info.count;
                            break;
                    }
					string logTips2 = string.Format("获得了{0}个{1}",info.count,Strings.LookUpDictionary(outpropitem.itemdata.sName));
				}
				else
				{
					BagData.CurData.UseItem(info.itemId, null, num - info.count, true);
				}
			}
			// The return flag and parameters are set only when at least one tracked prop was added
			// back in the loop above.
			if (porpLh > 0 || porpYt > 0 || porpTks > 0)
			{
				UIStat.Instance.SetValue("Synthesis.Return", true);

				UIParamsPool.ms_currentParams.Declare("tksNum", porpTks);
				UIParamsPool.ms_currentParams.Declare("ytNum", porpYt);
				UIParamsPool.ms_currentParams.Declare("lhytNum", porpLh);
				// The icon prefers 513, then 504, then 503. For example, porpLh 0 and porpYt 2
				// select 504.
				BagData.Item item = new BagData.Item(porpLh > 0 ? 513 : (porpYt > 0 ? 504 : 503));
				UIParamsPool.ms_currentParams.Declare("itemicon", item.itemdata.sprite);
			}
 			
			foreach (AttStruct att in msg.lAttData)
			{
				HeroToolkit.SetPlayerAttribute(att, false, "合成装备");
			}

		}
		else
		{
			string str = string.Format("合成失败(error:{0})", msg.Error);
			LogManager.GetInstance().LogError("Net:<< " + str);
			MsgCenter.ShowMessage(msg.Error);
		}

		TaskDataProvider.Instance.UpdateDatas(msg.taskIDs);
		
		MainToolkit.Instance.OnRecievedNetMsg(MessageID.SCEquipCompose, msg.Error, msg);
	}
}
